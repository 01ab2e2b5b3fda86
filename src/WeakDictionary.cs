/*
 * Maps keys to WeakReferences so the stored values can still be garbage-collected, and readers get
 * null for entries, or skip entries, whose target is gone. FreeUnused removes dead entries, either
 * when called directly or from Get once more than 100 Adds have happened since the last sweep.
 */
using System;
using System.Collections.Generic;

public class WeakDictionary <Key, Value> where Value : class
{
    /// <summary>
    /// Counts Add calls, overwrites included; only Get resets it, once it passes 100.
    /// </summary>
    private int _dirty_count;
    private Dictionary<Key, WeakReference> _dict = new Dictionary<Key, WeakReference>();

    public WeakDictionary()
    {
    }

    public void Add(Key key, Value value)
    {        
        // Uses assignment rather than Add, so re-adding a key replaces its reference instead of
        // throwing.
        _dict[key] = new WeakReference(value);
        _dirty_count++;
    }

    public void Remove(Key key)
    {
        _dict.Remove(key);
    }

    public Value Get(Key key)
    {
        Value v = null;
        WeakReference weak = null;
        if (_dict.TryGetValue(key, out weak))
        {
            if (weak.IsAlive)
            {
                v = weak.Target as Value;
            }
        }

        // The sweep runs after the lookup, so the value already found is returned either way.
        if (_dirty_count > 100)
        {
            _dirty_count = 0;
            FreeUnused();
        }

        return v;
    }

    public List<KeyValuePair<Key, Value>> GetAll()
    {
        List<KeyValuePair<Key, Value>> list = new List<KeyValuePair<Key, Value>>();

        foreach (KeyValuePair<Key, WeakReference> kv in _dict)
        {
            WeakReference weak = kv.Value;
            if (weak.IsAlive)
            {
                KeyValuePair<Key, Value> kv2 = new KeyValuePair<Key, Value>(kv.Key, weak.Target as Value);
                list.Add(kv2);
            }
        }

        return list;
    }

    public List<Value> GetAllValues()
    {
        List<Value> list = new List<Value>();

        foreach (KeyValuePair<Key, WeakReference> kv in _dict)
        {
            WeakReference weak = kv.Value;
            if (weak.IsAlive)
            {
                list.Add(weak.Target as Value);
            }
        }

        return list;
    }

    public void FreeUnused()
    {
        List<Key> list = null;

        // Dead keys are gathered first and removed after the loop, because removing from a
        // Dictionary while enumerating it throws.
        foreach (KeyValuePair<Key, WeakReference> kv in _dict)
        {
            if (!kv.Value.IsAlive)
            {
                if (list == null)
                {
                    list = new List<Key>();
                }

                list.Add(kv.Key);
            }
        }

        if (list != null)
        {
            foreach (Key key in list)
            {
                _dict.Remove(key);
            }
        }
    }
}
