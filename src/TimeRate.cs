/*
 * Turns time passed over a fixed duration, in real or scaled game time, into an eased rate from 0
 * to 1. Run is a coroutine that sends the rate each frame to UpdateEvent subscribers. The leave
 * callback it registers sends them the final value and then removes them.
 */
using UnityEngine;
using easing;
using System;
using System.Collections;

public class TimeRate
{
    private bool _use_real_time;
    private float _duration;
    private EaseFunc _ease_fn;

    private float _time_start;

    public event SetRateFunc UpdateEvent;

    public TimeRate(bool use_real_time, float duration)
    {
        Init(use_real_time, duration, null);
    }

    public TimeRate(bool use_real_time, float duration, EaseFunc ease_fn)
    {
        Init(use_real_time, duration, ease_fn);
    }

    private void Init(bool use_real_time, float duration, EaseFunc ease_fn)
    {
        _use_real_time = use_real_time;
        _duration = duration;
        // With no ease function, the rate grows linearly with time.
        _ease_fn = ease_fn != null ? ease_fn : Linear.easeNone;
        Reset();
    }

    /// <summary>
    /// 清零, 重新计时
    /// </summary>
    public void Reset()
    {
        _time_start = _use_real_time ? Time.realtimeSinceStartup : Time.time;
    }

    /// <summary>
    /// 获取当前比率
    /// </summary>
    /// <returns>The rate.</returns>
    public float GetRate()
    {
        float now = _use_real_time ? Time.realtimeSinceStartup : Time.time;
        float elapsed = now - _time_start;
        // Elapsed time is capped at the duration. With duration 2 and elapsed 0.5, the linear rate
        // is 0.25, and a duration of zero or less gives 1 at once.
        if (elapsed > _duration)
            elapsed = _duration;
        float rate = _duration > 0 ? _ease_fn(elapsed, 0, 1, _duration) : 1;
        rate = Single.IsNaN(rate) ? 0 : Mathf.Clamp01(rate);
        return rate;
    }

    /// <summary>
    /// 执行
    /// </summary>
    public IEnumerator Run(bool forward)
    {
        if (forward)
        {
            Task.SetLeave(Leave1);
        }
        else
        {
            Task.SetLeave(Leave0);
        }
        Reset();
        while (true)
        {
            var rate = GetRate();
            // A rate of 0 sends nothing, and reaching 1 ends the loop without sending it, so the
            // end value is sent only by Leave. UpdateEvent needs at least one subscriber here.
            if (rate > 0)
            {
                if (rate >= 1)
                    break;
                UpdateEvent(forward ? rate : 1 - rate);
            }
            yield return null;
        }
    }

    private void Leave1()
    {
        Leave(1);
    }

    private void Leave0()
    {
        Leave(0);
    }

    private void Leave(float rate)
    {
        // Subscribers are removed before they get the end value, 1 going forward or 0 going
        // backward, so they must subscribe again before another run.
        var ev = UpdateEvent;
        UpdateEvent = null;
        ev(rate);
    }
}
