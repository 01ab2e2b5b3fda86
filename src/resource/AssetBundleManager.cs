/*
 * Registers loaded AssetBundles by name and defers their unloading. Add and Reuse record which
 * download item currently owns a name. Unload only queues a request, and Update carries out the
 * queued requests once DownloadManager reports at least five idle downloaders. A request runs only
 * if its item id still matches the owner, so a name reused in the meantime is not unloaded. Clear
 * unloads everything at once.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using UnityEngine;

namespace resource
{
    // 先登记需要取消的AB，等下载空闲时再统一取消
    public static class AssetBundleManager
    {
        class Info
        {
            public string name;
            public int item_id;
            public AssetBundleInfo ab;
        }

        // 需要清理的信息
        class RemoveInfo
        {
            public string name;
            public int item_id;
            public bool unload_all;
        }

        /// <summary>
        /// Keyed by bundle name; item_id marks the download item that currently owns the entry.
        /// </summary>
        private static Dictionary<string, Info> _infos = new Dictionary<string, Info>();
        private static List<RemoveInfo> _dead_list = new List<RemoveInfo>();

        public static AssetBundleInfo Reuse(string name, int item_id)
        {
            Info info;
            if (_infos.TryGetValue(name, out info))
            {
                // Rebinding the owner makes earlier unload requests for the old item id do
                // nothing.
                info.item_id = item_id;
                return info.ab;
            }
            return null;
        }

        public static AssetBundleInfo Add(string name, int item_id, AssetBundle ab)
        {
            Info info = new Info { name = name, item_id = item_id, ab = new AssetBundleInfo(name, ab) };
            // Dictionary.Add throws if the name is already registered, so callers must try Reuse
            // first.
            _infos.Add(name, info);
            return info.ab;
        }

        public static void Unload(string name, int item_id, bool unload_all)
        {
            RemoveInfo info = new RemoveInfo { name = name, item_id = item_id, unload_all = unload_all };
            lock (_dead_list)
            {
                _dead_list.Add(info);
            }
        }

        public static void Update()
        {
			// Waits until DownloadManager.idleCount reaches 5 before unloading anything.
			if (DownloadManager.idleCount < 5)
				return;

            // 保证之前所有下载都已结束
            RemoveInfo[] rm_list = null;
            lock (_dead_list)
            {
                if (_dead_list.Count > 0)
                {
                    rm_list = _dead_list.ToArray();
                    _dead_list.Clear();
                }
            }
            if (rm_list == null)
				return;
            foreach (RemoveInfo rm in rm_list)
            {
                UnloadNow(rm.name, rm.item_id, rm.unload_all);
            }
        }

        private static void UnloadNow(string name, int item_id, bool unload_all)
        {
            Info info;
            // A mismatched id means the name was reused after the request was queued, so the
            // request is dropped.
            if (_infos.TryGetValue(name, out info) && info.item_id == item_id)
            {
                AssetBundleInfo ab = info.ab;
                // A full unload removes the entry and destroys its objects; a partial one keeps
                // the entry and its loaded objects and releases only the bundle.
                if (unload_all)
                {
                    _infos.Remove(name);
                    ab.UnloadAB(true, true);
                    ab.UnloadObjs();
                }
                else
                {
                    ab.UnloadAB(false, true);
                }
            }
        }

        // 清掉所有res资源
        public static void Clear()
        {
            // 先unload_all
            foreach (Info info in _infos.Values)
            {
                info.ab.UnloadAB(true, false);
                info.ab.UnloadObjs();
            }
            // Requests still queued afterwards find no entry and are ignored.
            _infos.Clear();
        }

        public static void Dump(StringBuilder sb, string prefix)
        {
            string prefix2 = prefix + "    ";
            sb.AppendFormat("{0}AssetBundleManager\n", prefix);

            foreach (Info info in _infos.Values)
            {
                AssetBundleInfo ab = info.ab;
                sb.AppendFormat("{0}  name:{1}, has_ab:{2}, has_obj:{3}\n", prefix, info.name, ab.HasAB,  ab.HasObj);
                if (ab.HasObj)
                {
                    ab.DumpObjs(sb, prefix2);
                }
            }
        }

		[Conditional("UNITY_EDITOR")]
		private static void Trace(string fmt, params object[] args)
		{
		}
    }
}
