/*
 * Reads a Lua literal written as text into .NET values. Tables become a Hashtable or an ArrayList,
 * quoted text becomes a string, bare identifiers become strings, and numbers become int or double.
 * Parse resets the shared cursor _idx and calls GetValue. GetValue looks at the next non-space
 * character and dispatches to a reader, which advances _idx past what it consumed. GetTable calls
 * GetValue again for nested values. Every failure is logged with the cursor position by Parse and
 * then rethrown.
 */
using System;
using System.Text;
using System.Collections;
using System.Globalization;

/// <summary>
/// 解析Lua的字符串
/// </summary>

public class LuaParse2
{
    string _text = null;        // 用于错误报告
    char[] _buff;
    int _len = 0;
    int _idx = 0;

    public LuaParse2()
    {
    }

    public object Parse(string text)
    {
        _text = text;
        _buff = StringUtils.GetBuff(text, true);
        // _len comes from the text length and bounds the scans in GetString, GetToken and
        // GetNumber.
        _len = text.Length;
        _idx = 0;

        try
        {
            return GetValue();
        }
        catch (Exception e)
        {
            Log.LogError("LuaParse2 错误, msg:{0}, idx:{1}, text:{2}, stack:{3}", e.Message, _idx, _text, e.StackTrace);
            throw;
        }
    }

    // 前移
    char PeekNextChar()
    {
        // Skips only spaces, not tabs or line breaks, and leaves _idx on the returned character
        // without consuming it.
        char ch = _buff[_idx];
        while (ch == ' ')
        {
            ch = _buff[++_idx];
        }
        return ch;
    }

    void Error(string fmt, params object[] args)
    {
        string msg = string.Format(fmt, args);
        throw new Exception(msg);
    }

    object GetValue()
    {
        char ch = PeekNextChar();
        if (ch == '{') return GetTable();
        else if (ch == '"' || ch == '\'') return GetString(ch);
        else if (ch == '_' || char.IsLetter(ch)) return GetToken();
        else if (ch == '-' || ch == '+' || (ch >= '0' && ch <= '9')) return GetNumber();
        Error("GetValue, 未知的字符:{0}", ch);
        return null;
    }

    // table格式如下:
    // {1,3,5} , {a=1,b=2,[3]='hello'}
    object GetTable()
    {
        Hashtable hash_table = null;
        ArrayList arr_list = null;         // 同一个table不能同时即是{ a=1 } 又是 { "hello", 1 }

        _idx++;  // 过掉{

        while (true)
        {
            char ch = PeekNextChar();
            // In the [key]= form the key is a quoted string or a token; [3]='hello' gives the
            // string key "3".
            if (ch == '[')
            {
                _idx++;
                ch = PeekNextChar();
                string key = ch == '"' || ch == '\'' ? GetString(ch) : GetToken();
                ch = PeekNextChar();
                if (ch != ']')
                {
                    Error("GetTable, [key] 中缺少 ]");
                }
                _idx++;
                ch = PeekNextChar();
                if (ch != '=')
                {
                    Error("GetTable, [key]= 中缺少 =");
                }
                _idx++;
                object value = GetValue();
                if (hash_table == null)
                {
                    hash_table = new Hashtable();
                }
                // Hashtable.Add throws on a repeated key, so {a=1,a=2} fails.
                hash_table.Add(key, value);
            }
            else if (ch == '_' || char.IsLetter(ch))
            {
                string key = GetToken();
                ch = PeekNextChar();
                if (ch != '=')
                {
                    Error("GetTable, key= 中缺少 =");
                }
                _idx++;
                object value = GetValue();
                if(hash_table == null)
                {
                    hash_table = new Hashtable();
                }
                hash_table.Add(key, value);
            }
            else if (ch == '}')
            {
                _idx++;
                break;
            }
            else if (ch == ',')
            {
                // Commas are simply skipped, so {1,,2} and a trailing comma are accepted.
                _idx++;
            }
            else
            {
                object value = GetValue();
                if (arr_list == null)
                {
                    arr_list = new ArrayList();
                }
                arr_list.Add(value);
            }
        }
        // Mixing is only detected after the closing brace, so {a=1,2} is read fully and then
        // rejected.
        if (hash_table != null && arr_list != null)
        {
            Error("GetTable, table/array 只支持一种格式");
        }
        if (hash_table != null)
        {
            return hash_table;
        }
        if (arr_list != null)
        {
            return arr_list;
        }
        // An empty table such as {} gives an empty ArrayList.
        return new ArrayList();
    }

    /// <summary>
    /// One buffer is shared by all instances; each call resets it and copies the result out with
    /// ToString before returning.
    /// </summary>
    static StringBuilder s_sb = new StringBuilder();

    string GetString(char end_ch)
    {
        int pos = _idx + 1;
        StringBuilder sb = s_sb;
        sb.Length = 0;
        for (; pos < _len; ++pos)
        {
            char ch = _buff[pos];
            // A backslash escape: \t, \n and \r give the control characters, any other character
            // stands for itself, so an escaped quote does not end the string.
            if (ch == '\\')
            {
                char ch2 = _buff[++pos];
                switch (ch2)
                {
                    case 't': sb.Append('\t'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    default: sb.Append(ch2); break;
                }
            }
            else if (ch == end_ch)
            {
                break;
            }
            else
            {
                sb.Append(ch);
            }
        }
        // Moves the cursor past the closing quote.
        _idx = pos + 1;
        return sb.ToString();
    }

    // 变量名只允许下列字符 _,0-9,a-z,A-Z
    string GetToken()
    {
        int start = _idx;
        int pos=start;
        for (; pos < _len; ++pos)
        {
            char ch = _buff[pos];
            if (ch == '_' || (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z'))
            {
                continue;
            }
            break;
        }
        string s = new string(_buff, start, pos - start);
        _idx = pos;
        return s;
    }

    object GetNumber()
    {
        bool as_float = false;
        int start = _idx;
        int pos = start;
        for (; pos < _len; ++pos)
        {
            char ch = _buff[pos];
            // '-' and '+' are accepted at any position and "." or "e" marks a double, so "1e-5"
            // gives a double and "12" gives an int.
            if(ch >= '0' && ch <= '9' || ch == '-' || ch == '+')
            {
                continue;
            }
            // Only a lowercase e marks an exponent; E ends the number.
            if(ch == '.' || ch == 'e')
            {
                as_float = true;
            }
            else
            {
                break;
            }
        }
        string str = new string(_buff, start, pos - start);
        _idx = pos;
        if (as_float)
        {
            return double.Parse(str, CultureInfo.InvariantCulture);
        }
        // Values outside the int range, such as 3000000000, throw rather than becoming a double.
        return int.Parse(str);
    }

    static public object ParseString(string text)
    {
        var parser = new LuaParse2();
        return parser.Parse(text);
    }
}
