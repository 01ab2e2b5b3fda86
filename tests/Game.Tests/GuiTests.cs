/*
 * Exercises the GameObject and Text extension helpers and the GameObjectCache, each test first
 * calling EngineLoop.Reset so no objects from earlier tests remain. Child builds every node with a
 * RectTransform under the given parent. The first test covers lookup by name and by partial path,
 * setting text, per-frame dynamic text and hiding. The second covers how the cache bounds what it
 * holds and when it destroys what it lets go.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GuiTests
{
    internal static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false keeps the new child's local values rather than keeping its world position
        // under the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    [Fact]
    public void MyguiExtFindsChildrenAndSetsTexts()
    {
        EngineLoop.Reset();
        var root = new GameObject("root");
        var panel = Child(root, "panel");
        // deep_ok is made before ok and sits one level deeper; the first FindChild assert requires
        // the shallower ok, so the lookup does not simply return the first match it created.
        var deep_ok = Child(Child(panel, "box"), "ok");
        var ok = Child(panel, "ok");
        var label = Child(ok, "Text").AddComponent<Text>();
        var title = Child(root, "title").AddComponent<Text>();

        Assert.Same(ok, root.FindChild("ok"));
        Assert.Same(ok, root.FindChild("panel/ok"));
        // The path need not start at a direct child of root; "box/ok" is matched below panel.
        Assert.Same(deep_ok, root.FindChild("box/ok"));
        Assert.Null(root.FindChild("panel/none", raise_error: false));
        Assert.Same(label, root.FindChild<Text>("ok/Text"));

        // Here "ok" names a GameObject, and the asserts show the text lands on the Text of its
        // child, not on the object itself.
        root.SetText("ok", "{buy}");
        Assert.Equal("{buy}", label.text);
        Assert.Equal("{buy}", ok.GetText());
        title.text = "t";
        title.SetDynText((t, d) => t.text + d, "+", 0);
        // The text gets one "+" per frame: "t" becomes "t+" and then "t++" after two frames.
        EngineLoop.RunFrames(2);
        Assert.Equal("t++", title.text);

        root.SetTextAndActive("title", "");
        Assert.False(title.gameObject.activeSelf);

        panel.SetActive(false);
        // check_visible skips children under the inactive panel. The title lookup that follows
        // still succeeds although title was hidden, because that call does not ask for visibility.
        Assert.Null(root.FindChild("ok", check_visible: true, raise_error: false));
        Assert.Same(title.gameObject, root.FindChild("title"));
    }

    [Fact]
    public void GameObjectCacheKeepsItsLimits()
    {
        EngineLoop.Reset();
        var cache = new GameObjectCache("test", 2, 1);
        var a1 = new GameObject("a1");
        var a2 = new GameObject("a2");
        cache.Add("a", a1);
        cache.Add("a", a2);
        // By these asserts, a second object under a key that already holds one is destroyed at
        // once and the count stays 1.
        Assert.True(a2 == null);
        Assert.Equal(1, cache.CurCount);

        var b = new GameObject("b");
        var c = new GameObject("c");
        cache.Add("b", b);
        cache.Add("c", c);
        Assert.Equal(2, cache.CurCount);
        EngineLoop.Step();
        // a1 is pushed out once b and c fill the two places, but it is gone only after the next
        // frame.
        Assert.True(a1 == null);

        Assert.Same(c, cache.Get("c"));
        // Get hands the object out and drops it from the cache, so asking again misses; only that
        // miss is counted.
        Assert.Null(cache.Get("c"));
        Assert.Equal(1, cache.MissCount);
        Assert.True(cache.HasCache("b"));
        cache.Destroy();
    }
}
