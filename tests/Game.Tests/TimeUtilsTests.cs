/*
 * Checks TimeUtils against a server clock set with SetServerTime, with stamps shown at a given
 * hour offset. It also covers duration formats, near day names, a client speed check, a per-key
 * frequency gate and Lang string loading.
 */
using System;
using UnityEngine;
using Xunit;

public class TimeUtilsTests
{
    [Fact]
    public void ServerTimeFollowsTheSyncAndFormats()
    {
        TimeUtils.Init();
        // Offset 8 shows second 1700000000, which is 22:13:20 UTC on 2023-11-14, as 06:13:20 on
        // the 15th.
        TimeUtils.SetServerTime(TimeUtils.GetClientTimeMs(), 1700000000000L, 8);
        TimeUtils.UpdateFrame();
        Assert.InRange(TimeUtils.GetServerTimeMs() - 1700000000000L, 0, 1000);
        Assert.InRange(TimeUtils.GetServerTimeSec() - 1700000000, 0, 1);

        var dt = TimeUtils.GetTimeFromStamp(1700000000);
        Assert.Equal("2023-11-15 06:13:20", dt.ToDateTimeStr());
        Assert.Equal(1700000000, TimeUtils.GetServerTimeSecByDateTime(dt));
        Assert.Equal("2023-11-15 06:13:20", TimeUtils.Format_DateTime_ServerSec(1700000000));
        Assert.InRange((TimeUtils.GetServerTimeAsDateTime() - dt).TotalSeconds, 0, 1);
        // Six hours earlier is 00:13:20 the same day, and seven hours earlier is 23:13:20 the day
        // before.
        Assert.True(TimeUtils.isSameToday(1700000000 - 6 * 3600));
        Assert.True(TimeUtils.isBeforeToday(1700000000 - 7 * 3600));
        Assert.Equal("05:30:00", TimeUtils.GetTimeFromStamp(TimeUtils.ToStampByTimeStr("05:30:00")).ToTimeStr());

        Assert.Equal("01:01:01", TimeUtils.Format_Time_By_Seconds(3661));
        // Under an hour the hour part is dropped, and false keeps 3700 seconds as minutes, 61:40.
        Assert.Equal("00:59", TimeUtils.Format_Time_By_Seconds(59));
        Assert.Equal("61:40", TimeUtils.Format_Time_By_Seconds(3700, false));
        Assert.Equal("2'5\"", TimeUtils.Format_Time_Sec_XX(125));
    }

    [Fact]
    public void DisplayStringNamesNearDaysAcrossAMonthEnd()
    {
        Lang.LoadString("datetime_001=today\ndatetime_002=yesterday\ndatetime_006=tomorrow\ndatetime_007=after\ndatetime_005={0}/{1}/{2}");
        TimeUtils.Init();
        // 1701374400 seconds is 20:00 on 2023-11-30 at offset 0, so tomorrow falls in December.
        TimeUtils.SetServerTime(TimeUtils.GetClientTimeMs(), 1701374400000L, 0);
        Assert.Equal("today  08:05", TimeUtils.DateTimeToDisplayStr(new DateTime(2023, 11, 30, 8, 5, 0)));
        Assert.Equal("tomorrow  10:00", TimeUtils.DateTimeToDisplayStr(new DateTime(2023, 12, 1, 10, 0, 0)));
        Assert.Equal("after  10:00", TimeUtils.DateTimeToDisplayStr(new DateTime(2023, 12, 2, 10, 0, 0)));
        Assert.Equal("yesterday  23:00", TimeUtils.DateTimeToDisplayStr(new DateTime(2023, 11, 29, 23, 0, 0)));
        Assert.Equal("2021/3/4  00:00", TimeUtils.DateTimeToDisplayStr(new DateTime(2021, 3, 4)));
    }

    [Fact]
    public void TimeSpeedCheckFailsWhenTheClientRunsFast()
    {
        TimeUtils.Init();
        TimeUtils.ResetTimeSpeed();
        long t0 = TimeUtils.GetClientTimeMs();
        Assert.True(TimeUtils.CheckTimeSpeed(t0, 5000));
        Assert.True(TimeUtils.CheckTimeSpeed(t0 + 1000, 6100));
        // Between the first two calls the server moved 1100 ms for the client's 1000. Between the
        // last two the client moved 100 ms but the server only 50, so the check fails.
        Assert.False(TimeUtils.CheckTimeSpeed(t0 + 1100, 6150));
    }

    [Fact]
    public void CheckFreqLetsAKeyPassOncePerDuration()
    {
        EngineLoop.Reset();
        var key = new object();
        // A new key fails its first check and passes after four frames with 100 ms. A 1500 ms span
        // then fails and records a wait of 2 seconds.
        Assert.False(TimeUtils.CheckFreq(key, 100));
        EngineLoop.RunFrames(4);
        Assert.True(TimeUtils.CheckFreq(key, 100));
        Assert.False(TimeUtils.CheckFreq(key, 1500));
        Assert.Equal(2, TimeUtils.CheckFreq_LastWaitTimeSec);
    }

    [Fact]
    public void LangLooksUpAndFormatsLoadedStrings()
    {
        // Lines starting with # are skipped, CR and spaces around the key and value are trimmed,
        // and only the first = splits.
        Lang.LoadString("# comment\nlangtest_a = Hello {0}\r\nlangtest_b=x=y\n");
        Assert.Equal("Hello {0}", Lang.GetString("langtest_a"));
        Assert.Equal("Hello 5", Lang.GetString("langtest_a", 5));
        Assert.Equal("x=y", Lang.GetString("langtest_b"));
        // An unknown id comes back wrapped in braces.
        Assert.Equal("{langtest_c}", Lang.GetString("langtest_c"));
        Assert.Equal(new[] { "langtest_a", "langtest_b" }, Lang.FilterId("langtest_").ToArray());
    }
}
