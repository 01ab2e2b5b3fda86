using System.Collections;
using resource;

/// <summary>
/// The base layer's loads: the asset cache, then the shared assets (share_assetbundles/&lt;os&gt;/
/// on the resource server): its filelist, the files missing from the cache downloaded into it,
/// and the list handed to FileManager.
/// </summary>
public static class BaseAppLoader
{
    /// <summary>
    /// True once UpdateShareAssets got the filelist and every lost file.
    /// </summary>
    public static bool InitSharedAssetsOK { get; private set; }

    /// <summary>
    /// Reads the asset folder's filelist.txt: what the cache holds.
    /// </summary>
    public static IEnumerator InitCache()
    {
        CacheManager.InitCache();
        yield break;
    }

    /// <summary>
    /// res_ver is the resource version this client takes ("1.02"): files of a later res_ver
    /// (a filelist line's fourth field) are neither downloaded nor used.
    /// </summary>
    public static IEnumerator UpdateShareAssets(string res_ver)
    {
        InitSharedAssetsOK = false;

        var base_url = Config.ShareAssetbundlesUrl;
        var url = WWWLoader.GetVersionedUrl(base_url + FileList.Filename);
        Log.LogInfo("UpdateShareAssets, filelist:{0}", url);
        var www = new WWWLoader(url);
        while (!www.IsDone) { yield return null; }

        if (www.HasError) {
            Log.LogError("UpdateShareAssets, filelist failed:{0}", www.Error);
            www.Dispose();
            yield break;
        }

        var fl = FileList.Parse(base_url, www.Text);
        www.Dispose();
        if (fl == null) {
            Log.LogError("UpdateShareAssets, bad filelist:{0}", url);
            yield break;
        }

        CacheManager.BuildCacheList(fl.rel_pathname_map);
        CacheManager.RemoveExpiredAssets();

        var ver = FileListUtils.ParseVer(res_ver);
        var cache_loader = new CacheLoader();
        cache_loader.Init(CacheManager.GetLostedFiles(ver));
        BaseMM.big_loading.SetProgress(cache_loader, (cur, max) => string.Format("{0:N0}/{1:N0} KB", cur / 1024, max / 1024));
        yield return Task.Call(cache_loader.Load2Cache());

        if (cache_loader.HasError) {
            Log.LogError("UpdateShareAssets, download failed:{0}", cache_loader.LastError);
            yield break;
        }

        FileManager.SetFilelist(fl, false);
        FileManager.SetResVer(res_ver, ver);
        Log.LogInfo("UpdateShareAssets, files:{0}, cached:{1}", fl.rel_pathname_map.Count, CacheManager.GetCachedNum());
        InitSharedAssetsOK = true;
    }
}
