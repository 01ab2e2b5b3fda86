using System.Collections.Generic;

/// <summary>
/// The versions the resource server offers: the server config's entries whose key ends in
/// "_ver" (e.g. dll_ver), the same keys LocalIniFile keeps for this device.
/// </summary>
public class RemoteIniFile
{
    public const string DllVerKey = "dll_ver";

    public Dictionary<string, string> _dict = new Dictionary<string, string>();

    /// <summary>
    /// base_path is the server folder the versioned files are under (Config.ShareAssetPath).
    /// </summary>
    public void Load(string base_path, Dictionary<string, string> cfgs)
    {
        _dict.Clear();
        foreach (var kv in cfgs)
        {
            if (kv.Key.EndsWith("_ver"))
                _dict[kv.Key] = kv.Value;
        }
        Log.LogInfo("RemoteIniFile.Load, base_path:{0}, versions:{1}", base_path, _dict.Count);
    }

    public string GetDllVer()
    {
        string ver;
        _dict.TryGetValue(DllVerKey, out ver);
        return ver;
    }
}
