/*
 * Exposes Core.Pool.PoolMgr to Lua in the same shape as the pool binding: self is at index 1,
 * arguments start at index 2, true is pushed before any result, and exceptions go to error(l,e).
 * NewPool and GetPool hand the pool object back to Lua, and Instance is a getter-only property.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for Core.Pool.PoolMgr: the game's Lua makes and finds its object pools through
/// Instance.
/// </summary>
public class Lua_Core_Pool_PoolMgr : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int NewPool(IntPtr l) {
		try {
			Core.Pool.PoolMgr self=(Core.Pool.PoolMgr)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			UnityEngine.GameObject a2;
			checkType(l,3,out a2);
			// The arguments go through in order: the string from index 2 and the GameObject from
			// index 3.
			var ret=self.NewPool(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetPool(IntPtr l) {
		try {
			Core.Pool.PoolMgr self=(Core.Pool.PoolMgr)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetPool(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ClearPools(IntPtr l) {
		try {
			Core.Pool.PoolMgr self=(Core.Pool.PoolMgr)checkSelf(l);
			self.ClearPools();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			// This getter does not call checkSelf, because the value comes from the static
			// Core.Pool.PoolMgr.Instance and not from a Lua argument.
			pushValue(l,true);
			pushValue(l,Core.Pool.PoolMgr.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Core.Pool.PoolMgr");
		addMember(l,NewPool);
		addMember(l,GetPool);
		addMember(l,ClearPools);
		addMember(l,"Instance",get_Instance,null,false);
		createTypeMetatable(l,null, typeof(Core.Pool.PoolMgr),typeof(UnityEngine.MonoBehaviour));
	}
}
