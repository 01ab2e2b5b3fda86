using System.Collections.Generic;

/// <summary>
/// Holds at most max_count values by strong reference; adding past it drops the least recently
/// used one (Add and a hit in TryGetValue count as a use). Add on a present key replaces it.
/// </summary>
public class CachedDictionary<Key, Value>
{
    private int _max_count;
    private Dictionary<Key, LinkedListNode<KeyValuePair<Key, Value>>> _dict = new Dictionary<Key, LinkedListNode<KeyValuePair<Key, Value>>>();
    // Most recently used first.
    private LinkedList<KeyValuePair<Key, Value>> _order = new LinkedList<KeyValuePair<Key, Value>>();

    public CachedDictionary(int max_count)
    {
        _max_count = max_count;
    }

    public void Add(Key key, Value value)
    {
        LinkedListNode<KeyValuePair<Key, Value>> node;
        if (_dict.TryGetValue(key, out node))
            _order.Remove(node);
        _dict[key] = _order.AddFirst(new KeyValuePair<Key, Value>(key, value));
        while (_dict.Count > _max_count)
        {
            _dict.Remove(_order.Last.Value.Key);
            _order.RemoveLast();
        }
    }

    public bool TryGetValue(Key key, out Value value)
    {
        LinkedListNode<KeyValuePair<Key, Value>> node;
        if (!_dict.TryGetValue(key, out node))
        {
            value = default(Value);
            return false;
        }
        _order.Remove(node);
        _order.AddFirst(node);
        value = node.Value.Value;
        return true;
    }

    public void Clear()
    {
        _dict.Clear();
        _order.Clear();
    }
}
