// Stand-in for SLua.LuaVar, LuaTable and LuaFunction (SLua library): Lua values held by registry references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using KeraLua;

namespace SLua
{
	/// <summary>
	/// SLua's own LuaVar implements IDisposable and releases its registry reference when disposed;
	/// in this stub nothing ever unreferences valueRef, so each value stays in the registry while
	/// the state is open.
	/// </summary>
	public class LuaVar
	{
		internal readonly LuaState state;
		internal readonly int valueRef;

		internal LuaVar(IntPtr l, int p)
		{
			state = LuaState.get(l);
			var lua = Lua.FromIntPtr(l);
			lua.PushCopy(p);
			valueRef = lua.Ref(LuaRegistry.Index);
		}

		internal void push(IntPtr l)
		{
			Lua.FromIntPtr(l).RawGetInteger(LuaRegistry.Index, valueRef);
		}
	}

	public class LuaTable : LuaVar, IEnumerable<LuaTable.TablePair>
	{
		public struct TablePair
		{
			public object key;
			public object value;
		}

		internal LuaTable(IntPtr l, int p) : base(l, p) { }

		// A new empty table.
		public LuaTable(IntPtr l) : base(l, newTable(l))
		{
			Lua.FromIntPtr(l).Pop(1);
		}

		static int newTable(IntPtr l)
		{
			Lua.FromIntPtr(l).NewTable();
			return -1;
		}

		// Raw access: no metamethod can raise a Lua error across this frame.
		public object this[string key]
		{
			get
			{
				var lua = state.lua;
				int top = lua.GetTop();
				push(state.L);
				lua.PushString(key);
				lua.RawGet(-2);
				object v = LuaObject.checkVar(state.L, -1);
				lua.SetTop(top);
				return v;
			}
			set
			{
				var lua = state.lua;
				push(state.L);
				lua.PushString(key);
				LuaObject.pushVar(state.L, value);
				lua.RawSet(-3);
				lua.Pop(1);
			}
		}

		public IEnumerator<TablePair> GetEnumerator()
		{
			var list = new List<TablePair>();
			var lua = state.lua;
			int top = lua.GetTop();
			push(state.L);
			lua.PushNil();
			while (lua.Next(-2))
			{
				list.Add(new TablePair { key = LuaObject.checkVar(state.L, -2), value = LuaObject.checkVar(state.L, -1) });
				lua.Pop(1);
			}
			lua.SetTop(top);
			return list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class LuaFunction : LuaVar
	{
		readonly Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate>();

		LuaFunction(IntPtr l, int p) : base(l, p) { }

		// One LuaFunction per Lua function, so the delegates made from it compare equal (for -= and Remove).
		internal static LuaFunction get(IntPtr l, int p)
		{
			var st = LuaState.get(l);
			var lua = Lua.FromIntPtr(l);
			if (p < 0)
				p = lua.GetTop() + p + 1;
			lua.RawGetInteger(LuaRegistry.Index, st.funcIdsRef);
			lua.PushCopy(p);
			lua.RawGet(-2);
			long id = lua.IsInteger(-1) ? lua.ToInteger(-1) : 0;
			lua.Pop(1);
			LuaFunction f;
			if (!st.funcs.TryGetValue((int)id, out f))
			{
				f = new LuaFunction(l, p);
				st.funcs[f.valueRef] = f;
				lua.PushCopy(p);
				lua.PushInteger(f.valueRef);
				lua.RawSet(-3);
			}
			lua.Pop(1);
			return f;
		}

		// Calls the function on its state; a Lua error comes back as a C# exception.
		public object call(params object[] args)
		{
			if (state.closed)
				return null;
			var lua = state.lua;
			int top = lua.GetTop();
			try
			{
				foreach (var a in args)
					LuaObject.pushVar(state.L, a);
				state.call(valueRef, args.Length, 1);
				return LuaObject.checkVar(state.L, -1);
			}
			finally { lua.SetTop(top); }
		}

		internal Delegate toDelegate(Type t)
		{
			Delegate d;
			if (delegates.TryGetValue(t, out d))
				return d;
			var invoke = t.GetMethod("Invoke");
			var ps = invoke.GetParameters().Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
			Expression body = Expression.Call(Expression.Constant(this), typeof(LuaFunction).GetMethod("call"),
				Expression.NewArrayInit(typeof(object), ps.Select(p => Expression.Convert(p, typeof(object)))));
			if (invoke.ReturnType != typeof(void))
				body = Expression.Convert(Expression.Call(typeof(LuaObject).GetMethod("convert"), body, Expression.Constant(invoke.ReturnType)), invoke.ReturnType);
			return delegates[t] = Expression.Lambda(t, body, ps).Compile();
		}
	}
}
