/*
 * Wraps one loaded AssetBundle and caches the objects taken from it. Objects come in three ways:
 * the main object, every asset at once, or single assets by name. Each lives in its own cache and
 * is marked DontSave when loaded. UnloadAB releases the bundle itself, and UnloadObjs destroys the
 * cached objects, which can happen separately. Once the bundle is released, later loads only log
 * through AssertHasAB. CollectResUse and DumpObjs walk all three caches for reporting.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace resource
{
    public class AssetBundleInfo
    {
        private string _name;
        private AssetBundle _ab;
        /// <summary>
        /// Set once the bundle is unloaded; used only in the error log, so a missing bundle shows
        /// whether it was unloaded or never given.
        /// </summary>
        private bool _has_unload_ab;

        // res object
        private Object _main_obj;
        /// <summary>
        /// Filled by AllObjs; once set, LoadObj searches only this array.
        /// </summary>
        private Object[] _obj_arr;
        /// <summary>
        /// Name-to-object cache for LoadObj and AddObj; it also stores null results.
        /// </summary>
        private Dictionary<string, Object> _obj_dict;

        public AssetBundleInfo(string name, AssetBundle ab)
        {
            _name = name;
            _ab = ab;
        }

        public void CollectResUse(ResUseInfo info)
        {
            if (_main_obj != null)
            {
                info.AddObj(_main_obj);
            }

            if (_obj_arr != null)
            {
                foreach (Object obj in _obj_arr)
                {
                    info.AddObj(obj);
                }
            }

            if (_obj_dict != null)
            {
                foreach (KeyValuePair<string, Object> kvp in _obj_dict)
                {
                    info.AddObj(kvp.Value);
                }
            }
        }

        public void DumpObjs(StringBuilder sb, string prefix)
        {
            if (_main_obj != null)
            {
                sb.AppendFormat("{0}main_obj:{1}\n", prefix, _main_obj.name);
            }
            if (_obj_arr != null)
            {
                int i;
                for (i = 0; i < _obj_arr.Length; i++)
                {
                    Object obj = _obj_arr[i];
                    if (obj != null)
                    {
                        sb.AppendFormat("{0}[{1}]:{2}\n", prefix, i, obj.name);
                    }
                }
            }

            if (_obj_dict != null)
            {
                foreach (KeyValuePair<string, Object> kvp in _obj_dict)
                {
                    if (kvp.Value != null)
                    {
                        sb.AppendFormat("{0}[{1}]:{2}\n", prefix, kvp.Key, kvp.Value.name);
                    }
                }
            }
        }

        // ------------ basic property ------------
        // getter
        public bool HasAB { get { return _ab != null; } }
        public bool HasObj { get { return _main_obj != null || _obj_arr != null || _obj_dict != null; } }

        public Object MainObj
        {
            get {
                // Loaded lazily: the bundle's mainAsset first, then an asset named "main" if there
                // is none.
                if (_main_obj == null)
                {
                    AssertHasAB("MainObj");

                    _main_obj = _ab.mainAsset;
                    if (_main_obj == null)
                    {
                        _main_obj = _ab.LoadAsset("main");
                    }
					if (_main_obj != null)
					{
						SetHideFlags(_main_obj);
					}
                }

                return _main_obj;
            }
        }

        // 要判断是否被缓存时使用
        public Object LoadedMainObj { get { return _main_obj; } }

        public Object[] AllObjs
        {
            get {
                if (_obj_arr == null)
                {
                    AssertHasAB("AllObjs");
                    _obj_arr = _ab.LoadAllAssets();
					foreach (Object obj in _obj_arr)
					{
						SetHideFlags(obj);
					}
                }

                return _obj_arr;
            }
        }

        /// <summary>
        /// Lookup order: the cached main object for "main", then the full array if loaded, where a
        /// miss returns null without touching the bundle, then the dictionary. A name that loads
        /// null is cached, so it is not retried.
        /// </summary>
        public Object LoadObj(string name)
        {
            if (name == "main" && _main_obj != null)
            {
                return _main_obj;
            }

            if (_obj_arr != null)
            {
                foreach (Object obj in _obj_arr)
                {
                    if (obj.name == name)
                    {
                        return obj;
                    }
                }
                return null;
            }

            if (_obj_dict == null)
            {
                _obj_dict = new Dictionary<string, Object>();
            }
            Object obj2;
            if (!_obj_dict.TryGetValue(name, out obj2))
            {
                AssertHasAB(name);

                obj2 = _ab.LoadAsset(name);
				if (obj2 != null)
				{
					SetHideFlags(obj2);
				}
                _obj_dict.Add(name, obj2);
            }
            return obj2;
        }

        /// <summary>
        /// "main" replaces the main object. Other names go through Dictionary.Add, which throws if
        /// the name is already cached.
        /// </summary>
        public void AddObj(string name, Object obj)
        {
            if (name == "main")
            {
                _main_obj = obj;
            }
            else
            {
                if (_obj_dict == null)
                {
                    _obj_dict = new Dictionary<string, Object>();
                }
                _obj_dict.Add(name, obj);
            }
			SetHideFlags(obj);
        }

        // ------------ async ------------
        public AssetBundleRequest LoadAsync(string name, System.Type type)
        {
            AssertHasAB(name);

            AssetBundleRequest request = _ab.LoadAssetAsync(name, type);
            if (request == null)
            {
                Log.LogError("LoadAsync failed, name:{0}, type:{1}, _name:{2}", name, type, _name);
            }

            return request;
        }

        // ------------ private ------------
        private void AssertHasAB(string name2)
        {
            if (_ab == null)
            {
                Log.LogError("[REPORT]AssetHasAB failed!, _name:{0}, _has_unload_ab:{1}, name2:{2}", _name, _has_unload_ab, name2);
            }
        }

        /// <summary>
        /// DontSave keeps the object out of scene saving and scene cleanup, so it lives until it is
        /// destroyed here.
        /// </summary>
        private void SetHideFlags(Object obj)
        {
            obj.hideFlags = HideFlags.DontSave;
        }

        // ------------ unload ------------
		// unload AssetBundle memory (AssetBundle + mesh + buffer)
		public void UnloadAB(bool unload_all, bool check_time)
		{
			// Calling it again does nothing. With unload_all true, Unity also destroys objects
			// loaded from the bundle; with false they stay usable.
			if (_ab == null)
				return;

			_ab.Unload(unload_all);
			_ab = null;
			_has_unload_ab = true;
		}

		// unload loaded objs
		public void UnloadObjs()
		{
			// Destroys every cached object and drops all three caches, so a later access reloads
			// from the bundle if it is still held.
			if (_main_obj != null)
			{
				UnloadObj(_main_obj);
				_main_obj = null;
			}
			if (_obj_arr != null)
			{
				foreach (Object obj in _obj_arr)
				{
					UnloadObj(obj);
				}
				_obj_arr = null;
			}
			if (_obj_dict != null)
			{
				foreach (KeyValuePair<string, Object> kvp in _obj_dict)
				{
					UnloadObj(kvp.Value);
				}
				_obj_dict = null;
			}
		}

		private void UnloadObj(Object obj)
		{
			if (obj != null)
			{
				Object.DestroyImmediate(obj, true);
			}
		}
    }
}
