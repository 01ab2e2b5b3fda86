/*
 * Exposes four static methods of Spark.FileHelper to Lua through SLua, two that read from the path
 * given as the first Lua argument and two that write to it. Each wrapper pushes true as a success
 * flag ahead of any result and turns exceptions into Lua errors through error(l,e).
 */
using System;
using SLua;
using LuaInterface;
public class Lua_Spark_FileHelper : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ReadBytes_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Byte[] o;
			o=Spark.FileHelper.ReadBytes(a1);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ReadString_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String o;
			o=Spark.FileHelper.ReadString(a1);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int WriteBytes_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Byte[] a2;
			checkType(l,2,out a2);
			// The write wrappers push only the flag and return 1, since WriteBytes and WriteString
			// give back nothing.
			Spark.FileHelper.WriteBytes(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int WriteString_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			Spark.FileHelper.WriteString(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"Spark.FileHelper");
		addMember(l,ReadBytes_s);
		addMember(l,ReadString_s);
		addMember(l,WriteBytes_s);
		addMember(l,WriteString_s);
		// A null constructor gives Lua no way to instantiate the type, so only the four static
		// functions are reachable.
		createTypeMetatable(l,null, typeof(Spark.FileHelper));
	}
}
