using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using EasySDK;
using resource;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests : IDisposable
{
    // A resource server on 127.0.0.1 serving stubs/cdn; it keeps the paths asked for.
    sealed class CdnServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _root;
        public readonly List<string> Paths = new List<string>();
        public readonly int Port;

        public CdnServer()
        {
            _root = Path.Combine(FindRepo(), "stubs", "cdn");
            Port = FreePort();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
                lock (Paths) Paths.Add(path);
                string file = Path.Combine(_root, path.TrimStart('/'));
                if (File.Exists(file))
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                    ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }

        public string[] Downloads()
        {
            lock (Paths) return Paths.Where(p => p.EndsWith(".VERSION")).ToArray();
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }

    static string FindRepo()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "cdn")))
            dir = dir.Parent;
        return dir.FullName;
    }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    readonly string _root = Path.Combine(Path.GetTempPath(), "boot-tests-" + Guid.NewGuid().ToString("N"));
    readonly List<string> _log = new List<string>();
    GameObject _panel;

    public BootTests()
    {
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        File.Delete(Path.Combine(ResTestUtil.Persist, LocalConfig.Filename));
        // The boot's BaseApp ran a cleanup on this test's clock; the next test's clock starts at 0.
        typeof(BaseApp).GetField("_time_next_gc", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        if (Directory.Exists(_root))
            Directory.Delete(_root, true);
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        lock (_log) _log.Add(condition);
    }

    bool Logged(string start)
    {
        return Count(start) > 0;
    }

    int Count(string start)
    {
        lock (_log) return _log.Count(l => l.StartsWith(start));
    }

    // The boot scene as the example host builds it, the persistent folder pointing res_url at port.
    Main Scene(int port)
    {
        EngineLoop.Reset();
        Config.cfgs = null;
        BaseMM.big_loading = new BigLoadingControl();
        Application.persistentDataPath = ResTestUtil.Persist;   // App keeps its asset path
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, LocalConfig.Filename),
            "res_url=http://127.0.0.1:" + port + "/zigzag_ab/\n");

        var canvas = new GameObject("Canvas", typeof(RectTransform));
        UnityEngine.Object.DontDestroyOnLoad(canvas);   // kept past the scene load to look at
        _panel = new GameObject("big_loading", typeof(RectTransform));
        _panel.transform.SetParent(canvas.transform, false);
        _panel.AddComponent<RawImage>();
        foreach (var name in new[] { "prog_bar", "error", "title_box", "tip1", "tip2", "logo" })
        {
            var child = new GameObject(name, typeof(RectTransform));
            child.transform.SetParent(_panel.transform, false);
            if (name == "prog_bar") child.AddComponent<Slider>();
            else if (name == "logo") child.AddComponent<RawImage>();
            else if (name == "title_box")
            {
                var title = new GameObject("title", typeof(RectTransform));
                title.transform.SetParent(child.transform, false);
                title.AddComponent<Text>();
            }
            else child.AddComponent<Text>();
        }

        var boot = new GameObject("Main");
        boot.AddComponent<Config>().trace_game_state = true;
        var main = boot.AddComponent<Main>();
        main.skin = new GUISkin();
        return main;
    }

    // Frames at the frame rate, so game time keeps up with real time as WWWLoaderEx's time-outs
    // (Time.unscaledTime) expect; EngineLoop.RunUntil runs frames faster than that.
    static bool RunPaced(Func<bool> done, float seconds)
    {
        var sw = Stopwatch.StartNew();
        while (!done())
        {
            if (sw.Elapsed.TotalSeconds > seconds)
                return false;
            EngineLoop.Step();
            Thread.Sleep(33);
        }
        return true;
    }

    bool Booted()
    {
        return SceneManager.GetActiveScene().name == "Game" && !_panel.activeSelf;
    }

    [Fact]
    public void BootsFromMainToTheGameSceneAndASecondBootDownloadsNothing()
    {
        using (var cdn = new CdnServer())
        {
            Scene(cdn.Port);
            CacheManager.ClearCache();
            Assert.True(RunPaced(Booted, 30));

            Assert.Equal("cn,tw,en", Config.cfgs["cn-langs"]);
            Assert.Null(MM.game_loader.CheckVersionError);
            Assert.True(Logged("BaseMain.Start"));
            Assert.True(BaseAppLoader.InitSharedAssetsOK);

            var assets = CacheManager.GetAssetPath();
            foreach (var rel in new[] { "icons/icon_gold.ab", "prefab/ui_loading.ab", "data/notice.ab" })
                Assert.True(File.Exists(Path.Combine(assets, rel)), rel);
            Assert.False(File.Exists(Path.Combine(assets, "icons/icon_gem.ab")));   // res_ver 1.03 > 1.02
            var listed = FileListUtils.ParseFilelist("", File.ReadAllText(Path.Combine(assets, "filelist.txt")), null);
            Assert.Equal(3, listed.Count);
            Assert.True(3 == cdn.Downloads().Length, string.Join("\n", cdn.Paths));

            // The second start's base loader (BaseApp.Init runs once a process): the cache on disk
            // is read again and nothing is downloaded.
            int scenes = Count("SceneLoader.LoadScene, done");
            BaseMM.base_loader.StartBase();
            Assert.True(_panel.activeSelf);
            Assert.True(RunPaced(() => !_panel.activeSelf, 30));
            Assert.True(BaseAppLoader.InitSharedAssetsOK);
            Assert.Equal(scenes + 1, Count("SceneLoader.LoadScene, done"));
            Assert.True(3 == cdn.Downloads().Length, string.Join("\n", cdn.Paths));
        }
    }

    [Fact]
    public void AnotherMajorMinorRaisesTheDownloadDialogAndStops()
    {
        string local = BuilderConfig.local_version;
        BuilderConfig.local_version = "1.1.0";
        try
        {
            using (var cdn = new CdnServer())
            {
                Scene(cdn.Port);
                Assert.True(RunPaced(() => Logged("GameLoaderControl call ShowDialog"), 30));
                EngineLoop.RunFrames(10);

                Assert.Contains("1.1.0", MM.game_loader.CheckVersionError);
                Assert.Equal("New version", EasyTools.openDialog.title);
                Assert.False(Logged("BaseMain.Start"));

                // Cancel (the exit button) opens the dialog again; the game never starts.
                EasyTools.openDialog.Press("cancel");
                Assert.NotNull(EasyTools.openDialog);
            }
        }
        finally
        {
            BuilderConfig.local_version = local;
            if (EasyTools.openDialog != null)
                EasyTools.openDialog.callback = null;
        }
    }

    [Fact]
    public void ServerDownShowsTheReconnectOverlay()
    {
        Scene(FreePort());
        Assert.True(RunPaced(() => Logged("ShowLoadError"), 30));
        EngineLoop.RunFrames(10);

        Assert.Null(Config.cfgs);
        Assert.False(Logged("BaseMain.Start"));
        lock (_log) Assert.DoesNotContain(_log, l => l.Contains("Exception"));   // the boot stops there
    }

    [Fact]
    public void BigLoadingPanelShowsTextsSetBeforeShow()
    {
        Scene(FreePort());
        var panel = new loading.BigLoadingPanel();
        panel.Title = "Title";
        panel.Error = "Error";
        panel.Tip2 = "Tip2";
        panel.Show(true);

        Assert.Equal("Title", _panel.transform.Find("title_box/title").GetComponent<Text>().text);
        Assert.Equal("Error", _panel.transform.Find("error").GetComponent<Text>().text);
        Assert.Equal("Tip2", _panel.transform.Find("tip2").GetComponent<Text>().text);
    }

    [Fact]
    public void VersionNumComparesMajorMinorOnly()
    {
        var v = new VersionNum("1.2.9");
        Assert.True(v.IsMajorMinorEqual(new VersionNum("1.2.0")));
        Assert.False(v.IsMajorMinorEqual(new VersionNum("1.3.0")));
        Assert.False(v.IsMajorMinorEqual(new VersionNum("2.2.9")));
        Assert.True(v.IsMajorMinorLess(new VersionNum("1.10")));
        Assert.True(v.IsMajorMinorLess(new VersionNum("2.0.0")));
        Assert.False(v.IsMajorMinorLess(new VersionNum("1.2.10")));
        Assert.False(v.IsMajorMinorLess(new VersionNum("0.9.9")));
        Assert.Equal("1.2.9", v.ToString());
    }

    [Fact]
    public void LocalIniFileStartsEmptyOnAFirstRunAndSavesItsVersion()
    {
        Directory.CreateDirectory(_root);
        var fname = Path.Combine(_root, "version.txt");
        var first = new LocalIniFile();
        first.Load(fname);
        Assert.Null(first.GetDllVer());
        Assert.False(File.Exists(fname));

        first.SetDllVer("7");
        var next = new LocalIniFile();
        next.Load(fname);
        Assert.Equal("7", next.GetDllVer());
    }
}
