using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// The versions of what this device holds, "key=value" lines in version.txt in the persistent
/// folder. A first run has no file: it starts empty, and the first Set writes it.
/// </summary>
public class LocalIniFile
{
    Dictionary<string, string> _dict = new Dictionary<string, string>();
    string _fname;

    public void Load(string fname)
    {
        _fname = fname;
        _dict.Clear();
        if (File.Exists(fname))
            TextParser.ParseIni(File.ReadAllText(fname), _dict, '=', false);
    }

    /// <summary>
    /// The version of the game base dll, null when none was saved.
    /// </summary>
    public string GetDllVer()
    {
        string ver;
        _dict.TryGetValue(RemoteIniFile.DllVerKey, out ver);
        return ver;
    }

    public void SetDllVer(string ver)
    {
        _dict[RemoteIniFile.DllVerKey] = ver;
        var sb = new StringBuilder();
        foreach (var kv in _dict)
            sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
        File.WriteAllText(_fname, sb.ToString());
    }
}
