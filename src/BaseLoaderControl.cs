/*
 * Runs the base startup sequence as a Task coroutine. It shows the loading screen, initialises the
 * cache and updates shared assets. It then installs the asset Loader and loads the "Game" scene
 * with a percentage display.
 */
using System.Collections;
using resource;
using UnityEngine;
using Spark;
    
public static class BaseMM
{
    public static BaseLoaderControl base_loader = new BaseLoaderControl();
    public static BigLoadingControl big_loading = new BigLoadingControl();
}

public class BaseLoaderControl
{
    public void StartBase()
    {
        Task.Run(_StartBase());
    }

    IEnumerator _StartBase()
    {
        Log.LogInfo("Start DownLoadAssets!");
        App.DrawBigLoadingEnabled = false;

        BaseMM.big_loading.ShowBigLoading(LocalLang.GetLang("stat_load_start_base"));
        yield return Task.Call(BaseAppLoader.InitCache());

        FileList.SetQuality(1);

        Log.LogInfo("Start UpdateShareAssets!");
        yield return Task.Call(BaseAppLoader.UpdateShareAssets("1.02"));

        // If the shared assets failed, the sequence stops here and the loading screen stays up.
        if (!BaseAppLoader.InitSharedAssetsOK) {
            yield break;
        }
        Log.LogInfo("DownLoadAssets succ!");

        Spark.Assets.SetLoader (new Loader());
        // This call is not yielded, so _StartBase does not wait for the scene load.
        Task.Call(DoLoadGameScene("Game"));
    }

    private IEnumerator DoLoadGameScene(string scene)
    {
        Log.LogInfo("DoLoadGameScene");
        var loader = new SceneLoader(scene);
        // For example, cur 30 of max 120 formats as "(25.00%)".
        var formater = new ProgressFormater((cur, max) => {
            var prg = cur * 100f / max;
            return string.Format(@"({0:N2}%)", prg);
        });

        BaseMM.big_loading.SetProgress(loader, formater);
        yield return Task.Call(loader.LoadScene());

        BaseMM.big_loading.HideBigLoading();
    }
}
