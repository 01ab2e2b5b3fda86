/*
 * Checks the services seen from Lua and from C#: the SparkSDK login, server, purchase, language
 * and callback slots, the Admob banner manager driven by the "admob" config entry, and the Unity
 * ads manager's result handlers. RunLua runs SDK calls as a module and afterwards clears the
 * static slots a script may have filled. Logged captures the log lines an action writes so the
 * Admob tests can compare them in order. Tests that change Config.cfgs or Advertisement.showResult
 * put the old value back before asserting.
 */
using System;
using System.Collections.Generic;
using Spark.External;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static LuaTests;

public class ServicesTests
{
	// Runs the script as a new module through SparkLua.Run; SDK.x names Spark.External.SparkSDK.x.
	static void RunLua(string script)
	{
		try
		{
			// The prefix lets each script call the SDK as SDK.x.
			Run("local SDK = Spark.External.SparkSDK\n" + script);
		}
		finally
		{
			// The Lua functions die with the next state: no static SDK slot may keep one.
			SparkSDK.onLoginSuccess = null;
			// Cleared in finally so a failing script also leaves no stale Lua function in the
			// slots.
			SparkSDK.onLogout = null;
			SparkSDK.onPurchaseError = null;
		}
	}

	// Runs the action and gives back the log lines it wrote.
	static List<string> Logged(Action action)
	{
		var lines = new List<string>();
		// Only the message text is kept; the stack trace and log type are dropped.
		Application.LogCallback add = (text, stack, type) => lines.Add(text);
		Application.logMessageReceived += add;
		try { action(); }
		finally { Application.logMessageReceived -= add; }
		return lines;
	}

	[Fact]
	public void SdkLoginAnswersSuccessCallback()
	{
		EngineLoop.Reset();
		RunLua(@"
SDK.Login('ann', 'secret', function(uid) named = uid end, function(code, msg) failed = msg end)
SDK.Login(function(uid) guest = uid end, function(code, msg) failed = msg end)
");
		Assert.Equal("ann", Lua("named"));
		// The call without a name and password signs in as a guest with a generated id starting
		// with "guest-".
		Assert.StartsWith("guest-", (string)Lua("guest"));
		// failed stays nil, so neither failure callback ran.
		Assert.Null(Lua("failed"));
	}

	[Fact]
	public void SdkServerEntryFieldsReadAndWrittenBack()
	{
		EngineLoop.Reset();
		RunLua(@"
SDK.InitServer('7', function(s) server = s end)
id, inited = server.id, server.inited
server.serverName = 'Seven'
server.inited = false
name, initedAfter = server.serverName, server.inited
");
		Assert.Equal("7", Lua("id"));
		Assert.Equal(true, Lua("inited"));
		Assert.Equal("Seven", Lua("name"));
		// Fields written from Lua are read back changed, so the script works on the live entry,
		// not on a copy taken by value.
		Assert.Equal(false, Lua("initedAfter"));
	}

	[Fact]
	public void SdkPurchaseAnswersUnpaid()
	{
		EngineLoop.Reset();
		RunLua(@"
SDK.onPurchaseError = function(code, msg) heard = msg end
SDK.Purchase('gems', 'Gems', '', 6, function(order) paid = order end, function(code, msg) errCode, errMsg = code, msg end)
SDK.Purchase('gems', 'Gems', '', 6, 2, 9, function(order) paid = order end, function(code, msg) errCount = (errCount or 0) + 1 end)
");
		Assert.Null(Lua("paid"));
		Assert.Equal(-1L, Lua("errCode"));
		Assert.Contains("not paid", (string)Lua("errMsg"));
		// The failure reaches both the given error callback and the onPurchaseError slot, with the
		// same message.
		Assert.Equal(Lua("errMsg"), Lua("heard"));
		// The longer overload fails too, calling its error callback exactly once.
		Assert.Equal(1L, Lua("errCount"));
	}

	[Fact]
	public void SdkLanguageSetAndReadBack()
	{
		EngineLoop.Reset();
		RunLua(@"
SDK.SetSDKLang('fr')
lang = SDK.GetSDKLang()
");
		Assert.Equal("fr", Lua("lang"));
	}

	// An on* slot takes a Lua function with =, {'+=', f} adds one, {'-=', f} takes one away.
	[Fact]
	public void SdkCallbackSlotsAssignAddAndRemove()
	{
		EngineLoop.Reset();
		RunLua(@"
calls = ''
local function b() calls = calls .. 'b' end
SDK.onLogout = function() calls = calls .. 'a' end
SDK.onLogout = {'+=', b}
SDK.Logout(function() calls = calls .. '.' end)
SDK.onLogout = {'-=', b}
SDK.Logout(nil)
SDK.onLoginSuccess = function(uid) signedIn = uid end
SDK.Register('bo', 'pw', nil, nil)
");
		// The first Logout runs its own callback, then the slot: ".", "a", "b". After b is
		// removed, the second Logout adds only "a", which gives ".aba".
		Assert.Equal(".aba", Lua("calls"));
		// Register signs in and fires onLoginSuccess with the new user name.
		Assert.Equal("bo", Lua("signedIn"));
	}

	[Fact]
	public void AdmobReadsConfigAndShowsAndHidesBanner()
	{
		EngineLoop.Reset();
		var saved = Config.cfgs;
		// The value is a list of key=value pairs joined with &: appId and bannerId fill the
		// manager's ids, and isTest=1 makes the banner load a test ad.
		Config.cfgs = new Dictionary<string, string> { { "admob", "appId=app-1&bannerId=banner-2&isTest=1" } };
		AdmobAdManager ads = null;
		var lines = Logged(() =>
		{
			ads = new GameObject("ads").AddComponent<AdmobAdManager>();
			ads.HideBanner();
			ads.ShowBanner();
		});
		// Restored before the asserts, so a failing assert cannot leave this entry for later
		// tests.
		Config.cfgs = saved;

		Assert.Equal("app-1", ads.appId);
		Assert.Equal("banner-2", ads.unit_Id);
		Assert.Same(ads, AdmobAdManager.Instance);
		Assert.Equal(new[] {
			"MobileAds: initialised for app app-1",
			"BannerView: banner-2 320x50 at Top",
			"BannerView: banner-2 loaded a test ad, shown",
			"HandleAdLoaded event received",
			"BannerView: banner-2 hidden",
			"BannerView: banner-2 shown" }, lines);
	}

	[Fact]
	public void AdmobWithoutBannerIdKeepsItsOwnAndWithoutEntryShowsNoBanner()
	{
		EngineLoop.Reset();
		var saved = Config.cfgs;
		Config.cfgs = new Dictionary<string, string> { { "admob", "appId=app-1" } };
		var lines = Logged(() => new GameObject("ads").AddComponent<AdmobAdManager>());
		Config.cfgs = new Dictionary<string, string>();
		// With an empty config, adding the manager and calling ShowBanner write no lines, so the
		// list holds only the four lines of the first manager.
		lines.AddRange(Logged(() => new GameObject("ads").AddComponent<AdmobAdManager>().ShowBanner()));
		Config.cfgs = saved;

		// Without a bannerId the manager's own is kept; without an admob entry nothing starts.
		Assert.Equal(new[] {
			"MobileAds: initialised for app app-1",
			"BannerView: ca-app-pub-0000000000000000/0000000000 320x50 at Top",
			"BannerView: ca-app-pub-0000000000000000/0000000000 loaded an ad, shown",
			"HandleAdLoaded event received" }, lines);
	}

	[Fact]
	public void LuaShowsAUnityAdAndHearsItFinish()
	{
		EngineLoop.Reset();
		new GameObject("ads").AddComponent<UnityAdManager>().PrepareAd();
		// One frame after PrepareAd, the ad is ready when the script shows it.
		EngineLoop.Step();
		RunLua(@"
local function heard(what) return function() result = what end end
UnityAdManager.Instance:Show('rewardedVideo', heard('finished'), heard('failed'), heard('skipped'))
");
		// showResult defaults to Finished, so only the finished handler runs.
		Assert.Equal("finished", Lua("result"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped, "skipped")]
	[InlineData(ShowResult.Failed, "failed")]
	public void UnityAdShowAnswersTheResultsHandler(ShowResult result, string expected)
	{
		EngineLoop.Reset();
		var ads = new GameObject("ads").AddComponent<UnityAdManager>();
		ads.PrepareAd();
		EngineLoop.Step();
		var heard = new List<string>();
		Advertisement.showResult = result;
		try
		{
			ads.Show("rewardedVideo", () => heard.Add("finished"), () => heard.Add("failed"), () => heard.Add("skipped"));
		}
		finally { Advertisement.showResult = ShowResult.Finished; }
		Assert.Equal(new[] { expected }, heard);
		Assert.Null(ads.onSuc);
		// After a show, both stored handlers are cleared.
		Assert.Null(ads.onFail);
	}

	[Fact]
	public void UnityAdShowBeforeReadyCallsGivenFailed()
	{
		EngineLoop.Reset();
		// Already initialised, so the manager starts no readiness check of its own.
		Advertisement.Initialize("game-1", true);
		var ads = new GameObject("ads").AddComponent<UnityAdManager>();
		var heard = new List<string>();
		ads.Show(null, () => heard.Add("finished"), () => heard.Add("failed"), () => heard.Add("skipped"));
		ads.Show(null, () => heard.Add("finished"), () => heard.Add("failed again"), () => heard.Add("skipped"));
		// Each Show made before the ad is ready calls the failure handler it was given, not one
		// stored from an earlier call.
		Assert.Equal(new[] { "failed", "failed again" }, heard);
	}
}
