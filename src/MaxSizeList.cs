using System.Collections.Generic;

/// <summary>
/// A list that keeps only the newest max_size items: adding past it drops the oldest.
/// </summary>
public class MaxSizeList<T>
{
    private int _max_size;
    private List<T> _list = new List<T>();

    public MaxSizeList(int max_size)
    {
        _max_size = max_size;
    }

    public List<T> List { get { return _list; } }

    public void Add(T item)
    {
        _list.Add(item);
        if (_list.Count > _max_size)
            _list.RemoveRange(0, _list.Count - _max_size);
    }

    public void Clear()
    {
        _list.Clear();
    }
}
