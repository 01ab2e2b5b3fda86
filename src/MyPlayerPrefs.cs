/*
 * Holds the prefs in one static dictionary. Load reads the file at path into it and remembers the
 * path, GetString and SetString work on the dictionary alone, and Save writes it back to that
 * path.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Prefs kept in a "key=value" file. Save writes only after a change.
/// </summary>
public static class MyPlayerPrefs
{
    static Dictionary<string, string> _dict = new Dictionary<string, string>();
    static string _path;
    static bool _changed;

    public static void Load(string path)
    {
        _path = path;
        _dict.Clear();
        _changed = false;
        if (File.Exists(path))
        {
            TextParser.ParseIni(File.ReadAllText(path), _dict, '=', false);
        }
    }

    public static void Save()
    {
        // Nothing is written until Load has set a path.
        if (!_changed || _path == null)
        {
            return;
        }
        var sb = new StringBuilder();
        foreach (var kv in _dict)
        {
            sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
        }
        File.WriteAllText(_path, sb.ToString());
        _changed = false;
    }

    public static string GetString(string key, string dflt)
    {
        string v;
        return _dict.TryGetValue(key, out v) ? v : dflt;
    }

    public static void SetString(string key, string value)
    {
        string v;
        // Only a new key or a different value counts as a change, so setting the same value twice
        // leaves Save a no-op.
        if (!_dict.TryGetValue(key, out v) || v != value)
        {
            _dict[key] = value;
            _changed = true;
        }
    }
}
