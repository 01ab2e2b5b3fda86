/*
 * Exposes AdmobAdManager to Lua. reg fills the type table with the two banner calls and a getter
 * for Instance, then builds the metatable with MonoBehaviour as the base type. Each wrapper pushes
 * true before any result and returns the number of values it pushed. An exception is turned into a
 * Lua error by error.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for AdmobAdManager: the game's Lua shows and hides the banner through Instance.
/// </summary>
public class Lua_AdmobAdManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowBanner(IntPtr l) {
		try {
			AdmobAdManager self=(AdmobAdManager)checkSelf(l);
			self.ShowBanner();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int HideBanner(IntPtr l) {
		try {
			AdmobAdManager self=(AdmobAdManager)checkSelf(l);
			self.HideBanner();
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
			pushValue(l,true);
			pushValue(l,AdmobAdManager.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"AdmobAdManager");
		addMember(l,ShowBanner);
		addMember(l,HideBanner);
		// The setter is null, so Lua can read Instance but cannot assign it.
		addMember(l,"Instance",get_Instance,null,false);
		createTypeMetatable(l,null, typeof(AdmobAdManager),typeof(UnityEngine.MonoBehaviour));
	}
}
