using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SLua;
using UnityEngine;

/// <summary>
/// Starts the game's Lua code: a new Lua state with every binding class (Lua_*) registered, a
/// parent type's binding before its child's, then the main module loaded from the package paths.
/// </summary>
public static class SparkLua
{
	static readonly List<string> packagePaths = new List<string>();

	internal static LuaState state { get; private set; }

	// A relative path is taken under Application.streamingAssetsPath.
	public static void AddPackagePath(string path)
	{
		if (!packagePaths.Contains(path))
			packagePaths.Add(path);
	}

	// onProgress goes 0..100 while the bindings register and the module runs; onRegister may bind
	// more; debug adds a Lua traceback to the module's errors.
	public static void Run(string module, Action<int> onProgress, Action onComplete, Action<IntPtr> onRegister = null, bool debug = false)
	{
		if (state != null)
			state.Dispose();
		state = new LuaState();
		var bindings = Bindings();
		for (int i = 0; i < bindings.Count; i++)
		{
			bindings[i].Invoke(null, new object[] { state.L });
			if (onProgress != null)
				onProgress((i + 1) * 90 / bindings.Count);
		}
		if (onRegister != null)
			onRegister(state.L);

		var paths = packagePaths.Select(p => Path.Combine(Application.streamingAssetsPath, p, "?.lua"));
		try
		{
			state.doString(string.Format("package.path = [==[{0}]==]\nlocal ok, e = xpcall(require, {1}, [==[{2}]==])\nif not ok then error(e, 0) end",
				string.Join(";", paths), debug ? "debug.traceback" : "tostring", module), "SparkLua");
		}
		catch (Exception e)
		{
			Debug.LogError("Lua: " + e.Message);
			return;
		}
		if (onProgress != null)
			onProgress(100);
		if (onComplete != null)
			onComplete();
	}

	// The reg methods of the binding classes, ordered by the depth of the type each one binds.
	static List<MethodInfo> Bindings()
	{
		var bound = new Dictionary<string, Type>();
		foreach (var asm in new[] { typeof(SparkLua).Assembly, typeof(LuaObject).Assembly })
			foreach (var t in asm.GetTypes())
				bound["Lua_" + t.FullName.Replace('.', '_').Replace('+', '_')] = t;
		return typeof(SparkLua).Assembly.GetTypes()
			.Where(t => t.Name.StartsWith("Lua_") && t.GetMethod("reg", new[] { typeof(IntPtr) }) != null)
			.OrderBy(t => Depth(bound.ContainsKey(t.Name) ? bound[t.Name] : null)).ThenBy(t => t.Name)
			.Select(t => t.GetMethod("reg", new[] { typeof(IntPtr) })).ToList();
	}

	static int Depth(Type t)
	{
		int depth = 0;
		for (; t != null; t = t.BaseType)
			depth++;
		return depth;
	}
}
