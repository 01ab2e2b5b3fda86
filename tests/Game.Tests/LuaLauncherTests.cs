/*
 * Drives the start-up path end to end. GameLauncher runs Game/Main.lua from the streaming assets
 * folder and fills a loading UI. Config values are read back through configs. Loader builds
 * prefabs and atlas sprites from bundle files listed in a filelist. Child comes from GuiTests, and
 * Setup, NewDir, WriteFiles and the bundle builders come from ResTestUtil.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GuiTests;
using static ResTestUtil;

public class LuaLauncherTests
{
	[Fact]
	public void GameLauncherShowsProgressAndRemovesItsUI()
	{
		Setup();
		string dir = NewDir("launcher");
		Directory.CreateDirectory(Path.Combine(dir, "Game"));
		File.WriteAllText(Path.Combine(dir, "Game", "Main.lua"), "launched = (launched or 0) + 1");
		Application.streamingAssetsPath = dir;
		// The UI sits at UICanvas/LoadingUI, the same path the Find after the next frame expects
		// to be gone.
		GameObject ui = Child(new GameObject("UICanvas", typeof(RectTransform)), "LoadingUI");
		Text text = Child(ui, "progress_text").AddComponent<Text>();
		Slider bar = Child(ui, "progress_bar").AddComponent<Slider>();

		new GameObject("GameLauncher").AddComponent<GameLauncher>();

		// Adding the component is enough to run the main module; by the time it returns, the
		// script has run once and progress shows complete.
		Assert.Equal(1L, SparkLua.state.doString("return launched"));
		Assert.Equal("100%", text.text);
		Assert.Equal(1f, bar.value);
		EngineLoop.Step();
		Assert.True(ui == null);
		Assert.Null(GameObject.Find("UICanvas/LoadingUI"));
		// A reload runs the main module again, without the loading UI.
		SparkHelper.Reload();
		// The script adds one to its counter on each run, so 1 here rather than 2 shows that the
		// reload started from a state without the earlier global.
		Assert.Equal(1L, SparkLua.state.doString("return launched"));
	}

	[Fact]
	public void ConfigsReadConfigCfgs()
	{
		Config.cfgs = new Dictionary<string, string> { { "name", "zigzag" }, { "servers", "a,b,c" } };
		Assert.Equal("zigzag", configs.GetConfig("name"));
		// GetConfigList splits the value at commas. A missing key gives null from both calls, not
		// an empty list.
		Assert.Equal(new[] { "a", "b", "c" }, configs.GetConfigList("servers"));
		Assert.Null(configs.GetConfig("missing"));
		Assert.Null(configs.GetConfigList("missing"));
	}

	[Fact]
	public void LoaderLoadsAPrefabAndAnAtlasSprite()
	{
		Setup();
		string dir = NewDir("loader");
		UseFilelist(FileUrl(dir), WriteFiles(dir, new Dictionary<string, byte[]>
		{
			["prefab/tree.ab"] = Bundle(("main.prefab", new byte[0])),
			["atlas/common.ab"] = Bundle(("info.bytes", BundleTests.AtlasInfoBytes()), ("tex_0.png", Png(16, 16))),
		}));
		var loader = new Loader();

		GameObject tree = loader.LoadPrefab("tree");
		Assert.True(tree.activeSelf);
		// LoadPrefab returns an active instance, a different object from the asset that GetPrefab
		// gives.
		Assert.NotSame(loader.GetPrefab("tree"), tree);

		Sprite ok = loader.LoadSprite("common", "ok");
		Assert.Equal(8, ok.rect.width);
		Image image = new GameObject("icon").AddComponent<Image>();
		loader.SetSprite(image.gameObject, "common", "ok");
		// The sprite sizes come from the atlas info bytes, not from the 16 x 16 texture.
		Assert.Equal(4, image.sprite.rect.height);
	}
}
