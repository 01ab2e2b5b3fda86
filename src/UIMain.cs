/*
 * Starts the Lua "Main" entry through SparkLua and relays progress and completion through optional
 * callbacks. When SparkHelper signals a reload, it unloads assets and launches again.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UIMain : MonoBehaviour
{
    public Action<int> OnProgress;
    public Action OnPreRun;
	void Start ()
	{
	    Application.targetFrameRate=45;
	    SparkHelper.onReload += OnReload;
	    LuaDLL.luaX_initKey(2,14678905);
        SparkLua.AddPackagePath("Game");
	    Launch();
    }

    void Launch()
    {
        SparkLua.Run("Main", p =>
        {
            if (OnProgress != null)
                OnProgress(p);
        }, () =>
        {
            if (OnPreRun != null)
                OnPreRun();
            Debug.Log("slua complete.");
        },null,true);
    }

    void OnReload()
    {
        Debug.Log("Reload");
        Spark.Assets.UnloadAssetBundles();
        Resources.UnloadUnusedAssets();
        Launch();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // The frame rate drops to 1 while paused and returns to 45 on resume.
        Application.targetFrameRate  = pauseStatus?1:45;
    }
}
