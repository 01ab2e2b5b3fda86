/*
 * Checks the easing functions and TimeRate, which reports an eased rate between 0 and 1 while
 * running as a Task coroutine.
 */
using System;
using System.Collections.Generic;
using easing;
using UnityEngine;
using Xunit;

public class TimeTests
{
    [Fact]
    public void EveryEaseRunsFromStartToEnd()
    {
        foreach (EaseType type in Enum.GetValues(typeof(EaseType)))
            foreach (InOutType io in Enum.GetValues(typeof(InOutType)))
            {
                EaseFunc f = EaseUtils.GetEaseFunc(type, io);
                // An ease takes time, start, change and duration, so time 0 gives the start 10 and
                // time 2 reaches 10 + 5 = 15.
                Assert.Equal(10f, f(0, 10, 5, 2), 1);
                Assert.Equal(15f, f(2, 10, 5, 2), 1);
            }
        Assert.Equal(0.5f, EaseUtils.GetRate(1, 2, EaseUtils.GetEaseFunc(EaseType.Quad, InOutType.InOut)), 3);
        // Back overshoots, so early on it dips below its start.
        Assert.True(Back.easeIn(0.2f, 0, 1, 1) < 0);
        // A zero duration gives a rate of 1 without calling any ease.
        Assert.Equal(1, EaseUtils.GetRate(1, 0, null));
    }

    List<float> RunRate(bool forward, float duration = 0.3f)
    {
        var rates = new List<float>();
        var rate = new TimeRate(false, duration, Quad.easeOut);
        rate.UpdateEvent += rates.Add;
        var task = Task.Run(rate.Run(forward));
        // Each pass steps the engine a frame and feeds the Task clock engine time in milliseconds,
        // and 100 passes bound the loop.
        for (int i = 0; i < 100 && !task.IsDone; ++i)
        {
            EngineLoop.Step();
            Task.UpdateAll((int)(Time.time * 1000));
        }
        Assert.True(task.IsDone);
        return rates;
    }

    [Fact]
    public void TimeRateRunsUnderTaskAndEndsOnItsFinalValue()
    {
        EngineLoop.Reset();
        var up = RunRate(true);
        Assert.True(up.Count > 3);
        for (int i = 1; i < up.Count; ++i)
            Assert.True(up[i] > up[i - 1]);
        Assert.Equal(1f, up[^1]);

        var down = RunRate(false);
        for (int i = 1; i < down.Count; ++i)
            Assert.True(down[i] < down[i - 1]);
        Assert.Equal(0f, down[^1]);
        // A zero duration ends at once on its final value.
        Assert.Equal(new[] { 1f }, RunRate(true, 0));
    }
}
