/*
 * Loads one prefab file plus its listed depends, then builds a clone of the prefab.
 * CollectAllItems requests the config's item from inside the base constructor. Because has_depends
 * is true, once that item is done the base class calls LoadDepends, which reads the bundle's
 * "deps" text into _deps and lets ParseDepends request more items through AddDependItem. New items
 * are awaited too, and on success OnLoadDone prepares the main GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace resource
{
    /// <summary>
    /// Bundle of one prefab file. Its depends are read from a TextAsset "deps" in the bundle
    /// ("key=a,b,c" lines), and ParseDepends adds their items with AddDependItem.
    /// </summary>
    public class PrefabBundle : BaseBundle
    {
        protected DownloadItem _item;
        /// <summary>
        /// Field initializers run before the base constructor, whose Step may already call
        /// LoadDepends, so these maps exist by then.
        /// </summary>
        protected Dictionary<string, string> _deps = new Dictionary<string, string>();
        protected Dictionary<string, DownloadItem> _dep_items = new Dictionary<string, DownloadItem>();

        public PrefabBundle(string config, bool is_fastest)
            : base(config, is_fastest, true)
        {
        }

        public static string GetResName(string res_id)
        {
            return "prefab/" + res_id + ".ab";
        }

        public GameObject Prefab { get { return _item.MainObj as GameObject; } }

        protected override bool CollectAllItems()
        {
            _item = AddDownload(_config);
            return true;
        }

        protected override bool LoadDepends()
        {
            TextAsset ta = _item.IsAssetBundle ? _item.LoadObj("deps") as TextAsset : null;
            if (ta != null)
            {
                TextParser.ParseIni(ta.text, _deps, '=', false);
            }
            // Only names not yet in _dep_items raise the count, so true means there are new
            // depends to wait for.
            int count = _dep_items.Count;
            ParseDepends();
            return _dep_items.Count > count;
        }

        protected virtual void ParseDepends()
        {
        }

        protected DownloadItem AddDependItem(string name, string rel_pathname)
        {
            DownloadItem item = AddDownload(rel_pathname);
            _dep_items[name] = item;
            return item;
        }

        protected override void OnLoadDone()
        {
            // MainObj loads the prefab, which InitMainGo then sets inactive.
            if (_item.MainObj != null)
            {
                _item.InitMainGo(0);
            }
        }

        protected override Object OnBuild()
        {
            return Object.Instantiate(Prefab);
        }
    }
}
