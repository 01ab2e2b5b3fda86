/*
 * Exposes a LockViewCameraController component to Lua. Each function takes the controller from Lua
 * index 1 through checkSelf, reads any further arguments from index 2, forwards the call to the C#
 * member and pushes true first, followed by a value for getters. reg registers the three methods,
 * target as a read-write property, IsMoving as read-only and LateUpdateEvent as set-only. An
 * exception thrown inside goes to error(l,e).
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for LockViewCameraController: the game's Lua points the camera at a target and
/// hears each frame's follow.
/// </summary>
public class Lua_LockViewCameraController : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_target(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.target);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_target(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			UnityEngine.Transform v;
			// The Transform read from index 2 is stored in target with no further check in this
			// binding.
			checkType(l,2,out v);
			self.target=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsMoving(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsMoving);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartMove(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			UnityEngine.Transform a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			// The Transform at index 2 and the boolean at index 3 pass straight to StartMove; what
			// the flag selects is up to the controller.
			self.StartMove(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StopMove(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			self.StopMove();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetNoAnim(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			self.SetNoAnim();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_LateUpdateEvent(IntPtr l) {
		try {
			LockViewCameraController self=(LockViewCameraController)checkSelf(l);
			System.Action v;
			// op says how the Lua function is applied to the event: 0 replaces it, 1 adds it and 2
			// removes it, and any other value changes nothing.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.LateUpdateEvent=v;
			else if(op==1) self.LateUpdateEvent+=v;
			else if(op==2) self.LateUpdateEvent-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"LockViewCameraController");
		addMember(l,StartMove);
		addMember(l,StopMove);
		addMember(l,SetNoAnim);
		addMember(l,"target",get_target,set_target,true);
		// IsMoving has a null setter, so it is read-only from Lua; LateUpdateEvent has a null
		// getter, so it can only be assigned.
		addMember(l,"IsMoving",get_IsMoving,null,true);
		addMember(l,"LateUpdateEvent",null,set_LateUpdateEvent,true);
		createTypeMetatable(l,null, typeof(LockViewCameraController),typeof(UnityEngine.MonoBehaviour));
	}
}
