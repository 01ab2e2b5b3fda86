/*
 * Tests the on-screen joystick, the object pool and its manager, and the lock-view camera
 * controller. It also tests the Lua bindings that reach all three and the config lists. Each test
 * starts with EngineLoop.Reset and moves time forward only through EngineLoop. The joystick tests
 * call the pointer handlers directly with hand-made PointerEventData. Pool tests read
 * GameObjectList to see which objects are idle. The camera tests compare the camera's settled pose
 * with one worked out by hand.
 */
using System;
using System.Collections.Generic;
using Core.Joystick;
using Core.Pool;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ComponentsTests
{
    // A pad at the screen origin, so local and screen positions agree; its default centre is (156, 156).
    static Joystick MakePad()
    {
        // The tests read a CanvasGroup from the pad without adding one, and expect the Joystick to
        // have provided it.
        var root = new GameObject("pad", typeof(RectTransform));
        foreach (string n in new[] { "back", "thumb" })
            new GameObject(n, typeof(RectTransform)).transform.SetParent(root.transform, false);
        return root.AddComponent<Joystick>();
    }

    /// <summary>
    /// Only the position is set; the event has no EventSystem.
    /// </summary>
    static PointerEventData At(float x, float y) { return new PointerEventData(null) { position = new Vector2(x, y) }; }

    // Frames for that much game time, whatever the frame rate.
    static void Wait(float seconds)
    {
        // Steps frames until Time.time reaches the end time, so the wait follows game time however
        // long each frame is.
        float end = Time.time + seconds;
        while (Time.time < end)
            EngineLoop.Step();
    }

    static Vector2 Pos(Joystick pad, string child) { return ((RectTransform)pad.transform.Find(child)).anchoredPosition; }

    [Fact]
    public void JoystickDraggedAndReleased()
    {
        EngineLoop.Reset();
        Joystick pad = MakePad();
        CanvasGroup group = pad.GetComponent<CanvasGroup>();
        Assert.Equal(0f, group.alpha);
        var moves = new List<float[]>();
        var angles = new List<float>();
        int ends = 0, clicks = 0;
        pad.OnDraging1 = (x, y, e) => moves.Add(new[] { x, y, e });
        pad.OnDraging = a => angles.Add(a);
        pad.OnEnd = () => ends++;
        pad.OnClick = p => clicks++;
        PointerEventData press = At(186, 196);
        pad.OnPointerDown(press);
        pad.OnInitializePotentialDrag(press);
        // The thumb jumps to the press point, (186, 196).
        Assert.Equal(new Vector2(186, 196), Pos(pad, "thumb"));
        Wait(0.2f);
        // The alpha fades from 0 to 1 within 0.2 s of the press.
        Assert.Equal(1f, group.alpha);
        pad.OnBeginDrag(press);
        // Held inside the dead zone of 4 units: no callback.
        pad.OnDrag(At(158, 158));
        // (158, 158) lies about 2.83 from the centre (156, 156), inside the dead zone.
        EngineLoop.Step();
        Assert.Empty(moves);
        // Dragged past the radius of 200: the thumb stops on the circle.
        pad.OnDrag(At(456, 556));
        // The offset (300, 400) has length 500. Clamped to 200 it becomes (120, 160), putting the
        // thumb at (276, 316). The callback gets the direction (0.6, 0.8) and the extent 200.
        Assert.Equal(new Vector2(276, 316), Pos(pad, "thumb"));
        EngineLoop.Step();
        Assert.Equal(new[] { 0.6f, 0.8f, 200f }, moves[moves.Count - 1]);
        pad.useDegree = true;
        // The offset (0, 100) gives an angle of pi/2 and an extent of 100.
        pad.OnDrag(At(156, 256));
        EngineLoop.Step();
        Assert.Equal(Mathf.PI / 2, angles[angles.Count - 1], 5);
        Assert.Equal(100f, pad.Extent);
        // A drag counts as an end but not as a click. The thumb returns to the centre, and the pad
        // fades out again.
        pad.OnEndDrag(At(156, 256));
        pad.OnPointerUp(At(156, 256));
        Assert.Equal(new[] { 1, 0 }, new[] { ends, clicks });
        Assert.Equal(new Vector2(156, 156), Pos(pad, "thumb"));
        Assert.False(pad.IsDraging);
        Wait(0.2f);
        Assert.Equal(0f, group.alpha);
    }

    [Fact]
    public void JoystickWithAMovableBack()
    {
        EngineLoop.Reset();
        Joystick pad = MakePad();
        pad.BackCanMove = true;
        // With BackCanMove, the back jumps to the press point.
        pad.OnInitializePotentialDrag(At(400, 300));
        Assert.Equal(new Vector2(400, 300), Pos(pad, "back"));
        pad.OnBeginDrag(At(400, 300));
        // The back is pulled along to stay within 200 of the thumb.
        pad.OnDrag(At(900, 300));
        // The thumb reaches (900, 300), 500 from the back, so the back follows to 200 behind it,
        // at 700. On release the thumb snaps back onto the back.
        Assert.Equal(new Vector2(900, 300), Pos(pad, "thumb"));
        Assert.Equal(new Vector2(700, 300), Pos(pad, "back"));
        pad.OnPointerUp(At(900, 300));
        Assert.Equal(new Vector2(700, 300), Pos(pad, "thumb"));
    }

    [Fact]
    public void JoystickTapFiresOnClick()
    {
        EngineLoop.Reset();
        Joystick pad = MakePad();
        var taps = new List<Vector2>();
        int ends = 0;
        pad.OnClick = p => taps.Add(p);
        pad.OnEnd = () => ends++;
        PointerEventData e = At(100, 200);
        pad.OnPointerDown(e);
        pad.OnInitializePotentialDrag(e);
        // A release after 0.1 s counts as a tap.
        Wait(0.1f);
        pad.OnPointerUp(e);
        // Counted from the top of the screen.
        Assert.Equal(new Vector2(100, Screen.height - 200), Assert.Single(taps));
        // A press held past 0.3 s is no tap, but still ends.
        pad.OnPointerDown(e);
        // The second press is held 0.4 s, so it ends without a tap and the end count reaches 2.
        Wait(0.4f);
        pad.OnPointerUp(e);
        Assert.Single(taps);
        Assert.Equal(2, ends);
    }

    [Fact]
    public void PoolPrewarmsAtOnceAndOverFrames()
    {
        EngineLoop.Reset();
        Pool pool = PoolMgr.Instance.NewPool("bullet", new GameObject("seed"));
        // Prewarmed copies are inactive, sit under the pool's Container, and carry an Element
        // keyed by the pool name.
        pool.AddObjectImmediately(3);
        Assert.Equal(3, pool.GameObjectList.Count);
        foreach (GameObject go in pool.GameObjectList)
        {
            Assert.False(go.activeSelf);
            Assert.Same(pool.Container.transform, go.transform.parent);
            Assert.Equal("bullet", go.GetComponent<Element>().Key);
        }
        // 10 at 4 a frame: 4 at once, then 4 and 2 on the next frames.
        pool.AddObjectContinuously(10, 4);
        // Three from before plus 4 at once gives 7. The next frame gives 11, and the remaining 2
        // bring it to 13.
        Assert.Equal(7, pool.GameObjectList.Count);
        EngineLoop.Step();
        Assert.Equal(11, pool.GameObjectList.Count);
        EngineLoop.RunFrames(3);
        Assert.Equal(13, pool.GameObjectList.Count);
        // Zero per frame adds nothing, neither at the call nor on later frames.
        pool.AddObjectContinuously(5, 0);
        EngineLoop.RunFrames(2);
        Assert.Equal(13, pool.GameObjectList.Count);
    }

    [Fact]
    public void ElementBorrowedAndReturnedThroughGo()
    {
        EngineLoop.Reset();
        Pool pool = PoolMgr.Instance.NewPool("fx", new GameObject("seed"));
        int borrowed = 0, before = 0, returned = 0;
        pool.onBorrowedElement = g => borrowed++;
        pool.onBeforeReturnElement = g => before++;
        pool.onReturnedElement = g => returned++;
        // An empty pool makes a new element.
        GameObject go = pool.Borrow();
        // An element made on demand is active, has no parent, and never goes into the idle list.
        Assert.True(go.activeSelf);
        Assert.Null(go.transform.parent);
        Assert.Empty(pool.GameObjectList);
        // Returning it deactivates it, moves it under the Container and lists it, so the next
        // Borrow gives the same object. The counts are 2 borrows, 1 before-return and 1 return.
        go.Return();
        Assert.False(go.activeSelf);
        Assert.Same(pool.Container.transform, go.transform.parent);
        Assert.Same(go, Assert.Single(pool.GameObjectList));
        Assert.Same(go, pool.Borrow());
        Assert.Equal(new[] { 2, 1, 1 }, new[] { borrowed, before, returned });
        // A destroyed element is skipped, and the callback fires once.
        pool.AddObjectImmediately(2);
        // The first idle element is destroyed. Borrow drops it, returns the second one and fires
        // the borrowed callback once, leaving the list empty.
        GameObject second = pool.GameObjectList[1];
        UnityEngine.Object.DestroyImmediate(pool.GameObjectList[0]);
        Assert.Same(second, pool.Borrow());
        Assert.Equal(3, borrowed);
        Assert.Empty(pool.GameObjectList);
        // An object no pool made is left alone.
        var plain = new GameObject("plain");
        // Without an Element the object stays active.
        plain.Return();
        Assert.True(plain.activeSelf);
    }

    [Fact]
    public void PoolMgrKeepsPoolsByKey()
    {
        EngineLoop.Reset();
        PoolMgr mgr = PoolMgr.Instance;
        GameObject seedA = new GameObject("a"), seedB = new GameObject("b");
        Pool a = mgr.NewPool("a", seedA);
        // A repeated key returns the existing pool, which keeps its first seed.
        Assert.Same(a, mgr.NewPool("a", seedB));
        Assert.Same(seedA, a.Seed);
        Pool b = mgr.NewPool("b", seedB);
        Assert.NotSame(a, b);
        Assert.Same(b, mgr.GetPool("b"));
        // Each pool's GameObject sits under PoolMgr and is named Pool_ plus its key.
        Assert.Same(a.gameObject, GameObject.Find("PoolMgr/Pool_a"));
        Assert.Null(mgr.GetPool("none"));
        // Pool b refuses an object of pool a.
        GameObject fromA = a.Borrow();
        // The element is keyed "a", so pool b doesn't take it, and it stays active.
        b.Return(fromA);
        Assert.Empty(b.GameObjectList);
        Assert.True(fromA.activeSelf);
        // ClearPools drops every pool, so later lookups return null and a late Return does
        // nothing.
        mgr.ClearPools();
        Assert.Null(mgr.GetPool("a"));
        // Returned after its pool was cleared, the object is left as it is.
        fromA.Return();
        Assert.True(fromA.activeSelf);
    }

    [Fact]
    public void CameraFollowsItsTargetOverFrames()
    {
        EngineLoop.Reset();
        var target = new GameObject("hero");
        target.transform.position = new Vector3(2, 0, 3);
        // The camera starts at the origin, so after one frame its distance from the origin is one
        // frame's move.
        var cam = new GameObject("cam").AddComponent<LockViewCameraController>();
        cam.StartMove(target.transform, true);
        EngineLoop.Step();
        Assert.True(cam.IsMoving);
        // 12 units a second.
        Assert.Equal(12 * Time.deltaTime, cam.transform.position.magnitude, 3);
        Assert.True(EngineLoop.RunUntil(() => !cam.IsMoving, 20));
        // Pitched down 40°, turned 45° and 10 back from a point 1.5 above the target.
        var look = new Vector3(2, 1.5f, 3);
        // cos 40 is about 0.766, sin 40 about 0.643 and s45 about 0.707, so forward is about
        // (0.542, -0.643, 0.542). The camera should then settle near (-3.42, 7.93, -2.42).
        float c40 = (float)Math.Cos(40 * Math.PI / 180), s40 = (float)Math.Sin(40 * Math.PI / 180), s45 = (float)Math.Sqrt(0.5);
        Vector3 forward = new Vector3(s45 * c40, -s40, s45 * c40);
        Assert.True(Vector3.Distance(look - 10 * forward, cam.transform.position) < 0.02f);
        Assert.True(Vector3.Distance(forward, cam.transform.forward) < 0.01f);
        // The target moves: the camera moves with it, then settles again.
        target.transform.position += new Vector3(5, 0, 0);
        // One frame after the target moves, the camera is moving again. It settles at the old pose
        // shifted by (5, 0, 0).
        EngineLoop.Step();
        Assert.True(cam.IsMoving);
        Assert.True(EngineLoop.RunUntil(() => !cam.IsMoving, 20));
        Assert.True(Vector3.Distance(look + new Vector3(5, 0, 0) - 10 * forward, cam.transform.position) < 0.02f);
        // StopMove disables the controller.
        cam.StopMove();
        Assert.False(cam.enabled);
    }

    [Fact]
    public void LuaUsesPoolsJoystickCameraAndConfigs()
    {
        EngineLoop.Reset();
        Joystick pad = MakePad();
        pad.useDegree = true;
        var target = new GameObject("hero");
        var cam = new GameObject("cam").AddComponent<LockViewCameraController>();
        // The script reads this list through configs.GetConfigList.
        Config.cfgs = new Dictionary<string, string> { ["langs"] = "a,b,c" };
        // The tuples become Lua globals under their names. Lua tables are 1-based, so langs[2] is
        // "b" and #langs is 3.
        LuaTests.Run(@"
local pool = Core.Pool.PoolMgr.Instance:NewPool('lua', seed)
borrowed = 0
pool.onBorrowedElement = function(go) borrowed = borrowed + 1 end
first, second = pool:Borrow(), pool:Borrow()
Core.Pool.Extensions.Return(first)
pad.OnDraging = function(a) angle = a end
camera:StartMove(target, true)
moving = camera.IsMoving
local langs = configs.GetConfigList('langs')
lang, count = langs[2], #langs
", ("seed", new GameObject("seed")), ("pad", pad), ("camera", cam), ("target", target.transform));
        // The script gets an Element from C#, as the game's Lua does through GetComponent.
        var second = (GameObject)LuaTests.Lua("second");
        // This pushes the Element onto the Lua stack, and SetGlobal pops it into the global
        // "element". Calling element:Return() then returns the second object to its pool.
        SLua.LuaObject.pushValue(SparkLua.state.L, second.GetComponent<Element>());
        KeraLua.Lua.FromIntPtr(SparkLua.state.L).SetGlobal("element");
        LuaTests.Lua("element:Return()");
        // Lua integers come back as long. Both borrows were counted, and both objects are idle
        // again.
        Assert.Equal(2L, LuaTests.Lua("borrowed"));
        Assert.Equal(2, PoolMgr.Instance.GetPool("lua").GameObjectList.Count);
        Assert.False(second.activeSelf);
        pad.OnInitializePotentialDrag(At(156, 156));
        pad.OnBeginDrag(At(156, 156));
        // Dragging 100 straight up from the centre makes the handler set in Lua receive pi/2.
        pad.OnDrag(At(156, 256));
        EngineLoop.Step();
        Assert.Equal(Mathf.PI / 2, Convert.ToSingle(LuaTests.Lua("angle")), 5);
        // moving was read right after StartMove, before any frame had run.
        Assert.Equal(true, LuaTests.Lua("moving"));
        Assert.Equal("b", LuaTests.Lua("lang"));
        Assert.Equal(3L, LuaTests.Lua("count"));
    }
}
