/*
 * Drives game startup as a chain of coroutines run by a Task. StartGame runs DoStart, which loads
 * prefs and the remote ini config into Config.cfgs and picks the language. CheckDownloads then
 * compares the client version with the remote entries, shows a download dialog and halts on
 * mismatch, and otherwise loads local and remote version files before starting BaseMain.
 * CheckVersionError is the shared state that CheckVersion sets and CheckDownloads reads.
 * DownLoadGameBaseDll is a separate path that loads the GameBase assembly from an editor file, a
 * profiling copy, a cached file or a download, then starts it through _StartGameBase.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using EasySDK;
using LuaInterface;

#pragma warning disable 0162

public class GameLoaderControl
{
	Task _task = new Task(true);


	public GameLoaderControl()
	{
	}

	// ==============================================================

	public string CheckVersionError { get; private set; }

	void SetLoadingStatus( string msg )
	{
		// Status text goes to App.BigLoadingMessage rather than being logged.
		App.BigLoadingMessage = msg;
	}

	public void StartGame()
	{
		_task.Start(DoStart());
	}

	IEnumerator DoStart()
	{
		yield return Task.Call(LoadConfig());
		// Config.cfgs is only assigned after a successful request; on failure LoadConfig offers a
		// retry that calls StartGame again.
		if (Config.cfgs == null) { yield break; }

		yield return Task.Call(CheckDownloads());
	}

	IEnumerator CheckDownloads()
	{
		yield return Task.Call(CheckVersion());

		// A non-null error means the version check failed and the download dialog is already
		// showing, so startup stops here.
		if (CheckVersionError != null) {
			Log.LogInfo("Need force update!");
			SetLoadingStatus(CheckVersionError);
			yield break;
		}

		yield return Task.Call(LoadIniFiles());

		BaseMain bm = new BaseMain ();
		bm.Start ();
	}

	IEnumerator CheckVersion()
	{
		// Cleared first so a rerun does not see the previous run's error.
		CheckVersionError = null;

		var local_ver = new VersionNum(BuilderConfig.local_version);

		var config_dict = Config.cfgs;

		var app_id_and_os_name = BuilderConfig.GetAppId() + "-" + BuilderConfig.os_name;
		string ly_config_str;
		// Keys are tried in order: the ly_name_id entry, then the version-plus-channel key, then
		// "appid-os". The first match wins and must agree on major.minor. With no match, the else
		// branch blocks only when the local version is below oldest_version.
		if (config_dict.TryGetValue(BuilderConfig.ly_name_id, out ly_config_str)
			|| config_dict.TryGetValue(BuilderConfig.GetVersionAndLianYun(), out ly_config_str)
			|| config_dict.TryGetValue(app_id_and_os_name, out ly_config_str) ) 
		{
			var ly_config = TextParser.ParseUrl(ly_config_str, null) as Dictionary<string, string>;

			string version_str, title_str, desc_str, url_str;
			ly_config.TryGetValue("version", out version_str);
			ly_config.TryGetValue("title", out title_str);
			ly_config.TryGetValue("desc", out desc_str);
			ly_config.TryGetValue("url", out url_str);

			if ( !string.IsNullOrEmpty(version_str) ) {
				var remote_ver = new VersionNum(version_str);
				if (!local_ver.IsMajorMinorEqual(remote_ver)) {
					CheckVersionError = string.Format(LocalLang.GetLang("err_version_imcompare"), local_ver, remote_ver);
					ShowDownload(version_str, url_str, title_str, desc_str);
				}
			}
		}
		else
		{
			var version_str = ConfigFileUtils.GetOldestVersion(config_dict, "oldest_version");

			if (!string.IsNullOrEmpty(version_str)) {
				var remote_ver = new VersionNum(version_str);
				if (local_ver.IsMajorMinorLess(remote_ver)) {
					// The dialog offers the default_version build, while the error text still
					// reports the oldest_version value.
					version_str = ConfigFileUtils.GetOldestVersion(config_dict, "default_version");
					CheckVersionError = string.Format(LocalLang.GetLang("err_version_imcompare"), local_ver, remote_ver);
					ShowDownload(version_str, null, null, null);
				}
			}
		}

		yield break;
	}

	public void ShowDownload( string ver, string url = null, string title = null, string desc = null )
	{
		// A null url builds res_url + "bin/" + the bin name for ver. A url like "./x.apk" becomes
		// res_url + "bin/x.apk", since Substring(1) drops only the dot.
		if (url == null) {
			url = Config.res_url + "bin/" + BuilderConfig.GetAppBinName(ver);
		}
		else if (url.StartsWith("./")) {
			url = Config.res_url + "bin" + url.Substring(1);
		}

		if (title == null) {
			title = LocalLang.GetLang("txt_new_app_title");
		}

		if (desc == null) {
			desc = LocalLang.GetLang("txt_new_app_desc");
		}

		var ok = LocalLang.GetLang("btn_download");
		var cancel = LocalLang.GetLang("btn_exit");
		Log.LogInfo("GameLoaderControl call ShowDialog");
		// Choosing cancel calls ShowDownload again with the already-resolved values, so the dialog
		// reappears. Only "ok" leaves it, by opening the url and quitting.
		EasyTools.ShowDialog(true, title, desc, ok, cancel, t =>
		{
			if (t == "ok") {
				UnityEngine.Application.OpenURL(url);
				UnityEngine.Application.Quit();
			} else {
				ShowDownload(ver, url, title, desc);
			}
		});
	}

	// ==============

	IEnumerator LoadIniFiles()
	{
		Log.LogInfo("load and init local and remote versions!");
		var base_path = App.GetLocalSavePath();

		// Stored on AppLoader so the version info is shared beyond this method.
		LocalIniFile local_vi = AppLoader.local_version_info = new LocalIniFile();
		var local_fname = Path.Combine(base_path, "version.txt");
		Log.LogInfo("load local version:{0}", local_fname);

		try {
			local_vi.Load(local_fname);
		}
		catch(Exception e) {
			Log.LogInfo("load local version info failed, " + e.Message);
			// A failed local load returns before any remote info is loaded, but CheckDownloads
			// still goes on to start BaseMain.
			yield break;
		}

		RemoteIniFile remote_vi = AppLoader.remote_version_info = new RemoteIniFile();
		remote_vi.Load(Config.ShareAssetPath, Config.cfgs);
		foreach (var pair in remote_vi._dict) {
			Log.LogInfo(pair.Key + " remote version " + pair.Value);
		}
	}

	IEnumerator DownLoadGameBaseDll()
	{
		Log.LogInfo("Start DownLoad gamebase dll!");
		var dat_name = "GameBase.dll.gz";
		
		var base_type_name = "BaseMain";
		// If BaseMain is already compiled into the running code, the whole loading branch is
		// skipped and the type is started directly.
		var base_type = Type.GetType(base_type_name);

		// local client has gamebase defined
		LocalIniFile local_vi = AppLoader.local_version_info;
		RemoteIniFile remote_vi = AppLoader.remote_version_info;

		var base_path = App.GetLocalSavePath();

		if (base_type == null)
		{
			var dll_name = "GameBase.dll";
			var symbol_name = dll_name + ".mdb";
			var df = new DataFile();
			Action on_init_ok = null;

			string save_dll_version = null;
			bool loaded = false;

			// 在编辑阶段, 使用dll的中间文件.
			if (!loaded && UnityEngine.Application.isEditor && App.config._use_local_dll_base && File.Exists(dll_name))
			{
				Log.LogGameState("load editor dll: {0}", dll_name);
				var bytes = File.ReadAllBytes(dll_name);
				df.AddData(dll_name, bytes);

				if (File.Exists(symbol_name)) {
					Log.LogGameState("load editor symbol: {0}", symbol_name);
					bytes = File.ReadAllBytes(symbol_name);
					df.AddData(symbol_name, bytes);
				}

				loaded = true;
			}

			// 如果正在性能分析中
			if (!loaded && UnityEngine.Profiler.enabled)
			{
				var fname = Path.Combine(App.GetLocalSavePath(), dll_name);
				if (File.Exists(fname)) {
					Log.LogGameState("load local-profile dll: {0}", fname);
					var bytes = File.ReadAllBytes(fname);
					df.AddData(dll_name, bytes);
					loaded = true;
				}
			}

			if (!loaded)
			{
				byte[] bytes = null;
				var remote_version_num = remote_vi.GetDllVer();
				var local_version_num = local_vi.GetDllVer();

				var local_dat_fname = Path.Combine(base_path, dat_name);

				Log.LogInfo("use www, remote_version:{0}, local_version:{1}, dat_fname:{2}", remote_version_num, local_version_num, dat_name);

				// The cached file is reused only when a local version exists and equals the remote
				// version.
				if (File.Exists(local_dat_fname) && local_version_num != null && local_version_num == remote_version_num) {
					Log.LogInfo("load local dat:{0}", local_dat_fname);
					bytes = File.ReadAllBytes(local_dat_fname);
				} else {
					var remote_path = Config.ShareAssetbundlesUrl;
					var rel_pathname = "share_data/plugins/" + dat_name;
					var url = WWWLoader.GetVersionedUrl(remote_path, rel_pathname, remote_version_num);
					var www = new WWWLoader(url);

					Log.LogInfo("load remote dat:{0}", url);

					// Polls once per frame until the request finishes.
					while (!www.IsDone) { yield return null; }

					if (www.HasError) {
						SetLoadingStatus("load www failed:" + rel_pathname);
						www.Dispose();
						yield break;
					}

					bytes = www.Bytes;
					www.Dispose();

					var ori_bytes = bytes;
					// Deferred so the cache file and its version are written only after the
					// assembly's type has loaded.
					on_init_ok = () =>
					{
						Log.LogInfo("save lcoal dat, fname:{0}", local_dat_fname);

						ZipUtils.DecompressFast(ori_bytes);
						File.WriteAllBytes(local_dat_fname, ori_bytes);
						local_vi.SetDllVer(remote_version_num);
					};
				}

				try {
					// Data passes through two decompression steps, DecompressFast and then
					// Decompress, before being stored as the dll.
					bytes = ZipUtils.DecompressFast(bytes);
					var bytes2 = ZipUtils.Decompress(bytes);
					df.AddData(dll_name, bytes2);
				}
				catch (Exception) {
					SetLoadingStatus("Decompress GameBase Failed!");
					yield break;
				}

				save_dll_version = remote_version_num;

				loaded = true;
			}

			Log.LogInfo("load assembly");

			{
				SetLoadingStatus(LocalLang.GetLang("stat_init_gamebase"));
			}

			try {
				// The stored version reads "0" while loading. It is replaced later only if the
				// type is found and a remote version was used; the editor and profiler paths leave
				// it at "0".
				local_vi.SetDllVer("0");
			}
			catch (Exception e) {
				Log.LogInfo("down load gameball dll has excetion: " + e.Message);
				yield break;
			}

			System.Reflection.Assembly asm = null;
            
			try {
				var bytes_asm = df.GetData2(dll_name);
				var bytes_symbol = df.GetData2(symbol_name);

				asm = System.Reflection.Assembly.Load(bytes_asm, bytes_symbol);
				base_type = asm.GetType(base_type_name);
			}
			catch (Exception e) {
				Log.LogError(e.Message);
			}

			// Exceptions from Assembly.Load are only logged, so every load failure ends up at this
			// check.
			if (base_type == null) {
				SetLoadingStatus("Cant load type:" + base_type_name);
				Log.LogInfo("Cant load type:" + base_type_name);
				yield break;
			}

			// 装载之前保存版本信息
			if (save_dll_version != null) {
				local_vi.SetDllVer(save_dll_version);
			}

			if (on_init_ok != null) {
				on_init_ok();
				on_init_ok = null;
			}
		}

		// Runs whether the type was already present or was just loaded.
		yield return Task.Call(_StartGameBase(base_type));
	}

#pragma warning disable 0162
	IEnumerator LoadConfig()
	{
		var pathname = Path.Combine(App.GetPersistentPath(), "prefs.ini");
		MyPlayerPrefs.Load(pathname);

		if (LocalConfig.use_local_res_url) {
			Config.res_url = LocalConfig.res_url;
		}

		var cfg_url = Config.ServerVersionConfigUrl;
		Log.LogInfo("cfg_url:{0}", cfg_url);
		cfg_url = WWWLoader.GetVersionedUrl(cfg_url);
		var loader = new WWWLoader(cfg_url);
		Log.LogInfo("load config, url:{0}", cfg_url);

		while (!loader.IsDone) { yield return null; }

		if (loader.HasError) {
			Log.LogInfo("cant load config_str: " + loader.Error);
			AppLoader.ShowLoadError(StartGame);
			yield break;
		}

		// Once Config.cfgs is set, OnConfigLoaded fires and the language is chosen, in that order.
		Config.cfgs = TextParser.ParseIni(loader.Text) as Dictionary<string, string>;

		if (OnConfigLoaded != null) {
			OnConfigLoaded();
		}

		Log.LogInfo("_LoadPlatformConfig, count:{0}, text:\n{1}", Config.cfgs.Count, loader.Text);

		InitLangConfig();
		LocalLang.Load();
	}

	void InitLangConfig()
	{
		var lang_id = BuilderConfig.lang_id;
		if (App.config._use_last_loc_lang)
		{
			// A saved language replaces the build default only when it is non-empty and different.
			var last_lang_id = App.LoadLangConfig(lang_id);
			if (!string.IsNullOrEmpty(last_lang_id) && last_lang_id != lang_id) {
				lang_id = last_lang_id;
				Log.LogInfo("  load last config, last_lang_id:{0}", last_lang_id);
			}
		}

		string langs;
		var area_id = BuilderConfig.area_id;
		var key = area_id + "-langs";
		// The "<area_id>-langs" entry lists the supported languages. For example, "en,zh" with
		// lang_id "fr" falls back to "en".
		if (Config.cfgs.TryGetValue(key, out langs)) {
			var arr = langs.Split(',');
			if (arr.Length > 0) {
				if (Array.IndexOf(arr, lang_id) < 0) {
					Log.LogError("  platform-config not support lang:{0}", lang_id);
					lang_id = arr[0];
				}
			}
		}

		Log.LogInfo("_InitLangConfig, area_id:{0}, langs:{1}, lang_id:{2}=>{3}", area_id, langs, BuilderConfig.lang_id, lang_id);
		// Written back before LoadConfig calls LocalLang.Load, which follows right after this
		// method.
		BuilderConfig.lang_id = lang_id;
	}

#pragma warning restore 0162

	IEnumerator _StartGameBase(Type base_type)
	{
		// Waits one frame before creating the instance.
		yield return null;

		try {
			// If base_type is not an IGamePlugin, `as` yields null and Start throws; that
			// exception, like any thrown from Start, is logged and not rethrown.
			var gamebase = Activator.CreateInstance(base_type) as IGamePlugin;
			gamebase.Start();
		}
		catch (Exception e) {
			Log.LogError(e.ToString());
		}
	}

	/// <summary>
	/// Invoked after each successful config load, before the language is set up.
	/// </summary>
	public Action OnConfigLoaded;
}
