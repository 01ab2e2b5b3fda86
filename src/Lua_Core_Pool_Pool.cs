/*
 * Exposes a Core.Pool.Pool component to Lua. Each static function reads the pool from the first
 * Lua argument through checkSelf, takes its other arguments from index 2 on, calls the matching C#
 * member and pushes true ahead of any result. reg builds the type table, adds the four methods and
 * three set-only delegate properties, then builds the metatable. An exception thrown inside is
 * caught and passed to error(l,e), whose value becomes the function's return count.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for Core.Pool.Pool: borrow and return pooled objects, prewarm the pool at once or
/// over frames, and hear each borrow and return.
/// </summary>
public class Lua_Core_Pool_Pool : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Borrow(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			var ret=self.Borrow();
			// Two values go back to Lua, true and then the borrowed GameObject, which is why this
			// returns 2.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Return(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			UnityEngine.GameObject a1;
			checkType(l,2,out a1);
			self.Return(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddObjectImmediately(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.AddObjectImmediately(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddObjectContinuously(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			// Both integers go straight through in Lua argument order, index 2 and then index 3;
			// their meaning is left to Pool.AddObjectContinuously.
			self.AddObjectContinuously(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onBorrowedElement(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			System.Action<UnityEngine.GameObject> v;
			// checkDelegate reads the Lua function at index 2 and returns how to apply it: 0
			// replaces the whole delegate, 1 adds to it and 2 removes from it. Any other code
			// leaves the event unchanged but still returns true.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onBorrowedElement=v;
			else if(op==1) self.onBorrowedElement+=v;
			else if(op==2) self.onBorrowedElement-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onBeforeReturnElement(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			System.Action<UnityEngine.GameObject> v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onBeforeReturnElement=v;
			else if(op==1) self.onBeforeReturnElement+=v;
			else if(op==2) self.onBeforeReturnElement-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onReturnedElement(IntPtr l) {
		try {
			Core.Pool.Pool self=(Core.Pool.Pool)checkSelf(l);
			System.Action<UnityEngine.GameObject> v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onReturnedElement=v;
			else if(op==1) self.onReturnedElement+=v;
			else if(op==2) self.onReturnedElement-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Core.Pool.Pool");
		addMember(l,Borrow);
		addMember(l,Return);
		addMember(l,AddObjectImmediately);
		addMember(l,AddObjectContinuously);
		// The getter is null, so Lua can set these three events but cannot read them back.
		addMember(l,"onBorrowedElement",null,set_onBorrowedElement,true);
		addMember(l,"onBeforeReturnElement",null,set_onBeforeReturnElement,true);
		addMember(l,"onReturnedElement",null,set_onReturnedElement,true);
		// Names UnityEngine.MonoBehaviour as the base type in the metatable.
		createTypeMetatable(l,null, typeof(Core.Pool.Pool),typeof(UnityEngine.MonoBehaviour));
	}
}
