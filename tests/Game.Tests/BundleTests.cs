/*
 * Tests the resource bundle layer against local folders. Each test calls ResTestUtil.Setup, writes
 * packed bundles with WriteFiles and registers them through UseFilelist, so bundle names resolve
 * to file URLs. Loading then moves forward as RunUntil steps frames. The tests cover single, UI,
 * prefab and pack loading, textures by icon name and by URL, unloading once the downloader is
 * idle, and a bundle whose dependency is missing.
 */
using System.Collections.Generic;
using System.IO;
using resource;
using UnityEngine;
using Xunit;
using static ResTestUtil;

public class BundleTests
{
    // An atlas of one sprite "ok" of 8x4, in the stand-in bundle format.
    internal static byte[] AtlasInfoBytes()
    {
        // BinaryWriter writes each int32 and float as four little-endian bytes and the string with
        // a length prefix, so the reader must take the values in this exact order. ToArray still
        // works after the writer closes the stream.
        var ms = new MemoryStream();
        using (var w = new BinaryWriter(ms))
        {
            w.Write(1); w.Write(1);
            w.Write("ok"); w.Write(0);
            foreach (float f in new float[] { 0, 0, 8, 4, 1, 1, 1, 1 }) w.Write(f);
        }
        return ms.ToArray();
    }

    // A local folder with an icon, an atlas and a UI screen that needs both.
    static string UseUiFiles(bool with_atlas = true)
    {
        // deps.txt makes ui_shop depend on atlas "common" and texture "star". With with_atlas
        // false the atlas file is left out, so ui_shop cannot complete.
        string dir = NewDir("ui");
        var files = new Dictionary<string, byte[]>
        {
            ["icons/star.ab"] = Bundle(("main.png", Png(4, 2))),
            ["data/ui/ui_shop.ab"] = Bundle(("main.prefab", new byte[0]), ("deps.txt", Utf8("atlas=common\ntexs=star\nnames=main\n"))),
        };
        if (with_atlas)
            files["atlas/common.ab"] = Bundle(("info.bytes", AtlasInfoBytes()), ("tex_0.png", Png(16, 16)));
        UseFilelist(FileUrl(dir), WriteFiles(dir, files));
        return dir;
    }

    [Fact]
    public void SingleBundleBuildsItsMainObject()
    {
        Setup();
        UseUiFiles();
        // Called with true, the bundle is done as soon as the call returns. The UIBundle2 test
        // passes false and has to wait. A second lookup returns the cached instance.
        var b = BundleManager.GetBundle<SingleBundle>("icons/star.ab", true);
        Assert.True(b.IsDone);
        var tex = b.Build() as Texture2D;
        Assert.Equal(4, tex.width);
        Assert.Same(b, BundleManager.GetBundle<SingleBundle>("icons/star.ab"));
    }

    [Fact]
    public void BundlesAreUnloadedWhenTheLoaderIsIdleAndAssetsDestroyedLater()
    {
        Setup();
        UseUiFiles();
        DownloadItem item = DownloadManager.GetDownload("icons/star.ab");
        Assert.True(RunUntil(() => item.IsDone));
        Object tex = item.MainObj;
        var sb = new System.Text.StringBuilder();
        AssetBundleManager.Dump(sb, "");
        Assert.Contains("name:icons/star.ab, has_ab:True", sb.ToString());
        // One Update right after CancelAll doesn't unload anything. Only after the downloader has
        // been idle for at least five counts does the next Update destroy the texture, which
        // Unity's == then reports as null.
        DownloadManager.CancelAll();
        AssetBundleManager.Update();
        Assert.True(tex != null);
        Assert.True(RunUntil(() => DownloadManager.idleCount >= 5));
        AssetBundleManager.Update();
        Assert.True(tex == null);

        var queued = new GameObject("queued");
        // Destroy only queues the object; it is gone after the next AssetDestroyer.Update.
        AssetDestroyer.Destroy(queued);
        Assert.True(queued != null);
        AssetDestroyer.Update();
        Assert.True(queued == null);
    }

    [Fact]
    public void UIBundle2BuildsAScreenAndRegistersItsAtlasAndIcon()
    {
        Setup();
        UseUiFiles();
        var b = BundleManager.GetBundle<UIBundle2>("ui_shop", false);
        Assert.False(b.IsDone);
        Assert.True(RunUntil(() => b.IsDone));
        var go = b.Build() as GameObject;
        Assert.Equal("ui_shop", go.name);
        // Each Build returns a new copy. The atlas sprite is registered as "common/ok" with width
        // 8 from AtlasInfoBytes, and the icon as "star" with the PNG's width of 4.
        Assert.NotSame(go, b.Build());
        Sprite sprite = mygui2.UIResPool.instance.SpriteFromId(null, "common/ok");
        Assert.Equal(8, sprite.rect.width);
        Assert.Equal(4, mygui2.UIResPool.instance.TextureFromId(null, "star").width);
    }

    [Fact]
    public void AViewOpensUnderItsRootThroughLoaderOpenAndAssetToolsOpenAsync()
    {
        Setup();
        UseUiFiles();
        Spark.Assets.SetLoader(new Loader());
        var root = new GameObject("root").AddComponent<Spark.UIViewRoot>();
        using (var state = new SLua.LuaState())
        {
            var later = (SLua.LuaTable)state.doString("return { name = 'Shop' }");
            // OpenAsync fills the table's gameObject and style fields once loading ends.
            // Loader.Open fills them before it returns, and both views end up under the root.
            AssetTools.OpenAsync(root, later, 2);
            Assert.True(RunUntil(() => later["gameObject"] != null));
            Assert.Equal(2, System.Convert.ToInt32(later["style"]));
            var now = new Loader().Open(root, (SLua.LuaTable)state.doString("return { name = 'Shop' }"), 1);
            foreach (var view in new[] { later, now })
                Assert.Same(root.transform, ((GameObject)view["gameObject"]).transform.parent);
            Assert.Equal("ui_shop", ((GameObject)now["gameObject"]).name);
        }
    }

    [Fact]
    public void ABundleEndsWhenAnItemFails()
    {
        Setup();
        UseUiFiles(with_atlas: false);
        var b = BundleManager.GetBundle<UIBundle2>("ui_shop", false);
        bool called = false;
        // Without the atlas bundle the callback still fires. The bundle then counts as done, but
        // Build gives null.
        DownloadHelper.WaitBundle(b, (bb, p) => called = true, null);
        Assert.True(RunUntil(() => called));
        Assert.True(b.IsDone);
        Assert.Null(b.Build());
    }

    [Fact]
    public void PrefabBundleGivesAnInactivePrefabAndActiveCopies()
    {
        Setup();
        string dir = NewDir("prefab");
        UseFilelist(FileUrl(dir), WriteFiles(dir, new Dictionary<string, byte[]> { ["prefab/tree.ab"] = Bundle(("main.prefab", new byte[0])) }));
        var parent = new GameObject("parent");
        // The name "tree" resolves to prefab/tree.ab. The child added under parent is active while
        // the cached prefab stays inactive.
        DownloadHelper.DelayAddGameObject(parent, "tree");
        Assert.True(RunUntil(() => parent.transform.childCount == 1));
        Assert.True(parent.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(BundleManager.GetBundle<PrefabBundle>("prefab/tree.ab").Prefab.activeSelf);
    }

    [Fact]
    public void UIResPackWaitEndsWithItsAtlasAndIconRegistered()
    {
        Setup();
        UseUiFiles();
        var pack = new mygui2.UIResPack(false);
        // "missing" has no file, and the pack ends up holding only the two real items. The
        // callback never fires during WaitPack itself, only after frames have been stepped.
        pack.AddItems("atlas/common.ab", "icons/star.ab", "missing");
        bool called = false;
        DownloadHelper.WaitPack(pack, () => called = true);
        Assert.False(called);
        Assert.True(RunUntil(() => called));
        Assert.NotNull(mygui2.UIResPool.GetAtlasInfo("common"));
        Assert.Equal(2, pack.AllItems.Count);
        Assert.NotNull(pack.GetItem("star"));
    }

    [Fact]
    public void DynTextureAndRawImageLoadAnIconAndDynTextureAnImageUrl()
    {
        Setup();
        UseUiFiles();
        var dt = new DynTexture();
        int told = 0;
        // The listener fires once, when the texture has loaded, and Texture stays null until then.
        // Height 2 comes from Png(4, 2).
        dt.AddListener(() => told++);
        dt.Load("star", false);
        Assert.Null(dt.Texture);
        Assert.True(RunUntil(() => told == 1));
        Assert.Equal(2, dt.Texture.height);
        Assert.True(dt.IsDone);
        var raw = new GameObject("bg").AddComponent<UnityEngine.UI.RawImage>();
        raw.gameObject.SetRawImage("star");
        Assert.True(RunUntil(() => raw.texture != null));
        Assert.Equal(2, raw.texture.height);
        string dir = NewDir("img");
        File.WriteAllBytes(Path.Combine(dir, "face.png"), Png(3, 5));
        using (var http = new LocalHttp(dir))
        {
            // Given a URL, DynTexture fetches the image over HTTP instead of looking up an icon
            // name.
            var url = new DynTexture(http.Url + "face.png");
            Assert.True(RunUntil(() => url.Texture != null));
            Assert.Equal(5, url.Texture.height);
        }
    }
}
