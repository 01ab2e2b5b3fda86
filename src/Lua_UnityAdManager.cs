using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for UnityAdManager: the game's Lua shows a video through Instance and hears its
/// end through the finished, failed and skiped functions.
/// </summary>
public class Lua_UnityAdManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Show(IntPtr l) {
		try {
			UnityAdManager self=(UnityAdManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Action a2;
			LuaDelegation.checkDelegate(l,3,out a2);
			System.Action a3;
			LuaDelegation.checkDelegate(l,4,out a3);
			System.Action a4;
			LuaDelegation.checkDelegate(l,5,out a4);
			self.Show(a1,a2,a3,a4);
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
			pushValue(l,UnityAdManager.Instance);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UnityAdManager");
		addMember(l,Show);
		addMember(l,"Instance",get_Instance,null,false);
		createTypeMetatable(l,null, typeof(UnityAdManager),typeof(UnityEngine.MonoBehaviour));
	}
}
