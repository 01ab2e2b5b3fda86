/*
 * Implements ILoader on top of resource.BundleManager. Images, atlases and prefabs come from
 * bundles named by folder convention: "icons/", "atlas/" or "prefab/", plus the name and ".ab".
 * Textures and atlases are registered with UIResPool as they are loaded. Views are opened by
 * mapping a Lua table's name to a UI bundle.
 */
using System;
using mygui2;
using resource;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using SLua;
using Spark;

public class Loader : ILoader{

	public GameObject GetBundleObj(string config)
	{
		// Builds the bundle's object named "main" and renames the result to the config string.
		UIBundle2 bundle = resource.BundleManager.GetBundle<UIBundle2>(config, false);
		GameObject go = bundle.BuildByName("main");
		go.name = config;
		return go;
	}
	public void SetImage(GameObject  go , string res_id)
	{
		RawImage im = go.GetComponent<RawImage>();
		this.SetImage (im, res_id);
	}
	public void SetImage(RawImage rawImage , string res_id)
	{
		rawImage.texture = LoadImage (res_id);
	}

	public void SetImage(Image im , string res_id)
	{
		im.sprite = SimpleUtils.CreateSprite(LoadImage (res_id));
	}
		
	public Texture LoadImage(string res_id)
	{
		SingleBundle bundle = resource.BundleManager.GetBundle<SingleBundle>("icons/" + res_id + ".ab", true);
		UIResPool.AddTexture (bundle.item);
		return bundle.item.MainObj as Texture;
	}
	/// <summary>
	/// The atlas is registered in UIResPool, then looked up there by the same name to fetch the
	/// sprite. DoSetSprite repeats these steps.
	/// </summary>
	public Sprite LoadSprite(string atlasName , string sprite_name)
	{
		SingleBundle bundle = resource.BundleManager.GetBundle<SingleBundle>("atlas/" + atlasName + ".ab", true);
		UIResPool.AddAtlas (bundle.item);
		return UIResPool.GetAtlasInfo(atlasName).GetSprite(sprite_name);
	}
	public void SetSprite(GameObject go , string atlasName , string sprite_name)
	{
		Image image = go.GetComponent<Image> ();
		this.DoSetSprite (image, atlasName, sprite_name);
	}
		
	public void SetSprite(Image image , string atlasName , string sprite_name)
	{
		this.DoSetSprite (image, atlasName, sprite_name);
	}

	void DoSetSprite(Image image , string atlasName , string sprite_name)
	{
		SingleBundle bundle = resource.BundleManager.GetBundle<SingleBundle>("atlas/" + atlasName + ".ab", true);
		UIResPool.AddAtlas (bundle.item);
		image.sprite = UIResPool.GetAtlasInfo (atlasName).GetSprite (sprite_name);

	}
	public GameObject LoadPrefab(string config)
	{
		var prefab = GetPrefab (config);
		if (prefab == null) {
			return null;
		}
		var newObj = Object.Instantiate (prefab);
		newObj.SetActive (true);
		return newObj;
	}

	/// <summary>
	/// The prefab asset itself is activated and returned, not a copy. LoadPrefab also activates its
	/// instance.
	/// </summary>
	public GameObject GetPrefab(string config)
	{
		PrefabBundle bundle = resource.BundleManager.GetBundle<PrefabBundle>("prefab/" + config + ".ab", true);
		GameObject prefab = bundle.Prefab;
		prefab.SetActive (true);
		return prefab;
	}

	/// <summary>
	/// For example, a view named "Bag" gives config "ui_bag". That value is written back into the
	/// table, and its bundle is fetched before viewRoot.Open receives the table.
	/// </summary>
	public LuaTable Open(UIViewRoot viewRoot,LuaTable openView, int style)
	{
		var config = "ui_" + openView["name"].ToString().ToLower();
		openView ["config"] = config;
		BundleManager.GetBundle<UIBundle2> (config, true);
		return viewRoot.Open (openView , style);
	}
}
