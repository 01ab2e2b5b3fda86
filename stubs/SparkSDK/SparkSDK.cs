// Stand-in for Spark.External.SparkSDK (the publisher's sign-in, server-list and billing SDK): local accounts at once, purchases always unpaid, reports to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Spark.External
{
	public class SparkSDK
	{
		public struct Server
		{
			public string id;
			public string productId;
			public string regionId;
			public string runningStatus;
			public string onlineStatus;
			public string activitiesStatus;
			public string serverName;
			public string serverHost;
			public string serverPort;
			public string serverDate;
			public string serverStatus;
			public string serverUrl;
			public string serverSort;
			public string mjCheckServer;
			public bool inited;
			public string initedtime;
		}

		public enum GamePhase
		{
			CreateRole,
			EnterGame,
			LevelUp,
			ExitGame,
		}

		public delegate void VoidDelegate();
		public delegate void LoginSuccessDelegate(string userId);
		public delegate void ErrorDelegate(int code, string message);
		public delegate void GetServerListDelegate(List<Server> servers);
		public delegate void InitServerDelegate(Server server);
		public delegate void PurchaseCompleteDelegate(string orderId);
		public delegate void PurchaseSuccessDelegate(string orderId);
		public delegate void PurchaseErrorDelegate(int code, string message);
		public delegate void SMSPaySuccessDelegate(string orderId);
		public delegate void ReceiveUnhandledMessageDelegate(string message);

		public static VoidDelegate onLogout;
		public static VoidDelegate onWebClose;
		public static GetServerListDelegate onGetServerList;
		public static InitServerDelegate onInitServer;
		public static ErrorDelegate onLoginError;
		public static LoginSuccessDelegate onLoginSuccess;
		public static PurchaseErrorDelegate onPurchaseError;
		public static PurchaseSuccessDelegate onPurchaseSuccess;
		public static PurchaseCompleteDelegate onPurchaseComplete;
		public static SMSPaySuccessDelegate onSMSPaySuccess;
		public static ErrorDelegate onSMSPayError;
		public static VoidDelegate onSMSPayCancel;
		public static ReceiveUnhandledMessageDelegate onReceiveUnhandledMessage;

		// There is no publisher back end: the signed-in account is a local one.
		static string account = "";
		static string sdkLocation;
		static string sdkLang;

		static string GuestId()
		{
			return "guest-" + Environment.MachineName.ToLowerInvariant();
		}

		/// <summary>
		/// In this stub sign-in always succeeds at once: no password is checked and no error
		/// callback is ever called. A null or empty name gives the guest account built from the
		/// machine name.
		/// </summary>
		static void SignIn(string name, LoginSuccessDelegate success)
		{
			account = String.IsNullOrEmpty(name) ? GuestId() : name;
			Debug.Log("SparkSDK: signed in as " + account);
			if (success != null) success(account);
			if (onLoginSuccess != null) onLoginSuccess(account);
		}

		public static void InitSDK()
		{
			Debug.Log("SparkSDK: initialised (local stand-in, no publisher server)");
		}

		public static void Login(LoginSuccessDelegate success, ErrorDelegate error)
		{
			SignIn(null, success);
		}

		public static void Login(bool auto, LoginSuccessDelegate success, ErrorDelegate error)
		{
			SignIn(auto ? account : null, success);
		}

		public static void Login(string name, string password, LoginSuccessDelegate success, ErrorDelegate error)
		{
			SignIn(name, success);
		}

		public static void Register(string name, string password, LoginSuccessDelegate success, ErrorDelegate error)
		{
			SignIn(name, success);
		}

		public static void BindAccount(string type, string name, string password, LoginSuccessDelegate success, ErrorDelegate error)
		{
			SignIn(name, success);
		}

		public static void SwitchAccount(LoginSuccessDelegate success, ErrorDelegate error)
		{
			SignIn(null, success);
		}

		public static void Logout(VoidDelegate done)
		{
			Debug.Log("SparkSDK: signed out " + account);
			account = "";
			if (done != null) done();
			if (onLogout != null) onLogout();
		}

		/// <summary>
		/// The list handed to both callbacks is always empty in this stub, so no server can be
		/// picked from it.
		/// </summary>
		public static void GetServerList(GetServerListDelegate done)
		{
			List<Server> servers = new List<Server>();
			if (done != null) done(servers);
			if (onGetServerList != null) onGetServerList(servers);
		}

		/// <summary>
		/// Only id, inited and initedtime are filled in. The other fields, such as serverHost and
		/// serverPort, stay null.
		/// </summary>
		public static void InitServer(string id, InitServerDelegate done)
		{
			Server server = new Server();
			server.id = id;
			server.inited = true;
			server.initedtime = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			if (done != null) done(server);
			if (onInitServer != null) onInitServer(server);
		}

		public static void Purchase(string productId, string productName, string extra, int price, PurchaseCompleteDelegate complete, PurchaseErrorDelegate error)
		{
			Unpaid(productId, error);
		}

		public static void Purchase(string productId, string productName, string extra, int price, int count, PurchaseCompleteDelegate complete, PurchaseErrorDelegate error)
		{
			Unpaid(productId, error);
		}

		public static void Purchase(string productId, string productName, string extra, int price, int count, int serverId, PurchaseCompleteDelegate complete, PurchaseErrorDelegate error)
		{
			Unpaid(productId, error);
		}

		// No billing service stands behind this SDK, so nothing is ever paid.
		static void Unpaid(string productId, PurchaseErrorDelegate error)
		{
			string message = "purchase of " + productId + " not paid: no billing service";
			Debug.LogWarning("SparkSDK: " + message);
			if (error != null) error(-1, message);
			if (onPurchaseError != null) onPurchaseError(-1, message);
		}

		public static void SubmitRoleInfo(GamePhase phase, string roleId, string roleName, string roleLevel)
		{
			Debug.Log("SparkSDK: role " + phase + " " + roleId + " " + roleName + " " + roleLevel);
		}

		public static void SubmitRoleInfo(GamePhase phase, string roleId, string roleName, string roleLevel, string serverId, string serverName, string extra)
		{
			Debug.Log("SparkSDK: role " + phase + " " + roleId + " " + roleName + " " + roleLevel + " " + serverId + " " + serverName + " " + extra);
		}

		public static void OpenURL(string url)
		{
			Application.OpenURL(url);
		}

		public static string GetOpenUUID()
		{
			return account;
		}

		/// <summary>
		/// Fixed to false here, to match ShowUserCenter, which only writes a line to the log.
		/// </summary>
		public static bool HasUserCenter()
		{
			return false;
		}

		public static void ShowUserCenter()
		{
			Debug.Log("SparkSDK: no user center");
		}

		public static void SendLevelAFE(string level)
		{
			Debug.Log("SparkSDK: event level " + level);
		}

		public static void SendCharacterAFE()
		{
			Debug.Log("SparkSDK: event character");
		}

		public static void SendOtherAFE(string name, string value)
		{
			Debug.Log("SparkSDK: event " + name + " " + value);
		}

		public static string GetSystemLocation()
		{
			string name = CultureInfo.CurrentCulture.Name;
			return name.Contains("-") ? new RegionInfo(name).TwoLetterISORegionName : "";
		}

		public static string GetSDKLocation()
		{
			return sdkLocation ?? GetSystemLocation();
		}

		public static void SetSDKLocation(string location)
		{
			sdkLocation = location;
		}

		public static string GetSystemLang()
		{
			return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		}

		public static string GetSDKLang()
		{
			return sdkLang ?? GetSystemLang();
		}

		public static void SetSDKLang(string lang)
		{
			sdkLang = lang;
		}
	}
}
