/// <summary>
/// Keeps a fixed-size array of flags that can be set in runs and searched for the first run of
/// clear flags, and offers two frame-rate counters that are each driven by one Update call per
/// frame. Fps only counts calls. FpsEx also times each frame in whole milliseconds and feeds the
/// times into a DataStatistics object, from which it reports times and rates.
/// </summary>
public class FlagArray
{
    bool[]          _arr;

    public FlagArray(int count)
    {
        _arr = new bool[count];
    }
    public bool[] GetBuff()
    {
        return _arr;
    }

    public void Set(int start, int count, bool value)
    {
        for (int i = start, e = start + count; i < e; ++i)
            _arr[i] = value;
    }

    /// <summary>
    /// Returns the lowest index that starts count consecutive false flags, or -1. When the scan
    /// meets a true flag at j, it resumes after j, because no run starting at or before j can cross
    /// it. Example: with F,T,F,F and count 2, i=0 hits T at 1, the scan resumes at 2, and 2 is
    /// returned.
    /// </summary>
    public int Find(int count)
    {
        var arr = _arr;
        for (int i = 0, e = arr.Length - count; i <= e; ++i)
        {
            if (!arr[i])
            {
                bool found = false;
                for (int j = i, n = i + count; j < n; ++j)
                {
                    if (arr[j])
                    {
                        found = true;
                        i = j;
                        break;
                    }
                }
                if (!found)
                {
                    return i;
                }
            }
        }
        return -1;
    }
}

/// <summary>
/// 统计帧率，刷新率可能跟不上实际帧率. 目前不支持多线程.
/// </summary>
public class Fps
{
    float   _time;
    int     _count;
    int     _fps;

    public Fps()
    {
    }

    public void Update()
    {
        ++_count;
        // The count includes the current frame, and _time starts at zero, so the first value
        // appears once the clock passes one second.
        if ((UnityEngine.Time.unscaledTime - _time) > 1.0f)
        {
            _time = UnityEngine.Time.unscaledTime;
            _fps = _count;
            _count = 0;
        }
    }

    public int  fps                     { get { return _fps; } }

}

/// <summary>
/// 统计帧率，刷新率可能跟不上实际帧率. 目前不支持多线程.
/// </summary>
public class FpsEx
{
    float           _time_last;
    DataStatistics  _stat;
    float           _fps_start;
    int             _fps_count;
    int             _fps;

    public FpsEx(int num_frame)
    {
        _time_last = UnityEngine.Time.realtimeSinceStartup;
        _stat = new DataStatistics(num_frame);
    }

    public void Update()
    {
        float time_curr = UnityEngine.Time.realtimeSinceStartup;
        // Rounding up means a 16.2 ms frame is recorded as 17, which GetFps turns into 1000/17 =
        // 58.
        int time_delta = UnityEngine.Mathf.CeilToInt((time_curr - _time_last) * 1000);
        _time_last = time_curr;

        // Only a frame with no elapsed time is skipped, and it is left out of both the statistics
        // and the frame count.
        if (time_delta <= 0)
            return;
        _stat.AddValue(time_delta);

        if ((time_curr - _fps_start) > 1.0f)
        {
            _fps_start = time_curr;
            _fps = _fps_count;
            _fps_count = 0;
        }
        // The count is incremented after the window check, so the frame that closes a window
        // counts toward the next one.
        ++_fps_count;
    }

    int GetFps(float time)
    {
        return time == 0 ? 0 : (int)(1000f / time);
    }

    public int      AvgFps              { get { return GetFps(_stat.AvgValue); } }
    public int      Fps                 { get { return _fps; } }
    /// <summary>
    /// Rates invert times, so the minimum rate comes from the maximum frame time.
    /// </summary>
    public int      MinFps              { get { return GetFps(_stat.MaxValue); } }
    public int      MaxFps              { get { return GetFps(_stat.MinValue); } }
    public int      MinTime             { get { return (int)_stat.MinValue; } }
    public int      AvgTime             { get { return (int)_stat.AvgValue; } }
    public int      MaxTime             { get { return (int)_stat.MaxValue; } }

}
