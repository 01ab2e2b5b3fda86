using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for Core.Pool.Extensions: Return(go) sends any pooled object back to its pool.
/// </summary>
public class Lua_Core_Pool_Extensions : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Return_s(IntPtr l) {
		try {
			UnityEngine.GameObject a1;
			checkType(l,1,out a1);
			Core.Pool.Extensions.Return(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Core.Pool.Extensions");
		addMember(l,Return_s);
		createTypeMetatable(l,null, typeof(Core.Pool.Extensions));
	}
}
