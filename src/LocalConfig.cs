using System.IO;
using UnityEngine;

/// <summary>
/// This machine's override of the resource server: "res_url=http://127.0.0.1:PORT/zigzag_ab/" in
/// local_config.ini in the persistent data folder. Without the file (or the key) nothing is
/// overridden. The file is read at each use, so a change applies to the next boot.
/// </summary>
public static class LocalConfig
{
    public const string Filename = "local_config.ini";

    public static bool use_local_res_url
    {
        get { return !string.IsNullOrEmpty(res_url); }
    }

    public static string res_url
    {
        get
        {
            var pathname = Path.Combine(Application.persistentDataPath, Filename);
            if (!File.Exists(pathname))
                return null;
            string url;
            TextParser.ParseIni(File.ReadAllText(pathname)).TryGetValue("res_url", out url);
            return url;
        }
    }
}
