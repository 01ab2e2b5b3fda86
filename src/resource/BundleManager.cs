/*
 * Hands out bundles through one ManagedCache per bundle type, so a config name maps to a single
 * shared BaseBundle. Init must run first to build the caches. GetBundle returns the cached bundle
 * or creates one by reflection and caches it. A cached bundle needed urgently gets Speedup. The
 * remaining methods walk every cache to report resource use, list configs, run a heap measurement
 * and clear the caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace resource
{
    public class BundleManager
    {
        // caches里的数据都是强引用，每个Cache限定Bundle数量
        private static Dictionary<string, ManagedCache<string, BaseBundle>> caches;

        public static void Init()
        {
            bool debug = false;
            caches = new Dictionary<string, ManagedCache<string, BaseBundle>>();
            // debug is false, so the second value is used, e.g. PrefabBundle gets 20.
            caches["AnimatBundle"] = new ManagedCache<string, BaseBundle>(debug ? 5 : 10);
            caches["PrefabBundle"] = new ManagedCache<string, BaseBundle>(debug ? 10 : 20);
            caches["ScenePrefabBundle"] = new ManagedCache<string, BaseBundle>(debug ? 10 : 20);
            caches["AnimClipBundle"] = new ManagedCache<string, BaseBundle>(debug ? 25 : 50);
            caches["AudioBundle"] = new ManagedCache<string, BaseBundle>(debug ? 10 : 20);
            caches["SingleBundle"] = new ManagedCache<string, BaseBundle>(debug ? 10 : 20);
            caches["UIBundle2"] = new ManagedCache<string, BaseBundle>(debug ? 8 : 10);
        }

        public static void CollectResUse(ResUseMap map)
        {
            foreach (KeyValuePair<string, ManagedCache<string, BaseBundle>> kvp in caches)
            {
                // The key shows which cache the bundles belong to, e.g.
                // "BundleManager.cache(PrefabBundle)".
                string key = string.Format("BundleManager.cache({0})", kvp.Key);
                ResUseInfo info = map.GetOrCreate(key);
                List<BaseBundle> bundles = kvp.Value.GetAllValues();
                foreach (BaseBundle b in bundles)
                {
                    b.CollectResUse(info);
                }
            }
        }

        // is_fastest: 是否是马上需要用到的资源
        // type: 每种类型维护一个Cache，可以指定名字
        public static BaseBundle GetBundle(string config, bool is_fastest, Type type, string type_name=null)
        {
            if (type_name == null)
            {
                type_name = type.Name;
            }
            // Keyed by type name: a type without a cache from Init throws KeyNotFoundException,
            // and caches is null until Init runs.
            ManagedCache<string, BaseBundle> cache = caches[type_name];
            BaseBundle b = cache.Get(config);
            if (b == null)
            {
                // The bundle type needs a public constructor taking (string config, bool
                // is_fastest).
                b = Activator.CreateInstance (type, new object[]{config, is_fastest}) as BaseBundle;
                cache.Add(config, b);
            }
            else if (is_fastest)
            {
                // A bundle first requested as non-urgent gets Speedup when a later caller needs it
                // at once.
                b.Speedup();
            }
            return b;
        }

        public static T GetBundle<T>(string config, bool is_fastest=false) where T:BaseBundle
        {
            // The cache is chosen by typeof(T).Name; "as T" yields null if the cached object is
            // not a T.
            return GetBundle(config, is_fastest, typeof(T), null) as T;
        }

        public static void DumpBundles(StringBuilder sb, string prefix)
        {
            sb.AppendFormat("{0}DumpBundles\n", prefix);
            foreach (KeyValuePair<string, ManagedCache<string, BaseBundle>> kvp in caches)
            {
                sb.AppendFormat("{0}  {1}:\n", prefix, kvp.Key);
                List<BaseBundle> bundles = kvp.Value.GetAllValues();
                foreach (BaseBundle b in bundles)
                {
                    sb.AppendFormat("{0}    {1}\n", prefix, b.Config);
                }
            }
        }

        // ------------ memory test ------------
        public static void TestSceneBundleMemory()
        {
            Task.Run(_TestSceneBundleMemory());
        }

        private static IEnumerator _TestSceneBundleMemory()
        {
            // Unloads and collects first so the recorded GC and heap sizes start from a settled
            // baseline.
            yield return Task.Call(MySystemInfo.UnloadAndGC());
            long gc0 = System.GC.GetTotalMemory(false);
            long heap0 = Profiler.usedHeapSize;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("_TestSceneBundleMemory, init, gc:{0:N0}, heap:{1:N0}", gc0, heap0);

            sb.AppendLine();
            Log.LogInfo(sb.ToString());
        }

        // ------------ clear ------------
        public static void ClearCache(bool clearScene)
        {
            // Empties every per-type cache.
            foreach (KeyValuePair<string, ManagedCache<string, BaseBundle>> kvp in caches)
            {
                kvp.Value.Clear();
            }
            if (clearScene)
            {
                ClearHiddenSceneBundles();
            }
        }

        public static void ClearHiddenSceneBundles()
        {
        }
    }
}
