using System;
using LuaInterface;
using SLua;
/// <summary>
/// Lua binding for Core.Pool.Element: a borrowed object goes back to its pool.
/// </summary>
public class Lua_Core_Pool_Element : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Return(IntPtr l) {
		try {
			Core.Pool.Element self=(Core.Pool.Element)checkSelf(l);
			self.Return();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Core.Pool.Element");
		addMember(l,Return);
		createTypeMetatable(l,null, typeof(Core.Pool.Element),typeof(UnityEngine.MonoBehaviour));
	}
}
