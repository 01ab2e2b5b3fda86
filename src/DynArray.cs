/*
 * Wraps an array that starts with 32 slots and only grows: when min_size exceeds the current
 * length, Grow allocates MathUtils.MakePowerOfTow(min_size) slots and copies the old items across.
 */
using System;

public class DynArray<T>
{
    private T[] _array;

    public DynArray()
    {
        _array = new T[32];
    }

    public void Grow(int min_size)
    {
        if (_array.Length < min_size)
        {
            int len = MathUtils.MakePowerOfTow(min_size);
            T[] new_array = new T[len];

            for (int i = 0; i < _array.Length; ++i)
            {
                new_array[i] = _array[i];
            }

            _array = new_array;
        }
    }

    public T[] Array
    {
        get
        {
            return _array;
        }
    }

    public int MaxLength
    {
        get
        {
            return _array.Length;
        }
    }
}
