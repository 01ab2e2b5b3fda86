/*
 * Static helpers that load assets from bundles by name and either put them on UI components or
 * hand them to a callback. Each public method passes an iterator to Task.Run. The iterator builds
 * a bundle path such as "icons/<id>.ab", "atlas/<name>.ab", "prefab/<config>.ab" or
 * "data/json/<config>.json.gz" and requests it from BundleManager. It yields null until IsDone is
 * true, then registers the item with UIResPool where needed, and finally applies the result.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLua;
using Spark;
using resource;
using mygui2;
using Object = UnityEngine.Object;

public class AssetTools
{
	public AssetTools()
	{ }

	/// <summary>
	/// Builds the "main" object from the UI bundle straight away, with no IsDone wait, and renames
	/// it to config so the instance carries its bundle name.
	/// </summary>
	static public GameObject GetBundleObj(string config)
	{
		UIBundle2 bundle = BundleManager.GetBundle<UIBundle2>(config, false);
		GameObject o = bundle.BuildByName("main");
		o.name = config;
		return o;
	}

	static public void SetRawImageAsync(GameObject go, string res_id)
	{
		var image = go.GetComponent<UnityEngine.UI.RawImage>();
		SetRawImageAsync(image, res_id);
	}

	static public void SetRawImageAsync(UnityEngine.UI.RawImage rawImage, string res_id)
	{
		Task.Run(DoSetRawImageAsync(rawImage, res_id));
	}

	static public void LoadJsonAsync(string config, Action<string> callback)
	{
		Task.Run(DoLoadJsonAsync(config, callback));
	}

	/// <summary>
	/// Config "hero" reads "data/json/hero.json.gz" and decompresses it as UTF-8. A null or empty
	/// result ends the iterator without calling back, so a caller that waits only on the callback
	/// never hears back.
	/// </summary>
	static IEnumerator DoLoadJsonAsync(string config, Action<string> callback)
	{
		var bundle = BundleManager.GetBundle<SingleBundle>("data/json/" + config + ".json.gz", true);
		while (!bundle.IsDone)
			yield return null;

		var json = ZipUtils.Decompress2(bundle.item.Bytes, System.Text.Encoding.UTF8);
		if (string.IsNullOrEmpty(json))
			yield break;

		if (callback != null)
			callback(json);
	}

	/// <summary>
	/// The texture is added to UIResPool before it is assigned. The "as" cast leaves the texture
	/// null if the bundle's main object is not a Texture.
	/// </summary>
	static IEnumerator DoSetRawImageAsync(UnityEngine.UI.RawImage rawImage, string resId)
	{
		var bundle = BundleManager.GetBundle<SingleBundle>("icons/" + resId + ".ab", true);
		while (!bundle.IsDone)
			yield return null;

		UIResPool.AddTexture(bundle.item);
		rawImage.texture = bundle.item.MainObj as Texture;
	}

	static public void LoadImageAsync(string res_id, Action<Texture> callback)
	{
		Task.Run(DoLoadImageAsync(res_id, callback));
	}

	/// <summary>
	/// Same load as above, but the texture goes to the callback. Registration with UIResPool
	/// happens even when callback is null.
	/// </summary>
	static IEnumerator DoLoadImageAsync(string res_id, Action<Texture> callback)
	{
		var bundle = BundleManager.GetBundle<SingleBundle>("icons/" + res_id + ".ab", true);
		while (!bundle.IsDone)
			yield return null;

		UIResPool.AddTexture(bundle.item);

		if (callback != null)
			callback(bundle.item.MainObj as Texture);
	}

	static public void LoadSpriteAsync(string atlasName, string sprite_name, Action<Sprite> callback)
	{
		Task.Run(DoLoadSpriteAsync(atlasName, sprite_name, callback));
	}

    static public void SetSpriteAsync(GameObject go, string atlasName, string sprite_name)
    {
        var image = go.GetComponent<UnityEngine.UI.Image>();
        Task.Run(DoSetSpriteAsync(image, atlasName, sprite_name));
    }

	static public void SetSpriteAsync(UnityEngine.UI.Image image, string atlasName, string sprite_name)
	{
		Task.Run(DoSetSpriteAsync(image, atlasName, sprite_name));
	}

    /// <summary>
    /// Unity's bool conversion of image is false for a missing or destroyed component, so nothing
    /// is loaded in that case.
    /// </summary>
    static public void SetSpriteAsync(GameObject go, string resId)
    {
        var image = go.GetComponent<UnityEngine.UI.Image>();
        if (image)
        {
            Task.Run(DoSetSpriteAsync(image, resId));
        }
    }

    static public void SetSpriteAsync(UnityEngine.UI.Image image, string resId)
    {
        if (image)
        {
            Task.Run(DoSetSpriteAsync(image, resId));
        }
    }

    /// <summary>
    /// AddAtlas must run before GetAtlasInfo, because the sprite is read back from the pool under
    /// the same atlasName used to build the path.
    /// </summary>
    static IEnumerator DoLoadSpriteAsync(string atlasName, string sprite_name, Action<Sprite> callback)
	{
		var bundle = BundleManager.GetBundle<SingleBundle>("atlas/" + atlasName + ".ab", true);
		while (!bundle.IsDone)
			yield return null;

		UIResPool.AddAtlas(bundle.item);

		if (callback != null)
		{
			var s = UIResPool.GetAtlasInfo(atlasName).GetSprite(sprite_name);
			callback(s);
		}
	}

	static IEnumerator DoSetSpriteAsync(UnityEngine.UI.Image image, string atlasName, string sprite_name)
	{
		var bundle = BundleManager.GetBundle<SingleBundle>("atlas/" + atlasName + ".ab", true);
		while (!bundle.IsDone)
			yield return null;

		UIResPool.AddAtlas(bundle.item);

		image.sprite = UIResPool.GetAtlasInfo(atlasName).GetSprite(sprite_name);
	}

	/// <summary>
	/// Wraps the whole icon texture in a new sprite with a centred pivot. A 128x64 texture gives
	/// the rect (0,0,128,64) and the pivot (0.5,0.5).
	/// </summary>
	static IEnumerator DoSetSpriteAsync(UnityEngine.UI.Image image, string resId)
	{
		var bundle = BundleManager.GetBundle<SingleBundle>("icons/" + resId + ".ab", true);
		while (!bundle.IsDone)
			yield return null;

		UIResPool.AddTexture(bundle.item);

		var t = bundle.item.MainObj as Texture2D;
		image.sprite = Sprite.Create(t, new UnityEngine.Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));

	}

	// 加载预制体
	static public void LoadPrefabAsync(string config, Action<GameObject> callback)
	{
		Task.Run(DoLoadPrefabAsync(config, callback));
	}

	/// <summary>
	/// A Build result that is null or not a GameObject ends the load without a callback.
	/// </summary>
	static IEnumerator DoLoadPrefabAsync(string config, Action<GameObject> callback)
	{
		var bundle = BundleManager.GetBundle<PrefabBundle>("prefab/" + config + ".ab", true);
		while (!bundle.IsDone)
			yield return null;

		var go = bundle.Build() as GameObject;
		if (go == null)
			yield break;

		if (callback != null)
			callback(go);
	}

	public static void OpenAsync(UIViewRoot viewRoot, LuaTable openView, int style)
	{
		Task.Run(DoOpenAsync(viewRoot, openView, style));
	}

	/// <summary>
	/// A view named "Bag" gives the config "ui_bag". It is written into openView["config"] before
	/// the bundle load, so viewRoot.Open sees it once the UIBundle2 is done.
	/// </summary>
	static IEnumerator DoOpenAsync(UIViewRoot viewRoot, LuaTable openView, int style)
	{
		var config = "ui_" + openView["name"].ToString().ToLower();
		openView["config"] = config;
		var bundle = BundleManager.GetBundle<UIBundle2>(config, true);
		while (!bundle.IsDone) yield return null;
		viewRoot.Open(openView, style);
	}
}
