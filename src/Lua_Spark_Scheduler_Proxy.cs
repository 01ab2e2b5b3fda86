/// <summary>
/// Exposes Spark.Scheduler.Proxy to Lua through SLua, with each callback reading the instance at
/// stack index 1 and its arguments from index 2 on. It calls the matching proxy method and pushes
/// true followed by the result. Thrown exceptions are passed to error. Where several overloads
/// exist, the callback picks one by argument count or by matchType on the argument types. If
/// nothing matches, it returns false plus a message instead of raising. reg builds the type table,
/// adds the four methods, then creates the metatable with Spark.Disposable as the base type.
/// </summary>
public class Lua_Spark_Scheduler_Proxy : SLua.LuaObject {
	public Lua_Spark_Scheduler_Proxy() : base() {}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l) {
		try {
			Spark.Scheduler.Proxy o;
			o = new Spark.Scheduler.Proxy();
			// The leading true is a success flag that the return count includes, so Lua gets two
			// values: the flag and the new proxy.
			pushValue(l, true);
			pushValue(l, o);
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Update(System.IntPtr l) {
		try {
			Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
			System.Action a1;
			// The Lua function at index 2 is converted into a System.Action before Update is
			// called.
			SLua.LuaDelegation.checkDelegate(l,2,out a1);
			System.Int32 ret=self.Update(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Timeout(System.IntPtr l) {
		try {
			// argc counts the instance too. So argc 2 means only an action was given, 3 adds an
			// int, and 4 adds an int and a bool.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			if(argc==2){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 ret=self.Timeout(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(argc==3){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 ret=self.Timeout(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(argc==4){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				System.Int32 ret=self.Timeout(a1,a2,a3);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Reached for any argument count other than 2, 3 or 4. The mismatch is reported as a
			// false flag and text, not as a Lua error.
			pushValue(l, false);
			LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Interval(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// argc 3 is instance, action and int, the only three-value overload, so no type check
			// is needed.
			if(argc==3){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 ret=self.Interval(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Two overloads take four values and differ only in the last one. matchType from index
			// 2 tells them apart: for example, proxy:Interval(f, 100, 5) takes this branch, while
			// proxy:Interval(f, 100, true) fails here and takes the next.
			if(matchType(l,argc,2,typeof(System.Action),typeof(System.Int32),typeof(System.Int32))){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Int32 ret=self.Interval(a1,a2,a3);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			if(matchType(l,argc,2,typeof(System.Action),typeof(System.Int32),typeof(System.Boolean))){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				System.Int32 ret=self.Interval(a1,a2,a3);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(argc==5){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Int32 a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Boolean a4;
				checkType(l,5,out a4);
				System.Int32 ret=self.Interval(a1,a2,a3,a4);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			pushValue(l, false);
			LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int Remove(System.IntPtr l) {
		try {
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// Remove is chosen by the type at index 2: a function removes by action, and a number
			// removes by id.
			if(matchType(l,argc,2,typeof(System.Action))){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Action a1;
				SLua.LuaDelegation.checkDelegate(l,2,out a1);
				System.Boolean ret=self.Remove(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			if(matchType(l,argc,2,typeof(System.Int32))){
				Spark.Scheduler.Proxy self=(Spark.Scheduler.Proxy)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				// The id is passed by ref, and its value after the call is returned to Lua as a
				// third result.
				System.Boolean ret=self.Remove(ref a1);
				pushValue(l,true);
				pushValue(l,ret);
				pushValue(l,a1);
				return 3;
			}
			pushValue(l, false);
			LuaInterface.LuaDLL.lua_pushstring(l, "No matched override function to call");
			return 2;
		}
		catch(System.Exception e) {
			return error(l, e);
		}
	}
	/// <summary>
	/// getTypeTable has to run first so the addMember calls fill that table. createTypeMetatable
	/// runs last to finish the type.
	/// </summary>
	static public void reg(System.IntPtr l) {
		getTypeTable(l,"Spark.Scheduler.Proxy");
		addMember(l,Update);
		addMember(l,Timeout);
		addMember(l,Interval);
		addMember(l,Remove);
		createTypeMetatable(l,constructor, typeof(Spark.Scheduler.Proxy),typeof(Spark.Disposable));
	}
}
