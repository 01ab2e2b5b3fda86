/*
 * Bundle with one download item taken from its config; building it returns that item's main
 * object.
 */
using System;
using UnityEngine;

namespace resource
{
    public class SingleBundle : BaseBundle
    {
        public DownloadItem item;

        public SingleBundle(string config, bool is_fastest)
            : base(config, is_fastest, false)
        {
        }

        protected override bool CollectAllItems()
        {
            item = AddDownload(_config);
            return true;
        }

        protected override UnityEngine.Object OnBuild()
        {
            return item.MainObj;
        }
    }
}
