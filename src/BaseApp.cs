/*
 * Static application lifecycle. Init logs state, starts the download, bundle, shader and time
 * managers, creates the FPS counter and then subscribes to App's frame, GUI, pause and quit
 * events. Each update checks whether a timed GC is due, advances time and FPS and saves prefs.
 * Late update drives AssetDestroyer and AssetBundleManager, and OnGUI draws a version/FPS label.
 * _time_next_gc is shared by CheckGC and both unload methods. ParseConfig picks path and version
 * strings from an id-range table.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using resource;

public static class BaseApp
{
    public static event Action OnAppFocusPauseEvent;
    /// <summary>
    /// fps is created before InitEventHandlers, so the first OnUpdate finds it non-null.
    /// </summary>
    internal static void Init()
    {
		Log.LogGameState("BaseApp.Init");
		if (Log.EnableGameState)
			MySystemInfo.DumpAllInfo();

        DownloadManager.Init();
        BundleManager.Init();
        ShaderManager.Init();
        TimeUtils.Init();

        fps = new FpsEx(150);

        InitEventHandlers();
    }

    //--comm--;
    public static void CheckGC()
    {
        if (Time.time > _time_next_gc)
        {
            Task.Run(UnloadUnusedAndGC());
        }
    }
    /// <summary>
    /// Logs memory before and after GC.Collect and the awaited UnloadUnusedAssets, plus the elapsed
    /// time. The next run is pushed 180 seconds out.
    /// </summary>
    public static IEnumerator UnloadUnusedAndGC()
    {
        float time_start = Time.time;
        int cd = 180;
        _time_next_gc = time_start + cd;

        var sb = new StringBuilder();
        sb.Append("UnloadUnusedAndGC");
        sb.Append(GetMemoryInfo(", mem1:"));

        GC.Collect();
        var op = Resources.UnloadUnusedAssets();
        while (!op.isDone)
            yield return null;

        sb.Append(GetMemoryInfo(", mem2:"));
        sb.AppendFormat(", time:{0}", Time.time - time_start);
        Log.LogInfo(sb.ToString());
    }
    //立即执行 不用延迟了
    public static void UnloadUnusedAndGC_Fast()
    {
        float time_start = Time.time;
        int cd = 180;
        _time_next_gc = time_start + cd;

        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Values are whole megabytes by integer division: 52428800 bytes shows as 50. The format is
    /// prefix, managed heap, then profiler allocated/reserved.
    /// </summary>
    public static string GetMemoryInfo(string prefix)
    {
        int div = 1024 * 1024;
        return string.Format("{0}{1},{2}/{3}", prefix, GC.GetTotalMemory(false) / div, (long)Profiler.GetTotalAllocatedMemory() / div, (long)Profiler.GetTotalReservedMemory() / div);
    }

    private static void InitEventHandlers()
    {
        App.PrepUpdateEvent += OnPrepUpdate;
        App.UpdateEvent += OnUpdate;
        App.LateUpdateEvent += OnLateUpdate;
        App.OnGUIEvent += OnGUI;
        App.OnApplicationPauseEvent += OnAppPause;
        App.OnApplicationQuitEvent += OnAppQuit;
    }

    private static void OnPrepUpdate()
    {

    }

    private static void OnUpdate()
    {
        CheckGC();
        TimeUtils.UpdateFrame();
        fps.Update();
        //自动保存;
        MyPlayerPrefs.Save();
    }

    private static void OnLateUpdate()
    {
		AssetDestroyer.Update();
		resource.AssetBundleManager.Update();
    }

    private static void OnGUI()
    {
        DrawVersion();
    }

    public static bool is_app_pause;
    /// <summary>
    /// The flag is stored before the event fires, so subscribers can read is_app_pause.
    /// </summary>
    private static void OnAppPause(bool pause)
    {
        Log.LogInfo("OnAppPause, pause=" + pause);
        is_app_pause = pause;
        {
            if (OnAppFocusPauseEvent != null)
            {
                OnAppFocusPauseEvent();
            }
        }
		
    }

    /// <summary>
    /// Cancels downloads, clears bundles, runs the destroyer once more so pending destroys happen,
    /// then saves prefs.
    /// </summary>
    private static void OnAppQuit()
    {
        Log.LogInfo("OnAppQuit");
        resource.DownloadManager.CancelAll();
		AssetBundleManager.Clear();
		AssetDestroyer.Update();
		MyPlayerPrefs.Save();
    }

    //--version
    public static FpsEx fps;
    public static bool DrawVersionEnabled = true;
    private static float _time_next_gc;
    private static GUIStyle _ver_style;
    private static string _fps_prefix;
    public static int VersionBottomSpace;

    /// <summary>
    /// When disabled, draws a clear 10x10 box and restores GUI.color so later GUI drawing keeps its
    /// colour. The style and prefix are built once and cached. The label is bottom-left aligned in
    /// a rect shortened by the scaled VersionBottomSpace, so it sits above that space.
    /// </summary>
    private static void DrawVersion()
    {
        if (!DrawVersionEnabled)
        {
            var color = GUI.color;
            GUI.color = Color.clear;
            GUI.Box(new Rect(0, 0, 10, 10), string.Empty);
            GUI.color = color;
            return;
        }

        if (_ver_style == null)
        {
            var style = _ver_style = new GUIStyle(App.skin.label);
            style.alignment = TextAnchor.LowerLeft;
        }

        if (_fps_prefix == null)
        {
            _fps_prefix = BuilderConfig.GetVersionAndLianYun() + ", fps:";
        }
        string t = _fps_prefix + fps.Fps;

        int space = GUIScale.Scale(VersionBottomSpace);
		Rect rc = new Rect(0, 0, Screen.width, Screen.height - space);
        GUI.Label(rc, t, _ver_style);
    }

    //--download patch files
    public static string GetPlatform_ResIp()
    {
        return string.Empty;
    }

    /// <summary>
    /// Keys are "default", a single id "N" or a range "N-M". The first key in enumeration order
    /// whose bounds parse and contain id wins, else default. With
    /// {"default":"a,1","100-199":"b,2,3"}, id 150 gives b/2/3 and id 50 gives a/1 with res "0".
    /// Unparsable keys are skipped. A value with fewer than two fields returns false with the outs
    /// still null.
    /// </summary>
    public static bool ParseConfig(Dictionary<string, string> dict, int id, out string out_path, out string out_code_ver, out string out_res_ver)
    {
        out_path = out_code_ver = out_res_ver = null;

        string dft_value = null;
        string found_value = null;

        foreach (var kv in dict)
        {
            var k = kv.Key;
            var v = kv.Value;
            if (k == "default")
            {
                //default
                dft_value = v;
                continue;
            }
            //check id
            var pos = k.IndexOf('-');
            string s1, s2;
            if (pos >= 0)
            {
                s1 = k.Substring(0, pos);
                s2 = k.Substring(pos + 1);
            }
            else
            {
                s1 = s2 = k;
            }
            int k_n1, k_n2;
            if (Int32.TryParse(s1, out k_n1) && Int32.TryParse(s2, out k_n2) && k_n1 <= id && id <= k_n2)
            {
                found_value = v;
                break;
            }
        }

        //get value
        string s = found_value != null ? found_value : dft_value;
        if (s == null)
        {
            return false;
        }
        var arr = s.Split(',');
        if (arr.Length < 2)
        {
            return false;
        }
        out_path = arr[0];
        out_code_ver = arr[1];

	    if (arr.Length > 2)
	    {
		    out_res_ver = arr[2];
	    }
	    else
	    {
		    // 这里如果不为空 可能会反复重启游戏.
		    out_res_ver = "0";
	    }
        
	    return true;
    }
}
