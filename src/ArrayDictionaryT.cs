/*
 * Keeps key/value pairs in a Dictionary and hands out array snapshots of its keys and values,
 * which Keys and Values build lazily with ToArray and then reuse. Every change (Add, a successful
 * Remove, Clear, the indexer's setter) nulls both snapshots so the next read rebuilds them, while
 * lookups go straight to the dictionary.
 */
using System.Linq;

using System.Collections.Generic;

public class ArrayDictionaryT<K, V> where V : class
{
    /// <summary>
    /// Cached snapshot of the keys; null means it is stale and must be rebuilt on the next Keys
    /// read.
    /// </summary>
    private K[] _keys = null;
    private V[] _values = null;
    private Dictionary<K, V> _dict = new Dictionary<K, V>();

    public ArrayDictionaryT()
    {

    }

    public void Add(K key, V value)
    {
        _keys = null;
        _values = null;
        _dict.Add(key, value);
    }

    public bool Remove(K key)
    {
        if (_dict.Remove(key))
        {
            _keys = null;
            _values = null;
            return true;
        }

        return false;
    }

    public void Clear ()
    {
        _keys = null;
        _values = null;
        _dict.Clear();
    }

    public K[] Keys
    {
        get
        {
            if (_keys == null)
            {
                _keys = _dict.Keys.ToArray();
            }

            return _keys;
        }
    }

    public V[] Values
    {
        get
        {
            if (_values == null)
            {
                _values = _dict.Values.ToArray();
            }

            return _values;
        }
    }

    public bool TryGetValue(K key, out V value)
    {
        return _dict.TryGetValue(key, out value);
    }

    public bool ContainsKey(K key)
    {
        return _dict.ContainsKey(key);
    }

    public V this[K key]
    {
        get
        {
            return _dict[key];
        }

        set
        {
            _dict[key] = value;
            _keys = null;
            _values = null;
        }
    }

    public int Count
    {
        get
        {
            return _dict.Count;
        }
    }
}
