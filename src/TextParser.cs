using System;
using System.Collections.Generic;

public static class TextParser
{
    /// <summary>
    /// Reads "key=value" lines into a new dictionary (see the other form).
    /// </summary>
    public static Dictionary<string, string> ParseIni(string text)
    {
        var dict = new Dictionary<string, string>();
        ParseIni(text, dict, '=', false);
        return dict;
    }

    /// <summary>
    /// Reads "key&lt;sep&gt;value" lines into dict; key and value are trimmed, the value runs to the
    /// line's end (it may hold sep). Blank lines, lines without sep, "[section]" lines and lines
    /// starting with '#' or ';' are skipped. A later key overwrites an earlier one. With
    /// clear_first, dict is emptied first; else the lines are added to what it holds.
    /// </summary>
    public static void ParseIni(string text, Dictionary<string, string> dict, char sep, bool clear_first)
    {
        if (clear_first)
            dict.Clear();
        if (text == null)
            return;
        foreach (var raw in text.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == '#' || line[0] == ';' || line[0] == '[')
                continue;
            int idx = line.IndexOf(sep);
            if (idx <= 0)
                continue;
            dict[line.Substring(0, idx).Trim()] = line.Substring(idx + 1).Trim();
        }
    }

    /// <summary>
    /// Reads a query string "k1=v1&amp;k2=v2" (a leading '?' is skipped) into dict, or a new
    /// dictionary when dict is null; keys and values are URL-unescaped.
    /// </summary>
    public static Dictionary<string, string> ParseUrl(string text, Dictionary<string, string> dict)
    {
        if (dict == null)
            dict = new Dictionary<string, string>();
        if (string.IsNullOrEmpty(text))
            return dict;
        if (text[0] == '?')
            text = text.Substring(1);
        foreach (var pair in text.Split('&'))
        {
            if (pair.Length == 0)
                continue;
            int idx = pair.IndexOf('=');
            string key = idx < 0 ? pair : pair.Substring(0, idx);
            string value = idx < 0 ? "" : pair.Substring(idx + 1);
            dict[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
        }
        return dict;
    }
}
