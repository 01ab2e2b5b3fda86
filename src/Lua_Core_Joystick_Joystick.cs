/*
 * Exposes Core.Joystick.Joystick to Lua as read-only state getters, assign-only event setters and
 * two alpha calls. reg lists them, then builds the metatable with UIBehaviour as the base type.
 * Every wrapper first takes the joystick from the call's self argument through checkSelf. On
 * success it pushes true ahead of any result, so a getter returns 2 values and a setter or call
 * returns 1. Any exception, including a wrong self or argument type, is returned to Lua through
 * error.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for Core.Joystick.Joystick: the game's Lua reads the pad's direction and hears its
/// taps, drags, begin and end.
/// </summary>
public class Lua_Core_Joystick_Joystick : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Angle(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			// The leading true comes first and the property's value second, which is why each
			// getter returns 2.
			pushValue(l,true);
			pushValue(l,self.Angle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ValueX(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ValueX);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ValueY(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ValueY);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Extent(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Extent);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsDraging(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsDraging);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsDown(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsDown);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnClick(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			System.Action<UnityEngine.Vector2> v;
			// The op from checkDelegate picks the change: 0 replaces the handler, 1 adds v and 2
			// removes it. Any other op leaves the event untouched, yet true is still pushed.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnClick=v;
			else if(op==1) self.OnClick+=v;
			else if(op==2) self.OnClick-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnDraging(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			// OnDraging gets one float per drag.
			System.Action<System.Single> v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnDraging=v;
			else if(op==1) self.OnDraging+=v;
			else if(op==2) self.OnDraging-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnDraging1(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			// OnDraging1 gets three floats instead of OnDraging's one, so a Lua handler written
			// for one event does not fit the other.
			System.Action<System.Single,System.Single,System.Single> v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnDraging1=v;
			else if(op==1) self.OnDraging1+=v;
			else if(op==2) self.OnDraging1-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnBegin(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			System.Action v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnBegin=v;
			else if(op==1) self.OnBegin+=v;
			else if(op==2) self.OnBegin-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnEnd(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			System.Action v;
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnEnd=v;
			else if(op==1) self.OnEnd+=v;
			else if(op==2) self.OnEnd-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetAlpha(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			System.Single a1;
			// Stack slot 1 holds self, so the first real argument is read from slot 2.
			checkType(l,2,out a1);
			self.SetAlpha(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TweenAlpha(IntPtr l) {
		try {
			Core.Joystick.Joystick self=(Core.Joystick.Joystick)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			System.Single a2;
			// The two floats go to TweenAlpha in the order Lua passed them, from slots 2 and 3.
			checkType(l,3,out a2);
			self.TweenAlpha(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Core.Joystick.Joystick");
		addMember(l,SetAlpha);
		addMember(l,TweenAlpha);
		// These are registered with a getter and no setter, so Lua can only read the joystick's
		// state.
		addMember(l,"Angle",get_Angle,null,true);
		addMember(l,"ValueX",get_ValueX,null,true);
		addMember(l,"ValueY",get_ValueY,null,true);
		addMember(l,"Extent",get_Extent,null,true);
		addMember(l,"IsDraging",get_IsDraging,null,true);
		addMember(l,"IsDown",get_IsDown,null,true);
		// The events get a setter and no getter: Lua can replace, add or remove a handler but
		// cannot read the current one.
		addMember(l,"OnClick",null,set_OnClick,true);
		addMember(l,"OnDraging",null,set_OnDraging,true);
		addMember(l,"OnDraging1",null,set_OnDraging1,true);
		addMember(l,"OnBegin",null,set_OnBegin,true);
		addMember(l,"OnEnd",null,set_OnEnd,true);
		createTypeMetatable(l,null, typeof(Core.Joystick.Joystick),typeof(UnityEngine.EventSystems.UIBehaviour));
	}
}
