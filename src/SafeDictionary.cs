/*
 * Dictionary wrapper that logs instead of throwing: reading a missing key through the indexer logs
 * an error and returns null, and Add skips a duplicate key with a logged error.
 */
using System;
using System.Collections.Generic;

public class SafeDictionary<K, V> : ISafeDictionary where V : class
{
    private Dictionary<K, V> _dict = new Dictionary<K, V>();

    public SafeDictionary()
    {
    }

    public V this[K key]
    {
        get
        {
            if (!_dict.ContainsKey(key))
            {
                Log.LogError("[REPORT]Key not exist, key:{0}, type:{1}", key, typeof(V).Name);
                return null;
            }

            return _dict[key];
        }

        set
        {
            _dict[key] = value;
        }
    }

    public bool TryGetValue(K key, out V v)
    {
        return _dict.TryGetValue(key, out v);
    }

    public bool HasKey(K key)
    {
        return _dict.ContainsKey(key);
    }

    public void Add(object tkey, object value)
    {
        // Convert.ChangeType turns the untyped key into K, so a long can be added to an int-keyed
        // table, for example; the value is cast straight to V.
        K key = (K)Convert.ChangeType(tkey, typeof(K));

        if (_dict.ContainsKey(key))
        {
            Log.LogError("[REPORT]Key aleardy exist, key:{0}, type:{1}, value:{2}", key, typeof(V).Name, value);
            return;
        }

        _dict.Add(key, (V)value);        
    }

    public void Clear()
    {
        _dict.Clear();
    }
}
