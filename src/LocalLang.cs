using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The loader screens' strings (network error, version dialog, loading states) for
/// BuilderConfig.lang_id. They ship in LocalLang.txt, built into the game's assembly, and Load
/// adds them to Lang's table, where GetLang reads them.
/// </summary>
public static class LocalLang
{
    static bool _loaded;

    /// <summary>
    /// Adds the strings of BuilderConfig.lang_id to Lang's table; again after lang_id changes.
    /// </summary>
    public static void Load()
    {
        var prefix = BuilderConfig.lang_id + ".";
        var dict = new Dictionary<string, string>();
        using (var stream = typeof(LocalLang).Assembly.GetManifestResourceStream("LocalLang.txt"))
        using (var reader = new StreamReader(stream, Encoding.UTF8))
        {
            TextParser.ParseIni(reader.ReadToEnd(), dict, '=', false);
        }

        var sb = new StringBuilder();
        foreach (var kv in dict)
        {
            if (kv.Key.StartsWith(prefix))
                sb.Append(kv.Key.Substring(prefix.Length)).Append('=').Append(kv.Value).Append('\n');
        }
        Lang.LoadString(sb.ToString());
        _loaded = true;
    }

    /// <summary>
    /// A string of the loader screens; before the server config picks the language (a failed
    /// config download) the build's lang_id is used.
    /// </summary>
    public static string GetLang(string id)
    {
        if (!_loaded)
            Load();
        return Lang.GetString(id);
    }
}
