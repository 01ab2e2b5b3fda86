/// <summary>
/// Min, max and average over the last count values (a ring buffer); all 0 before any value.
/// </summary>
public class DataStatistics
{
    /// <summary>
    /// Slots fill in order from index 0, so until the buffer is full the first _num slots hold
    /// exactly the values added, and the getters can scan 0 to _num without tracking the oldest
    /// value.
    /// </summary>
    private int[] _values;
    private int _next;
    private int _num;

    public DataStatistics(int count)
    {
        _values = new int[count];
    }

    public void AddValue(int v)
    {
        _values[_next] = v;
        // Wrapping overwrites the oldest value: with count 3, adding 5, 7, 9 and 2 leaves [2, 7,
        // 9], giving a min of 2, a max of 9 and an average of 6.
        _next = (_next + 1) % _values.Length;
        if (_num < _values.Length)
            ++_num;
    }

    public float MinValue
    {
        get
        {
            if (_num == 0) return 0;
            int min = _values[0];
            for (int i = 1; i < _num; ++i)
                if (_values[i] < min) min = _values[i];
            return min;
        }
    }

    public float MaxValue
    {
        get
        {
            if (_num == 0) return 0;
            int max = _values[0];
            for (int i = 1; i < _num; ++i)
                if (_values[i] > max) max = _values[i];
            return max;
        }
    }

    public float AvgValue
    {
        get
        {
            if (_num == 0) return 0;
            // A long sum keeps many large ints from overflowing before the division.
            long sum = 0;
            for (int i = 0; i < _num; ++i)
                sum += _values[i];
            return (float)sum / _num;
        }
    }
}
