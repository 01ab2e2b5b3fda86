/// <summary>
/// Binds Spark.UIScroller with a write-only onValueChanged delegate and a readable and writable
/// float normalizedPosition, using UIBehaviour as the base. A null constructor is passed, so Lua
/// cannot create scrollers.
/// </summary>
public class Lua_Spark_UIScroller : SLua.LuaObject {
	public Lua_Spark_UIScroller() : base() {}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onValueChanged(System.IntPtr l) {
		try {
			Spark.UIScroller self=(Spark.UIScroller)checkSelf(l);
			Spark.UIScroller.OnValueChanged v;
			// The returned op chooses how the delegate is changed: 0 replaces it, 1 adds v and 2
			// removes v. Any other value leaves it unchanged but still reports success.
			int op=SLua.LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onValueChanged=v;
			else if(op==1) self.onValueChanged+=v;
			else if(op==2) self.onValueChanged-=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_normalizedPosition(System.IntPtr l) {
		try {
			Spark.UIScroller self=(Spark.UIScroller)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.normalizedPosition);
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_normalizedPosition(System.IntPtr l) {
		try {
			Spark.UIScroller self=(Spark.UIScroller)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.normalizedPosition=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"Spark.UIScroller");
		// With a null getter, Lua can assign or combine handlers but cannot read the current
		// delegate.
		addMember(l,"onValueChanged",null,set_onValueChanged,true);
		addMember(l,"normalizedPosition",get_normalizedPosition,set_normalizedPosition,true);
		createTypeMetatable(l,null, typeof(Spark.UIScroller),typeof(UnityEngine.EventSystems.UIBehaviour));
	}
}
