// Stand-in for SLua's LuaInterface.LuaDLL (native Lua API): the calls src makes, over KeraLua (Lua 5.4).
using System;

namespace LuaInterface
{
	public delegate int LuaCSFunction(IntPtr l);

	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type t) { }
	}

	public static class LuaDLL
	{
		// The key for hidden scripts is only recorded: scripts are loaded as plain text.
		public static int keyKind { get; private set; }
		public static int key { get; private set; }

		public static void luaX_initKey(int kind, int value)
		{
			keyKind = kind;
			key = value;
		}

		public static int lua_gettop(IntPtr l)
		{
			return KeraLua.Lua.FromIntPtr(l).GetTop();
		}

		public static void lua_pushstring(IntPtr l, string s)
		{
			KeraLua.Lua.FromIntPtr(l).PushString(s);
		}
	}
}
