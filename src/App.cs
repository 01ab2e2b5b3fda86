/*
 * A static hub receives the Unity lifecycle calls that EmptyMain forwards and rebroadcasts them as
 * events, so other code subscribes to App instead of owning a MonoBehaviour. InitEngine must run
 * first. It stores the host behaviour, that behaviour's Config component and the GUI skin, and it
 * sets the frame rate and logging hooks. Last, it subscribes App's own per-frame work to
 * UpdateEvent. Each Fire method sends exceptions to MyExpception.HandleException and rethrows only
 * when that returns false. During OnGUI it also draws the built-in loading backdrop and the
 * version label between the two GUI events, switched by the public Draw flags.
 */
using System;
using UnityEngine;

public static class App
{
	public static MonoBehaviour main;
	public static Config config;
    /// <summary>
    /// Both counters are incremented before any handler runs, so handlers see the current frame's
    /// count.
    /// </summary>
    public static int UpdateCount = 0;
    public static int FixedUpdateCount = 0;
	public static GUISkin skin;

    static public event Action PrepUpdateEvent;
    static public event Action UpdateEvent;
    static public event Action LateUpdateEvent;
    static public event Action FixedUpdateEvent;
    static public event Action OnGUIEvent;
    /// <summary>
    /// Handlers on OnGUIEvent2 run after DrawSystemUI, so they draw over the loading backdrop and
    /// version label, while OnGUIEvent handlers end up beneath them.
    /// </summary>
    static public event Action OnGUIEvent2;
    static public event Action<bool> OnApplicationFocusEvent;
    static public event Action<bool> OnApplicationPauseEvent;
    static public event Action OnApplicationQuitEvent;

	static string _asset_path;

	public static bool DrawHealthTipsEnabled = false;
	public static bool DrawBigLoadingEnabled = true;
	public static float DrawBigLoadingAlpha = 1.0f;
	public static bool DrawVersionEnabled = true;

    public static string BigLoadingMessage;

	static ShadowStyle _loading_style;
	static ShadowStyle _health_style;
	static Texture2D _loading_tex;
	static Texture2D _logo_tex;

	static Rect _ver_rc;
	/// <summary>
	/// Font size the version rectangle was last measured with. The starting value of -1 forces a
	/// measurement on the first draw.
	/// </summary>
	static int _ver_fsize = -1;

    /// <summary>
    /// BuilderConfig is initialised before anything else, and the event handlers are attached last,
    /// after AppTime and the skin are ready. The Config component must sit on the same GameObject
    /// as main. DontDestroyOnLoad keeps that object alive across scene loads.
    /// </summary>
    internal static void InitEngine(MonoBehaviour main, GUISkin skin)
    {
        Log.LogInfo("InitEngine");

        CheckEasySDK();
        BuilderConfig.Init();

        App.main = main;
        config = main.GetComponent<Config>();
        App.skin = skin;

        GameObject.DontDestroyOnLoad(main.gameObject);
        Application.targetFrameRate = 30;


        // Unity log messages and exceptions from Task coroutines go to the same handler that the
        // Fire methods use.
        Application.RegisterLogCallback(MyExpception.OnLogCallback);
        Task.ExceptionHandler = MyExpception.HandleException;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        AppTime.Update();
        InitSkin();
        InitEventHandlers();
    }

    static void CheckEasySDK()
    {
    }

    internal static void FireUpdate()
    {
        try {
            UpdateCount++;

            // PrepUpdateEvent shares one try block with UpdateEvent. If a prep handler throws and
            // the exception is handled, UpdateEvent is still skipped for that frame.
            if (PrepUpdateEvent != null) {
                PrepUpdateEvent();
            }

            if (UpdateEvent != null) {
                UpdateEvent();
            }

        } catch (Exception ex) {
            if (!MyExpception.HandleException(ex)) {
                throw;
            }
        }
    }

    internal static void FireLateUpdate()
    {
        try {

            if (LateUpdateEvent != null) {
                LateUpdateEvent();
            }

        } catch (Exception ex) {
            if (!MyExpception.HandleException(ex)) {
                throw;
            }
        }
    }

    internal static void FireFixedUpdate()
    {
        try {
            FixedUpdateCount++;
            if (FixedUpdateEvent != null) {
                FixedUpdateEvent();
            }

        } catch (Exception ex) {
            if (!MyExpception.HandleException(ex)) {
                throw;
            }
        }
    }

    internal static void FireOnGUI()
    {
        try {

            // The skin is reassigned on every GUI pass, so each pass starts from App.skin even if
            // a handler changed GUI.skin.
            GUI.skin = skin;

            if (OnGUIEvent != null) {
                OnGUIEvent();
            }

            DrawSystemUI();

            if (OnGUIEvent2 != null) {
                OnGUIEvent2();
            }

        }
        catch (Exception ex) {
            if (!MyExpception.HandleException(ex)) {
                throw;
            }
        }
    }

    internal static void FireOnApplicationPause(bool pause)
    {
        try {
            if (OnApplicationPauseEvent != null) {
                OnApplicationPauseEvent(pause);
            }

        }
        catch (Exception ex) {
            if (!MyExpception.HandleException(ex)) {
                throw;
            }
        }
    }

    internal static void FireOnApplicationQuit()
    {
        try {
            if (OnApplicationQuitEvent != null) {
                OnApplicationQuitEvent();
            }

        }
        catch (Exception ex) {
            if (!MyExpception.HandleException(ex)) {
                throw;
            }
        }
    }

    private static void InitEventHandlers()
    {
        App.UpdateEvent += OnUpdate;
        App.OnApplicationQuitEvent += OnAppQuit;
    }

    /// <summary>
    /// Each frame this starts frame timing at the target rate and refreshes AppTime. It then ticks
    /// tasks with Time.time in whole milliseconds (2.5 s becomes 2500) and finally copies the trace
    /// switches from Config.
    /// </summary>
    private static void OnUpdate()
    {
        FrameTime.StartFrame(Application.targetFrameRate);

        AppTime.Update();
        Task.UpdateAll((int)(Time.time * 1000));

        UpdateConfig();
    }

    private static void OnAppQuit()
    {
        config.SaveConfig();
        MyPlayerPrefs.Save();
    }

    /// <summary>
    /// Runs every frame, so trace flags changed on the Config component take effect on the next
    /// frame.
    /// </summary>
    static void UpdateConfig()
    {
        var conf = App.config;
        Log.EnableGameState = conf.trace_game_state;
        Log.EnableNetLog = conf.trace_net;
        Log.EnableUI = conf.trace_ui;
        WWWLoader.EnableInfo = conf.trace_www;
    }

    public static string LoadAreaConfig(string area_id)
    {
        return MyPlayerPrefs.GetString("area_id", area_id);
    }

    public static void SaveAreaConfig(string area_id)
    {
        MyPlayerPrefs.SetString("area_id", area_id);
    }

    public static string LoadLangConfig(string lang_id)
    {
        return MyPlayerPrefs.GetString("lang_id", lang_id);
    }

    public static void SaveLangCofnig(string lang_id)
    {
        MyPlayerPrefs.SetString("lang_id", lang_id);
    }

    public static string GetDeviceLocationId()
    {
        return string.Empty;
    }
    public static string GetDeviceLangId()
    {
        return string.Empty;
    }

    public static void SetSdkLocation(string sdk_location_id)
    {
    }

    public static void SetSdkLangId(string sdk_lang_id)
    {
    }

    public static string GetPersistentPath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// With a null or empty sub_dir, the root persistent path is returned without touching the
    /// disk. Otherwise the subfolder is created if absent. For example, "assets/" is combined with
    /// the root and keeps its trailing separator.
    /// </summary>
    public static string GetLocalSavePath(string sub_dir = null)
    {
        string path = Application.persistentDataPath;

        if (!string.IsNullOrEmpty(sub_dir)) {
            path = System.IO.Path.Combine(path, sub_dir);
            if (!System.IO.Directory.Exists(path)) {
                System.IO.Directory.CreateDirectory(path);
            }
        }

        return path;
    }

    /// <summary>
    /// The path is computed once and cached, so the directory check and creation happen only on the
    /// first call.
    /// </summary>
    public static string GetAssetPath()
    {
        if (_asset_path == null) {
            _asset_path = GetLocalSavePath("assets/");

            Log.LogGameState("GetAssetPath, init:{0}", _asset_path);
        }

        return _asset_path;
    }

    static void InitSkin()
    {
        if (!Application.isEditor) {
            GUIUtils.ScaleSkin(skin);
        }
    }

    static void DrawSystemUI()
    {
        if (DrawBigLoadingEnabled) {

            // GUI.color is saved and restored so that only the loading backdrop and its message
            // take the alpha.
            var tmp = GUI.color;
            GUI.color = new Color(1, 1, 1, DrawBigLoadingAlpha);
            DrawBigLoading();
            GUI.color = tmp;
        }

        if (DrawHealthTipsEnabled) {
            DrawHealthTips();
        }

        if (DrawVersionEnabled) {
            DrawVersion();
        }
    }

    /// <summary>
    /// The backdrop is twice the screen height in width and is centred horizontally using integer
    /// maths. At 1280x720 it is 1440 wide at x = -80, which crops 80 px on each side. The texture
    /// and text style are loaded once and reused. The message sits at the lower centre, a scaled 20
    /// px above the bottom.
    /// </summary>
    static void DrawBigLoading()
    {
        if (_loading_tex == null) {
            _loading_tex = Resources.Load("images/loading/bg_loading", typeof(Texture2D)) as Texture2D;
        }

        var height = Screen.height;
        var width = height * 2;

        var x = (Screen.width - width) / 2;
        var rc = new Rect(x, 0, width, height);
        GUI.DrawTexture(rc, _loading_tex);

        var text = BigLoadingMessage;
        if (!string.IsNullOrEmpty(text)) {
            if (_loading_style == null) {
                _loading_style = new ShadowStyle(Color.white , TextAnchor.LowerCenter , GUIScale.Scale(18)  , true , Color.black , new Vector2(1,1) );
            }

            var rect = new Rect (0, 0, Screen.width, Screen.height - GUIScale.Scale(20));
            _loading_style.Draw (rect ,text);
        }
    }
	
    /// <summary>
    /// Lerps DrawBigLoadingAlpha over duration seconds of game time. Going from 1 to 0 over 0.5 s
    /// gives 0.5 at 0.25 s. The final value is set exactly before the loop ends.
    /// </summary>
    public static System.Collections.IEnumerator ChangeBigLoadingAlpha(float from,  float to,  float duration)
    {
        var time_start = Time.time;
        while (true) {
            var time_pass = Time.time - time_start;
            var rate = Mathf.Clamp01(time_pass / duration);
			DrawBigLoadingAlpha = Mathf.Lerp(from, to, rate);
            if (rate >= 1.0f) {
                break;
            }
            yield return null;
        }

    }

    /// <summary>
    /// The label rectangle is anchored bottom-left. It is re-measured only when the skin label's
    /// font size changes, not when the text changes.
    /// </summary>
    static void DrawVersion()
    {
        var text = BuilderConfig.GetVersionAndLianYun();

        var style = skin.label;
        if (_ver_fsize != style.fontSize) {
            var size = style.CalcSize(new GUIContent(text));
            _ver_fsize = style.fontSize;
            _ver_rc = new Rect(0, Screen.height - size.y, size.x, size.y);
        }

        GUI.Label(_ver_rc, text);
    }

    static void DrawHealthTips()
    {
    }

    public static string GetHealthGameTip()
    {
        return "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。";
    }
}
