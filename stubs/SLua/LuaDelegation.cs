// Stand-in for SLua.LuaDelegation (SLua library): a Lua function as a C# delegate of any type.
using System;
using KeraLua;

namespace SLua
{
	public partial class LuaDelegation : LuaObject
	{
		// A function (or nil) assigns: 0; the table {"+=", f} adds: 1; {"-=", f} removes: 2.
		public static int checkDelegate<T>(IntPtr l, int p, out T ua) where T : class
		{
			var lua = Lua.FromIntPtr(l);
			if (lua.Type(p) != LuaType.Table)
			{
				ua = get<T>(l, p, p);
				return 0;
			}
			lua.RawGetInteger(p, 1);
			string op = lua.Type(-1) == LuaType.String ? lua.ToString(-1, false) : null;
			lua.RawGetInteger(p, 2);
			try
			{
				if (op != "+=" && op != "-=")
					throw new Exception(string.Format("arg {0} expects a function, {{\"+=\", f}} or {{\"-=\", f}}", p));
				ua = get<T>(l, lua.GetTop(), p);
				return op == "+=" ? 1 : 2;
			}
			finally { lua.Pop(2); }
		}

		static T get<T>(IntPtr l, int p, int arg) where T : class
		{
			object o = checkVar(l, p);
			if (o == null || o is T)
				return (T)o;
			if (o is LuaFunction)
				return (T)(object)((LuaFunction)o).toDelegate(typeof(T));
			throw new Exception(string.Format("arg {0} expects {1}", arg, typeof(T).Name));
		}
	}
}
