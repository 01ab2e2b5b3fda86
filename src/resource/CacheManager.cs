/*
 * Tracks which asset files exist under the app's asset directory, and sorts every entry of a
 * remote file list into a cached map or a lost map. An entry is cached when a local or extra copy
 * has a matching version, and lost when it must be downloaded. InitCache reads filelist.txt,
 * SetExtraFilelist may add a second source, BuildCacheList does the sorting, and
 * RemoveExpiredAssets deletes local files still flagged invalid. CacheLoader fetches the entries
 * GetLostedFiles returns, ten at a time, and hands the bytes to UpdateToCache, which writes them,
 * moves the entry to the cached map and appends a line to filelist.txt. All state is static and
 * shared by every caller.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace resource
{
    public static class CacheManager
    {
        /// <summary>
        /// Entries usable now, keyed by relative path; GetCachedUrl and IsCached read it.
        /// </summary>
        private static Dictionary<string, FileInfo> _cached_map;
        /// <summary>
        /// Entries still to be downloaded; UpdateToCache moves them to the cached map and
        /// ReportCacheError moves them back.
        /// </summary>
        private static Dictionary<string, FileInfo> _losted_map;

        /// <summary>
        /// Entries parsed from filelist.txt plus every file UpdateToCache saves;
        /// RemoveExpiredAssets writes it back to disk whole.
        /// </summary>
        private static Dictionary<string, FileInfo> _local_filelist;
        /// <summary>
        /// Optional second source of copies, consulted by BuildCacheList only after the local list
        /// misses; InitCache resets it to null.
        /// </summary>
        private static Dictionary<string, FileInfo> _extra_filelist;

        private static string _asset_path = null;

        /// <summary>
        /// Reads App.GetAssetPath once and keeps the result until ClearCache resets it.
        /// </summary>
        public static string GetAssetPath()
        {
            if (_asset_path == null)
            {
                _asset_path = App.GetAssetPath();
            }
            return _asset_path;
        }

        /// <summary>
        /// Deletes the asset directory recursively and drops every map, so InitCache must run again
        /// before any method that reads the maps. The path is read again at once so
        /// GetLocalFilelistName keeps working.
        /// </summary>
        public static void ClearCache()
        {
            Log.LogGameState("CacheManager.ClearCache");
            var asset_path = GetAssetPath();
            if (Directory.Exists(asset_path))
            {
                Directory.Delete(asset_path, true);
            }

            _asset_path = null;
            GetAssetPath();

            _cached_map = null;
            _losted_map = null;

            _local_filelist = null;
            _extra_filelist = null;
        }


        public static void InitCache()
        {
            GetAssetPath();
            _cached_map = new Dictionary<string, FileInfo>();
            _losted_map = new Dictionary<string, FileInfo>();

            _local_filelist = new Dictionary<string, FileInfo>();
            var local_fileset_path = GetLocalFilelistName();
            if (File.Exists(local_fileset_path))
            {
                string basepath = "file:///" + _asset_path;
                string content = File.ReadAllText(local_fileset_path);
                try
                {
                    // A null result is turned into an exception so both kinds of failure take the
                    // catch path below.
                    _local_filelist = FileListUtils.ParseFilelist(basepath, content, null) ?? throw new InvalidDataException("a line is rejected");
                }
                catch (System.Exception e)
                {
                    Log.LogError("InitCache, 本地 filelist 错误, fname:{0}, err:{1}", local_fileset_path, e.Message);
                    // On a parse failure the list is emptied and the file deleted, so every remote
                    // file counts as lost unless the extra list holds it, and the next start does
                    // not read the same bad file.
                    _local_filelist.Clear();
                    File.Delete(local_fileset_path);
                }
            }

            // Any extra list set before InitCache is dropped here, so SetExtraFilelist has to be
            // called after InitCache and before BuildCacheList.
            _extra_filelist = null;
            Log.LogGameState("CacheManager.InitCache, local_files:{0}", _local_filelist.Count);
        }

        public static void SetExtraFilelist(Dictionary<string, FileInfo> filelist)
        {
            _extra_filelist = filelist;
        }

        /// <summary>
        /// Keys are collected first because removing from a dictionary while enumerating it throws.
        /// Each entry whose valid flag is false loses its file, and filelist.txt is then rewritten
        /// from the remaining entries, which also folds away the lines UpdateToCache and
        /// InvalidCache appended. BuildCacheList sets the flag on each local entry it matches, so
        /// the order of these two calls decides which files survive.
        /// </summary>
        public static void RemoveExpiredAssets()
        {
            var remove_list = new List<string>();
            foreach (var kv in _local_filelist)
            {
                if (!kv.Value.valid)
                {
                    remove_list.Add(kv.Key);
                }
            }

            Log.LogGameState("RemoveExpiredLocalFiles, count:{0}", remove_list.Count);
            // With nothing removed, filelist.txt is left as it is, appended lines included.
            if (remove_list.Count == 0)
            {
                return;
            }

            foreach (var file in remove_list)
            {
                _local_filelist.Remove(file);
                var pathname = Path.Combine(_asset_path, file);
                File.Delete(pathname);
            }

            string local_fileset_path = GetLocalFilelistName();
            string content = FileListUtils.SaveLocalFilelist(_local_filelist);
            File.WriteAllText(local_fileset_path, content);
        }

        /// <summary>
        /// For each remote entry, a local entry with a matching version wins, then a matching extra
        /// entry; otherwise the remote entry itself goes to the lost map. Example: remote a.ab at
        /// version 5, with a local copy at version 4 and no extra entry, lands in the lost map with
        /// its remote base path. The maps are not cleared here, so a second call adds to the first
        /// call's results.
        /// </summary>
        public static void BuildCacheList(Dictionary<string, FileInfo> remote_filelist)
        {
            foreach (var kv in remote_filelist)
            {
                var remoteFile = kv.Value;
                FileInfo localFile;
                // The lookup uses the entry's rel_pathname, not the remote dictionary key.
                bool has_local = _local_filelist.TryGetValue(remoteFile.rel_pathname, out localFile);

                if (has_local && remoteFile.IsVersionMatch(localFile))
                {
                    localFile.valid = true;
                    _cached_map[remoteFile.rel_pathname] = localFile;
                    continue;
                }

                if (_extra_filelist != null &&
                _extra_filelist.TryGetValue(remoteFile.rel_pathname, out localFile) &&
                remoteFile.IsVersionMatch(localFile))
                {
                    // 找到这个文件，临时保存起来，
                    localFile.valid = true; // vaild 的表示是否有效. 并不意思是identical
                    _cached_map[remoteFile.rel_pathname] = localFile;

                    continue;
                }
     

                _losted_map[remoteFile.rel_pathname] = remoteFile;
            }

            Log.LogGameState("BuildCacheList, cached:{0}, losted:{1}", _cached_map.Count, _losted_map.Count);
        }

        /// <summary>
        /// Returns the cached entry's download URL, or null for a path not in the cached map; that
        /// miss is logged only outside the editor.
        /// </summary>
        public static string GetCachedUrl(string rel_pathname)
        {
            FileInfo info;
            if (_cached_map.TryGetValue(rel_pathname, out info))
            {
                return info.GetDownloadUrl();
            }

            if (!Application.isEditor)
                Log.LogError("GetCachedUrl failed! rel_pathname:{0}", rel_pathname);
            return null;
        }

        /// <summary>
        /// Reset by each UpdateToCache call and set only when that call returns false.
        /// </summary>
        public static string UpdateToCache_Error = null;
        /// <summary>
        /// Set on an IOException while writing and never cleared here; once it is set, CacheLoader
        /// hands out no further files.
        /// </summary>
        public static string IOExceptionError = null;
        /// <summary>
        /// Only lost entries are written. A path not in the lost map, or one with a base path not
        /// starting with http, returns true without touching disk, so a true result does not mean a
        /// file was saved.
        /// </summary>
        public static bool UpdateToCache(string rel_pathname, byte[] bytes)
        {
            UpdateToCache_Error = null;

            FileInfo info = null;
            if (_losted_map.TryGetValue(rel_pathname, out info))
            {
                // 如果是本地加载的，无需记录
                if (!info.basepath.StartsWith("http"))
                {
                    return true;
                }

                // A length different from the listed size is rejected before anything is written.
                if (bytes.Length != info.size)
                {
                    UpdateToCache_Error = string.Format("size not match, rel_pathname:{0} remote:{1:N0}, local:{2:N0}", rel_pathname, bytes.Length, info.size);
                    return false;
                }

                Log.LogGameState("UpdateToCache, save: {0}", rel_pathname);

                // 1.保存到 local
                var pathname = Path.Combine(_asset_path, info.rel_pathname);
                // Creates the parent directories, which WriteAllBytes needs to exist.
                CheckDirectory(pathname);
                try
                {
                    File.WriteAllBytes(pathname, bytes);
                }
                catch (System.Exception e)
                {
                    UpdateToCache_Error = string.Format("WriteAllBytes failed. rel_pathname:{0} msg:{1}", rel_pathname, e.Message);
                    if (e is System.IO.IOException)
                    {
                        IOExceptionError = e.Message;
                    }
                    return false;
                }
                // After a successful write the entry points at the local copy and moves from lost
                // to cached, so GetLostedFiles and CacheLoader skip it from now on.
                info.basepath = "file:///" + _asset_path;
                info.valid = true;
                _losted_map.Remove(rel_pathname);
                _cached_map[rel_pathname] = info;
                _local_filelist[rel_pathname] = info; // 加入到本地 fileinfo

                // 2.更新到 local filelist
                {
                    string local_filelist_path = GetLocalFilelistName();
                    string content = FileListUtils.FormatLine(info.rel_pathname, info.version_str, info.size);
                    // One line is appended instead of rewriting the whole list, so filelist.txt
                    // can hold several lines for one path until RemoveExpiredAssets rewrites it.
                    File.AppendAllText(local_filelist_path, content);
                }
            }

            return true;
        }

        /// <summary>
        /// Only filelist.txt changes; the in-memory maps keep the entry as it is for this run.
        /// </summary>
        public static void InvalidCache(FileInfo info)
        {
            // 1.更新到 local filelist
            string local_filelist_path = GetLocalFilelistName();
            // An appended line with version "0" makes this path's last entry stale, so it will not
            // match a remote version on the next start.
            string content = FileListUtils.FormatLine(info.rel_pathname, "0", info.size);
            File.AppendAllText(local_filelist_path, content);
        }

        // 某个缓存出错，不需要缓存了，需要清理并重新下载
        public static bool ReportCacheError(FileInfo info)
        {
            // Moves a cached path back to the lost map, storing the passed info rather than the
            // one that was cached, so GetLostedFiles returns it again. Returns false for a path
            // that is not in the cached map.
            if (_cached_map.ContainsKey(info.rel_pathname))
            {
                _cached_map.Remove(info.rel_pathname);
                _losted_map.Add(info.rel_pathname, info);
                return true;
            }
            return false;
        }

        public static void CheckDirectory(string pathname)
        {
            var dirname = Path.GetDirectoryName(pathname);
            if (!Directory.Exists(dirname))
            {
                Directory.CreateDirectory(dirname);
            }
        }

        /// <summary>
        /// Zero means no limit. Example: res_ver 3 returns lost entries with res_ver 0 to 3, while
        /// res_ver 0 returns all of them.
        /// </summary>
        public static List<FileInfo> GetLostedFiles(uint res_ver)
        {
            if (res_ver == 0) {
                res_ver = uint.MaxValue;
            }

            List<FileInfo> list = new List<FileInfo>();
            foreach (var kv in _losted_map)
            {
                if (kv.Value.res_ver <= res_ver)
                {
                    list.Add(kv.Value);
                }
            }
            return list;
        }

        public static bool IsCached(string rel_pathname)
        {
            return _cached_map.ContainsKey(rel_pathname);
        }

        public static bool IsLosted(string rel_pathname)
        {
            return _losted_map.ContainsKey(rel_pathname);
        }

        public static string DumpLost()
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("DumpLost:");
            foreach (var kv in _losted_map)
            {
                sb.AppendLine(kv.Value.ToString());
            }
            return sb.ToString();
        }

        public static int GetLostNum()
        {
            return _losted_map.Count;
        }

        public static int GetCachedNum()
        {
            return _cached_map.Count;
        }

        /// <summary>
        /// Uses _asset_path directly, so GetAssetPath or InitCache must have run first.
        /// </summary>
        public static string GetLocalFilelistName()
        {
            return Path.Combine(_asset_path, "filelist.txt");
        }
    }

    /// <summary>
    /// Downloads the files of one lost list into the cache through CacheManager.UpdateToCache and
    /// reports progress in bytes.
    /// </summary>
    class CacheLoader : IProgress
    {
        class LoadInfo
        {
            public WWWLoaderEx loader;
            public FileInfo file_info;
        }

        List<FileInfo> _lost_list;
        private int _lost_num;
        /// <summary>
        /// Sum of all listed sizes, including entries Load2Cache later passes over, so the total
        /// can exceed what is actually downloaded.
        /// </summary>
        private int _lost_size;

        private int _loaded_num;
        private int _loaded_size;
        /// <summary>
        /// Holds only the most recent failure; downloading goes on after an error.
        /// </summary>
        private string _last_error;

        private bool _is_done = false;
        /// <summary>
        /// Checked once per frame at the top of the download loop.
        /// </summary>
        private bool _skip = false;

        public void Skip()
        {
            _skip = true;
        }

        public float GetLoaded()
        {
            return _loaded_size;
        }

        public float GetTotal()
        {
            return _lost_size;
        }

        public bool IsDone { get { return _is_done; } }

        public bool HasError { get { return !string.IsNullOrEmpty(_last_error); } }

        public string LastError { get { return _last_error; } }

        /// <summary>
        /// Must be called before Load2Cache; it keeps the list and counts its files and bytes.
        /// </summary>
        public void Init(List<FileInfo> lost_list)
        {
            _lost_list = lost_list;
            _lost_num = 0;
            _lost_size = 0;
            foreach (var info in lost_list)
            {
                _lost_num++;
                _lost_size += info.size;
            }
        }

        /// <summary>
        /// Coroutine that keeps up to ten downloads in flight and polls them once per frame. A
        /// finished slot is freed and refilled on the next frame. The loop ends when, after
        /// refilling, no slot holds a loader, or when Skip was called.
        /// </summary>
        public IEnumerator Load2Cache()
        {
            Log.LogInfo("Load2Cache, lost_num:{0}, lost_size:{1:N0}", _lost_num, _lost_size);
            _loaded_num = 0;
            _loaded_size = 0;
            _last_error = null;

            // IsDone becomes true only through this callback.
            Task.SetLeave(() =>
            {
                _is_done = true;
                Log.LogInfo("Load2Cache, done");
            });

            int idx = 0;
            // idx is captured, so each call continues where the previous one stopped. Entries
            // whose base path does not start with http, or that are no longer in the lost map, are
            // passed over.
            System.Func<FileInfo> GetNextFileInfo = () =>
            {
                if (CacheManager.IOExceptionError != null)
                    return null;
                while (idx < _lost_num)
                {
                    var info = this._lost_list[idx++];
                    if (info.basepath.StartsWith("http") && CacheManager.IsLosted(info.rel_pathname))
                    {
                        return info;
                    }
                }
                return null;
            };

            int loaded_size_commit = 0;

            const int batch_count = 10;
            LoadInfo[] load_infos = new LoadInfo[batch_count];

            float time_dump = 0;
            float time_start = Time.time;

            string backup_ip = BaseApp.GetPlatform_ResIp();

            int num_report_err = 3;
            while (!_skip)
            {
                int loading_size = 0;
                bool has_loading = false;
                int num_loading = 0;

                for (int i = 0; i < batch_count; i++)
                {
                    var load_info = load_infos[i];

                    if (load_info == null)
                    {
                        var info = GetNextFileInfo();
                        if (info != null)
                        {
                            string url = info.GetDownloadUrl();
                            load_info = new LoadInfo();
                            load_info.loader = new WWWLoaderEx(url, info.size, backup_ip);
                            load_info.file_info = info;
                            load_infos[i] = load_info;
                        }
                    }

                    if (load_info == null)
                    {
                        continue;
                    }

                    var loader = load_info.loader;
                    var file_info = load_info.file_info;

                    has_loading = true;
                    if (loader.IsDone)
                    {
                        _loaded_num++;
                        // The full size is committed whether or not the download failed, so
                        // progress reaches the total even with errors.
                        loaded_size_commit += file_info.size;
                        if (loader.HasError)
                        {
                            _last_error = loader.DetailError;

                            if (num_report_err-- > 0)
                            {
                            }

                            Log.LogError("LoadUpdate error, error:{0}", this._last_error);
                        }
                        else
                        {
                            if (!CacheManager.UpdateToCache(file_info.rel_pathname, loader.Bytes))
                            {
                                _last_error = "UpdateToCache failed:" + CacheManager.UpdateToCache_Error;
                                if (num_report_err-- > 0)
                                {
                                }
                            }
                        }
                        loader.Dispose();
                        load_infos[i] = null;
                    }
                    else
                    {
                        // Bytes of unfinished downloads count toward progress but are not
                        // committed.
                        loading_size += (int)loader.GetLoaded();
                        ++num_loading;
                    }
                }

                _loaded_size = loaded_size_commit + loading_size;

                float time_now = Time.time;

                // time_dump starts at 0, so the first frame logs, and after that at most once
                // every 30 seconds.
                if (time_now > time_dump)
                {
                    time_dump = time_now + 30;
                    string msg = string.Format("time:{0}, num:{1}/{2}, size:{3}/{4}", time_now - time_start, _loaded_num, _lost_num, _loaded_size, _lost_size);
                    Log.LogInfo("Load2Cache, {0}", msg);
                }

                if (!has_loading)
                {
                    break;
                }

                yield return null;
            }
        }
    }
}
