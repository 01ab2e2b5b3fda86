// The host of a start, as the Unity player would be: it builds the scenes' objects, points the
// engine's folders at this machine, runs frames for the given seconds, then quits.
//   dotnet run --project example -- Main|UIMain|GameLauncher [seconds] [data folder]
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        string start = args.Length > 0 ? args[0] : "Main";
        float seconds = args.Length > 1 ? float.Parse(args[1]) : 10f;
        string root = Path.GetFullPath(args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "game-example"));

        Application.persistentDataPath = Path.Combine(root, "persistent");
        Application.temporaryCachePath = Path.Combine(root, "cache");
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(Application.temporaryCachePath);

        switch (start)
        {
            case "Main":
                BigLoading();
                GameObject boot = new GameObject("Main");
                boot.AddComponent<Config>().trace_game_state = true;
                boot.AddComponent<global::Main>().skin = new GUISkin();
                SceneManager.sceneLoaded += GameScene;
                break;
            case "UIMain":
                LoadingUI();
                new GameObject("UIMain").AddComponent<UIMain>();
                break;
            case "GameLauncher":
                LoadingUI();
                new GameObject("GameLauncher").AddComponent<GameLauncher>();
                break;
            default:
                Console.Error.WriteLine("usage: Main|UIMain|GameLauncher [seconds] [data folder]");
                return 2;
        }

        EngineLoop.Run(seconds);
        Application.Quit();
        EngineLoop.Step();
        return 0;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // Canvas/big_loading of the boot scene, driven by loading.BigLoadingPanel.
    static void BigLoading()
    {
        GameObject panel = Child(new GameObject("Canvas", typeof(RectTransform)), "big_loading");
        panel.AddComponent<RawImage>();
        Child(panel, "prog_bar").AddComponent<Slider>();
        Child(panel, "error").AddComponent<Text>();
        Child(Child(panel, "title_box"), "title").AddComponent<Text>();
        Child(panel, "tip1").AddComponent<Text>();
        Child(panel, "tip2").AddComponent<Text>();
        Child(panel, "logo").AddComponent<RawImage>();
    }

    // The objects of the "Game" scene that the boot loads: the ad managers (gameId as the Inspector
    // sets it, before Awake) and the game's Lua start.
    static void GameScene(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "Game")
            return;
        GameObject ads = new GameObject("Ads");
        ads.SetActive(false);
        ads.AddComponent<AdmobAdManager>();
        ads.AddComponent<UnityAdManager>().gameId = "1000000";
        ads.SetActive(true);
        LoadingUI();
        new GameObject("GameLauncher").AddComponent<GameLauncher>();
    }

    // UICanvas/LoadingUI of the Lua launchers' scene.
    static void LoadingUI()
    {
        GameObject ui = Child(new GameObject("UICanvas", typeof(RectTransform)), "LoadingUI");
        Child(ui, "progress_text").AddComponent<Text>();
        Child(ui, "progress_bar").AddComponent<Slider>();
    }
}
