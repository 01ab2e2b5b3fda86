/*
 * Runs Lua scripts through SparkLua.Run and reads their globals back to check the bindings seen
 * from Lua. Each script is written as a uniquely named module in its own temporary package folder,
 * with C# objects pushed in as globals, and the progress values and completion flag are returned
 * to the caller. The tests cover file helpers, UIContext, the scheduler's frame timing, argument
 * error messages, module failure, UIScriptableView parts and adding or removing delegates with +=
 * and -=.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LuaTests
{
	// Writes the script as a new module into a new package folder and runs it through SparkLua.Run,
	// with the objects as Lua globals; gives the progress it reported.
	internal static List<int> Run(string script, out bool completed, params (string name, object value)[] globals)
	{
		// A fresh name on every call, so a module of the same name from an earlier test is never
		// found instead.
		string module = "m" + Guid.NewGuid().ToString("N");
		string dir = Path.Combine(Path.GetTempPath(), "lua-tests", module);
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, module + ".lua"), script);
		// Each run gets its own persistent folder, so files written by one script never meet those
		// of another.
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(dir, "persistent")).FullName;
		SparkLua.AddPackagePath(dir);
		var progress = new List<int>();
		bool done = false;
		// completed is read as soon as Run returns, so callers rely on the done callback having
		// fired by then. The last lambda pushes each value, and SetGlobal pops it into the named
		// global before the module's code uses it.
		SparkLua.Run(module, progress.Add, () => done = true, l =>
		{
			foreach (var g in globals)
			{
				SLua.LuaObject.pushValue(l, g.value);
				KeraLua.Lua.FromIntPtr(l).SetGlobal(g.name);
			}
		});
		completed = done;
		return progress;
	}

	// The same for a script that must run to its end.
	internal static void Run(string script, params (string name, object value)[] globals)
	{
		bool completed;
		Run(script, out completed, globals);
		Assert.True(completed);
	}

	internal static object Lua(string expr)
	{
		// Prefixing "return" turns the expression into a chunk whose value comes back; Lua
		// integers arrive as long, as the 3L asserts show.
		return SparkLua.state.doString("return " + expr);
	}

	[Fact]
	public void ScriptUsesFileHelperContextAndScheduler()
	{
		EngineLoop.Reset();
		// At 20 frames a second the asserts below fit this pattern: after one frame the 50
		// interval has ticked once and the 100 timeout has not fired, and after ten frames the
		// timeout has fired once, the interval has stopped at its count of 3 and the per-frame
		// update has run 10 times.
		Application.targetFrameRate = 20;
		bool completed;
		var progress = Run(@"
local ctx = Spark.UIContext({ title = '中文 grüße' })
ctx:Set('n', 3)
Spark.FileHelper.WriteString('out/a.txt', ctx:Get('title') .. ctx:Get('n'))
text = Spark.FileHelper.ReadString('out/a.txt')
Spark.FileHelper.WriteBytes('out/b.bin', 'a\0\255')
bytes = Spark.FileHelper.ReadBytes('out/b.bin')
found, value = ctx:TryGet('n')
local p = Spark.Scheduler.Proxy()
timeouts, ticks, updates, removed = 0, 0, 0, 0
p:Timeout(function() timeouts = timeouts + 1 end, 100)
p:Interval(function() ticks = ticks + 1 end, 50, 3)
local function f() removed = removed + 1 end
p:Update(f)
removedByCallback = p:Remove(f)
local id = p:Interval(function() removed = removed + 1 end, 10)
removedById, id = p:Remove(id)
idAfter = id
p:Update(function() updates = updates + 1 end)
", out completed);

		Assert.True(completed);
		Assert.Equal(100, progress[progress.Count - 1]);
		Assert.Equal("中文 grüße3", Lua("text"));
		// The byte string holds a zero and a 255 and comes back equal, so neither byte is lost on
		// the way through the file.
		Assert.Equal(true, Lua("bytes == 'a\\0\\255'"));
		Assert.Equal(true, Lua("found"));
		Assert.Equal(3L, Lua("value"));
		Assert.Equal(true, Lua("removedByCallback"));
		Assert.Equal(true, Lua("removedById"));
		// Remove by id returns true and a second value of 0, which the script stores back into id.
		Assert.Equal(0L, Lua("idAfter"));

		EngineLoop.Step();
		Assert.Equal(0L, Lua("timeouts"));
		Assert.Equal(1L, Lua("ticks"));
		EngineLoop.RunFrames(9);
		Assert.Equal(1L, Lua("timeouts"));
		Assert.Equal(3L, Lua("ticks"));
		Assert.Equal(10L, Lua("updates"));
		// Both functions that touch removed were taken off before any frame ran, so the counter
		// never moves.
		Assert.Equal(0L, Lua("removed"));
	}

	[Fact]
	public void WrongArgumentsReachLuaAsErrors()
	{
		EngineLoop.Reset();
		Run(@"
local p = Spark.Scheduler.Proxy()
okType, errType = pcall(p.Timeout, p, 'not a function', 1)
okArity, errArity = pcall(p.Timeout, p)
okNew, errNew = pcall(Spark.UIContext, 1, 2)
");

		Assert.Equal(false, Lua("okType"));
		// The method is called as p.Timeout(p, ...), so p is argument 1 and the string in the
		// function's place is argument 2.
		Assert.Contains("arg 2", (string)Lua("errType"));
		Assert.Equal(false, Lua("okArity"));
		Assert.Contains("No matched override", (string)Lua("errArity"));
		Assert.Equal(false, Lua("okNew"));
		Assert.Contains("New object failed", (string)Lua("errNew"));
	}

	[Fact]
	public void ModuleErrorDoesNotComplete()
	{
		EngineLoop.Reset();
		bool completed;
		var progress = Run("error('broken')", out completed);
		Assert.False(completed);
		// After a Lua error the done callback never runs, and progress never reports 100.
		Assert.DoesNotContain(100, progress);
	}

	[Fact]
	public void ScriptableViewGivesLuaTheNamedParts()
	{
		EngineLoop.Reset();
		var root = new GameObject("view");
		var title = new GameObject("title");
		title.transform.SetParent(root.transform, false);
		new GameObject("label").transform.SetParent(title.transform, false);
		Run(@"
local self = {}
local view = Spark.UIScriptableView.Initialize(self, root)
local parts = Spark.UIScriptableView.GetComponents(self)
title, label, same = parts.title, parts.label, self.view == view and self.gameObject == root
", ("root", root));

		// title is the same C# object passed in; label is a grandchild of root and is still listed
		// by name.
		Assert.Same(title, Lua("title"));
		Assert.Equal("label", ((GameObject)Lua("label")).name);
		Assert.Equal(true, Lua("same"));
	}

	[Fact]
	public void DelegateAddedWithPlusAndRemovedWithMinus()
	{
		EngineLoop.Reset();
		var go = new GameObject("table", typeof(RectTransform));
		var view = go.AddComponent<Spark.UITableView>();
		Run(@"
seen = {}
local function f(p) seen[#seen + 1] = p end
local function g(p) seen[#seen + 1] = -p end
view.onValueChanged = f
view.onValueChanged = { '+=', g }
view.normalizedPosition = 0.5
view.onValueChanged = { '-=', g }
view.normalizedPosition = 0.25
result = table.concat(seen, ' ')
", ("view", view));

		// f alone is set, then g is added: 0.5 reaches both as "0.5 -0.5". After g is taken away,
		// 0.25 reaches only f.
		Assert.Equal("0.5 -0.5 0.25", Lua("result"));
	}
}
