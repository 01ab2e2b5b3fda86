// Stand-in for SLua.LuaObject (SLua library): pushes and checks values and registers bound types, over KeraLua.
using System;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;

namespace SLua
{
	public partial class LuaObject
	{
		static readonly LuaCSFunction gc = collect;

		public LuaObject() { }

		public static void pushValue(IntPtr l, bool b) { Lua.FromIntPtr(l).PushBoolean(b); }
		public static void pushValue(IntPtr l, int i) { Lua.FromIntPtr(l).PushInteger(i); }
		public static void pushValue(IntPtr l, float f) { Lua.FromIntPtr(l).PushNumber(f); }
		public static void pushValue(IntPtr l, string s) { pushVar(l, s); }
		public static void pushValue(IntPtr l, object o) { pushVar(l, o); }
		public static void pushEnum(IntPtr l, int e) { Lua.FromIntPtr(l).PushInteger(e); }

		public static void pushVar(IntPtr l, object o)
		{
			var lua = Lua.FromIntPtr(l);
			if (o == null)
				lua.PushNil();
			else if (o is bool)
				lua.PushBoolean((bool)o);
			else if (o is string)
				lua.PushString((string)o);
			else if (o is LuaVar)
				((LuaVar)o).push(l);
			else if (o is Enum)
				lua.PushInteger(Convert.ToInt64(o));
			else if (o is float || o is double || o is decimal)
				lua.PushNumber(Convert.ToDouble(o));
			else if (o.GetType().IsPrimitive && o is IConvertible)
				lua.PushInteger(Convert.ToInt64(o));
			// Bytes cross as a Lua string, both ways (checkType below); any other array as a sequence.
			else if (o is byte[])
				lua.PushBuffer((byte[])o);
			else if (o is Array)
				pushArray(l, (Array)o);
			else
				pushObject(l, o);
		}

		// An array crosses as a Lua sequence (1-based), so a script reads it by index and #.
		static void pushArray(IntPtr l, Array a)
		{
			var lua = Lua.FromIntPtr(l);
			// Copies into a new table, so a script's writes never reach the C# array; SLua instead
			// pushes an array as userdata over the live array.
			lua.CreateTable(a.Length, 0);
			for (int i = 0; i < a.Length; i++)
			{
				pushVar(l, a.GetValue(i));
				lua.RawSetInteger(-2, i + 1);
			}
		}

		// Any other object is a userdata holding its id in the state's object cache; a reference
		// type pushed again gives the same userdata while Lua holds it.
		static void pushObject(IntPtr l, object o)
		{
			var st = LuaState.get(l);
			var lua = Lua.FromIntPtr(l);
			bool byRef = !o.GetType().IsValueType;
			int id;
			if (byRef && st.ids.TryGetValue(o, out id))
			{
				lua.RawGetInteger(LuaRegistry.Index, st.udCacheRef);
				if (lua.RawGetInteger(-1, id) != LuaType.Nil)
				{
					lua.Remove(-2);
					return;
				}
				lua.Pop(2);
			}
			id = ++st.nextId;
			st.objs[id] = o;
			if (byRef)
				st.ids[o] = id;
			Marshal.WriteInt32(lua.NewUserData(4), id);
			lua.RawGetInteger(LuaRegistry.Index, metatableOf(st, o.GetType()));
			lua.SetMetaTable(-2);
			lua.RawGetInteger(LuaRegistry.Index, st.udCacheRef);
			lua.PushCopy(-2);
			lua.RawSetInteger(-2, id);
			lua.Pop(1);
		}

		static int metatableOf(LuaState st, Type t)
		{
			int r;
			for (; t != null; t = t.BaseType)
				if (st.metatables.TryGetValue(t, out r))
					return r;
			return st.defaultMt;
		}

		// __gc of every userdata: drops the object from the cache. Never raises.
		static int collect(IntPtr l)
		{
			var st = LuaState.get(l);
			IntPtr ud = Lua.FromIntPtr(l).ToUserData(1);
			object o;
			if (st == null || ud == IntPtr.Zero)
				return 0;
			int id = Marshal.ReadInt32(ud), cur;
			if (st.objs.Remove(id, out o) && !o.GetType().IsValueType && st.ids.TryGetValue(o, out cur) && cur == id)
				st.ids.Remove(o);
			return 0;
		}

		public static object checkVar(IntPtr l, int p)
		{
			var lua = Lua.FromIntPtr(l);
			switch (lua.Type(p))
			{
				case LuaType.Boolean: return lua.ToBoolean(p);
				case LuaType.Number: return lua.IsInteger(p) ? (object)lua.ToInteger(p) : lua.ToNumber(p);
				case LuaType.String: return lua.ToString(p, false);
				case LuaType.Table: return new LuaTable(l, p);
				case LuaType.Function: return LuaFunction.get(l, p);
				case LuaType.UserData: return userObject(l, p);
				default: return null;
			}
		}

		static object userObject(IntPtr l, int p)
		{
			var lua = Lua.FromIntPtr(l);
			if (lua.GetMetaField(p, "__slua") == LuaType.Nil)
				return null;
			lua.Pop(1);
			object o;
			LuaState.get(l).objs.TryGetValue(Marshal.ReadInt32(lua.ToUserData(p)), out o);
			return o;
		}

		static Exception argError(IntPtr l, int p, string expected)
		{
			var lua = Lua.FromIntPtr(l);
			return new Exception(string.Format("arg {0} expects {1}, got {2}", p, expected, lua.TypeName(lua.Type(p))));
		}

		static double checkNumber(IntPtr l, int p, bool integer)
		{
			var lua = Lua.FromIntPtr(l);
			if (lua.Type(p) != LuaType.Number || integer && !lua.IsInteger(p) && Math.Floor(lua.ToNumber(p)) != lua.ToNumber(p))
				throw argError(l, p, integer ? "integer" : "number");
			return lua.ToNumber(p);
		}

		public static bool checkType(IntPtr l, int p, out bool v)
		{
			var lua = Lua.FromIntPtr(l);
			if (lua.Type(p) != LuaType.Boolean)
				throw argError(l, p, "boolean");
			v = lua.ToBoolean(p);
			return true;
		}

		public static bool checkType(IntPtr l, int p, out int v) { v = (int)checkNumber(l, p, true); return true; }
		public static bool checkType(IntPtr l, int p, out float v) { v = (float)checkNumber(l, p, false); return true; }

		public static bool checkType(IntPtr l, int p, out string v)
		{
			var lua = Lua.FromIntPtr(l);
			var t = lua.Type(p);
			if (t != LuaType.String && t != LuaType.Number && t != LuaType.Nil && t != LuaType.None)
				throw argError(l, p, "string");
			v = t == LuaType.Nil || t == LuaType.None ? null : lua.ToString(p, false);
			return true;
		}

		public static bool checkType(IntPtr l, int p, out byte[] v)
		{
			if (Lua.FromIntPtr(l).Type(p) != LuaType.String)
				throw argError(l, p, "string");
			v = Lua.FromIntPtr(l).ToBuffer(p, false);
			return true;
		}

		public static bool checkType(IntPtr l, int p, out LuaTable v)
		{
			var t = Lua.FromIntPtr(l).Type(p);
			if (t != LuaType.Table && t != LuaType.Nil && t != LuaType.None)
				throw argError(l, p, "table");
			v = t == LuaType.Table ? new LuaTable(l, p) : null;
			return true;
		}

		// Any other type: nil for a class, else a pushed object of that type.
		public static bool checkType<T>(IntPtr l, int p, out T v)
		{
			object o = checkVar(l, p);
			if (o is T || o == null && !typeof(T).IsValueType)
			{
				v = (T)o;
				return true;
			}
			throw argError(l, p, typeof(T).Name);
		}

		public static bool checkValueType<T>(IntPtr l, int p, out T v) where T : struct { return checkType(l, p, out v); }

		public static bool checkEnum<T>(IntPtr l, int p, out T v) where T : struct
		{
			v = (T)Enum.ToObject(typeof(T), (long)checkNumber(l, p, true));
			return true;
		}

		public static bool checkArray(IntPtr l, int p, out char[] v)
		{
			if (Lua.FromIntPtr(l).Type(p) != LuaType.String)
				throw argError(l, p, "string");
			v = Lua.FromIntPtr(l).ToString(p, false).ToCharArray();
			return true;
		}

		public static object checkSelf(IntPtr l)
		{
			object o = Lua.FromIntPtr(l).Type(1) == LuaType.UserData ? userObject(l, 1) : null;
			if (o == null)
				throw argError(l, 1, "self");
			return o;
		}

		// Writes a changed value type back into the userdata at index 1.
		public static void setBack(IntPtr l, object o)
		{
			if (userObject(l, 1) != null)
				LuaState.get(l).objs[Marshal.ReadInt32(Lua.FromIntPtr(l).ToUserData(1))] = o;
		}

		public static object convert(object v, Type t)
		{
			if (v == null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v))
				return v;
			if (v is LuaFunction && typeof(Delegate).IsAssignableFrom(t))
				return ((LuaFunction)v).toDelegate(t);
			return t.IsEnum ? Enum.ToObject(t, Convert.ToInt64(v)) : Convert.ChangeType(v, t);
		}

		// True when the arguments from..total are exactly as many as types and each one fits.
		public static bool matchType(IntPtr l, int total, int from, params Type[] types)
		{
			if (total - from + 1 != types.Length)
				return false;
			for (int i = 0; i < types.Length; i++)
				if (!matchType(l, from + i, types[i]))
					return false;
			return true;
		}

		static bool matchType(IntPtr l, int p, Type t)
		{
			var lua = Lua.FromIntPtr(l);
			var lt = lua.Type(p);
			if (t == typeof(object))
				return true;
			if (t == typeof(float) || t == typeof(double))
				return lt == LuaType.Number;
			if (t.IsPrimitive && t != typeof(bool) || t.IsEnum)
				return lt == LuaType.Number && (lua.IsInteger(p) || Math.Floor(lua.ToNumber(p)) == lua.ToNumber(p));
			if (t == typeof(bool))
				return lt == LuaType.Boolean;
			bool nil = lt == LuaType.Nil || lt == LuaType.None;
			if (t == typeof(string))
				return lt == LuaType.String || nil;
			if (typeof(Delegate).IsAssignableFrom(t))
				return lt == LuaType.Function || nil;
			if (t == typeof(LuaTable))
				return lt == LuaType.Table || nil;
			return nil && !t.IsValueType || t.IsInstanceOfType(checkVar(l, p));
		}

		public static int error(IntPtr l, Exception e) { return error(l, e.Message); }

		public static int error(IntPtr l, string err)
		{
			var lua = Lua.FromIntPtr(l);
			lua.PushBoolean(false);
			lua.PushString(err);
			return 2;
		}

		// Registration: getTypeTable pushes the static table S (placed at the dotted name), then
		// the instance methods I, instance getters/setters IG/IS and static getters/setters SG/SS;
		// addMember fills them and createTypeMetatable turns them into the type's metatable.
		public static void getTypeTable(IntPtr l, string name)
		{
			var st = LuaState.get(l);
			var lua = Lua.FromIntPtr(l);
			st.regName = name;
			lua.RawGetInteger(LuaRegistry.Index, st.typeTableRef);
			lua.PushString(name);
			lua.PCall(1, 1, 0);
			for (int i = 0; i < 5; i++)
				lua.NewTable();
		}

		// A name ending in _s is static (registered without the suffix).
		public static void addMember(IntPtr l, LuaCSFunction f)
		{
			string n = f.Method.Name;
			bool isStatic = n.EndsWith("_s");
			setMember(l, isStatic ? 5 : 4, isStatic ? n.Substring(0, n.Length - 2) : n, f);
		}

		public static void addMember(IntPtr l, LuaCSFunction f, bool instance)
		{
			setMember(l, instance ? 4 : 5, f.Method.Name, f);
		}

		public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
		{
			if (get != null)
				setMember(l, instance ? 3 : 1, name, get);
			if (set != null)
				setMember(l, instance ? 2 : 0, name, set);
		}

		// slot counts down from the top: 5 S, 4 I, 3 IG, 2 IS, 1 SG, 0 SS.
		static void setMember(IntPtr l, int slot, string name, LuaCSFunction f)
		{
			var lua = Lua.FromIntPtr(l);
			int t = lua.GetTop() - slot;
			LuaState.get(l).pushFunction(f, true);
			lua.SetField(t, name);
		}

		public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self)
		{
			createTypeMetatable(l, con, self, null);
		}

		// The metatable falls back to the nearest registered one of parent (or of self's base type).
		public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent)
		{
			LuaState.get(l).metatables[self] = buildMetatable(l, con, parent ?? self.BaseType);
		}

		internal static int buildMetatable(IntPtr l, LuaCSFunction con, Type parent)
		{
			var st = LuaState.get(l);
			var lua = Lua.FromIntPtr(l);
			lua.RawGetInteger(LuaRegistry.Index, st.buildRef);
			lua.Insert(-7);
			if (st.defaultMt != 0)
				lua.RawGetInteger(LuaRegistry.Index, metatableOf(st, parent));
			else
				lua.PushNil();
			if (con != null)
				st.pushFunction(con, true);
			else
				lua.PushNil();
			lua.PushString(st.regName);
			st.pushFunction(gc, false);
			if (lua.PCall(10, 1, 0) != LuaStatus.OK)
				throw new Exception(lua.ToString(-1, false));
			return lua.Ref(LuaRegistry.Index);
		}
	}
}
