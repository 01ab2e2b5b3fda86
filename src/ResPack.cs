/*
 * Groups resources into one loading set. AddItems classifies each name by the relative path that
 * FileManager reports and sends it to a prefab bundle, a UI bundle or a plain download. A shared
 * name list stops any name being added twice. IsDone polls every item and bundle; the first time
 * all are finished it calls the OnLoaded hook and latches the result. Subclasses override OnLoaded
 * to react to completion.
 */
using System;
using System.Collections.Generic;
using resource;

public class ResPack
{
	protected List<DownloadItem> _items = new List<DownloadItem>();
	protected List<PrefabBundle> _prefab_bundles = new List<PrefabBundle>();

	public List<DownloadItem> AllItems { get { return _items; } }
	public List<PrefabBundle> AllBundles { get { return _prefab_bundles; } }

	/// <summary>
	/// Passed to every BundleManager and DownloadManager request this pack makes.
	/// </summary>
	private bool _is_fastest;
	private bool _is_done;
	private List<string> _names = new List<string>();

	public ResPack(bool is_fastest)
	{
		_is_fastest = is_fastest;
	}

	public void CollectResUse(ResUseInfo info)
	{
		foreach (var it in _items) {
			it.CollectResUse(info);
		}

		foreach (var it in _prefab_bundles) {
			it.CollectResUse(info);
		}
	}

	public DownloadItem GetItem(string name)
	{
		foreach (var it in _items) {
			if (it.BaseName == name)
				return it;
		}
		return null;
	}

	public List<string> GetNames()
    {
        return _names;
    }

	public void AddItems(params string[] names)
	{
		if (names == null)
			return;
		foreach (var name in names) {
			var info = FileManager.FindFileInfo(name);
			// Names that FileManager does not know are skipped without being recorded.
			if (info == null) {
				continue;
			}
			// Only .ab files are routed by folder. Any other file, or an .ab file outside these
			// folders, falls through to a plain download.
			if (info.rel_pathname.EndsWith(".ab")) {
				if (info.rel_pathname.StartsWith("prefab/") || info.rel_pathname.StartsWith("scenes/")) {
					AddPrefab(name);
					continue;
				}
				if (info.rel_pathname.StartsWith("atlas/")) { //图集, 按照通用资源加载
					AddSingle(name);
					continue;
				}
				if (info.rel_pathname.StartsWith("data/ui/") || info.rel_pathname.StartsWith("share_data/ui/")) { //UI, 导出的资源
					AddUI(name);
					continue;
				}
			}
			
			AddSingle(name);
		}
	}

	public void AddPrefab(string name)
	{
		if (_names.Contains(name)) {
			return;
        }
        _names.Add(name);

        var it = BundleManager.GetBundle<PrefabBundle>(name, _is_fastest);
		_prefab_bundles.Add(it);
	}

	public void AddUI(string name)
    {
		if (_names.Contains(name)) {
			return;
		}
		_names.Add(name);

		var it = BundleManager.GetBundle<UIBundle2>(name, _is_fastest);
		// UI bundles share the prefab bundle list, so AllBundles and the done check include both
		// kinds.
		_prefab_bundles.Add(it);
	}

	public void AddSingle(string name)
    {
		if (_names.Contains(name)) {
			return;
		}
		_names.Add(name);

		var it = DownloadManager.GetDownload(name, _is_fastest);
		_items.Add(it);
	}

	public void AddAudio(int sound_id)
	{
		var name = AudioBundle.GetResName(sound_id);
		AddSingle(name);
	}

	public bool IsDone
	{
		get {
			// Once the latch is set, reads skip the scan; before that, every read rescans both
			// lists.
			return _is_done || CheckDone();
		}
	}

	private bool CheckDone()
	{
		if (!DownloadHelper.IsAllDone(_items))
			return false;
		if (!DownloadHelper.IsAllDone(_prefab_bundles))
			return false;
		OnLoaded();
		// The assignment sets the latch and also yields true.
		return _is_done = true;
	}

	protected virtual void OnLoaded()
	{
	}
}
