/*
 * Sets up the frame rate and a reload hook on wake, then runs the Lua entry script "Main". Each
 * progress value from that script goes to OnProgress and to a loading bar. On completion the
 * script's callback calls OnPreRun and destroys the bar. A reload unloads asset bundles and unused
 * resources, then repeats the same launch. Loading wraps the scene's loading UI, and configs
 * exposes string lookups on Config.cfgs to Lua.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using LuaInterface;
using SLua;

public class GameLauncher : MonoBehaviour
{
    public Action<int> OnProgress;

    public Action OnPreRun;

    void Awake()
    {
        // Runs at 45 fps in normal play; OnApplicationPause drops this to 1 while paused and
        // restores 45 on resume.
        Application.targetFrameRate = 45;
        SparkHelper.onReload += OnReload;

        // The Lua key and package path are set before Launch, because Launch immediately runs the
        // "Main" script.
        LuaDLL.luaX_initKey(2, 14678905);
        SparkLua.AddPackagePath("Game");

        Launch();
    }

    private void Launch()
    {
        var loading = new Loading(GameObject.Find("UICanvas/LoadingUI"));

        // The first callback receives progress values and the second runs once the script
        // completes.
        SparkLua.Run("Main",
            (p) =>
            {
                if(OnProgress != null)
                    OnProgress(p);
                loading.UpdateProgress(p);
            },
            () =>
            {
                if(OnPreRun != null)
                    OnPreRun();
                loading.Hide();
                Debug.Log("slua complete.");
            }
            );
    }

    private void OnReload()
    {
        Debug.Log("Reload");
        Spark.Assets.UnloadAssetBundles();
        Resources.UnloadUnusedAssets();
        // Launch builds a fresh Loading each time, so a reload reports progress through the same
        // callbacks as the first run.
        Launch();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Application.targetFrameRate = pauseStatus ? 1 : 45;
    }
}

public class Loading
{
    private float progress;

    private Slider slider;

    private Text progressText;

    private Transform trans;

    public Loading(GameObject go)
    {
        // After the first launch hid it, a reload finds no loading UI and runs without one.
        if(go == null)
            return;
        trans = go.transform;
        var canvas = GameObject.Find("UICanvas").transform;
        trans.SetParent(canvas, false);
        trans.localScale = Vector3.one;

        progressText = trans.Find("progress_text").GetComponent<Text>();
        slider = trans.Find("progress_bar").GetComponent<Slider>();
    }

    public void UpdateProgress(int prog)
    {
        if(trans == null)
            return;
        // Progress arrives as a percentage: 50 sets the slider to 0.5 and the text to "50%".
        progress = prog/100f;
        slider.value = progress;
        progressText.text = prog + "%";
    }

    public void Hide()
    {
        if(trans != null)
            Object.Destroy(trans.gameObject);
    }
}
    
[CustomLuaClass]
public class configs
{
    public static string GetConfig(string key)
    {
        var cfgs = Config.cfgs;
        string config;

        // A missing key leaves config null, so lookups return null instead of throwing.
        cfgs.TryGetValue(key, out config);
        return config;
    }

    public static string[] GetConfigList(string key)
    {
        var config = GetConfig(key);
        if (config == null)
            return null;

        // Splits on commas without trimming: "a,b" gives ["a","b"], while "a, b" gives ["a"," b"].
        return config.Split(',');
    }
}
