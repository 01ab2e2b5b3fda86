using System.Collections.Generic;

/// <summary>
/// Reads version settings from the server config (Config.cfgs).
/// </summary>
public static class ConfigFileUtils
{
    /// <summary>
    /// The version under key ("oldest_version", "default_version"); null when absent or empty.
    /// </summary>
    public static string GetOldestVersion(Dictionary<string, string> cfgs, string key)
    {
        string version;
        if (!cfgs.TryGetValue(key, out version) || string.IsNullOrEmpty(version))
            return null;
        return version.Trim();
    }
}
