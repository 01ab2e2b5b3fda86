/*
 * Exercises many utilities: TreeNode visibility, the bin_xml writer and reader, FlagArray, FpsEx,
 * a stable InsertionSort, several containers and a two tier cache, and StageTool popup placement.
 * It also covers host rewriting, the Eval expression evaluator, ParseDataThread, LoadDataState,
 * Trace indenting and TouchKeyboardManager. Most tests check results directly, and the
 * LoadDataState test advances Task.UpdateAll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using UnityEngine;
using Xunit;

public class UtilsTests
{
    /// <summary>
    /// Tree node owner that only logs show and hide calls, so the order of visibility changes can
    /// be checked.
    /// </summary>
    class Node : ITreeNodeOwner
    {
        public List<string> log;
        public string name;
        public TreeNode TreeNode { get; }
        public Node(string name, List<string> log) { this.name = name; this.log = log; TreeNode = new TreeNode(this); }
        public void OnBeAdded() { }
        public void OnAddedChild(ITreeNodeOwner child) { }
        public void OnBeRemoved() { }
        public void OnRemovedChild(ITreeNodeOwner child) { }
        public void OnShow() { log.Add("show " + name); }
        public void OnHide() { log.Add("hide " + name); }
    }

    [Fact]
    public void TreeNodeIsVisibleOnlyUnderVisibleParents()
    {
        var log = new List<string>();
        var root = new Node("root", log);
        var child = new Node("child", log);
        root.TreeNode.DefaultVisible = true;
        root.TreeNode.LocalVisible = true;
        child.TreeNode.LocalVisible = true;
        // The root shows when made locally visible, and the child shows once added under it.
        root.TreeNode.AddChild(child);
        Assert.True(child.TreeNode.Visible);

        // Hiding the root hides the child first, then the root. A child hidden on its own stays
        // hidden when the root shows again, so only the root logs a show.
        root.TreeNode.LocalVisible = false;
        Assert.False(child.TreeNode.Visible);
        child.TreeNode.LocalVisible = false;
        root.TreeNode.LocalVisible = true;
        Assert.False(child.TreeNode.Visible);
        Assert.Equal(new[] { "show root", "show child", "hide child", "hide root", "show root" }, log);
    }

    [Fact]
    public void BinXmlRoundTripKeepsNamesValuesAndRepeats()
    {
        var ms = new MemoryStream();
        var w = new bin_xml.XmlWriter(new BinaryWriter(ms));
        w.WriteStartElement("root");
        // An empty value, a non-ASCII value and the same attribute name on two elements must read
        // back unchanged, and end elements read with an empty name.
        w.WriteAttributeString("name", "");
        w.WriteAttributeString("id", "名字");
        w.WriteStartElement("item");
        w.WriteAttributeString("id", "7");
        w.WriteEndElement();
        w.WriteEndElement();

        var r = new bin_xml.XmlReader(ms.ToArray(), 0);
        var seen = new List<string>();
        while (r.Read())
        {
            seen.Add(r.NodeType + ":" + r.Name);
            while (r.MoveToNextAttribute())
                seen.Add(r.Name + "=" + r.Value);
        }
        Assert.Equal(new[] { "Element:root", "name=", "id=名字", "Element:item", "id=7", "EndElement:", "EndElement:" }, seen);
    }

    [Fact]
    public void FlagArrayFindsTheFirstFreeRun()
    {
        // With bits 0, 1 and 3 of eight set, the free runs are 2 alone and 4 to 7. So a run of 1
        // is at 2, a run of 3 at 4, and no run of 5 fits.
        var flags = new FlagArray(8);
        flags.Set(0, 2, true);
        flags.Set(3, 1, true);
        Assert.Equal(2, flags.Find(1));
        Assert.Equal(4, flags.Find(3));
        Assert.Equal(-1, flags.Find(5));
    }

    [Fact]
    public void FpsExFiguresFollowTheFrameTimes()
    {
        var fps = new FpsEx(150);
        Assert.Equal(0, fps.AvgFps);
        for (int i = 0; i < 4; ++i)
        {
            // The sleep makes each frame at least 20 ms. The fps figures are 1000 divided by frame
            // times, so the slowest frame gives the minimum fps.
            Thread.Sleep(20);
            fps.Update();
        }
        Assert.InRange(fps.MinTime, 20, 200);
        Assert.True(fps.MinTime <= fps.AvgTime && fps.AvgTime <= fps.MaxTime);
        Assert.Equal(1000 / fps.MaxTime, fps.MinFps);
        Assert.Equal(1000 / fps.MinTime, fps.MaxFps);
    }

    [Fact]
    public void InsertionSortIsStable()
    {
        var list = new List<string> { "b1", "a1", "b2", "a2", "c1", "a3" };
        // Only the first letter is compared, so rows with equal letters must keep their input
        // order.
        list.InsertionSort((x, y) => x[0].CompareTo(y[0]));
        Assert.Equal(new[] { "a1", "a2", "a3", "b1", "b2", "c1" }, list);
    }

    [Fact]
    public void ContainersKeepTheirRules()
    {
        var ad = new ArrayDictionaryT<int, string>();
        ad.Add(1, "a");
        // Keys returns the same object on repeated reads, and values keep insertion order.
        var keys = ad.Keys;
        Assert.Same(keys, ad.Keys);
        ad[2] = "b";
        Assert.Equal(new[] { "a", "b" }, ad.Values);

        var safe = new SafeDictionary<int, string>();
        // The string key "3" lands on int key 3, and adding 3 again keeps the first value x. A
        // missing key reads as null.
        safe.Add("3", "x");
        safe.Add(3, "y");
        Assert.Equal("x", safe[3]);
        Assert.Null(safe[4]);

        var dyn = new DynArray<int>();
        dyn.Array[5] = 9;
        // Growing to hold 33 gives a 64 long array that keeps existing items.
        dyn.Grow(33);
        Assert.Equal(64, dyn.Array.Length);
        Assert.Equal(9, dyn.Array[5]);

        var weak = new WeakDictionary<string, object>();
        var kept = new object();
        weak.Add("kept", kept);
        // The kept value stays referenced by a local, while lost has none. Collection repeats up
        // to ten times until the lost entry is gone.
        AddGarbage(weak);
        for (int i = 0; i < 10 && HasLost(weak); i++)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        Assert.Null(weak.Get("lost"));
        Assert.Same(kept, weak.Get("kept"));
        Assert.Single(weak.GetAllValues());
    }

    /// <summary>
    /// Not inlined, so the new object never sits in a local of the calling method where it could
    /// stay reachable.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void AddGarbage(WeakDictionary<string, object> weak) { weak.Add("lost", new object()); }

    /// <summary>
    /// Not inlined, so the value read by Get is not held in the caller's frame across GC.Collect.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool HasLost(WeakDictionary<string, object> weak) { return weak.Get("lost") != null; }

    [Fact]
    public void ManagedCacheDropsTheLeastRecentlyUsedButFindsLiveValues()
    {
        var cache = new ManagedCache<string, object>(2);
        var a = new object();
        var b = new object();
        var c = new object();
        cache.Add("a", a);
        cache.Add("b", b);
        // Reading a makes it the more recent entry, so adding c pushes b out of the two slot
        // strong tier.
        Assert.Same(a, cache.Get("a"));
        cache.Add("c", c);
        // b is out of the strong tier, but still alive, so the weak tier finds it.
        Assert.Same(b, cache.Get("b"));
        // c is still held by a local, so Get finds it after Clear.
        cache.Clear();
        Assert.Same(c, cache.Get("c"));
    }

    [Fact]
    public void StageToolPlacesThePopupByOrder()
    {
        // The numbers fit anchor x and y, an anchor 10 by 10, then the popup size and the order of
        // entries to try. In the first case 50 - 20 = 30. In the second, right of the anchor needs
        // 80 + 10 + 20 = 110, past the 100 wide bounds.
        var bounds = new Rect(0, 0, 100, 100);
        // Entry 6: left of the anchor at its top, the popup's own width away.
        Assert.Equal(new Vector2(30, 40), StageTool.showFloatPosition(bounds, 50, 40, 10, 10, 20, 20, "67543210"));
        // Entry 7 (right of the anchor) does not fit; entry 6 does.
        Assert.Equal(new Vector2(60, 40), StageTool.showFloatPosition(bounds, 80, 40, 10, 10, 20, 20, "76543210"));
        // Nothing fits whole: the first that fits across is pinned to the top.
        Assert.Equal(new Vector2(10, 0), StageTool.showFloatPosition(bounds, 30, 50, 10, 10, 20, 90, "01234567"));
    }

    [Fact]
    public void NetworkUtilsRewritesTheHostToAConfiguredIp()
    {
        string host;
        // The port is kept and the old host comes out through host. An IPv6 address is written in
        // brackets.
        Assert.Equal("http://127.0.0.2:8080/res/a.ab",
            NetworkUtils.ReplaceHost2Ip("http://cdn.example.com:8080/res/a.ab", "127.0.0.2", out host));
        Assert.Equal("cdn.example.com", host);
        Assert.Equal("https://[::1]/a", NetworkUtils.ReplaceHost2Ip("https://cdn.example.com/a", "::1", out host));
        Assert.Equal("http://127.0.0.2/a", NetworkUtils.ReplaceHost2Ip("http://cdnhost/a", "127.0.0.2", out host));
        // Only the host part is rewritten, not the same name further on.
        Assert.Equal("http://127.0.0.9/files/localhost.cfg", NetworkUtils.ReplaceHost2Ip("http://localhost/files/localhost.cfg", "127.0.0.9", out host));
        // Without a scheme there is no host to replace.
        Assert.Equal("cdn/a", NetworkUtils.ReplaceHost2Ip("cdn/a", "127.0.0.2", out host));
        Assert.Null(host);
    }

    [Fact]
    public void EvalComputesWithVariablesAndFunctions()
    {
        var eval = new Eval();
        Func<string, double> vars = name => name == "lv" ? 3 : 0;
        Func<string, Eval.FuncType, List<double>, double> funcs = (name, type, args) =>
            type == Eval.FuncType.Function ? Math.Max(args[0], args[1]) : args[0] * 10;
        // With lv = 3 this is -1 + 20 % 7 + max(2, 8) = -1 + 6 + 8 = 13. arr[2] reaches funcs with
        // a non-Function type and gives 2 times 10 = 20.
        Assert.Equal(-1 + (3 + 2) * 4 % 7 + 8, eval.DoEval("-1+(lv+2)*4%7+max(2,8)", vars, funcs));
        Assert.Equal(20, eval.DoEval("arr[2]", vars, funcs));
        Assert.Equal(0, eval.DoEval("", vars, funcs));
        // A decimal literal reads the same where the culture's decimal mark is a comma.
        Assert.Equal(3, DataTests.InCulture("de-DE", () => eval.DoEval("1.5*2", vars, funcs)));
    }

    [Fact]
    public void ParseDataThreadRunsJobsInOrderAndGoesOnAfterAFailure()
    {
        var names = new List<string>();
        var done = new ManualResetEventSlim();
        var thread = new ParseDataThread();
        // Jobs run in queue order, and null data makes the bad job's callback throw without
        // stopping the others. Destroy follows straight after queuing, and c is still expected
        // within five seconds.
        thread.Add("a", new byte[] { 1 }, (name, data) => names.Add(name + data.Length));
        thread.Add("bad", null, (name, data) => names.Add(name + data.Length));
        thread.Add("c", new byte[2], (name, data) => { names.Add(name + data.Length); done.Set(); });
        thread.Destroy();
        Assert.True(done.Wait(5000));
        Assert.Equal(new[] { "a1", "c2" }, names);
    }

    [Fact]
    public void LoadDataStateWaitEndsOnceTheDataIsLoaded()
    {
        // WaitData keeps the task pending until SetLoaded names the same data, and the next update
        // lets it finish.
        var task = Task.Run(LoadDataState.WaitData("UtilsTests.data"));
        Task.UpdateAll(0);
        Assert.False(task.IsDone);
        LoadDataState.SetLoaded("UtilsTests.data");
        Task.UpdateAll(1);
        Assert.True(task.IsDone);
    }

    static void Nested(Trace trace) { trace.AddLog("inner {0}", 2); }

    [Fact]
    public void TraceIndentsByCallDepthBelowReset()
    {
        var got = new List<string>();
        Application.LogCallback cb = (c, s, t) => got.Add(c);
        Application.logMessageReceived += cb;
        try
        {
            var trace = new Trace();
            // Reset marks the current call depth as the base, so a log one call deeper, from
            // Nested, gets one "|  " prefix. Dump sends all lines as one message.
            trace.Reset(true);
            trace.AddLog("outer {0}", 1);
            Nested(trace);
            trace.Dump();
        }
        finally
        {
            Application.logMessageReceived -= cb;
        }
        Assert.Equal("outer 1" + Environment.NewLine + "|  inner 2" + Environment.NewLine, got[^1]);
    }

    [Fact]
    public void TouchKeyboardReportsEachTextChange()
    {
        var texts = new List<string>();
        // The initial text a is not reported, and each later update reports only a changed text.
        // So the repeated ab adds nothing, and nothing is reported once the keyboard is inactive.
        TouchKeyboardManager.Open("a", TouchScreenKeyboardType.Default, false, false, "", texts.Add);
        var kb = TouchScreenKeyboard.current;
        TouchKeyboardManager.Update();
        kb.text = "ab";
        TouchKeyboardManager.Update();
        TouchKeyboardManager.Update();
        kb.active = false;
        kb.text = "abc";
        TouchKeyboardManager.Update();
        Assert.Equal(new[] { "ab" }, texts);
    }
}
