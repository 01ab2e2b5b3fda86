/*
 * Loads a single audio asset named by the config string. CollectAllItems registers one download
 * and keeps it; OnBuild and Clip return that download's main object. Both need CollectAllItems to
 * have run first.
 */
using System;
using UnityEngine;

namespace resource
{
    public class AudioBundle : BaseBundle
    {
        private DownloadItem item = null;
        public AudioBundle(string config, bool is_fastest) : base(config, is_fastest, false)
        {
        }
        public string GetRelPathname()
        {
            return item.RelPathname;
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
        public AudioClip Clip
        {
            get
            {
                // The result is null when the loaded object is not an AudioClip.
                return this.OnBuild() as AudioClip;
            }
        }
        public static string GetResName(int id)
        {
            // Builds the resource name from an id; 7 gives ac_7.
            return "ac_" + id;
        }
    }
}
