/*
 * Exposes the Server struct to Lua through SLua as a constructor plus a getter and a setter for
 * sixteen fields, all wired up by reg. Every callback follows one protocol: it pushes true as a
 * success flag before any result, returns the number of values it pushed, and turns any exception
 * into a Lua error through error(l,e). Because Server is a value type, Lua holds its own copy.
 * Getters read a copy from argument 1. Setters change a copy and must write it back with setBack
 * before the Lua-side value sees the change.
 */
using System;
using SLua;
using LuaInterface;
/// <summary>
/// Holds only static callbacks and one registration method, so it keeps no state between calls;
/// everything a callback needs comes from the Lua stack l.
/// </summary>
public class Lua_Spark_External_SparkSDK_Server : LuaObject {
	/// <summary>
	/// Builds a default Server with no arguments and hands it to Lua, so any fields not set
	/// afterwards keep their default values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			Spark.External.SparkSDK.Server o;
				o=new Spark.External.SparkSDK.Server();
			pushValue(l,true);
			pushValue(l,o);
			// Two values are pushed, the success flag and then the new struct, so the count
			// returned must be 2 or Lua would drop the struct.
			return 2;
		}
		catch(Exception e) {
			// error(l,e) produces the return value for the failure path, so the caller gets an
			// error result instead of a half-built value.
			return error(l,e);
		}
	}
	/// <summary>
	/// Getter pattern shared by every get_ method below: read the struct at argument 1 and push the
	/// flag followed by one field value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_id(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			// Argument 1 is the receiver; checkValueType copies the Server out of the Lua value
			// into the local self, so reading it cannot change the Lua side.
			checkValueType(l,1,out self);
			pushValue(l,true);
			// The field value is pushed after the flag, so Lua receives it as the second of the
			// two returned values.
			pushValue(l,self.id);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Setter pattern shared by every set_ method below: argument 1 is the struct and argument 2 is
	/// the new value for one field.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_id(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			// self is a local copy of the struct, not a reference to the value Lua holds.
			checkValueType(l,1,out self);
			System.String v;
			// Argument 2 is read before anything is assigned, so a failure here reaches the catch
			// while the Lua value is still untouched.
			checkType(l,2,out v);
			self.id=v;
			// Without setBack the assignment would change only the local copy in self, and the Lua
			// value would keep its old id.
			setBack(l,self);
			pushValue(l,true);
			// Returns 1 because only the success flag was pushed; an assignment gives Lua no other
			// result.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_productId(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.productId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_productId(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.productId=v;
			// As in every setter, setBack must follow the assignment, because writing it back
			// first would push the unchanged copy.
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_regionId(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.regionId);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_regionId(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.regionId=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_runningStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.runningStatus);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_runningStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.runningStatus=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_onlineStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.onlineStatus);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_onlineStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.onlineStatus=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_activitiesStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.activitiesStatus);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_activitiesStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.activitiesStatus=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverName(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverName);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverName(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.serverName=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverHost(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverHost);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverHost(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			// serverHost is read as a string like the other text fields, so a missing write-back
			// would lose it the same way.
			checkType(l,2,out v);
			self.serverHost=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverPort(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverPort);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverPort(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			// serverPort is declared as a string here, not a number, so the setter reads argument
			// 2 with the string overload of checkType.
			checkType(l,2,out v);
			self.serverPort=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverDate(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverDate);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverDate(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			// serverDate is also stored as a string, and no date parsing or checking happens on
			// this path.
			checkType(l,2,out v);
			self.serverDate=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverStatus);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverStatus(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.serverStatus=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverUrl(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverUrl);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverUrl(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.serverUrl=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_serverSort(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.serverSort);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_serverSort(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.serverSort=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mjCheckServer(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			// Like the other getters, this pushes the field exactly as stored and does no
			// conversion.
			pushValue(l,self.mjCheckServer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_mjCheckServer(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			self.mjCheckServer=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_inited(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.inited);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_inited(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			// inited is the only Boolean among these fields, so this setter reads argument 2 as a
			// bool instead of a string.
			System.Boolean v;
			checkType(l,2,out v);
			self.inited=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_initedtime(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			pushValue(l,true);
			pushValue(l,self.initedtime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_initedtime(IntPtr l) {
		Spark.External.SparkSDK.Server self=default(Spark.External.SparkSDK.Server);
		try {
			checkValueType(l,1,out self);
			System.String v;
			checkType(l,2,out v);
			// initedtime stays a string even though inited beside it is a bool; the two are set
			// independently and nothing here keeps them in step.
			self.initedtime=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers the type with one Lua state. The getTypeTable call must come first, then the
	/// addMember calls, with createTypeMetatable last to finish the type.
	/// </summary>
	static public void reg(IntPtr l) {
		// The table is keyed by the full type name, and Lua scripts reach the type through that
		// name.
		getTypeTable(l,"Spark.External.SparkSDK.Server");
		// The trailing true marks each entry as an instance property, so obj.id in Lua calls
		// get_id on read and set_id on assignment.
		addMember(l,"id",get_id,set_id,true);
		addMember(l,"productId",get_productId,set_productId,true);
		addMember(l,"regionId",get_regionId,set_regionId,true);
		addMember(l,"runningStatus",get_runningStatus,set_runningStatus,true);
		addMember(l,"onlineStatus",get_onlineStatus,set_onlineStatus,true);
		addMember(l,"activitiesStatus",get_activitiesStatus,set_activitiesStatus,true);
		addMember(l,"serverName",get_serverName,set_serverName,true);
		addMember(l,"serverHost",get_serverHost,set_serverHost,true);
		addMember(l,"serverPort",get_serverPort,set_serverPort,true);
		addMember(l,"serverDate",get_serverDate,set_serverDate,true);
		addMember(l,"serverStatus",get_serverStatus,set_serverStatus,true);
		addMember(l,"serverUrl",get_serverUrl,set_serverUrl,true);
		addMember(l,"serverSort",get_serverSort,set_serverSort,true);
		addMember(l,"mjCheckServer",get_mjCheckServer,set_mjCheckServer,true);
		addMember(l,"inited",get_inited,set_inited,true);
		// This is the last of the sixteen property entries, and each pairs a getter with the
		// setter defined above it.
		addMember(l,"initedtime",get_initedtime,set_initedtime,true);
		// Passing constructor lets Lua create a Server by calling the type, and System.ValueType
		// as the parent records that it is a struct, which is why setters need setBack.
		LuaObject.createTypeMetatable(l,constructor, typeof(Spark.External.SparkSDK.Server),typeof(System.ValueType));
	}
}
