/*
 * Tests for App and BaseApp, run through the stubbed engine loop. Each AppTests case calls
 * StartApp to build a fresh boot object, then hooks handlers to App's static events or to the log
 * callback. It steps frames and checks the counts, flags or saved files that result. Because those
 * events, flags and BaseApp.BigLoadingMessage-style settings are static and outlive a test, every
 * subscription or static change is undone in a finally block. BaseAppTests covers BaseApp's GC
 * cooldown, its config-id parsing and the system-info dump, without booting an App first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

public class AppTests
{
    class TestMain : EmptyMain { }

    /// <summary>
    /// The newest boot object; StartApp overwrites it, and later steps in a test reach Config
    /// through it.
    /// </summary>
    static TestMain s_main;

    // A fresh boot object each test (App takes the newest); its first frame runs InitEngine.
    static TestMain StartApp(GUISkin skin = null)
    {
        EngineLoop.Reset();
        Application.persistentDataPath = ResTestUtil.Persist;
        Directory.CreateDirectory(ResTestUtil.Persist);
        var go = new GameObject("main");
        // Config sits on the same object as TestMain, which is why tests fetch it with
        // s_main.GetComponent<Config>().
        go.AddComponent<Config>();
        s_main = go.AddComponent<TestMain>();
        s_main.skin = skin;
        // GUI drawing is switched on only when a skin is passed, so only the skin test exercises
        // the drawing path.
        s_main.DrawGui = skin != null;
        EngineLoop.Step();
        return s_main;
    }

    /// <summary>
    /// An endless iterator that records Time.frameCount each time it is resumed, letting a test
    /// count resumes and see which frames they fell on.
    /// </summary>
    static IEnumerator Count(List<int> frames)
    {
        while (true)
        {
            frames.Add(Time.frameCount);
            yield return 1;
        }
    }

    [Fact]
    public void AppFiresItsFrameEventsAndStepsTasks()
    {
        StartApp();
        Assert.Same(s_main, App.main);
        int updates = 0, lates = 0, fixeds = 0;
        Action u = () => updates++, l = () => lates++, f = () => fixeds++;
        App.UpdateEvent += u; App.LateUpdateEvent += l; App.FixedUpdateEvent += f;
        var frames = new List<int>();
        // Started before the three steps, so the test can tell whether the task also ran once when
        // it was started.
        Task.Run(Count(frames));
        try
        {
            for (int i = 0; i < 3; i++) EngineLoop.Step();
        }
        finally
        {
            App.UpdateEvent -= u; App.LateUpdateEvent -= l; App.FixedUpdateEvent -= f;
        }
        Assert.Equal(3, updates);
        Assert.Equal(3, lates);
        Assert.Equal(3, fixeds);
        // Three steps gave four entries, so the task was resumed once when started and once on
        // each frame.
        Assert.Equal(4, frames.Count);
        // Checks that the task advances one frame per step: if frames[1] is 5, frames[3] must be
        // 7.
        Assert.Equal(frames[1] + 2, frames[3]);
    }

    [Fact]
    public void AppScalesItsSkinAndDrawsTheLoadingScreenAndVersion()
    {
        var skin = new GUISkin();
        skin.label.fontSize = 20;
        var errors = new List<string>();
        // Collects everything but plain Log entries, so any warning, error or exception during
        // boot or drawing fails the test.
        Application.LogCallback cb = (c, st, t) => { if (t != LogType.Log) errors.Add(c); };
        Application.logMessageReceived += cb;
        // A static template containing "{1/2}"; it is cleared in finally so later tests boot
        // without a loading message.
        App.BigLoadingMessage = "loading {1/2}";
        try
        {
            StartApp(skin);
            EngineLoop.RunFrames(2);
        }
        finally
        {
            Application.logMessageReceived -= cb;
            App.BigLoadingMessage = null;
        }
        Assert.Empty(errors);
        // The label font of 20 is expected to have been scaled through GUIScale.Scale, not left at
        // its raw size.
        Assert.Equal(GUIScale.Scale(20), skin.label.fontSize);
    }

    [Fact]
    public void AFailingHandlerIsHandledAndTheNextFrameGoesOn()
    {
        StartApp();
        int updates = 0;
        // The handler throws on every call, so a count of 2 after two steps shows that the first
        // throw neither stopped the loop nor unsubscribed the handler.
        Action bad = () => { updates++; throw new InvalidOperationException("bad handler"); };
        App.UpdateEvent += bad;
        try
        {
            EngineLoop.Step();
            EngineLoop.Step();
        }
        finally
        {
            App.UpdateEvent -= bad;
        }
        Assert.Equal(2, updates);
    }

    [Fact]
    public void TheConfigsTraceFlagsReachLogAndWWWLoaderEx()
    {
        StartApp();
        var config = s_main.GetComponent<Config>();
        config.trace_www = true;
        config.trace_game_state = false;
        // The flags are checked only after a step, because the test expects them to be copied from
        // Config during a frame, not when the field is set.
        EngineLoop.Step();
        Assert.True(WWWLoaderEx.EnableInfo);
        Assert.False(Log.EnableGameState);
        // Flipping both flags the other way shows the values follow Config each frame instead of
        // sticking at their first state.
        config.trace_www = false;
        config.trace_game_state = true;
        EngineLoop.Step();
        Assert.False(WWWLoaderEx.EnableInfo);
        Assert.True(Log.EnableGameState);
    }

    [Fact]
    public void QuitSavesTheConfigIntoThePrefsFile()
    {
        StartApp();
        // A Guid in the name gives each run its own prefs file, so an earlier run's saved values
        // cannot satisfy the asserts.
        string path = Path.Combine(ResTestUtil.Root, "prefs_" + Guid.NewGuid().ToString("N") + ".ini");
        MyPlayerPrefs.Load(path);
        App.SaveAreaConfig("tw");
        s_main.GetComponent<Config>().trace_net = true;
        try
        {
            // Quitting is expected to write the Config fields to the prefs file, with trace_net
            // stored as 1, alongside the area saved just before.
            App.FireOnApplicationQuit();
        }
        finally
        {
            s_main.GetComponent<Config>().trace_net = false;
        }
        string text = File.ReadAllText(path);
        Assert.Contains("trace_net=1", text);
        // Reloading from disk checks the saved file itself: the area comes back as "tw" despite
        // the "cn" default, while the language, never saved here, falls back to the given default.
        MyPlayerPrefs.Load(path);
        Assert.Equal("tw", App.LoadAreaConfig("cn"));
        Assert.Equal("cn", App.LoadLangConfig("cn"));
    }
}

public class BaseAppTests
{
    [Fact]
    public void CleanupRunsOnceAndWaitsItsCooldown()
    {
        ResTestUtil.Setup();
        // A boot's BaseApp, still hooked to App's events, may have run a cleanup on an earlier test's clock.
        typeof(BaseApp).GetField("_time_next_gc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
        // One frame runs after the clock reset so the next cleanup can start from a known time.
        ResTestUtil.Frame();
        var logs = new List<string>();
        Application.LogCallback cb = (c, s, t) => { if (c.StartsWith("UnloadUnusedAndGC")) logs.Add(c); };
        Application.logMessageReceived += cb;
        try
        {
            // Two calls back to back must still give exactly one UnloadUnusedAndGC log, so the
            // second call must not start another cleanup.
            BaseApp.CheckGC();
            BaseApp.CheckGC();
            Assert.True(ResTestUtil.RunUntil(() => logs.Count > 0));
            // Runs 0.2 s longer, with no condition to stop early, so a late second cleanup would
            // still be logged before the count is checked.
            ResTestUtil.RunUntil(() => false, 0.2f);
            Assert.Single(logs);
            // A third call inside the cooldown must add no log.
            BaseApp.CheckGC();
            ResTestUtil.RunUntil(() => false, 0.2f);
            Assert.Single(logs);
        }
        finally
        {
            Application.logMessageReceived -= cb;
        }
    }

    [Fact]
    public void ParseConfigTakesTheFirstMatchingIdElseTheDefault()
    {
        // "x-9" has no number before the dash, and both "3-8" and "5" match id 5, so the first
        // assert shows the bad range is skipped and the earlier entry is taken.
        var dict = new Dictionary<string, string> { ["default"] = "base/,1.0", ["x-9"] = "bad,0", ["3-8"] = "mid/,2.0,7", ["5"] = "five/,3.0" };
        string path, code, res;
        Assert.True(BaseApp.ParseConfig(dict, 5, out path, out code, out res));
        // A third field present in the value becomes res, so "mid/,2.0,7" splits into path "mid/",
        // code "2.0" and res "7".
        Assert.Equal(("mid/", "2.0", "7"), (path, code, res));
        Assert.True(BaseApp.ParseConfig(dict, 20, out path, out code, out res));
        // Id 20 matches no key, so the "default" entry is used, and its missing third field gives
        // res "0".
        Assert.Equal(("base/", "1.0", "0"), (path, code, res));
        // Id 1 matches, but a value with one field cannot give both path and code, and it fails;
        // an empty dictionary, with no default to fall back on, fails too.
        Assert.False(BaseApp.ParseConfig(new Dictionary<string, string> { ["1"] = "only" }, 1, out path, out code, out res));
        Assert.False(BaseApp.ParseConfig(new Dictionary<string, string>(), 1, out path, out code, out res));
    }

    [Fact]
    public void MySystemInfoDumpsTheBuildGraphicsPathsAndSystemInfo()
    {
        var sb = new StringBuilder();
        // GetAllInfo appends to the caller's builder, so the asserts look for labelled lines
        // inside one combined text.
        MySystemInfo.GetAllInfo(sb);
        string s = sb.ToString();
        Assert.Contains("GetVersionAndLianYun:" + BuilderConfig.GetVersionAndLianYun(), s);
        Assert.Contains("persistentDataPath:" + Application.persistentDataPath, s);
        Assert.Contains("flielist-name:" + resource.FileList.Filename, s);
        Assert.Contains("  deviceModel:", s);
        Assert.Contains("MemoryInfo", s);
    }
}
