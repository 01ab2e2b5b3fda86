/*
 * Turns CSV text into lists of objects whose fields are filled from the header row. Deserialize
 * runs in three steps. It splits the text into rows of fields with PaseAll, or splits each
 * pre-split line with ParseLine. It then maps header names to fields once with ParseHeader, and
 * builds one object per data row with ParseObj. PaseAll and ParseLine share the same quote and
 * escape rules, but only PaseAll treats line breaks as row ends. TITLE_LINE_IDX and
 * ChangeTypeHandler are shared static settings that every call reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

public static class CSV
{
    /// <summary>
    /// 用于自定义的类型转换
    /// </summary>
    public delegate object ChangeTypeDelegate(string str, Type type);
    /// <summary>
    /// ConvertUtils.ChangeType4Csv unless set otherwise. When this is null, ParseObj falls back to
    /// Convert.ChangeType.
    /// </summary>
    public static ChangeTypeDelegate ChangeTypeHandler = ConvertUtils.ChangeType4Csv;

    /// <summary>
    /// 用于自定义的数据解析方法
    /// </summary>
    public delegate object ParseLineDelegate(List<string> data);

    /// <summary>
    /// 标题行位置
    /// </summary>
    public static int TITLE_LINE_IDX = 1;

    /// <summary>
    /// 将csv/xls文本数据解析到指定的类型的数组里
    /// </summary>
    public static List<T> Deserialize<T>(string text) where T : class, new()
    {
        // The cast succeeds because the non-generic overload builds its result as List<T> through
        // MakeGenericType.
        Type element_type = typeof(T);
        return CSV.Deserialize(text, element_type) as List<T>;
    }

    /// <summary>
    /// 将csv/xls文本数据解析到指定的类型的数组里
    /// </summary>
    public static IList Deserialize(string text, Type type, ParseLineDelegate parse_handler = null)
    {
        // Builds a List of the element type at runtime, so the IList it returns is typed and an
        // empty result is still a valid list.
        Type generic_type = typeof(List<>).MakeGenericType(new[] { type });
        var instance = (IList)Activator.CreateInstance(generic_type);
        List<List<string>> data_lines = PaseAll(text);
        // Rows before TITLE_LINE_IDX are skipped, that row is the header, and data starts at the
        // next row. With the index at 1, text holding only two rows gives an empty list. A null
        // from PaseAll means no rows were found.
        if (data_lines == null || data_lines.Count <= TITLE_LINE_IDX + 1)
        {
            return instance;
        }

        // With a handler, the header row is never read; the handler gets each data row's raw field
        // strings and returns the object to add.
        if (parse_handler != null)
        {
            for (int i = TITLE_LINE_IDX + 1; i < data_lines.Count; ++i)
            {
                List<string> data = data_lines[i];
                object obj = parse_handler(data);
                instance.Add(obj);
            }
        }
        else
        {
            List<string> title = data_lines[TITLE_LINE_IDX];
            // The header is mapped once, and the mapping is reused for every data row.
            List<FieldInfoEx> info_list = ParseHeader(type, title);

            for (int i = TITLE_LINE_IDX + 1; i < data_lines.Count; ++i)
            {
                List<string> data = data_lines[i];
                object obj = ParseObj(info_list, title, data, type);
                instance.Add(obj);
            }
        }
        return instance;
    }

    /// <summary>
    /// 将csv/xls文本数据(可能已切分好的多行字符串)解析到指定的类型的数组里
    /// </summary>
    public static IList Deserialize(List<string> line_list, Type type, ParseLineDelegate parse_handler = null)
    {
        Type generic_type = typeof(List<>).MakeGenericType(new[] { type });
        var instance = (IList)Activator.CreateInstance(generic_type);

        // Unlike the text overload, each line is split on its own by ParseLine, so a quoted field
        // cannot span lines here.
        if (line_list == null || line_list.Count <= TITLE_LINE_IDX + 1)
        {
            return instance;
        }

        if (parse_handler != null)
        {
            for (int i = TITLE_LINE_IDX + 1; i < line_list.Count; ++i)
            {
                List<string> data = ParseLine(line_list[i]);
                object obj = parse_handler(data);
                instance.Add(obj);
            }
        }
        else
        {
            List<string> title = ParseLine(line_list[TITLE_LINE_IDX]);
            List<FieldInfoEx> info_list = ParseHeader(type, title);
            for (int i = TITLE_LINE_IDX + 1; i < line_list.Count; ++i)
            {
                List<string> data = ParseLine(line_list[i]);
                object obj = ParseObj(info_list, title, data, type);
                instance.Add(obj);
            }
        }
        return instance;
    }

    /// <summary>
    /// 解析一个对象
    /// </summary>
    public static object ParseObj(List<FieldInfoEx> info_list, List<string> title, List<string> data, Type type)
    {
        // The handler is read once into a local, and Convert.ChangeType stands in when it is null.
        var change_type = ChangeTypeHandler;
        if (change_type == null)
        {
            change_type = Convert.ChangeType;
        }
        object obj = Activator.CreateInstance(type);
        // Only columns present in both rows are set. With 5 titles and 3 data fields, only the
        // first 3 fields are assigned and the rest keep the values of the new instance. Data
        // beyond the title count is ignored.
        int min_len = Math.Min(data.Count, title.Count);
        for (int i = 0; i < min_len; ++i)
        {
            // Index i lines up with the column because ParseHeader adds exactly one entry per
            // title, including nulls.
            FieldInfoEx info = info_list[i];
            // A null entry means the header named no field.
            if (info == null) continue;
            
            string value = data[i];
            try
            {
                object convert = change_type(value, info.FieldType);
                info.SetValue(obj, convert);
            }
            catch (Exception e)
            {
                // MyExpception.HandleException decides the outcome. If it returns false, the
                // exception propagates with its stack. Otherwise the error is logged and this
                // field keeps the new instance's value while later columns still run.
                if (!MyExpception.HandleException(e))
                {
                    throw;
                }
                Log.LogError("CSV.ParseObj error! obj_type:{0}, field:{1}, fileType:{2}, value:{3}, msg:{4}",
                    type.Name, info.Name, info.FieldType, value, e.ToString());
            }
        }
        return obj;
    }

    /// <summary>
    /// 按行解析文本
    /// </summary>
    public static List<List<string>> PaseAll(string text)
    {
        // Null text, and text that yields no rows at all (see the end), both return null.
        if (text == null) return null;

        List<List<string>> out_list = new List<List<string>>();
        List<string> data_list = new List<string>();

        char[] text_buffer = text.ToCharArray();
        int buffer_size = text_buffer.Length;
        int end_pos = buffer_size - 1;
        StringBuilder sb = new StringBuilder();

        bool in_quote = false;
        bool first_char = true;

        for (int i = 0; i < buffer_size; i++)
        {
            char c = text_buffer[i];

            char out_char = c;
            // A backslash followed by n, r or t becomes that control character, so the two
            // characters \n inside a field give a newline rather than ending the row.
            if (c == '\\' && i < end_pos)
            {
                switch (text_buffer[++i])
                {
                    case 'n': out_char = '\n'; break;
                    case 'r': out_char = '\r'; break;
                    case 't': out_char = '\t'; break;
                    // For any other character the index steps back, so the backslash is kept as is
                    // and the next character is read normally; \x stays two characters.
                    default: i--; break;
                }
            }

            // Inside quotes, commas and line breaks are field content, which lets one field span
            // several lines of the text.
            if (in_quote)
            {
                if (c == '"')
                {
                    // A doubled quote inside a quoted field gives one quote, so "a""b" reads as
                    // a"b.
                    if (i < buffer_size - 1 && text_buffer[i + 1] == '"')
                    {
                        sb.Append('"');
                        i++;
                    }
                    else
                    {
                        in_quote = false;
                    }
                }
                else
                {
                    sb.Append(out_char);
                }
                continue;
            }

            switch (c)
            {
                case '"':
                    // A quote opens quoting only at the start of a field; in ab"c the quote is
                    // kept as a plain character.
                    if (first_char)
                    {
                        in_quote = true;
                    }
                    else
                    {
                        sb.Append(out_char);
                    }
                    break;
                case ',':
                {
                    data_list.Add(sb.ToString());
                    sb.Length = 0;
                    first_char = true;
                    break;
                }

                case '\n':
                case '\r':
                {
                    // A row end always stores the pending field, so a blank line yields a row
                    // holding one empty string, and a,b, yields a, b and an empty last field.
                    if (sb.Length > 0 || first_char)
                    {
                        data_list.Add(sb.ToString());
                        sb.Length = 0;
                    }
                    if (data_list.Count > 0)
                    {
                        out_list.Add(data_list);
                        data_list = new List<string>(18);
                    }

                    first_char = true;

                    // Skipping a following \n makes \r\n count as one row break.
                    if (i < buffer_size - 1 && text_buffer[i + 1] == '\n')
                        i++;
                    break;
                }

                default:
                    first_char = false;
                    sb.Append(out_char);
                    break;
            }
        }

        // Stores the last field when the text has no final line break, and an empty one after a
        // trailing comma. When the text ends right after a line break, data_list is empty, so no
        // extra row appears.
        if (sb.Length > 0 || (first_char && data_list.Count > 0))
        {
            data_list.Add(sb.ToString());
        }

        if (data_list.Count > 0)
        {
            out_list.Add(data_list);
        }

        if (out_list.Count == 0)
            out_list = null;

        return out_list;
    }

    /// <summary>
    /// 将csv文本按行解析成数组
    /// </summary>
    public static List<string> ParseLine(string text)
    {
        if (text == null) return null;

        // Same rules as PaseAll, except that line break characters are kept as field content
        // instead of ending anything.
        List<string> lst = new List<string>(18);
        char[] text_buffer = text.ToCharArray();
        int buffer_size = text_buffer.Length;
        int end_pos = buffer_size - 1;
        StringBuilder sb = new StringBuilder();

        bool in_quote = false;
        bool first_char = true;

        for (int i = 0; i < buffer_size; i++)
        {
            char c = text_buffer[i];

            char out_char = c;
            if (c == '\\' && i < end_pos)
            {
                switch (text_buffer[++i])
                {
                    case 'n': out_char = '\n'; break;
                    case 'r': out_char = '\r'; break;
                    case 't': out_char = '\t'; break;
                    default: i--; break;
                }
            }

            if (in_quote)
            {
                if (c == '"')
                {
                    if (i < buffer_size - 1 && text_buffer[i + 1] == '"')
                    {
                        sb.Append('"');
                        i++;
                    }
                    else
                    {
                        in_quote = false;
                    }
                }
                else
                {
                    sb.Append(out_char);
                }
                continue;
            }

            switch (c)
            {
                case '"':
                    if (first_char)
                    {
                        in_quote = true;
                    }
                    else
                    {
                        sb.Append(out_char);
                    }
                    break;
                case ',':
                {
                    lst.Add(sb.ToString());
                    sb.Length = 0;
                    first_char = true;
                    break;
                }

                default:
                    first_char = false;
                    sb.Append(out_char);
                    break;
            }
        }

        if (sb.Length > 0 || (first_char && lst.Count > 0))
        {
            lst.Add(sb.ToString());
        }

        // An empty string gives no fields and returns null, while a single comma gives two empty
        // fields.
        if (lst.Count == 0)
            lst = null;

        return lst;
    }

    /// <summary>
    /// 拆分文件数据成单独的行
    /// </summary>
    public static List<string> ParseFile(string text)
    {
        // ReadLine splits on \r, \n and \r\n and empty lines are dropped, so a quoted field
        // holding a line break is cut across two entries.
        List<string> file_list = new List<string>(50000);
        StringReader sr = new StringReader(text);
        while (true)
        {
            string line = sr.ReadLine();
            if (line == null) break;
            if (line.Length > 0)
            {
                file_list.Add(line);
            }
        }
        return file_list;
    }

    /// <summary>
    /// 解析字段列的头信息(即CSV的标题行)
    /// </summary>
    public static List<FieldInfoEx> ParseHeader(Type type, List<string> line)
    {
        List<FieldInfoEx> lst = new List<FieldInfoEx>(18);
        foreach (var title in line)
        {
            // Drops a trailing suffix that begins with two underscores, so the title hp__int maps
            // to the field hp.
            string name = Regex.Replace(title, @"__\w+$", string.Empty);
            FieldInfoEx info = TypeUtils.GetFieldEx(type, name);
            if (info == null)
            {
                Console.WriteLine("Warning: type {0} lost field \"{1}\"", type.Name, name);
            }
            // The null is kept so that positions stay aligned with the data columns; ParseObj
            // skips these columns.
            lst.Add(info);
        }
        return lst;
    }
}
