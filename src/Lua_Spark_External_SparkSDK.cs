/*
 * Exposes the static SparkSDK API and its callback fields to Lua scripts through SLua. Each
 * wrapper reads its arguments from the Lua stack by position, calls the matching SparkSDK member,
 * then pushes true followed by any result. The int it returns tells Lua how many values were
 * pushed. Methods with several C# overloads choose one by counting the stack arguments. Callback
 * fields are wrapped by setters that assign, add or remove a handler. reg must run against a Lua
 * state before any of these names can be reached from script, and it places all of them in a
 * single type table.
 */
using System;
using LuaInterface;
using SLua;
using Spark.External;
/// <summary>
/// Static binding class. The LuaObject base supplies pushValue, checkType, checkEnum, error and the
/// registration helpers used below.
/// </summary>
public class Lua_Spark_External_SparkSDK : LuaObject {
	/// <summary>
	/// The attribute marks each wrapper as a callback invoked from native Lua code, so its
	/// signature must stay (IntPtr) returning int.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			SparkSDK o;
			o=new SparkSDK();
			// The leading true is the status convention shared by every wrapper here. Lua receives
			// (true, results...) on success.
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			// Any exception, including a failed argument check, is turned into a Lua-side error by
			// error(l,e) instead of escaping into native code.
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Login_s(IntPtr l) {
		try {
			// lua_gettop gives the number of arguments on the stack, so Login(ok, err) from Lua
			// gives argc == 2.
			int argc = LuaDLL.lua_gettop(l);
			if(argc==2){
				// Converts the Lua function at slot 1 into the C# delegate type. If the slot holds
				// the wrong kind of value, the exception is caught below.
				LuaDelegation.checkDelegate(l,1,out SparkSDK.LoginSuccessDelegate a1);
				LuaDelegation.checkDelegate(l,2,out SparkSDK.ErrorDelegate a2);
				SparkSDK.Login(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(argc==3){
				// Example: with three args the first must be a boolean. A call such as Login(f,
				// ok, err) then fails type checking and goes to the catch block instead of to
				// another overload.
				checkType(l,1,out bool a1);
				LuaDelegation.checkDelegate(l,2,out SparkSDK.LoginSuccessDelegate a2);
				LuaDelegation.checkDelegate(l,3,out SparkSDK.ErrorDelegate a3);
				SparkSDK.Login(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			else if(argc==4){
				checkType(l,1,out string a1);
				checkType(l,2,out string a2);
				LuaDelegation.checkDelegate(l,3,out SparkSDK.LoginSuccessDelegate a3);
				LuaDelegation.checkDelegate(l,4,out SparkSDK.ErrorDelegate a4);
				SparkSDK.Login(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			// No branch matched, for example Login with 1 or 5 arguments. No exception is raised
			// here: Lua gets (false, message) and two values are reported.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Logout_s(IntPtr l) {
		try {
			LuaDelegation.checkDelegate(l,1,out SparkSDK.VoidDelegate a1);
			SparkSDK.Logout(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Register_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			checkType(l,2,out string a2);
			LuaDelegation.checkDelegate(l,3,out SparkSDK.LoginSuccessDelegate a3);
			LuaDelegation.checkDelegate(l,4,out SparkSDK.ErrorDelegate a4);
			SparkSDK.Register(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int BindAccount_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			checkType(l,2,out string a2);
			checkType(l,3,out string a3);
			LuaDelegation.checkDelegate(l,4,out SparkSDK.LoginSuccessDelegate a4);
			LuaDelegation.checkDelegate(l,5,out SparkSDK.ErrorDelegate a5);
			SparkSDK.BindAccount(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SwitchAccount_s(IntPtr l) {
		try {
			LuaDelegation.checkDelegate(l,1,out SparkSDK.LoginSuccessDelegate a1);
			LuaDelegation.checkDelegate(l,2,out SparkSDK.ErrorDelegate a2);
			SparkSDK.SwitchAccount(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetServerList_s(IntPtr l) {
		try {
			LuaDelegation.checkDelegate(l,1,out SparkSDK.GetServerListDelegate a1);
			SparkSDK.GetServerList(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int InitServer_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			LuaDelegation.checkDelegate(l,2,out SparkSDK.InitServerDelegate a2);
			SparkSDK.InitServer(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Purchase_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Example: Purchase("a","b","c",5,done,fail) has argc 6. Slot 4 is read as an int, and
			// slots 5 and 6 as the complete and error delegates.
			if(argc==6){
				checkType(l,1,out string a1);
				checkType(l,2,out string a2);
				checkType(l,3,out string a3);
				checkType(l,4,out int a4);
				LuaDelegation.checkDelegate(l,5,out SparkSDK.PurchaseCompleteDelegate a5);
				LuaDelegation.checkDelegate(l,6,out SparkSDK.PurchaseErrorDelegate a6);
				SparkSDK.Purchase(a1,a2,a3,a4,a5,a6);
				pushValue(l,true);
				return 1;
			}
			else if(argc==7){
				checkType(l,1,out string a1);
				checkType(l,2,out string a2);
				checkType(l,3,out string a3);
				checkType(l,4,out int a4);
				checkType(l,5,out int a5);
				LuaDelegation.checkDelegate(l,6,out SparkSDK.PurchaseCompleteDelegate a6);
				LuaDelegation.checkDelegate(l,7,out SparkSDK.PurchaseErrorDelegate a7);
				SparkSDK.Purchase(a1,a2,a3,a4,a5,a6,a7);
				pushValue(l,true);
				return 1;
			}
			else if(argc==8){
				checkType(l,1,out string a1);
				checkType(l,2,out string a2);
				checkType(l,3,out string a3);
				checkType(l,4,out int a4);
				checkType(l,5,out int a5);
				checkType(l,6,out int a6);
				LuaDelegation.checkDelegate(l,7,out SparkSDK.PurchaseCompleteDelegate a7);
				LuaDelegation.checkDelegate(l,8,out SparkSDK.PurchaseErrorDelegate a8);
				SparkSDK.Purchase(a1,a2,a3,a4,a5,a6,a7,a8);
				pushValue(l,true);
				return 1;
			}
			// Any other count, for example 5 or 9 arguments, returns (false, message) without
			// calling SparkSDK.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SubmitRoleInfo_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==4){
				// checkEnum converts the Lua value at slot 1 into SparkSDK.GamePhase. A value that
				// cannot be converted raises an exception that the catch handles.
				checkEnum<SparkSDK.GamePhase>(l,1,out SparkSDK.GamePhase a1);
				checkType(l,2,out string a2);
				checkType(l,3,out string a3);
				checkType(l,4,out string a4);
				SparkSDK.SubmitRoleInfo(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			else if(argc==7){
				checkEnum<SparkSDK.GamePhase>(l,1,out SparkSDK.GamePhase a1);
				checkType(l,2,out string a2);
				checkType(l,3,out string a3);
				checkType(l,4,out string a4);
				checkType(l,5,out string a5);
				checkType(l,6,out string a6);
				checkType(l,7,out string a7);
				SparkSDK.SubmitRoleInfo(a1,a2,a3,a4,a5,a6,a7);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OpenURL_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			SparkSDK.OpenURL(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetOpenUUID_s(IntPtr l) {
		try {
			var ret=SparkSDK.GetOpenUUID();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int HasUserCenter_s(IntPtr l) {
		try {
			var ret=SparkSDK.HasUserCenter();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ShowUserCenter_s(IntPtr l) {
		try {
			SparkSDK.ShowUserCenter();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SendLevelAFE_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			SparkSDK.SendLevelAFE(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SendCharacterAFE_s(IntPtr l) {
		try {
			SparkSDK.SendCharacterAFE();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SendOtherAFE_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			checkType(l,2,out string a2);
			SparkSDK.SendOtherAFE(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetSystemLocation_s(IntPtr l) {
		try {
			var ret=SparkSDK.GetSystemLocation();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetSDKLocation_s(IntPtr l) {
		try {
			var ret=SparkSDK.GetSDKLocation();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetSDKLocation_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			SparkSDK.SetSDKLocation(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetSystemLang_s(IntPtr l) {
		try {
			var ret=SparkSDK.GetSystemLang();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetSDKLang_s(IntPtr l) {
		try {
			var ret=SparkSDK.GetSDKLang();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetSDKLang_s(IntPtr l) {
		try {
			checkType(l,1,out string a1);
			SparkSDK.SetSDKLang(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int InitSDK_s(IntPtr l) {
		try {
			SparkSDK.InitSDK();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onLogout(IntPtr l) {
		try {
			// checkDelegate returns an operation code along with the delegate: 0 replaces the
			// field, 1 combines with +=, and 2 removes with -=.
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.VoidDelegate v);
			// Assignment with op 0 drops any handlers already attached, including ones added from
			// C#. Op 1 keeps them.
			if(op==0) SparkSDK.onLogout=v;
			else if(op==1) SparkSDK.onLogout+=v;
			else if(op==2) SparkSDK.onLogout-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onWebClose(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.VoidDelegate v);
			if(op==0) SparkSDK.onWebClose=v;
			else if(op==1) SparkSDK.onWebClose+=v;
			else if(op==2) SparkSDK.onWebClose-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onGetServerList(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.GetServerListDelegate v);
			if(op==0) SparkSDK.onGetServerList=v;
			else if(op==1) SparkSDK.onGetServerList+=v;
			else if(op==2) SparkSDK.onGetServerList-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onInitServer(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.InitServerDelegate v);
			if(op==0) SparkSDK.onInitServer=v;
			else if(op==1) SparkSDK.onInitServer+=v;
			else if(op==2) SparkSDK.onInitServer-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onLoginError(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.ErrorDelegate v);
			if(op==0) SparkSDK.onLoginError=v;
			else if(op==1) SparkSDK.onLoginError+=v;
			else if(op==2) SparkSDK.onLoginError-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onLoginSuccess(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.LoginSuccessDelegate v);
			if(op==0) SparkSDK.onLoginSuccess=v;
			else if(op==1) SparkSDK.onLoginSuccess+=v;
			else if(op==2) SparkSDK.onLoginSuccess-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onPurchaseError(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.PurchaseErrorDelegate v);
			if(op==0) SparkSDK.onPurchaseError=v;
			else if(op==1) SparkSDK.onPurchaseError+=v;
			else if(op==2) SparkSDK.onPurchaseError-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onPurchaseSuccess(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.PurchaseSuccessDelegate v);
			if(op==0) SparkSDK.onPurchaseSuccess=v;
			else if(op==1) SparkSDK.onPurchaseSuccess+=v;
			else if(op==2) SparkSDK.onPurchaseSuccess-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onPurchaseComplete(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.PurchaseCompleteDelegate v);
			if(op==0) SparkSDK.onPurchaseComplete=v;
			else if(op==1) SparkSDK.onPurchaseComplete+=v;
			else if(op==2) SparkSDK.onPurchaseComplete-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onSMSPaySuccess(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.SMSPaySuccessDelegate v);
			if(op==0) SparkSDK.onSMSPaySuccess=v;
			else if(op==1) SparkSDK.onSMSPaySuccess+=v;
			else if(op==2) SparkSDK.onSMSPaySuccess-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onSMSPayError(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.ErrorDelegate v);
			if(op==0) SparkSDK.onSMSPayError=v;
			else if(op==1) SparkSDK.onSMSPayError+=v;
			else if(op==2) SparkSDK.onSMSPayError-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onSMSPayCancel(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.VoidDelegate v);
			if(op==0) SparkSDK.onSMSPayCancel=v;
			else if(op==1) SparkSDK.onSMSPayCancel+=v;
			else if(op==2) SparkSDK.onSMSPayCancel-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onReceiveUnhandledMessage(IntPtr l) {
		try {
			int op=LuaDelegation.checkDelegate(l,2,out SparkSDK.ReceiveUnhandledMessageDelegate v);
			if(op==0) SparkSDK.onReceiveUnhandledMessage=v;
			else if(op==1) SparkSDK.onReceiveUnhandledMessage+=v;
			else if(op==2) SparkSDK.onReceiveUnhandledMessage-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e){
			return error(l,e);
		}
	}

	/// <summary>
	/// Registers every wrapper under the Lua name Spark.External.SparkSDK. A wrapper that is not
	/// added here cannot be reached from Lua.
	/// </summary>
	static public void reg(IntPtr l) {
		// Opens the type table for the full type name. The addMember calls that follow fill that
		// table, so this call must come first.
		getTypeTable(l,"Spark.External.SparkSDK");
		// Method wrappers are added by delegate alone.
		addMember(l,Login_s);
		addMember(l,Logout_s);
		addMember(l,Register_s);
		addMember(l,BindAccount_s);
		addMember(l,SwitchAccount_s);
		addMember(l,GetServerList_s);
		addMember(l,InitServer_s);
		addMember(l,Purchase_s);
		addMember(l,SubmitRoleInfo_s);
		addMember(l,OpenURL_s);
		addMember(l,GetOpenUUID_s);
		addMember(l,HasUserCenter_s);
		addMember(l,ShowUserCenter_s);
		addMember(l,SendLevelAFE_s);
		addMember(l,SendCharacterAFE_s);
		addMember(l,SendOtherAFE_s);
		addMember(l,GetSystemLocation_s);
		addMember(l,GetSDKLocation_s);
		addMember(l,SetSDKLocation_s);
		addMember(l,GetSystemLang_s);
		addMember(l,GetSDKLang_s);
		addMember(l,SetSDKLang_s);
		addMember(l,InitSDK_s);
		// Callback fields are registered by explicit name with null in place of a getter, so Lua
		// can only set or combine these handlers and gets no getter for them.
		addMember(l,"onLogout",null,set_onLogout,false);
		addMember(l,"onWebClose",null,set_onWebClose,false);
		addMember(l,"onGetServerList",null,set_onGetServerList,false);
		addMember(l,"onInitServer",null,set_onInitServer,false);
		addMember(l,"onLoginError",null,set_onLoginError,false);
		addMember(l,"onLoginSuccess",null,set_onLoginSuccess,false);
		addMember(l,"onPurchaseError",null,set_onPurchaseError,false);
		addMember(l,"onPurchaseSuccess",null,set_onPurchaseSuccess,false);
		addMember(l,"onPurchaseComplete",null,set_onPurchaseComplete,false);
		addMember(l,"onSMSPaySuccess",null,set_onSMSPaySuccess,false);
		addMember(l,"onSMSPayError",null,set_onSMSPayError,false);
		addMember(l,"onSMSPayCancel",null,set_onSMSPayCancel,false);
		addMember(l,"onReceiveUnhandledMessage",null,set_onReceiveUnhandledMessage,false);
		// Runs last and attaches the constructor and the SparkSDK type to the table built above.
		createTypeMetatable(l,constructor, typeof(SparkSDK));
	}
}
