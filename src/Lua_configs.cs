using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for configs: the game's Lua reads the boot config's entries, a list as a Lua
/// sequence.
/// </summary>
public class Lua_configs : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetConfig_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=configs.GetConfig(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetConfigList_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=configs.GetConfigList(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"configs");
		addMember(l,GetConfig_s);
		addMember(l,GetConfigList_s);
		createTypeMetatable(l,null, typeof(configs));
	}
}
