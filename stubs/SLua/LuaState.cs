// Stand-in for SLua.LuaState (SLua library): one Lua 5.4 state over KeraLua with SLua's object cache and call wrapper.
using System;
using System.Collections.Generic;
using KeraLua;

namespace SLua
{
	public class LuaState : IDisposable
	{
		// Lua side of the binding rules: every C# function is wrapped so that (false, msg) raises the
		// error from Lua (no longjmp crosses managed frames) and (true, ...) returns the rest.
		const string Prelude = @"
local log, select, concat = __slua_log, select, table.concat
__slua_log = nil
function print(...)
	local n, t = select('#', ...), { ... }
	for i = 1, n do t[i] = tostring(t[i]) end
	log(concat(t, '	', 1, n))
end
local rawget, rawset, setmetatable, getmetatable, error, type, tostring = rawget, rawset, setmetatable, getmetatable, error, type, tostring
local function check(ok, ...)
	if ok then return ... end
	error((...), 2)
end
local function wrap(f) return function(...) return check(f(...)) end end
local function typetable(name)
	local t = _G
	for part in name:gmatch('[^%.]+') do
		local n = rawget(t, part)
		if type(n) ~= 'table' then n = {} rawset(t, part, n) end
		t = n
	end
	return t
end
local function build(S, I, IG, IS, SG, SS, pmt, con, name, gc)
	local pindex, pnew = pmt and pmt.__index, pmt and pmt.__newindex
	local ps = pmt and pmt.__static
	local mt = { __name = name, __gc = gc, __slua = true, __static = S }
	mt.__index = function(o, k)
		local v = I[k]
		if v ~= nil then return v end
		local g = IG[k]
		if g then return g(o) end
		if pindex then return pindex(o, k) end
	end
	mt.__newindex = function(o, k, v)
		local s = IS[k]
		if s then s(o, v) return end
		if pnew then return pnew(o, k, v) end
		error('field or property ' .. tostring(k) .. ' not found in ' .. getmetatable(o).__name, 2)
	end
	local smt = { __index = function(t, k)
		local g = SG[k]
		if g then return g(t) end
		if ps then return ps[k] end
	end, __newindex = function(t, k, v)
		local s = SS[k]
		if s then s(t, v) else rawset(t, k, v) end
	end }
	if con then smt.__call = con end
	setmetatable(S, smt)
	return mt
end
return wrap, typetable, build, setmetatable({}, { __mode = 'v' }), {}, {}
";
		static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
		static readonly Dictionary<LuaInterface.LuaCSFunction, KeraLua.LuaFunction> natives = new Dictionary<LuaInterface.LuaCSFunction, KeraLua.LuaFunction>();

		internal readonly Lua lua;
		internal readonly Dictionary<int, object> objs = new Dictionary<int, object>();
		internal readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
		internal readonly Dictionary<Type, int> metatables = new Dictionary<Type, int>();
		internal readonly Dictionary<int, SLua.LuaFunction> funcs = new Dictionary<int, SLua.LuaFunction>();
		internal int nextId, wrapRef, typeTableRef, buildRef, udCacheRef, funcIdsRef, funcRefsRef, defaultMt;
		internal string regName;
		public bool closed { get; private set; }

		public IntPtr L { get { return lua.Handle; } }

		public LuaState()
		{
			lua = new Lua();
			lua.Encoding = System.Text.Encoding.UTF8;   // SLua passes Lua strings as UTF-8
			states[lua.Handle] = this;
			pushFunction(log, false);
			lua.SetGlobal("__slua_log");
			if (lua.LoadString(Prelude, "slua") != LuaStatus.OK || lua.PCall(0, 6, 0) != LuaStatus.OK)
				throw new Exception(lua.ToString(-1, false));
			funcRefsRef = lua.Ref(LuaRegistry.Index);
			funcIdsRef = lua.Ref(LuaRegistry.Index);
			udCacheRef = lua.Ref(LuaRegistry.Index);
			buildRef = lua.Ref(LuaRegistry.Index);
			typeTableRef = lua.Ref(LuaRegistry.Index);
			wrapRef = lua.Ref(LuaRegistry.Index);
			for (int i = 0; i < 6; i++)
				lua.NewTable();
			regName = "object";
			defaultMt = LuaObject.buildMetatable(L, null, null);
		}

		// Lua's print goes to the log, as in SLua.
		static int log(IntPtr l)
		{
			try { UnityEngine.Debug.Log(Lua.FromIntPtr(l).ToString(1, false)); }
			catch (Exception) { }
			return 0;
		}

		// The state that owns l (l may be a coroutine of it); null once it is closed.
		public static LuaState get(IntPtr l)
		{
			LuaState s;
			if (states.TryGetValue(l, out s))
				return s;
			states.TryGetValue(Lua.FromIntPtr(l).MainThread.Handle, out s);
			return s;
		}

		// Runs a chunk; a Lua error comes back as a C# exception.
		public object doString(string chunk, string name = "chunk")
		{
			int top = lua.GetTop();
			try
			{
				if (lua.LoadString(chunk, name) != LuaStatus.OK || lua.PCall(0, 1, 0) != LuaStatus.OK)
					throw new Exception(lua.ToString(-1, false));
				return LuaObject.checkVar(L, -1);
			}
			finally { lua.SetTop(top); }
		}

		// Pushes a C# function, wrapped by the Lua-side check unless it is a raw metamethod.
		internal void pushFunction(LuaInterface.LuaCSFunction f, bool wrap)
		{
			KeraLua.LuaFunction native;
			if (!natives.TryGetValue(f, out native))
				natives[f] = native = new KeraLua.LuaFunction(f.Invoke);
			if (wrap)
				lua.RawGetInteger(LuaRegistry.Index, wrapRef);
			lua.PushCFunction(native);
			if (wrap)
				lua.PCall(1, 1, 0);
		}

		internal void call(int funcRef, int nargs, int nresults)
		{
			// Stack: args on top; the function goes below them.
			lua.RawGetInteger(LuaRegistry.Index, funcRef);
			lua.Insert(-nargs - 1);
			if (lua.PCall(nargs, nresults, 0) != LuaStatus.OK)
			{
				string msg = lua.ToString(-1, false);
				lua.Pop(1);
				throw new Exception(msg);
			}
		}

		public void Dispose()
		{
			if (closed)
				return;
			IntPtr h = L;
			lua.Close();
			closed = true;
			states.Remove(h);
			objs.Clear();
			ids.Clear();
		}
	}
}
