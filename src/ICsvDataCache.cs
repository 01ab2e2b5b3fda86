using System.Collections.Generic;

/// <summary>
/// Lets a table manager fill and clear every CsvDataCache the same way.
/// </summary>
public interface ICsvDataCache
{
    void Parse(List<string> line_str_list);

    void Clear();

    void ClearData();
}
