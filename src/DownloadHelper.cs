/*
 * Waits for bundles, packs and downloads to finish, then runs a caller's callback with an opaque
 * parameter. Each wait runs the callback at once if the object is already done; otherwise it
 * starts a coroutine through Task.Run that polls IsDone and calls back once. DelayAddGameObject
 * uses this path to build a prefab bundle and attach the result under a parent. The list helpers
 * combine DownloadItem states, such as completion, byte progress and the first error, and
 * LoadAllTextAssets turns a bundle's text assets into a name-to-text map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using resource;

// 加到bundle.OnBuild/OnLoadComplete，需要下载完毕以后处理数据的接口
public static class DownloadHelper
{
    // WaitBundle
    public delegate void WaitBundleCallback(BaseBundle bundle, object param);
    /// <summary>
    /// The callback runs before this returns when the bundle is done; otherwise it runs later, so
    /// callers must not depend on when it runs.
    /// </summary>
    public static void WaitBundle(BaseBundle b, WaitBundleCallback callback, object param)
    {
        if (b.IsDone)
        {
            callback(b, param);
        }
        else
        {
            Task.Run(WaitBundleLoop(b, callback, param));
        }
    }

    /// <summary>
    /// Checks IsDone after each yield, so the callback fires at most once and only after
    /// completion.
    /// </summary>
    private static IEnumerator WaitBundleLoop(BaseBundle b, WaitBundleCallback callback, object param)
    {
        while (!b.IsDone)
        {
            yield return 100;
        }
        callback(b, param);
    }

    // GameObject
    public static void DelayAddGameObject(GameObject parent_go, BaseBundle child_bundle)
    {
        WaitBundle(child_bundle, DelayAddGameObjectCallback, parent_go);
    }

    public static void DelayAddGameObject(GameObject parent_go, string res_id)
    {
        string config = PrefabBundle.GetResName(res_id);
        PrefabBundle child_bundle = BundleManager.GetBundle<PrefabBundle>(config);
        DelayAddGameObject(parent_go, child_bundle);
    }

    /// <summary>
    /// param carries the parent. If the parent is gone by the time the bundle finishes, Unity's
    /// null check fails and nothing is built.
    /// </summary>
    private static void DelayAddGameObjectCallback(BaseBundle child_bundle, object param)
    {
        GameObject parent_go = param as GameObject;
        if (parent_go)
        {
            GameObject obj = child_bundle.Build() as GameObject;
            if (obj)
            {
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the new parent.
                obj.transform.SetParent(parent_go.transform, false);
                obj.SetActive(true);
            }
            else
            {
                Log.LogError("DelayAddGameObjectCallback, failed:" + child_bundle.Config);
            }
        }
    }

    // ------------ old download code ------------
    public delegate void AddAnimationCallback(AnimationClip clip, object param);

    public delegate void AddHeadPicCallback(Texture2D tex, object param);

    public delegate void AddPicListCallback(List<Texture2D> picList, object param);

    public delegate void AddSingleWWWCallback(DownloadItem item, object context);

    public delegate void AsyncSetTextureCallback(Texture2D tex);

    public delegate void LoadAssetBundleCallback(DownloadItem item, object param);

    /// <summary>
    /// Same pattern as WaitBundle, but the callback takes no arguments.
    /// </summary>
    public static void WaitPack(ResPack pack, System.Action callback)
    {
        if (pack.IsDone)
        {
            callback();
        }
        else
        {
            Task.Run(WaitPackLoop(pack, callback));
        }
    }

    private static IEnumerator WaitPackLoop(ResPack pack, System.Action callback)
    {
        while (!pack.IsDone)
        {
            yield return 100;
        }
        callback();
    }

    /// <summary>
    /// Fetches the item by name from DownloadManager, then calls back at once or after polling.
    /// </summary>
    public static void AddSingleWWW(string name, AddSingleWWWCallback callback, object context)
    {
        DownloadItem item = DownloadManager.GetDownload(name, false);
        if (item.IsDone)
        {
            callback(item, context);
        }
        else
        {
            Task.Run(AddSingleWWWLoop(item, callback, context));
        }
    }

    private static IEnumerator AddSingleWWWLoop(DownloadItem item, AddSingleWWWCallback callback, object context)
    {
        while (!item.IsDone)
        {
            yield return 100;
        }
        callback(item, context);
    }

    // --------------------------------------------------------

    public static bool IsAllDone(List<DownloadItem> list)
    {
        // An empty list returns true because no item fails the check.
        for (int i = 0; i < list.Count; ++i)
        {
            DownloadItem item = list[i];
            if (!item.IsDone)
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsAllDone(List<PrefabBundle> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            PrefabBundle item = list[i];
            if (!item.IsDone)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sums each item's loaded amount; with GetTotal this gives overall progress, e.g. loaded 30 +
    /// 50 = 80 against totals 100 + 100 = 200 gives 0.4.
    /// </summary>
    public static float GetLoaded(List<DownloadItem> list)
    {
        float v = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            DownloadItem item = list[i];
            v += item.GetLoaded();
        }
        return v;
    }

    public static float GetTotal(List<DownloadItem> list)
    {
        float v = 0;
        for (int i = 0; i < list.Count; ++i)
        {
            DownloadItem item = list[i];
            v += item.GetTotal();
        }
        return v;
    }

    // 返回第一个无效Item
    public static DownloadItem GetErrorItem(List<DownloadItem> list)
    {
        // Scans in list order, so the earliest failed item is returned; null means none failed.
        for (int i = 0; i < list.Count; ++i)
        {
            DownloadItem item = list[i];
            if (item.HasError)
            {
                return item;
            }
        }
        return null;
    }

    public static bool HasError(List<DownloadItem> list)
    {
        return GetErrorItem(list) != null;
    }

    public static DownloadItem FindItem(List<DownloadItem> list, string name)
    {
        // Exact match on BaseName; with duplicates the first one wins.
        for (int i = 0; i < list.Count; ++i)
        {
            DownloadItem item = list[i];
            if (item.BaseName == name)
            {
                return item;
            }
        }
        return null;
    }

    // 读取所有文本配置
    public static Dictionary<string, string> LoadAllTextAssets(AssetBundle ab)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        // Loads every asset in the bundle but keeps only TextAssets. Two text assets with the same
        // name make Dictionary.Add throw.
        Object[] all_objs = ab.LoadAllAssets();
        foreach (Object obj in all_objs)
        {
            if (obj is TextAsset)
            {
                dict.Add(obj.name, (obj as TextAsset).text);
            }
        }
        return dict;
    }
}
