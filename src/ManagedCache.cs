/*
 * Two-level cache: Add stores each value both in a CachedDictionary created with max_count and in
 * a WeakDictionary. Get tries the first level, then falls back to the weak table and puts any live
 * hit back into the first. Clear empties the first level but only prunes collected entries from
 * the weak one, so live values can still be found.
 */
using System.Collections.Generic;

public class ManagedCache <Key, Value> where Value : class
{
    private CachedDictionary<Key, Value> _cache;
    private WeakDictionary<Key, Value> _weak;

    public ManagedCache(int max_count)
    {
        _cache = new CachedDictionary<Key, Value>(max_count);
        _weak = new WeakDictionary<Key, Value>();
    }

    public List<Value> GetAllValues()
    {
        return _weak.GetAllValues();
    }
    
    public void Add(Key key, Value value)
    {
        _cache.Add(key, value);

        _weak.Add(key, value);
    }

    public Value Get(Key key)
    {
        Value v = null;
        if (_cache.TryGetValue(key, out v))
        {
            return v;
        }

        v = _weak.Get(key);
        if (v != null)
        {
            _cache.Add(key, v);
        }

        return v;
    }

    public void Clear()
    {
        _cache.Clear();
        _weak.FreeUnused();
    }
}
