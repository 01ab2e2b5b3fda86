using System.Collections.Generic;
using UnityEngine;

namespace resource
{
    /// <summary>
    /// A set of download items built into one object. The subclass adds its items in
    /// CollectAllItems; the static UpdateLoading, stepped each frame from DownloadManager's loop,
    /// waits for them, then calls OnLoadDone. A failed item also ends the loading (IsDone).
    /// </summary>
    public abstract class BaseBundle
    {
        protected string _config;
        protected bool _is_fastest;
        protected bool _always_build;               // Build makes a new object on every call

        private bool _has_depends;                  // a second phase loads the items ParseDepends adds
        private bool _all_collected;
        private bool _is_done;
        private string _error;
        private Object _build_obj;
        private List<DownloadItem> _items = new List<DownloadItem>();

        private static List<BaseBundle> s_loading = new List<BaseBundle>();

        protected BaseBundle(string config, bool is_fastest, bool has_depends)
        {
            _config = config;
            _is_fastest = is_fastest;
            _has_depends = has_depends;
            // Items are requested at once, so a bundle asked for with is_fastest and found in the
            // cache is done before GetBundle returns.
            Step();
            if (!_is_done)
            {
                s_loading.Add(this);
            }
        }

        public string Config { get { return _config; } }

        public bool IsDone { get { return _is_done || Step(); } }

        protected DownloadItem AddDownload(string name)
        {
            DownloadItem item = DownloadManager.GetDownload(name, _is_fastest);
            _items.Add(item);
            return item;
        }

        protected abstract bool CollectAllItems();

        protected abstract Object OnBuild();

        protected virtual void OnLoadDone()
        {
        }

        /// <summary>
        /// The second phase of a bundle with depends: read them after the first items are loaded.
        /// Returns true when it added more items to wait for.
        /// </summary>
        protected virtual bool LoadDepends()
        {
            return false;
        }

        public Object Build()
        {
            if (!IsDone || _error != null)
            {
                return null;
            }
            if (_always_build)
            {
                return OnBuild();
            }
            if (_build_obj == null)
            {
                _build_obj = OnBuild();
            }
            return _build_obj;
        }

        public void Speedup()
        {
            foreach (DownloadItem item in _items)
            {
                item.SpeedUp();
            }
        }

        public void CollectResUse(ResUseInfo info)
        {
            foreach (DownloadItem item in _items)
            {
                item.CollectResUse(info);
            }
        }

        // true once done
        private bool Step()
        {
            if (_is_done)
            {
                return true;
            }
            if (!_all_collected)
            {
                _all_collected = CollectAllItems();
                if (!_all_collected)
                {
                    return false;
                }
            }
            foreach (DownloadItem item in _items)
            {
                if (!item.IsDone)
                {
                    return false;
                }
                if (item.HasError && _error == null)
                {
                    _error = item.Error;
                }
            }
            if (_error == null && _has_depends)
            {
                _has_depends = false;
                if (LoadDepends())
                {
                    return Step();
                }
            }
            _is_done = true;
            if (_error == null)
            {
                OnLoadDone();
            }
            else
            {
                Log.LogError("bundle load failed, config:{0}, err:{1}", _config, _error);
            }
            return true;
        }

        public static void UpdateLoading()
        {
            for (int i = s_loading.Count - 1; i >= 0; i--)
            {
                BaseBundle b = s_loading[i];
                if (b.Step())
                {
                    s_loading.Remove(b);
                }
            }
        }
    }
}
