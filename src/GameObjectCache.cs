/*
 * Keeps reusable GameObjects by string key, under one root object per cache that hangs from a
 * shared off-screen root. Add inserts at the front of the list and reparents the object. It
 * rejects the object when its key already holds max_same entries, and evicts the last entry once
 * the list exceeds max_item. Get removes and returns the first entry with that key, and counts a
 * miss otherwise. Every constructed cache registers itself in a static list that Destroy
 * unregisters from, and static helpers reset counters or clear every registered cache. Destroyed
 * objects raise OnDestroyEvent first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectCache
{
	private string _name;
	private GameObject _root;
	private List<Item> _list;
	private int _max_item;
	private int _max_same;
	private bool _inactive;
	private bool _has_rt;

	private int _miss_count;
	private int _get_count;
	private int _add_count;


	private static List<GameObjectCache> s_all_caches = new List<GameObjectCache>();
	private static GameObject s_root;

	public GameObjectCache(string name,
		int max_item_low, int max_same_low, 
		int max_item_hi, int max_same_hi,
		bool inactive = false, bool has_rt = false)
	{
		// bLow is fixed at true, so the low limits are the ones stored and the hi arguments have
		// no effect.
		bool bLow = true;
		var max_item = bLow ? max_item_low : max_item_hi;
		var max_same = bLow ? max_same_low : max_same_hi;

		_name = name;
		_root = CreateRoot(name);
		_list = new List<Item>();
		_max_item = max_item;
		_max_same = max_same;
		_inactive = inactive;
		_has_rt = has_rt;

		// Deactivating the root makes every cached child inactive in the hierarchy without
		// changing each child's own active flag.
		if (inactive) {
			_root.SetActive(false);
		}
		if (has_rt) {
			_root.AddComponent<RectTransform>();
		}

		s_all_caches.Add(this);
	}

	public GameObjectCache(string name, int max_item, int max_same = 0, bool inactive = false, bool has_rt = false)
		: this(name, max_item, max_same, max_item, max_same, inactive, has_rt)
	{
	
	}

	public void Destroy()
	{
		s_all_caches.Remove(this);
		ClearCache();
		UnityEngine.Object.Destroy(_root);
	}

	public int MissCount { get { return _miss_count; } }
	public int AddCount { get { return _add_count; } }
	public int GetCount { get { return _get_count; } }
	public int MaxItem { get { return _max_item; } }
	public int MaxSame { get { return _max_same; } }
	public int CurCount { get { return _list.Count; } }
	public string Name { get { return _name; } }

	public void ResetCounter()
	{
		_miss_count = 0;
		_add_count = 0;
		_get_count = 0;
	}

	public void Add(string name, GameObject go)
	{
		Transform t = null;
		if (go == null || (t = go.transform) == null) {
			Log.LogError("Add, go invalid!, name:{0}", name);
			return;
		}

		++_add_count;

		// A max_same of zero or less turns off the per-key limit.
		if (_max_same > 0) {
			int same_num = FindSameNum(name);

			if (same_num >= _max_same) {
				// The rejected object is destroyed immediately rather than at the end of the
				// frame.
				DestroyGo(go, true);
				return;
			}
		}

		Item item = new Item(){
			go = go,
			name = name
		};
		// Newest entries go to index 0, so the tail holds the oldest entry and is evicted first.
		// Get scans from the front and so returns the most recent match.
		_list.Insert(0, item);
		t.SetParent(_root.transform, false);

		// One eviction per Add is enough because each Add grows the list by one. Example: with
		// max_item 2 and list [b,a], adding c gives [c,b,a], and then a is destroyed.
		if (_list.Count > _max_item)	//删除
		{
			item = _list[_list.Count-1];
			_list.Remove(item);
			DestroyGo(item.go);
		}
	}

	public GameObject Get(string name)
	{
		++_get_count;

		for (int i = 0, n = _list.Count; i < n; i++) {
			Item item = _list[i];
			if (item.name == name) {
				// The returned object is not reparented here and stays under the cache root.
				_list.Remove(item);
				return item.go;
			}
		}
		++_miss_count;
		// AddCacheMiss is Conditional("DEBUG"), so this call disappears outside DEBUG builds,
		// while the miss counter above still counts.
		AddCacheMiss(name);
		return null;
	}

	public void ClearCache()
	{
		for (int i = 0, n = _list.Count; i < n; i++) {
			Item item = _list[i];
			DestroyGo(item.go);
		}
		_list.Clear();
	}

	public int FindSameNum(string name)
	{
		int num = 0;
		for (int i = 0, n = _list.Count; i < n; i++) {
			if (_list[i].name == name)
				num++;
		}
		return num;
	}

	public bool HasCache(string name)
	{
		bool has = false;
		for (int i = 0, n = _list.Count; i < n; i++) {
			if (_list[i].name == name) {
				has = true;
				break;
			}
		}
		return has;
	}

	/// <summary>
	/// OnDestroyEvent fires before destruction, so listeners see the object intact. The Unity null
	/// check skips objects that are already destroyed.
	/// </summary>
	private void DestroyGo(GameObject go, bool bNow = false)
	{
		if (go) {
			if (OnDestroyEvent != null) {
				OnDestroyEvent(go);
			}
			if (bNow) {
				UnityEngine.Object.DestroyImmediate(go);
			} else {
				UnityEngine.Object.Destroy(go);
			}
		}
	}

	public event Action<GameObject> OnDestroyEvent;

	private static GameObject CreateRoot(string name)
	{
		if (s_root == null) {
			s_root = new GameObject("Game Object Cache");
			// Cached objects that stay active therefore sit far from the origin.
			s_root.transform.position = new Vector3(-1000, -1000, -1000);
			// Keeps the shared root, and every cache root under it, alive across scene loads.
			GameObject.DontDestroyOnLoad(s_root);
		}

		GameObject go = new GameObject(name);
		go.transform.SetParent(s_root.transform, false);
		return go;
	}

	public static void ResetAllCounter()
	{
		foreach (var cache in s_all_caches) {
			cache.ResetCounter();
		}
	}

	public static void ClearAllCaches()
	{
		foreach (var cache in s_all_caches) {
			cache.ClearCache();
		}
	}

	public static List<GameObjectCache> GetAllCaches()
	{
		// Returns the live registry rather than a copy, so creating or destroying a cache while
		// iterating it throws.
		return s_all_caches;
	}

	[System.Diagnostics.Conditional("DEBUG")]
	private void AddCacheMiss(string name)
	{
		string msg = string.Format("time:{0:f3}, type:{1}, name:{2}", Time.time, _name, name);
		_logs.Add(msg);
	}

	public static bool EnableTrace = false;
	/// <summary>
	/// Tracing needs both a DEBUG build and EnableTrace set at runtime.
	/// </summary>
	[System.Diagnostics.Conditional("DEBUG")]
	void Trace(string fmt, params object[] args)
	{
		if (EnableTrace == false)
			return;
		Log.LogInfo(fmt, args);
	}

	public static List<string> Logs { get { return _logs.List; } }
	public static void ClearLogs() { _logs.Clear(); }
	/// <summary>
	/// One miss log is shared by every cache instance.
	/// </summary>
	private static MaxSizeList<string> _logs = new MaxSizeList<string>(256);

	private class Item
	{
		public string name;
		public GameObject go;
	}
}
