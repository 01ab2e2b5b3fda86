/*
 * Runs the game's boot path end to end and checks a few pieces it relies on. Each boot test calls
 * Scene, which writes a config file into the persistent folder pointing res_url at a local HTTP
 * server or at an unused port. Scene also builds the loading-panel hierarchy and the Main object.
 * The test then steps EngineLoop until a condition holds. A handler on
 * Application.logMessageReceived collects every log message, so tests can check which boot
 * milestones were reached. Dispose unhooks the handler, resets the loop and deletes the config
 * file and temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using EasySDK;
using resource;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootTests : IDisposable
{
    // The stand-in resource server's content (stubs/cdn) on 127.0.0.1.
    static LocalHttp Cdn()
    {
        // The server serves the folder that FindRepo locates; each caller disposes it through a
        // using block.
        return new LocalHttp(Path.Combine(FindRepo(), "stubs", "cdn"));
    }

    static string[] Downloads(LocalHttp cdn)
    {
        // Takes the lock that guards the server's request list, then keeps only paths ending in
        // .VERSION. The boot test expects three after a first boot and still three after a second.
        lock (cdn.Paths) return cdn.Paths.Where(p => p.EndsWith(".VERSION")).ToArray();
    }

    static string FindRepo()
    {
        // Walks up from the test output folder until one of its ancestors contains stubs/cdn.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "cdn")))
            dir = dir.Parent;
        return dir.FullName;
    }

    static int FreePort()
    {
        // Port 0 makes the OS pick a free loopback port. Stopping the listener leaves nothing
        // listening there, so a boot aimed at that port fails to connect.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// A fresh folder name for each test instance; Dispose deletes it if a test created it.
    /// </summary>
    readonly string _root = Path.Combine(Path.GetTempPath(), "boot-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Every read and write of this list takes a lock on it.
    /// </summary>
    readonly List<string> _log = new List<string>();
    /// <summary>
    /// Set by Scene. Booted and the panel test read this object's state.
    /// </summary>
    GameObject _panel;

    public BootTests()
    {
        // xUnit builds a new instance for each test, so each test hooks its own handler, and
        // Dispose removes it.
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineLoop.Reset();
        // The config file lives in the shared ResTestUtil.Persist folder, not under _root, so it
        // is deleted here by name.
        File.Delete(Path.Combine(ResTestUtil.Persist, LocalConfig.Filename));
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
        // Matches by prefix, so a message only counts when it starts with the given text.
        lock (_log) return _log.Count(l => l.StartsWith(start));
    }

    // The boot scene as the example host builds it, the persistent folder pointing res_url at url.
    Main Scene(string url)
    {
        // Clears static state an earlier test may have left. The server-down test relies on
        // Config.cfgs starting null.
        EngineLoop.Reset();
        Config.cfgs = null;
        BaseMM.big_loading = new BigLoadingControl();
        Application.persistentDataPath = ResTestUtil.Persist;   // App keeps its asset path
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, LocalConfig.Filename),
            "res_url=" + url + "zigzag_ab/\n");

        var canvas = new GameObject("Canvas", typeof(RectTransform));
        UnityEngine.Object.DontDestroyOnLoad(canvas);   // kept past the scene load to look at
        // Later assertions find children of this panel by path, such as "title_box/title" and
        // "error".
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
        // Adds Config with game-state tracing on, then Main on the same object, and returns Main.
        boot.AddComponent<Config>().trace_game_state = true;
        var main = boot.AddComponent<Main>();
        main.skin = new GUISkin();
        return main;
    }

    bool Booted()
    {
        // The boot is done only when both hold: the Game scene is active and the loading panel is
        // hidden.
        return SceneManager.GetActiveScene().name == "Game" && !_panel.activeSelf;
    }

    [Fact]
    public void BootsFromMainToTheGameSceneAndASecondBootDownloadsNothing()
    {
        using (var cdn = Cdn())
        {
            Scene(cdn.Url);
            // Clearing the cache forces the first boot to download everything.
            CacheManager.ClearCache();
            Assert.True(EngineLoop.RunUntil(Booted, 30));

            // This value comes from the server's configuration, so seeing it proves the configs
            // were fetched.
            Assert.Equal("cn,tw,en", Config.cfgs["cn-langs"]);
            Assert.Null(MM.game_loader.CheckVersionError);
            Assert.True(Logged("BaseMain.Start"));
            Assert.True(BaseAppLoader.InitSharedAssetsOK);

            // The three bundles must be in the asset cache, and the file list written there must
            // list exactly three entries.
            var assets = CacheManager.GetAssetPath();
            foreach (var rel in new[] { "icons/icon_gold.ab", "prefab/ui_loading.ab", "data/notice.ab" })
                Assert.True(File.Exists(Path.Combine(assets, rel)), rel);
            Assert.False(File.Exists(Path.Combine(assets, "icons/icon_gem.ab")));   // res_ver 1.03 > 1.02
            var listed = FileListUtils.ParseFilelist("", File.ReadAllText(Path.Combine(assets, "filelist.txt")), null);
            Assert.Equal(3, listed.Count);
            // On failure the message prints every path the server was asked for.
            Assert.True(3 == Downloads(cdn).Length, string.Join("\n", cdn.Paths));

            // The second start's base loader (BaseApp.Init runs once a process): the cache on disk
            // is read again and nothing is downloaded.
            int scenes = Count("SceneLoader.LoadScene, done");
            // StartBase shows the panel at once. The test then waits for it to hide, expects
            // exactly one more finished scene load, and expects no new downloads.
            BaseMM.base_loader.StartBase();
            Assert.True(_panel.activeSelf);
            Assert.True(EngineLoop.RunUntil(() => !_panel.activeSelf, 30));
            Assert.True(BaseAppLoader.InitSharedAssetsOK);
            Assert.Equal(scenes + 1, Count("SceneLoader.LoadScene, done"));
            Assert.True(3 == Downloads(cdn).Length, string.Join("\n", cdn.Paths));
        }
    }

    [Fact]
    public void AnotherMajorMinorRaisesTheDownloadDialogAndStops()
    {
        string local = BuilderConfig.local_version;
        // Version 1.1.0 differs from the server's version in major.minor. The old value is
        // restored in finally so later tests are unaffected.
        BuilderConfig.local_version = "1.1.0";
        try
        {
            using (var cdn = Cdn())
            {
                Scene(cdn.Url);
                // After the dialog is logged, ten more frames let it finish opening before it is
                // inspected.
                Assert.True(EngineLoop.RunUntil(() => Logged("GameLoaderControl call ShowDialog"), 30));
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
            // The dialog is still open after the test, so its callback is cleared to stop it
            // running later.
            if (EasyTools.openDialog != null)
                EasyTools.openDialog.callback = null;
        }
    }

    [Fact]
    public void ServerDownShowsTheReconnectOverlay()
    {
        // Nothing listens on this port, so the first request fails.
        Scene("http://127.0.0.1:" + FreePort() + "/");
        Assert.True(EngineLoop.RunUntil(() => Logged("ShowLoadError"), 30));
        EngineLoop.RunFrames(10);

        // The configs were never loaded, and no message containing "Exception" was logged.
        Assert.Null(Config.cfgs);
        Assert.False(Logged("BaseMain.Start"));
        lock (_log) Assert.DoesNotContain(_log, l => l.Contains("Exception"));   // the boot stops there
    }

    [Fact]
    public void BigLoadingPanelShowsTextsSetBeforeShow()
    {
        // Scene is called only to build the panel hierarchy; the unused port is never reached in
        // this test.
        Scene("http://127.0.0.1:" + FreePort() + "/");
        var panel = new loading.BigLoadingPanel();
        panel.Title = "Title";
        panel.Error = "Error";
        panel.Show(true);

        Assert.Equal("Title", _panel.transform.Find("title_box/title").GetComponent<Text>().text);
        Assert.Equal("Error", _panel.transform.Find("error").GetComponent<Text>().text);
    }

    [Fact]
    public void VersionNumComparesMajorMinorOnly()
    {
        // Only the first two parts are compared, and each is compared as a number. For "1.10",
        // minor 10 is greater than 2, so 1.2.9 is less. "1.2.10" has the same major.minor, so
        // 1.2.9 is not less.
        var v = new VersionNum("1.2.9");
        Assert.True(v.IsMajorMinorEqual(new VersionNum("1.2.0")));
        Assert.False(v.IsMajorMinorEqual(new VersionNum("1.3.0")));
        Assert.False(v.IsMajorMinorEqual(new VersionNum("2.2.9")));
        Assert.True(v.IsMajorMinorLess(new VersionNum("1.10")));
        Assert.True(v.IsMajorMinorLess(new VersionNum("2.0.0")));
        Assert.False(v.IsMajorMinorLess(new VersionNum("1.2.10")));
        Assert.False(v.IsMajorMinorLess(new VersionNum("0.9.9")));
    }

    [Fact]
    public void LocalIniFileStartsEmptyOnAFirstRunAndSavesItsVersion()
    {
        Directory.CreateDirectory(_root);
        var fname = Path.Combine(_root, "version.txt");
        // Loading a file that doesn't exist gives a null version and doesn't create the file.
        // SetDllVer writes it, so a new instance reads "7" back.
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
