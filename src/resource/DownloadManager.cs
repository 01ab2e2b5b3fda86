/*
 * Keeps a cache of download items keyed by relative path plus a list of items still loading, and
 * advances that list once per frame from the Loop coroutine that Init hands to Task.Run.
 * GetDownload resolves a name through FileManager, reuses a live cached item or creates one, and
 * queues it if it is not yet done. Each Update resets the counters and advances at most
 * maxLoadingRemote remote items that are still fetching their file and at most maxLoadingLocal
 * other items, counting the rest as waiting. Finished items leave the list and go to ProcessDone,
 * which records totals or the last error and fires callbacks through EndLoading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace resource
{
    public static class DownloadManager
    {
        public static int totalItems = 0;                               // 从开始到现在 load & cache 过了多少个项目 Items that are completed
        public static int totalSize = 0;                                // 从开始到现在 load_ & cache 的数据总量
        public static int maxLoadingRemote = 10;                         // 最大可同时下载的数据项（AssetBundle及纹理等）数, 针对远程下载的情况
        public static int maxLoadingLocal = 30;                         // 最大可同时下载的数据项（AssetBundle及纹理等）数, 针对本地文件的情况
        /// <summary>
        /// Update resets this to 0 on any frame where at least one item got a loading slot, and
        /// adds 1 otherwise.
        /// </summary>
        public static int idleCount = 0;                                // 没有加载时的空闲帧数
        /// <summary>
        /// Update clears this at the start of its pass, and GetDownload increments it, so it counts
        /// items created since the last Update.
        /// </summary>
        public static int newItemsThisFrame = 0;                        // 当前帧有多少个新创建加载项目

        // 有出错的项目
        public static bool hasError = false;
        public static string LastErrorUrl = null;
        public static string LastErrorMsg = null;

        /// <summary>
        /// GetDownload adds the relative path of each newly created item here.
        /// </summary>
        public static MaxSizeList<string> NameList = new MaxSizeList<string>(1000);

        // 设置了某个优先级为 true 后, 就要使 _loading_list 按优先级重新排序
        public static void SetPriorityChanged()
        {
            _need_sort = true;
        }
        static bool _need_sort;

        public static void Init()
        {
            Task.Run(Loop());
        }

        public static int GetLoadingRemoteCount()
        {
            return _loading_remote_count;
        }

        public static int GetLoadingLocalCount()
        {
            return _loading_local_count;
        }

        public static int GetLoadingWaitCount()
        {
            return _loading_wait_count;
        }

        /// <summary>
        /// Becomes true once 10 new items have been created since the last Update.
        /// </summary>
        public static bool IsTooManyNewItemsThisFrame
        {
            get
            {
                return newItemsThisFrame >= 10;
            }
        }
        /// <summary>
        /// Returns the same value as GetLoadingRemoteCount.
        /// </summary>
        public static int GetLoading1Count()
        {
            return _loading_remote_count;
        }
        public static int GetLoading2Count()
        {
            return _loading_local_count;
        }

        /// <summary>
        /// Remove returns false for an item that is not queued, so nothing happens then. Otherwise
        /// the item moves to the front, and Update visits it first, so it takes a slot before any
        /// other item.
        /// </summary>
        public static void Speedup(DownloadItem item)
        {
            if (_loading_list.Remove(item))
            {
                _loading_list.Insert(0, item);
            }
        }

        public static string GetLoadErrorDetail()
        {
            return hasError ? string.Format("Load Error, url:{0}\nmsg:{1}", LastErrorUrl, LastErrorMsg) : string.Empty;
        }

        /// <summary>
        /// Keyed by rel_pathname. For an http name that is missing from the file list, rel_pathname
        /// is the url itself.
        /// </summary>
        static WeakDictionary<string, DownloadItem> _cache = new WeakDictionary<string, DownloadItem>();
        /// <summary>
        /// Update hands out slots in list order, so earlier entries are advanced first.
        /// </summary>
        static List<DownloadItem> _loading_list = new List<DownloadItem>();
        /// <summary>
        /// These three counts are refreshed on every Update, so they describe the most recent
        /// frame.
        /// </summary>
        static int _loading_remote_count;
        static int _loading_local_count;
        static int _loading_wait_count;

        /// <summary>
        /// There are three cases. A name in the file list uses its FileInfo. An http name not in
        /// the list gets a FileInfo built on the fly with the url as rel_pathname. Any other name
        /// is logged and answered with a lost item. A live cached item is returned as is, and a
        /// missing or destroyed one is replaced.
        /// </summary>
        public static DownloadItem GetDownload(string name, bool is_fastest = false)
        {
            DownloadItem item = null;
            FileInfo file = FileManager.FindFileInfo(name);
            if (file == null)
            {
                if (name.StartsWith("http", false, null))
                {
                    item = _cache.Get(name);
                    // An item destroyed by ClearAll is made again, as below.
                    if (item == null || item.HasDestroy)
                    {
                        // rel_pathname is set to the url, so the lookup at the next step repeats
                        // this same key and still finds nothing.
                        item = null;
                        file = new FileInfo()
                        {
                            basepath = string.Empty,
                            rel_pathname = name,
                            is_dynamic_added = true,
                        };
                    }
                }
                else
                {
                    Log.LogError("Can't find FileInfo, name:{0}", name);
                    // This item is already done with an error and is never cached or queued.
                    return new DownloadItem(name);
                }
            }

            if (item == null)
            {
                item = _cache.Get(file.rel_pathname);
                if (item == null || item.HasDestroy)
                {
                    NameList.Add(file.rel_pathname);
                    item = new DownloadItem(file, is_fastest);
                    _cache.Add(file.rel_pathname, item);
                    // An item whose whole load finished inside its constructor is already done, so
                    // the check below never queues it and ProcessDone never counts it.
                    newItemsThisFrame++;
                }
            }

            // 只有没加载过且没在等待加载, 才会加入到等待加载的列表中
            if (!item.IsDone && !_loading_list.Contains(item))
            {
                _loading_list.Add(item);
            }

            return item;
        }

        /// <summary>
        /// 重新从 CDN 加载资源数据到内存
        /// </summary>
        public static void RemoveCache(DownloadItem item)
        {
            // The item stays in the loading list if it is queued there. The next GetDownload for
            // the same path creates a fresh item.
            _cache.Remove(item.info.rel_pathname);
        }

        /// <summary>
        /// Runs one iteration per frame. Yielding is kept outside the try, and an exception that
        /// HandleException rejects is rethrown, which ends the coroutine.
        /// </summary>
        static IEnumerator Loop()
        {
            while (true)
            {
                try
                {
                    Update();
                    BaseBundle.UpdateLoading();
                }
                catch (Exception e)
                {
                    if (!MyExpception.HandleException(e))
                    {
                        throw;
                    }
                }
                yield return null;
            }
        }

        static void Update()
        {
            _loading_remote_count = 0;
            _loading_local_count = 0;
            _loading_wait_count = 0;
            newItemsThisFrame = 0;

            if(_need_sort)
            {
                _need_sort = false;
            }

            for (int i = 0; i < _loading_list.Count; i++)
            {
                DownloadItem item = _loading_list[i];
                // A remote item counts against the remote limit only until its file bytes arrive.
                // After that, its asset bundle phase counts against the local limit. For example,
                // with 15 remote items fetching and a limit of 10, the first 10 are advanced and 5
                // are counted as waiting.
                if (item.IsRemote && !item.HasLoadFile)
                {
                    if (_loading_remote_count >= maxLoadingRemote)
                    {
                        _loading_wait_count++;
                        continue;
                    }
                    _loading_remote_count++;
                    item.UpdateLoading();
                }
                else
                {
                    if (_loading_local_count >= maxLoadingLocal)
                    {
                        _loading_wait_count++;
                        continue;
                    }
                    _loading_local_count++;
                    item.UpdateLoading();
                }
                if (item.IsDone)
                {
                    // Decrementing i after the removal keeps the index on the element that shifted
                    // into this slot.
                    _loading_list.Remove(item);
                    i--;
                    ProcessDone(item);
                }
            }
            int load_count = _loading_local_count + _loading_remote_count;
            idleCount = load_count > 0 ? 0 : idleCount + 1;
        }

        static void Trace(string state, DownloadItem item)
        {
        }

        static void ProcessDone(DownloadItem item)
        {
            // Only the most recent error is kept. totalSize adds the byte total truncated to int.
            totalItems++;
            if (item.HasError)
            {
                hasError = true;
                LastErrorUrl = item.Url;
                LastErrorMsg = item.Error;
                Log.LogError("Load Error, url: {0}, ips:{1}, err:{2}", item.Url, DnsUtils.GetIpsFromUrl(item.Url), item.Error);
            }
            else
            {
                totalSize += (int)item.GetTotal();
            }
            // EndLoading runs after the error state is recorded, so callbacks already see the
            // final status.
            item.EndLoading();
        }


        public static void CancelAll()
        {
            // The list is cleared first because ClearAll nulls each item's iterator, and Update
            // would otherwise call UpdateLoading on unfinished, destroyed items. Pending callbacks
            // are dropped without being called.
            _loading_list.Clear();
            List<DownloadItem> all = DebugGetAllDownloads();
            foreach (DownloadItem item in all)
            {
                item.ClearAll();
            }

        }

        public static List<DownloadItem> DebugGetAllDownloads()
        {
            return _cache.GetAllValues();
        }

        public static void DumpItems(StringBuilder sb, string prefix)
        {
            sb.AppendFormat("{0}DumpItems:\n", prefix);
            List<DownloadItem> all = _cache.GetAllValues();
            foreach (DownloadItem item in all)
            {
                sb.AppendFormat("{0}  {1}\n", prefix, item.ToString());
            }
        }

        /// <summary>
        /// The three counts come from the last Update, not from a fresh scan.
        /// </summary>
        public static void DebugGetDownloadInfo(out int numItems, out int num_remote, out int num_local, out int num_wait)
        {
            List<DownloadItem> all = DebugGetAllDownloads();
            numItems = all.Count;
            num_remote = _loading_remote_count;
            num_local = _loading_local_count;
            num_wait = _loading_wait_count;
        }
    }
}
