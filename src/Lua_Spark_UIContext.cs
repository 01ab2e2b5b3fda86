/// <summary>
/// Binds Spark.UIContext, a string-keyed store of objects, to Lua. It has an optional LuaTable
/// constructor and Get, TryGet, Set, Remove and Contains callbacks. Each callback takes the
/// instance from index 1 and the key from index 2, and pushes a true flag before any result.
/// </summary>
public class Lua_Spark_UIContext : SLua.LuaObject {
	public Lua_Spark_UIContext() : base() {}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			Spark.UIContext o;
			// Index 1 is not a constructor argument, so argc 1 is the empty constructor. argc 2
			// passes a LuaTable from index 2.
			if(argc==1){
				o=new Spark.UIContext();
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			else if(argc==2){
				SLua.LuaTable a1;
				checkType(l,2,out a1);
				o=new Spark.UIContext(a1);
				pushValue(l,true);
				pushValue(l,o);
				return 2;
			}
			// Unlike overload mismatches elsewhere, any other argument count raises a Lua error.
			return error(l,"New object failed.");
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Get(System.IntPtr l) {
		try {
			Spark.UIContext self=(Spark.UIContext)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Object ret=self.Get(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int TryGet(System.IntPtr l) {
		try {
			Spark.UIContext self=(Spark.UIContext)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Object a2;
			System.Boolean ret=self.TryGet(a1,out a2);
			pushValue(l,true);
			pushValue(l,ret);
			// The out value is pushed whether or not the key was found, so Lua receives the flag,
			// the found bool and the value.
			pushValue(l,a2);
			return 3;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Set(System.IntPtr l) {
		try {
			Spark.UIContext self=(Spark.UIContext)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Object a2;
			// Any Lua value is accepted as System.Object.
			checkType<System.Object>(l,3,out a2);
			self.Set(a1,a2);
			// Set and Remove return nothing, so only the success flag is pushed.
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Remove(System.IntPtr l) {
		try {
			Spark.UIContext self=(Spark.UIContext)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.Remove(a1);
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Contains(System.IntPtr l) {
		try {
			Spark.UIContext self=(Spark.UIContext)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean ret=self.Contains(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"Spark.UIContext");
		addMember(l,Get);
		addMember(l,TryGet);
		addMember(l,Set);
		addMember(l,Remove);
		addMember(l,Contains);
		createTypeMetatable(l,constructor, typeof(Spark.UIContext));
	}
}
