/*
 * Holds the global file list and turns each FileInfo into a LoadingConfig. The config chooses the
 * url (a cached copy unless SetResVer marked the entry, else the download url), flags asset
 * bundles by extension, and decides whether the file may be read synchronously. DownloadItem
 * builds its config and runs its LoadingProc iterator up to the first yield in the constructor.
 * DownloadManager then advances it one step per UpdateLoading call until SetDone. The result is
 * either a bundle registered with AssetBundleManager under the item's id, or raw bytes that are
 * converted lazily on first access into text, a texture or decompressed bytes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.IO;

namespace resource
{
    public static class FileManager
    {
        public static bool UseJarSync = true;
        /// <summary>
        /// When true, IsLoadFileSync returns true for every path, and the animat/ and icons/ rules
        /// never apply.
        /// </summary>
        public static bool IsLoadAllFileSync = true;
        public static bool DumpUnDone;

        /// <summary>
        /// When append is false, or no list has been set yet, the given list simply replaces the
        /// current one.
        /// </summary>
        public static void SetFilelist(FileList fl, bool append)
        {
            // 当 append 为真时, 从已有的 rel_pathname_map 里寻找相应的文件信息. 如果找到, 就更新文件信息. 如果找不到, 就新加文件信息.
            if (append && _filelist != null)
            {
                _filelist.Merge(fl);
            }
            else
            {
                _filelist = fl;
            }
        }

        /// <summary>
        /// A res_ver2 of 0 turns the check off. Otherwise, each entry whose res_ver is nonzero and
        /// greater than res_ver2 gets a basepath that starts with "(". For example, with res_ver2 =
        /// 5, entries at 7 are marked, while entries at 0 or 5 are not. SetFilelist must already
        /// have been called.
        /// </summary>
        public static void SetResVer(string res_ver, uint res_ver2)
        {
            if (res_ver2 == 0)
            {
                return;
            }
            string error = string.Format("(资源版本不兼容! cur_ver:{0})", res_ver);

            foreach (FileInfo info in _filelist.rel_pathname_map.Values)
            {
                if (info.res_ver != 0 && info.res_ver > res_ver2)
                {
                    info.basepath = error;
                }
            }
        }

        /// <summary>
        /// Needs SetFilelist to have been called first, because _filelist starts out null.
        /// </summary>
        public static FileInfo FindFileInfo(string name)
        {
            return _filelist.GetFileInfo(name);
        }

        public static FileList GetFileList()
        {
            return _filelist;
        }

        public static bool HasFileInfo(string name)
        {
            return _filelist.GetFileInfo(name) != null;
        }

        ///
		/// 获取 url, url 通常是 cache 的路径
		/// url 为空, 就只能从服务器上下载了
		/// 
		public static LoadingConfig GetLoadConfig(FileInfo info, bool is_fastest)
        {
            // The url may come from the cache. Its scheme later decides whether the file is remote
            // and whether a synchronous read is allowed.
            string rel_pathname = info.rel_pathname;
            string url = CacheManager.GetCachedUrl(info.rel_pathname);
            // A "(" prefix is the mark set by SetResVer. The cached copy is ignored and the
            // download url is used instead.
            if (info.basepath.StartsWith("("))
            {
                url = null;
            }
            if (url == null)
            {
                url = info.GetDownloadUrl();
            }

            bool is_ab;
            bool is_compress;
            FileManager.IsAssetBundle(info.rel_pathname, out is_ab, out is_compress);

            bool is_support_sync = IsSupportLoadFileSync(url);
            // All three conditions must hold. For example, an http url is never read
            // synchronously, even when is_fastest is set.
            bool is_sync = is_support_sync && is_fastest && IsLoadFileSync(rel_pathname);
            // Prefix test only, so https urls also count as remote.
            bool is_remote = url.StartsWith("http");
            LoadingConfig cfg = new LoadingConfig()
            {
                is_ab = is_ab,
                is_compress = is_compress,
                is_remote = is_remote,
                url = url,
                support_file_sync = is_support_sync,
                load_file_sync = is_sync,
            };

            // A bundle that was not requested as fastest is built from memory asynchronously.
            // SpeedUp can turn this back off before that step runs.
            if (is_ab && !is_fastest)
            {
                cfg.load_ab_async = true;
            }

            return cfg;
        }

        /// <summary>
        /// Six extensions mark an asset bundle: .ab, .ani, .mesh, .mat, .tex and .lm. The
        /// comparison is exact, so ".AB" does not match. is_compress is left false in every case.
        /// </summary>
        public static void IsAssetBundle(string pathname, out bool is_ab, out bool is_compress)
        {
            is_ab = is_compress = false;
            string ext = System.IO.Path.GetExtension(pathname);
            if (ext == ".ab")
            {
                is_ab = true;
            }
            else if (ext == ".ani")
            {
                is_ab = true;
            }
            else if (ext == ".mesh")
            {
                is_ab = true;
            }
            else if (ext == ".mat")
            {
                is_ab = true;
            }
            else if (ext == ".tex")
            {
                is_ab = true;
            }
            else if (ext == ".lm")
            {
                is_ab = true;
            }
        }

        /// <summary>
        /// Only local schemes qualify. jar urls count only while UseJarSync is set.
        /// </summary>
        public static bool IsSupportLoadFileSync(string url)
        {
            return url.StartsWith("file:///") || (UseJarSync && url.StartsWith("jar:file:///"));
        }

        public static bool IsLoadAllAnimSync;
        public static bool IsLoadAllImageSync;

        /// <summary>
        /// Under animat/, only .ani files are sync, and only when IsLoadAllAnimSync is set. Under
        /// icons/, everything is sync when IsLoadAllImageSync is set. Otherwise only paths starting
        /// with icons/bg_loading are sync, so "icons/bg_loading_1.png" is always sync. Everything
        /// else is async.
        /// </summary>
        public static bool IsLoadFileSync(string rel_pathname)
        {
            if (IsLoadAllFileSync)
            {
                return true;
            }
            if (rel_pathname.StartsWith("animat/"))
            {
                if (IsLoadAllAnimSync && rel_pathname.EndsWith(".ani")) return true;
                return false;
            }
            if (rel_pathname.StartsWith("icons/"))
            {
                if (IsLoadAllImageSync) return true;
                if (rel_pathname.StartsWith("icons/bg_loading")) return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Checks the prefix only, so https urls pass through the "http" test.
        /// </summary>
        public static bool IsValidUrl(string url)
        {
            return url.StartsWith("http") || url.StartsWith("file:") || url.StartsWith("jar:");
        }

        /// <summary>
        /// Returns null for a missing file or an unsupported scheme, and logs it only when
        /// raise_error is set.
        /// </summary>
        public static byte[] ReadAllBytes(string url, string rel_pathname, bool raise_error)
        {
            string fname = null;
            byte[] r = null;
            if (url.StartsWith("file:///"))
            {
                fname = url.Substring(8);
                if (System.IO.File.Exists(fname))
                {
                    r = System.IO.File.ReadAllBytes(fname);
                }
            }else if(url.StartsWith("jar:file:///"))
            {            
                // For jar urls the url itself is not used. The file is read from "local_assets/"
                // plus the relative path through EasySDK.EasyTools.
                fname = "local_assets/" + rel_pathname;

                r = EasySDK.EasyTools.GetBytes(fname);
            }
            if(raise_error && r == null)
            {
                Log.LogError("ReadAllBytes 失败, 未知的 url:{0}, fname:{1}", url, fname);
            }
            return r;
        }

        /// <summary>
        /// Maps urls to files the same way ReadAllBytes does, and returns false for any other
        /// scheme.
        /// </summary>
        public static bool IsFileExist(string url, string rel_pathname)
        {
            if (url.StartsWith("file:///"))
            {
                string fname = url.Substring(8);
                return System.IO.File.Exists(fname);
            }else if(url.StartsWith("jar:file:///"))
            {                  
                string fname = "local_assets/" + rel_pathname;
                return EasySDK.EasyTools.IsFileExists(fname);
            }
            return false;
        }

        static FileList _filelist;
    }

    public class PreloadInfo
    {
        public string name;
        public System.Type type;
    }

    /// <summary>
    /// One instance per item, and it is changed after creation. SpeedUp edits the flags, and a
    /// cache-error retry in LoadingProc replaces url.
    /// </summary>
    public class LoadingConfig
    {
        public bool is_ab;
        public bool is_compress;
        public bool is_remote;                  // 是否远程调用
        public string url;

        /// <summary>
        /// Fixed by the url scheme. load_file_sync can be switched on later by SpeedUp only when
        /// this is true.
        /// </summary>
        public bool support_file_sync;
        public bool load_file_sync;
        public bool load_ab_async;                 // 是否异步地加载 ab

        /// <summary>
        /// SpeedUp clears this.
        /// </summary>
        public PreloadInfo preload;
    }

    /// <summary>
    /// Each instance loads one file and holds its result. The FileInfo constructor starts the load,
    /// while the name-only constructor makes a lost item that is already done with an error.
    /// </summary>
    public class DownloadItem : IProgress, IDump
    {
        public object data;
        public GetPreloadInfos GetPreloadInfos;
        FileInfo _info;
        LoadingConfig _cfg;
        /// <summary>
        /// Frame of creation. Dump and ToString subtract it from _frame_loaded to report the load
        /// time in frames.
        /// </summary>
        int _frame_create;
        public bool HasDestroy { get { return _has_destroy; } }
        /// <summary>
        /// Set only by ClearAll, after which GetDownload replaces the item with a new one.
        /// </summary>
        bool _has_destroy;

        public FileInfo info { get { return _info; } }
        public bool IsRemote { get { return _cfg.is_remote; } }

        ~DownloadItem()
        {
        }

        /// <summary>
        /// Ids start at 1. Each item passes its own id to AssetBundleManager when it reuses, adds
        /// or unloads its bundle.
        /// </summary>
        static int s_next_id = 1;
        int _id;

        /// <summary>
        /// _info and _cfg stay null here, so members that read them without a null check, such as
        /// IsRemote, need the other constructor.
        /// </summary>
        public DownloadItem(string name)
        {
            SetDone("lost! name=" + name);
            _is_lost = true;
        }

        public DownloadItem(FileInfo info, bool is_fastest)
        {
            _info = info;
            _cfg = FileManager.GetLoadConfig(info, is_fastest);
            _frame_create = Time.frameCount;
            _id = s_next_id++;
            _has_load_file = false;
            // The first MoveNext runs LoadingProc up to its first yield. With a successful
            // synchronous read and no async bundle step, the whole load finishes inside the
            // constructor.
            _load_fn = LoadingProc();
            _load_fn.MoveNext();
        }

        public void Dump(StringBuilder sb, string sp)
        {
            sb.AppendFormat("{0}DownloadItem", sp);
            if (_info != null)
            {
                sb.AppendFormat(", rel_pathname:{0}", _info.rel_pathname);
            }
            if (_cfg != null)
            {
                // The async field prints two digits. The first is 0 for a synchronous file read,
                // and the second is 1 for an asynchronous bundle build.
                sb.AppendFormat(", is_ab:{0}, async:{1}{2}, preload:{3}", _cfg.is_ab, _cfg.load_file_sync ? 0 : 1, _cfg.load_ab_async ? 1 : 0, _cfg.preload != null ? 1 : 0);
            }
            sb.AppendFormat(", is_done:{0}", _is_done);
            if (_is_done)
            {
                sb.AppendFormat(", time_load:{0}", _frame_loaded - _frame_create);
            }
            if (_error != null)
            {
                sb.AppendFormat(", error:{0}", _error);
            }
            sb.Append("\n");
        }

        /// <summary>
        /// Releases the bundle, the loaded data and, for dynamically added items, the texture. It
        /// then nulls the iterator and callbacks, so the item must be out of DownloadManager's
        /// loading list before its next Update.
        /// </summary>
        public void ClearAll()
        {
            if (_cfg != null)
            {
                if (_ab != null)
                {
                    AssetBundleManager.Unload(_info.rel_pathname, _id, true);
                    _ab = null;
                }
                _loaded_text = null;
                _loaded_bytes = null;
                if (_info.is_dynamic_added)
                {
                    AssetDestroyer.Destroy(_dynamic_added_tex);
                    _dynamic_added_tex = null;
                }
            }
            _has_destroy = true;
            _cfg = null;
            _info = null;
            _load_fn = null;
            _callback = null;
        }

        /// <summary>
        /// Advances the load by one step. Once the load is done, the iterator is dropped.
        /// </summary>
        public void UpdateLoading()
        {
            if (!_is_done)
            {
                _load_fn.MoveNext();
                if (_is_done)
                {
                    _load_fn = null;
                }
            }
        }

        /// <summary>
        /// Called once by ProcessDone. It drops the in-flight request references, then calls the
        /// accumulated callbacks once. A throwing callback is logged and not rethrown, so the frame
        /// loop goes on.
        /// </summary>
        internal void EndLoading()
        {
            _tmp_loader = null;
            _tmp_abcr = null;
            _tmp_abr = null;

            if (_callback != null)
            {
                try
                {
                    _callback(this);
                }
                catch (System.Exception e)
                {
                    Log.LogError("_SetComplete, callback error! name:{0}, error:{1}", RelPathname, e.Message);
                }
                _callback = null;
            }
        }

        /// <summary>
        /// Works only once. Switching load_file_sync has no effect after the constructor's first
        /// step, because LoadingProc checks it at the start. LoadingProc reads load_ab_async later
        /// from the same config object, so clearing it still makes a pending bundle build
        /// synchronous. It then raises the priority of any in-flight request and moves the item to
        /// the front of the queue.
        /// </summary>
        public void SpeedUp()
        {
            if (_is_speedup)
            {
                return;
            }
            _is_speedup = true;
            if (_cfg != null)
            {
                if (_cfg.support_file_sync)
                {
                    _cfg.load_file_sync = true;
                }
                _cfg.load_ab_async = false;
                _cfg.preload = null;
            }
            SetPriority(_tmp_loader, _tmp_abcr, _tmp_abr);
            DownloadManager.Speedup(this);
        }

        /// <summary>
        /// Called both by SpeedUp and whenever a new request starts, so a retry loader or bundle
        /// request created after SpeedUp also gets High or 1.
        /// </summary>
        void SetPriority(WWWLoaderEx loader, AssetBundleCreateRequest abcr, AssetBundleRequest abr)
        {
            if (loader != null)
            {
                loader.Priority = _is_speedup ? ThreadPriority.High : ThreadPriority.Normal;
            }
            if (abcr != null)
            {
                abcr.priority = _is_speedup ? 1 : 0;
            }
            if (abr != null)
            {
                abr.priority = _is_speedup ? 1 : 0;
            }
        }

        /// <summary>
        /// Becomes true once the file bytes are in memory. DownloadManager then counts the item
        /// against the local limit instead of the remote one.
        /// </summary>
        public bool HasLoadFile { get { return _has_load_file; } }
        bool _has_load_file;

        bool _is_speedup;
        /// <summary>
        /// These are kept only so that SpeedUp can reprioritise requests already running.
        /// EndLoading clears them.
        /// </summary>
        WWWLoaderEx _tmp_loader;
        AssetBundleCreateRequest _tmp_abcr;
        AssetBundleRequest _tmp_abr;
        System.Collections.IEnumerator _load_fn;

        IEnumerator LoadingProc()
        {
            LoadingConfig cfg = _cfg;
            byte[] bytes = null;
            _bytes_loaded = 0;
            _bytes_total = info.size;
            // A synchronous read that fails returns null (after logging) and falls through to the
            // loader below.
            if (cfg.load_file_sync)
            {
                bytes = FileManager.ReadAllBytes(cfg.url, info.rel_pathname, true);
            }
            if (bytes == null)
            {
                // This yield ends the constructor's step. The loader therefore starts in the first
                // UpdateLoading, inside the slot limits of DownloadManager.
                yield return null;

                while (true)
                {
                    _bytes_loaded = 0;
                    _bytes_total = info.size;
                    WWWLoaderEx loader = new WWWLoaderEx(cfg.url, info.size, null);
                    SetPriority(_tmp_loader = loader, null, null);
                    while (!loader.IsDone)
                    {
                        // Updates progress once per frame while the request runs.
                        _bytes_loaded = (int)loader.GetLoaded();
                        yield return null;
                    }
                    if (loader.HasError)
                    {
                        loader.Dispose();
                        // If the cache reports the failure as a cache problem, the request is
                        // repeated from the file's download url.
                        if (CacheManager.ReportCacheError(info))
                        {
                            // The retry replaces the shared config's url, so Url and later reads
                            // report the download url.
                            cfg.url = info.GetDownloadUrl();
                            continue;
                        }
                        SetDone(loader.Error);
                        yield break;
                    }
                    bytes = loader.Bytes;
                    loader.Dispose();
                    break;
                }
            }

            CacheManager.UpdateToCache(info.rel_pathname, bytes);
            // 只有在第一次 load download 的时候, _bytes_load 才会更新. 后来从 cache 里获取数据并解压, 这里的 _bytes_load 就不会更新了
            _bytes_loaded = _bytes_total = bytes.Length;
            _has_load_file = true;
            if (cfg.is_ab)
            {
                // If a bundle already exists for this path, it is reused, and decompression and
                // loading are skipped.
                AssetBundleInfo ab = AssetBundleManager.Reuse(info.rel_pathname, _id);
                bool is_reuse = ab != null;
                if (ab == null)
                {
                    if (cfg.is_compress)
                    {
                        bytes = ZipUtils.Decompress2(bytes);
                    }
                    AssetBundle ab2 = null;
                    if (cfg.load_ab_async)
                    {
                        // Async build. The Unity request is polled once per frame until isDone.
                        AssetBundleCreateRequest req = AssetBundle.LoadFromMemoryAsync(bytes);
                        if (req == null)
                        {
                            SetDone("call AssetBundle.CreateFromMemory failed.");
                            yield break;
                        }
                        SetPriority(null, _tmp_abcr = req, null);
                        while (!req.isDone)
                        {
                            yield return null;
                        }
                        ab2 = req.assetBundle;
                    }
                    else
                    {
                        ab2 = AssetBundle.LoadFromMemory(bytes);
                    }
                    if (ab2 != null)
                    {
                        // A bundle is registered under both the path and this item's id.
                        ab = AssetBundleManager.Add(info.rel_pathname, _id, ab2);
                    }
                }
                // Reached with null when both reuse and building failed.
                if (ab == null)
                {
                    SetDone("ab is null.");
                    yield break;
                }

                _ab = ab;
                // For non-.ab files, TryFreeAssetBundle reads MainObj, which unloads the bundle
                // with false right after taking the main object. .ab bundles are kept loaded.
                _has_unload_false = false;
                TryFreeAssetBundle();
            }
            else
            {
                // Non-bundle files keep the raw bytes, which Text, DynamicTexture and DecodedBytes
                // convert later.
                _loaded_bytes = bytes;
            }

            SetDone(null);
        }

        /// <summary>
        /// A null error marks success. A non-null error makes HasError true and is logged.
        /// </summary>
        void SetDone(string error)
        {
            if (error != null)
            {
                Log.LogError("Set Done, error:{0}, rel_pathname:{1}", error, RelPathname);
            }
            _is_done = true;
            _error = error;
            _frame_loaded = Time.frameCount;
        }

        int _bytes_loaded, _bytes_total;
        int _frame_loaded;
        bool _is_done;
        bool _is_lost;
        string _error;
        AssetBundleInfo _ab;
        bool _has_unload_false;

        string _loaded_text;
        byte[] _loaded_bytes;
        byte[] _decoded_bytes;
        Texture2D _dynamic_added_tex;

        bool _has_init_main_go;

        ItemLoadedCallback _callback;
        /// <summary>
        /// If the item is already done, the callback runs at once, synchronously. Otherwise it is
        /// added to the multicast delegate that EndLoading calls.
        /// </summary>
        public void SetCallback(ItemLoadedCallback cb)
        {
            if (IsDone)
            {
                cb(this);
            }
            else
            {
                _callback += cb;
            }
        }

        /// <summary>
        /// Non-.ab bundles are resolved to their main object at once, which also releases the
        /// bundle through MainObj.
        /// </summary>
        void TryFreeAssetBundle()
        {
            string rel_pathname = _info.rel_pathname;
            if (rel_pathname.EndsWith(".ab"))
            {
            }
            else
            {
                UnityEngine.Object o = MainObj;
            }
        }

        public override string ToString()
        {
            string s = string.Format("DownloadItem, name:{0}, is_done:{1}", _info != null ? _info.rel_pathname : null, _is_done);
            if (_cfg != null)
            {
                s += string.Format(", load_time:{0}, sync:{1}{2}{3}, _is_speedup:{4}, ab:{5}, url:{6}",
                    _frame_loaded - _frame_create,
                    _cfg.load_file_sync ? 0 : 1, _cfg.load_ab_async ? 1 : 0, _cfg.preload != null ? 1 : 0,
                    _is_speedup,
                    _ab != null && _ab.HasAB,
                    _cfg.url);
            }
            return s;
        }

        public float GetLoaded()
        {
            return _bytes_loaded;
        }

        public float GetTotal()
        {
            return _bytes_total;
        }

        public bool IsDone { get { return _is_done; } }
        public bool IsLost { get { return _is_lost; } }                                 // 对没有配置的文件的请求
        public bool HasError { get { return _error != null; } }
        public string Error { get { return _error; } }

        /// <summary>
        /// Reads _info without a null check, so it fails on lost or cleared items.
        /// </summary>
        public bool IsDynamicAdded { get { return _info.is_dynamic_added; } }
        public string BaseName { get { return _info != null ? _info.basename : null; } }
        public string RelPathname { get { return _info != null ? _info.rel_pathname : null; } }
        public string Url { get { return _cfg != null ? _cfg.url : null; } }
        public bool IsAssetBundle { get { return _cfg != null && _cfg.is_ab; } }
        public void UnloadAssetbundle()
        {
            if (_ab != null && !_has_unload_false)
            {
                _has_unload_false = true;
                if (_info != null)
                {
                    AssetBundleManager.Unload(_info.rel_pathname, _id, false);
                }
            }
        }
        /// <summary>
        /// Built once, for dynamically added items only. The raw bytes are dropped afterwards, so
        /// Bytes, Text and DecodedBytes no longer have them.
        /// </summary>
        public Texture2D DynamicTexture
        {
            get
            {
                if (_dynamic_added_tex == null && _loaded_bytes != null && _info.is_dynamic_added)
                {
                    // Create a texture. Texture size does not matter, since
                    // LoadImage will replace with with incoming image size.
                    Texture2D tex = _dynamic_added_tex = new Texture2D(2, 2);
                    tex.LoadImage(_loaded_bytes);
                    _loaded_bytes = null;
                }
                return _dynamic_added_tex;
            }
        }

        /// <summary>
        /// Each read also calls UnloadAssetbundle. The false unload happens at most once per item,
        /// because _has_unload_false guards it.
        /// </summary>
        public UnityEngine.Object MainObj
        {
            get
            {
                if (_ab == null)
                {
                    return null;
                }
                UnityEngine.Object o = _ab.MainObj;
                UnloadAssetbundle();
                return o;
            }
        }

        public UnityEngine.Object LoadedMainObj { get { return _ab.LoadedMainObj; } }
        /// <summary>
        /// Works only once. Later calls return false, as does a first call whose main object is not
        /// a GameObject. The object is deactivated, and a clear_mask of 0 skips ClearByMask.
        /// </summary>
        public bool InitMainGo(uint clear_mask)
        {
            if (_has_init_main_go)
            {
                return false;
            }
            _has_init_main_go = true;

            GameObject main_go = LoadedMainObj as GameObject;
            if (main_go == null)
            {
                Log.LogError("InitMainGo, no main_go, name:{0}", BaseName);
                return false;
            }
            main_go.SetActive(false);
            if (clear_mask != 0)
            {
                GameObjectUtils.ClearByMask(main_go, clear_mask);
            }
            return true;
        }

        /// <summary>
        /// Like MainObj, reading this also triggers the one-time false unload.
        /// </summary>
        public UnityEngine.Object[] AllObjs
        {
            get
            {
                UnityEngine.Object[] r = _ab.AllObjs;
                UnloadAssetbundle();
                return r;
            }
        }

        public UnityEngine.Object LoadObj(string name)
        {
            return _ab.LoadObj(name);
        }

        /// <summary>
        /// Decodes UTF-8 once and then drops the raw bytes. After that, Bytes returns null and
        /// DynamicTexture cannot build a texture.
        /// </summary>
        public string Text
        {
            get
            {
                if (_loaded_text == null && _loaded_bytes != null)
                {
                    _loaded_text = System.Text.Encoding.UTF8.GetString(_loaded_bytes);
                    _loaded_bytes = null;
                }
                return _loaded_text;
            }
        }
        public byte[] Bytes
        {
            get
            {
                return _loaded_bytes;
            }
        }
        /// <summary>
        /// Decompresses on first access and caches the result. It needs the raw bytes, so read it
        /// before Text or DynamicTexture.
        /// </summary>
        public byte[] DecodedBytes
        {
            get
            {
                if (_decoded_bytes == null)
                {
                    _decoded_bytes = ZipUtils.DecompressFast(_loaded_bytes);
                }
                return _decoded_bytes;
            }
        }

        /// <summary>
        /// Only bundle items report resource use. Non-bundle items add nothing.
        /// </summary>
        public void CollectResUse(ResUseInfo info)
        {
            if (_ab != null)
            {
                _ab.CollectResUse(info);
            }
        }
    }
}
