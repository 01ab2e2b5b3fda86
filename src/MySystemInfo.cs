/*
 * Gathers diagnostic text about memory, device, build configuration and loaded resources into
 * StringBuilders, then returns it or writes it through Log.LogInfo. The private GetMemoryInfo and
 * GetSystemInfo overloads append to a caller's builder with a prefix. The public wrappers and
 * GetAllInfo reuse those overloads, so each section is formatted in one place. UnloadAndGC is a
 * coroutine that waits for Unity's asset unload to finish before forcing a managed collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using uLink;
using resource;
using System.Collections;
using System.IO;

public static class MySystemInfo
{
	
	/// <summary>
	/// Must be driven as a coroutine. It yields once per frame until UnloadUnusedAssets completes,
	/// and only then calls GC.Collect.
	/// </summary>
	public static IEnumerator UnloadAndGC()
	{
		var op = Resources.UnloadUnusedAssets();
		while (!op.isDone)
			yield return null;
		System.GC.Collect();
	}

	public static string GetMemoryInfo()
	{
		var sb = new StringBuilder();
		GetMemoryInfo(sb, string.Empty);
		return sb.ToString();
	}

	private static void GetMemoryInfo(StringBuilder sb, string prefix)
	{
		sb.AppendFormat("{0}MemoryInfo\n", prefix);
		// GetTotalMemory(false) returns the current estimate without forcing a collection. N0 adds
		// group separators and no decimals.
		sb.AppendFormat("{0}  GC.GetTotalMemory:{1:N0}\n", prefix, System.GC.GetTotalMemory(false));
		sb.AppendFormat("{0}  Profiler.usedHeapSize:{1:N0}\n", prefix, Profiler.usedHeapSize);
		sb.AppendFormat("{0}  Profiler.GetMonoHeapSize:{1:N0}\n", prefix, Profiler.GetMonoHeapSize());
		sb.AppendFormat("{0}  Profiler.GetMonoUsedSize:{1:N0}\n", prefix, Profiler.GetMonoUsedSize());
		sb.AppendFormat("{0}  Profiler.GetTotalAllocatedMemory:{1:N0}\n", prefix, Profiler.GetTotalAllocatedMemory());
		sb.AppendFormat("{0}  Profiler.GetTotalReservedMemory:{1:N0}\n", prefix, Profiler.GetTotalReservedMemory());
		sb.AppendFormat("{0}  Profiler.GetTotalUnusedReservedMemory:{1:N0}\n", prefix, Profiler.GetTotalUnusedReservedMemory());
	}

	public static string GetMemoryStr()
	{
		// Integer division by 2^20 truncates each figure to whole megabytes. Example: 3,670,016
		// bytes prints as 3.
		const int MB = 1024 * 1024;
		return string.Format("mem:{0},{1}/{2}", System.GC.GetTotalMemory(false)/MB, Profiler.GetTotalAllocatedMemory()/MB, Profiler.GetTotalReservedMemory()/MB);
	}

	public static void DumpLeakMemory()
	{
		Log.LogInfo("---- DumpLeakMemory ----");
		Log.LogInfo(MySystemInfo.GetMemoryInfo());
		Log.LogInfo(LeakManager.Dump());
	}

	public static void DumpResInfo()
	{
		var sb = new StringBuilder();
		sb.AppendFormat("DumpResInfo:\n");

		// Each manager appends its own section using the two-space prefix, so it reads as nested
		// under the header.
		BundleManager.DumpBundles(sb, "  ");
		DownloadManager.DumpItems(sb, "  ");
		AssetBundleManager.Dump(sb, "  ");
		
		Log.LogInfo(sb.ToString());
	}

	/// <summary>
	/// line_end replaces every newline in this section, so a caller can pass another separator.
	/// </summary>
	public static string GetSystemInfo(string line_end = "\n")
	{
		var sb = new StringBuilder();
		GetSystemInfo(sb, string.Empty, line_end);
		return sb.ToString();
	}

	private static void GetSystemInfo(StringBuilder sb, string prefix, string line_end = "\n")
	{
		sb.AppendFormat("{0}SystemInfo{1}", prefix, line_end);

		var systemInfoType = typeof(SystemInfo);
		// Reflection lists every public property of the SystemInfo type, so properties added to
		// that type show up without code changes here.
		var properties = systemInfoType.GetProperties();

		foreach (var p in properties) {
			if (p.CanRead) {		
				// The null target means each property is read as a static member.
				sb.AppendFormat("{0}  {1}:{2}{3}", prefix, p.Name, p.GetValue(null, null), line_end);
			}
		}
		sb.AppendFormat("{0}  ScreenSize:{1}x{2}{3}", prefix, Screen.width, Screen.height, line_end);
		sb.AppendFormat("{0}  now_time:{1}{2}", prefix, TimeUtils.ToDateTimeStr(System.DateTime.Now), line_end);
	}

	public static void DumpAllInfo()
	{
		var sb = new StringBuilder();
		sb.AppendFormat("DumpAllInfo\n");
		GetAllInfo(sb);
		Log.LogInfo(sb.ToString());
	}

	/// <summary>
	/// Appends sections in a fixed order: build configuration, graphics device, application paths
	/// and language, shader, quality and file list, then memory and the full SystemInfo listing.
	/// </summary>
	public static void GetAllInfo(StringBuilder sb)
	{
		//BuilderConfig
		sb.AppendFormat("BuilderConfig\n");
		sb.AppendFormat("  app_name:{0}\n", BuilderConfig.app_name);
		sb.AppendFormat("  app_id_prefix:{0}\n", BuilderConfig.app_id_prefix);
		sb.AppendFormat("  area_id:{0}\n", BuilderConfig.area_id);
		sb.AppendFormat("  lang_id:{0}\n", BuilderConfig.lang_id);
		sb.AppendFormat("  ly_name:{0}\n", BuilderConfig.ly_name);
		sb.AppendFormat("  local_version:{0}\n", BuilderConfig.local_version);
		sb.AppendFormat("  app_ext:{0}\n", BuilderConfig.app_ext);
		sb.AppendFormat("  os_name:{0}\n", BuilderConfig.os_name);

		sb.AppendFormat("  GetAppId:{0}\n", BuilderConfig.GetAppId());
		sb.AppendFormat("  GetVersionAndLianYun:{0}\n", BuilderConfig.GetVersionAndLianYun());

		//AppConfig
		sb.AppendFormat("AppConfig\n");

		//Graphic
		sb.AppendFormat("Graphic\n");

		sb.AppendFormat("  deviceName:{0}\n", UnityEngine.SystemInfo.deviceName);
		sb.AppendFormat("  deviceModel:{0}\n", UnityEngine.SystemInfo.deviceModel);

		sb.AppendFormat("  graphicsDeviceName:{0}\n", UnityEngine.SystemInfo.graphicsDeviceName);
		sb.AppendFormat("  graphicsDeviceVersion:{0}\n", UnityEngine.SystemInfo.graphicsDeviceVersion);
		sb.AppendFormat("  graphicsShaderLevel:{0}\n", UnityEngine.SystemInfo.graphicsShaderLevel);
		sb.AppendFormat("  graphicsMemorySize:{0}\n", UnityEngine.SystemInfo.graphicsMemorySize);

		//Application
		sb.AppendFormat("Application\n");

		// GetFullPath(".") resolves the process working directory, which is separate from
		// dataPath.
		sb.AppendFormat("  cur_path:{0}\n", Path.GetFullPath("."));
		sb.AppendFormat("  dataPath:{0}\n", Application.dataPath);
		sb.AppendFormat("  streamingAssetsPath:{0}\n", Application.streamingAssetsPath);
		sb.AppendFormat("  temporaryCachePath:{0}\n", Application.temporaryCachePath);
		sb.AppendFormat("  persistentDataPath:{0}\n", Application.persistentDataPath);
		sb.AppendFormat("  systemLanguage:{0}\n", Application.systemLanguage);

		//Shader
		sb.AppendFormat("Others\n");
		sb.AppendFormat("  CanUseCutout:{0}\n", resource.ShaderManager.CanUseCutout);
		sb.AppendFormat("  OpenGL-ver:{0}\n", resource.ShaderManager.GetOpenGLVersion());

		//QualitySettings
		sb.AppendFormat("  GetQualityLevel:{0}\n", QualitySettings.GetQualityLevel());

		sb.AppendFormat("  flielist-name:{0}\n", FileList.Filename);

		// Both sections use an empty prefix, so their headers start at column zero like the others
		// here.
		GetMemoryInfo(sb, string.Empty);

		GetSystemInfo(sb, string.Empty);
	}
}
