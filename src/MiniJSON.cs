/*
 * Decodes JSON text by recursive descent over one shared index. ParseValue looks at the next
 * non-space character and hands off to the object, array, string or number parser, or matches a
 * literal. Each parser moves the index past what it read and clears the shared ok flag on bad
 * input instead of throwing. JsonDecode also requires that only whitespace follows the value.
 */
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// JSON text to a tree: object = Hashtable, array = ArrayList, number = double, string, bool,
/// null. Bad input gives null.
/// </summary>
public static class MiniJSON
{
    public static object JsonDecode(string json)
    {
        if (json == null)
            return null;
        int idx = 0;
        bool ok = true;
        object value = ParseValue(json, ref idx, ref ok);
        SkipWhite(json, ref idx);
        // The result is null unless parsing succeeded and used the whole text. For example, "[1] "
        // gives a one-item ArrayList, while "1 2" stops at the 2 and gives null. The valid input
        // "null" also gives null.
        return ok && idx == json.Length ? value : null;
    }

    static void SkipWhite(string s, ref int i)
    {
        while (i < s.Length && char.IsWhiteSpace(s[i]))
            ++i;
    }

    static object ParseValue(string s, ref int i, ref bool ok)
    {
        SkipWhite(s, ref i);
        if (i >= s.Length) { ok = false; return null; }
        char c = s[i];
        if (c == '{') return ParseObject(s, ref i, ref ok);
        if (c == '[') return ParseArray(s, ref i, ref ok);
        if (c == '"') return ParseString(s, ref i, ref ok);
        if (c == '-' || char.IsDigit(c)) return ParseNumber(s, ref i, ref ok);
        // A literal is matched on its first 4 or 5 characters only, so "trueX" yields true here
        // and the caller then fails on the X. Near the end of the text, a shorter remainder never
        // compares equal.
        if (string.CompareOrdinal(s, i, "true", 0, 4) == 0) { i += 4; return true; }
        if (string.CompareOrdinal(s, i, "false", 0, 5) == 0) { i += 5; return false; }
        if (string.CompareOrdinal(s, i, "null", 0, 4) == 0) { i += 4; return null; }
        ok = false;
        return null;
    }

    static Hashtable ParseObject(string s, ref int i, ref bool ok)
    {
        var table = new Hashtable();
        ++i;
        SkipWhite(s, ref i);
        // An empty object returns at once. Otherwise each round needs a quoted key, a colon and a
        // value, so {"a":1,} fails on the } after the comma. A repeated key keeps its last value.
        if (i < s.Length && s[i] == '}') { ++i; return table; }
        while (ok)
        {
            SkipWhite(s, ref i);
            if (i >= s.Length || s[i] != '"') break;
            string key = ParseString(s, ref i, ref ok);
            SkipWhite(s, ref i);
            if (!ok || i >= s.Length || s[i] != ':') break;
            ++i;
            table[key] = ParseValue(s, ref i, ref ok);
            SkipWhite(s, ref i);
            if (i < s.Length && s[i] == ',') { ++i; continue; }
            if (i < s.Length && s[i] == '}') { ++i; return table; }
            break;
        }
        ok = false;
        return null;
    }

    static ArrayList ParseArray(string s, ref int i, ref bool ok)
    {
        var list = new ArrayList();
        ++i;
        SkipWhite(s, ref i);
        if (i < s.Length && s[i] == ']') { ++i; return list; }
        while (ok)
        {
            // A failed element is still added and the loop may still reach the ], but the cleared
            // ok flag makes JsonDecode drop the whole result.
            list.Add(ParseValue(s, ref i, ref ok));
            SkipWhite(s, ref i);
            if (i < s.Length && s[i] == ',') { ++i; continue; }
            if (i < s.Length && s[i] == ']') { ++i; return list; }
            break;
        }
        ok = false;
        return null;
    }

    static string ParseString(string s, ref int i, ref bool ok)
    {
        var sb = new StringBuilder();
        ++i;
        while (i < s.Length)
        {
            char c = s[i++];
            if (c == '"')
                return sb.ToString();
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (i >= s.Length) break;
            c = s[i++];
            switch (c)
            {
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'u':
                    int code;
                    if (i + 4 > s.Length || !int.TryParse(s.Substring(i, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                    { ok = false; return null; }
                    sb.Append((char)code);
                    i += 4;
                    break;
                default: sb.Append(c); break;
            }
        }
        ok = false;
        return null;
    }

    static object ParseNumber(string s, ref int i, ref bool ok)
    {
        int start = i;
        // The run of number characters is taken whole and parsed as a double, so "-1.5e3" gives
        // -1500 and "7" gives 7.0, while "1-2" fails TryParse and clears ok.
        while (i < s.Length && "0123456789+-.eE".IndexOf(s[i]) >= 0)
            ++i;
        double d;
        if (double.TryParse(s.Substring(start, i - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            return d;
        ok = false;
        return null;
    }
}
