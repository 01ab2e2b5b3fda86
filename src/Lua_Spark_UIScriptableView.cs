/// <summary>
/// Binds Spark.UIScriptableView with a no-argument constructor and Spark.UIView as its base type.
/// It registers the class's own static Initialize and GetComponents methods directly as Lua
/// callbacks.
/// </summary>
public class Lua_Spark_UIScriptableView : SLua.LuaObject {
	public Lua_Spark_UIScriptableView() : base() {}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			Spark.UIScriptableView o;
			o = new Spark.UIScriptableView();
			pushValue(l, true);
			pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"Spark.UIScriptableView");
		addMember(l,Spark.UIScriptableView.Initialize,false);
		addMember(l,Spark.UIScriptableView.GetComponents,false);
		createTypeMetatable(l,constructor, typeof(Spark.UIScriptableView),typeof(Spark.UIView));
	}
}
