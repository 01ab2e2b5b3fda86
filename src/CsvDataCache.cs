/*
 * Holds CSV rows keyed by their first column and builds each row's object only when it is first
 * requested. Parse stores the header mapping and each raw line by key. The indexer parses a line
 * with CSV.ParseLine and CSV.ParseObj on first access and caches the result. ClearData drops the
 * built objects so they are rebuilt from the stored lines. Clear drops all state, so lookups
 * return null until Parse runs again.
 */
using System;
using System.Collections.Generic;

public class CsvDataCache<K,V> : ICsvDataCache where V : class
{
    private Dictionary<K, V> _dict = null;
    private Dictionary<K, string> _line_strs = null;
    private List<string> _title;
    private List<FieldInfoEx> _info_list;

    public CsvDataCache()
    {
    }

    public void Parse(List<string> line_str_list)
    {
        Type key_type = typeof(K);
        Type value_type = typeof(V);

        _dict = new Dictionary<K, V>();
        _line_strs = new Dictionary<K, string>();
        if (line_str_list == null || line_str_list.Count <= CSV.TITLE_LINE_IDX + 1)
        {
            return;
        }

        string title_str = line_str_list[CSV.TITLE_LINE_IDX];
        _title = CSV.ParseLine(title_str);
        _info_list = CSV.ParseHeader(value_type, _title);

        for (int i = CSV.TITLE_LINE_IDX + 1; i < line_str_list.Count; ++i)
        {
            string line = line_str_list[i];
            // The key is the raw text before the first comma, taken without quote handling. Lines
            // with no comma, or with an empty first column, are skipped. A later line with the
            // same key replaces an earlier one.
            int idx = line.IndexOf(',');
            if (idx > 0)
            {
                string key_str = line.Substring(0, idx);
                // A key string that cannot convert to K throws out of Parse.
                K key = (K)Convert.ChangeType(key_str, key_type);
                _line_strs[key] = line;
            }
        }
    }

    public void Clear()
    {
        _dict = null;
        _line_strs = null;
        _title = null;
        _info_list = null;
    }

    public void ClearData()
    {
        _dict.Clear();
    }

    public V this[K key]
    {
        get
        {
            V v = null;
            if (_dict != null)
            {
                if (!_dict.TryGetValue(key, out v))
                {
                    string line_str;
                    if (_line_strs.TryGetValue(key, out line_str))
                    {
                        List<string> line_data = CSV.ParseLine(line_str);
                        if (line_data != null)
                        {
                            v = (V)CSV.ParseObj(_info_list, _title, line_data, typeof(V));
                            if (v != null)
                            {
                                _dict.Add(key, v);
                            }
                            else
                            {
                                Log.LogError("ParseObj failed! key:{0}, _line_data:{1}", key, line_data);
                            }
                        }
                    }
                }
            }
            // Logs for every null result, including lookups made before Parse or after Clear.
            if (v == null)
            {
                Log.LogError("Key not exist, key:{0}, type:{1}", key, typeof(V).Name);
            }
            return v;
        }
    }

    public bool HasKey(K key)
    {
        if (_dict == null)
            return false;
        return _dict.ContainsKey(key) || _line_strs.ContainsKey(key);
    }

    public void Add(K key, V value)
    {
        // Goes only into the built-object cache, so Dictionary.Add throws on a duplicate and the
        // key is missing from GetAllKeys.
        _dict.Add(key, value);
    }

    public K[] GetAllKeys()
    {
        // Keys come from the stored raw lines only, whether or not their objects have been built
        // yet.
        int count = _line_strs.Count;
        K[] keys = new K[count];
        _line_strs.Keys.CopyTo(keys, 0);
        return keys;
    }
}
