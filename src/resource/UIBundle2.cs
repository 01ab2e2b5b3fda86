/*
 * Builds UI GameObjects from a prefab bundle. ParseDepends queues each atlas and texture named in
 * the dependency table as an extra download. Once loading ends, OnLoadDone registers them with the
 * UI resource pool and preloads any objects listed under names. BuildByName takes a GameObject
 * from a shared static cache when one is stored for the config and name, otherwise it instantiates
 * the prefab, and then it has the pool reload the object's resources.
 */
using System;
using UnityEngine;

namespace resource
{
    public class UIBundle2 : PrefabBundle
    {
        private const string CACHE_KEY_PREFIX = "ui_cache_";

        private string[] _dep_atlas;
        private string[] _dep_texs;

        private static GameObjectCache _cache = null;

        public UIBundle2(string config, bool is_fastest)
            : base(config, is_fastest)
        {
            _always_build = true;
        }

        public static string CurrentBundleConfig { get; private set; }

        protected override void ParseDepends()
        {
            ParseAndAddDeps("atlas", ref _dep_atlas, "atlas/");
            ParseAndAddDeps("texs", ref _dep_texs, "icons/");
        }

        /// <summary>
        /// The value is a comma-separated list. For key atlas with value common,bag it adds item
        /// common from atlas/common.ab and item bag from atlas/bag.ab. It keeps the names so
        /// OnLoadDone can look the items up by the same keys.
        /// </summary>
        private void ParseAndAddDeps(string key, ref string[] arr, string prefix)
        {
            string names;
            if (_deps.TryGetValue(key, out names))
            {
                arr = names.Split(',');
                foreach (string s in arr)
                {
                    AddDependItem(s, prefix + s + ".ab");
                }
            }
        }

        protected override void OnLoadDone()
        {
            base.OnLoadDone();

            if (_dep_atlas != null)
            {
                foreach (string s in _dep_atlas)
                {
                    var item = _dep_items[s];
                    mygui2.UIResPool.AddAtlas(item);
                }
            }

            if (_dep_texs != null)
            {
                foreach (string s in _dep_texs)
                {
                    var item = _dep_items[s];
                    mygui2.UIResPool.AddTexture(item);
                }
            }

            // The bundle is unloaded only after the listed objects are loaded, and only when a
            // names entry exists.
            string pre_names;
            if (_deps.TryGetValue("names", out pre_names))
            {
                var arr_pre = pre_names.Split(',');
                foreach (var s in arr_pre)
                {
                    _item.LoadObj(s);
                }
                _item.UnloadAssetbundle();
            }
        }

        protected override UnityEngine.Object OnBuild()
        {
            // CurrentBundleConfig is non-null only while main is being built.
            CurrentBundleConfig = _config;
            UnityEngine.GameObject go = BuildByName("main");
            // BuildByName returns null when "main" cannot be loaded.
            if (go != null)
                go.name = _config;
            CurrentBundleConfig = null;
            return go;
        }

        public UnityEngine.GameObject BuildByName(string name)
        {
            GameObject go = GetFromCache(_config, name);
            if(go == null)
            {
                UnityEngine.Object prefab = _item.LoadObj(name);
                if (prefab == null)
                {
                    Log.LogError("BuildByName, cant load! config:{0}, name:{1}", _config, name);
                    return null; 
                }
                go = UnityEngine.Object.Instantiate(prefab) as UnityEngine.GameObject;
            }

            // The requested name replaces any cache key name that AddToCache gave the object.
            go.name = name;
            mygui2.UIResPool.instance.ReloadResource(go);// 动态资源，需要替换加载所有图标。优化可以只替换动态资源。
            return go;
        }

        #region "cache"

        /// <summary>
        /// Example: config bag and name main give ui_cache_bag/main.
        /// </summary>
        private static string GetCacheKey(string config, string name)
        {
            return CACHE_KEY_PREFIX + config + "/" + name;
        }

        private static bool IsCacheKey(string key)
        {
            return key != null && key.StartsWith(CACHE_KEY_PREFIX);
        }

        /// <summary>
        /// The shared cache is created on first use, so GetFromCache returns null until something
        /// has been added.
        /// </summary>
        public static void AddToCache(string config, string name, UnityEngine.GameObject go)
        {
            if (_cache == null)
            {
                _cache = new GameObjectCache("UIBundle", 5, 1, 10, 1, true, true);
                _cache.OnDestroyEvent += OnDestroy;
            }
            string key = GetCacheKey(config, name);
            go.name = key;
            _cache.Add(key, go);
        }

        private static UnityEngine.GameObject GetFromCache(string config, string name)
        {
            if (_cache == null)
            {
                return null;
            }
            var key = GetCacheKey(config, name);
            return _cache.Get(key);
        }

        public static void Unload(UnityEngine.GameObject go)
        {
            if (go != null)
            {
                OnDestroy(go);
                UnityEngine.Object.Destroy(go);
            }
        }

        private static void OnDestroy(UnityEngine.GameObject go)
        {
            string creator = GetItemCreator(go);
            if (creator != null)
            {
            }
        }

        /// <summary>
        /// Returns the text after ui_, or null; a cached object named ui_cache_bag/main gives
        /// cache_bag/main.
        /// </summary>
        private static string GetItemCreator(UnityEngine.GameObject go)
        {
            string name = go.name;
            if (name.StartsWith("ui_"))
            {
                return name.Substring(3);
            }
            return null;
        }

        #endregion
    }

}
