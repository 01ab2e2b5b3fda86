using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The boot object's settings: inspector trace flags, and the server addresses, all derived from
/// res_url, with the server's config ini once loaded (cfgs).
/// </summary>
public class Config : MonoBehaviour
{
    public bool trace_game_state;
    public bool trace_net;
    public bool trace_ui;
    public bool trace_www;

    public bool _use_local_dll_base;
    public bool _use_last_loc_lang;

    public static string res_url;
    public static Dictionary<string, string> cfgs;

    public static string ServerVersionConfigUrl { get { return res_url + "server_config.ini"; } }
    public static string ShareAssetPath { get { return res_url + "share_assetbundles/"; } }
    public static string ShareAssetbundlesUrl { get { return ShareAssetPath + BuilderConfig.os_name + "/"; } }

    /// <summary>
    /// Keeps the trace flags in the prefs ("1"/"0"); MyPlayerPrefs.Save writes them.
    /// </summary>
    public void SaveConfig()
    {
        MyPlayerPrefs.SetString("trace_game_state", trace_game_state ? "1" : "0");
        MyPlayerPrefs.SetString("trace_net", trace_net ? "1" : "0");
        MyPlayerPrefs.SetString("trace_ui", trace_ui ? "1" : "0");
        MyPlayerPrefs.SetString("trace_www", trace_www ? "1" : "0");
    }
}
