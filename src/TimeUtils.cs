/*
 * Keeps a client clock fixed at Init to DateTime.Now and advanced by Unity's realtimeSinceStartup,
 * and turns it into server time with offsets that SetServerTime measures from one round trip.
 * UpdateFrame snapshots client and server ms. GetServerTimeMs, GetServerTimeSec and, unless
 * UseLocalGameTime is set, GetGameTimeMs return that snapshot, which reads 0 before the first
 * UpdateFrame. The DateTime methods use the live clock plus a tick offset that includes the
 * timezone hours. The rest are formatting helpers, a clock-speed check, a per-key rate gate and
 * timeScale setters.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public static class TimeUtils
{
    /// <summary>
    /// DateTime ticks are 100 ns, so 10000 make a millisecond.
    /// </summary>
    public const long TicksPerMs = 10000;

    public const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
    /// <summary>
    /// Round trip in ms; SetServerTime uses half of it as the one-way delay.
    /// </summary>
    public static long NetDelay = 0;
    /// <summary>
    /// Set together in Init; client ticks are _start_tick plus the realtime elapsed since
    /// _start_time.
    /// </summary>
    private static long _start_tick = 0;
    private static float _start_time = 0;
    /// <summary>
    /// Written only by UpdateFrame.
    /// </summary>
    private static long _frame_client_time_tick = 0;
    private static long _frame_client_time_ms = 0;
    private static long _frame_server_time_ms = 0;

    /// <summary>
    /// Its hours are added when server ms become ticks and taken off again when a DateTime becomes
    /// stamp seconds.
    /// </summary>
    private static int _server_timezone = 0; //玩家所在时区 小时

    // =======================================
    private static DateTime _server_base_time = new DateTime(1970, 1, 1); //服务器的时间基准
    /// <summary>
    /// Client ms plus this gives server ms, with no timezone.
    /// </summary>
    private static long _server_time_add_ms = 0;
    /// <summary>
    /// Unlike _server_time_add_ms, this tick offset targets wall-clock time counted from
    /// _server_base_time plus the timezone hours, so the two offsets are on different bases.
    /// </summary>
    private static long _server_time_add_tick = 0;
    // -------------------------------------------
    public static bool UseLocalGameTime = false;
    // -------------------------------------------
    public static void Init()
    {
        _start_tick = DateTime.Now.Ticks;
        _start_time = Time.realtimeSinceStartup;
    }
    // -------------------------------------------

    // =======================================
    // Client Time

    /// <summary>
    /// 数据是从_start_tick开始计算的，正常要加一个基准时间_server_base_time，但这里会起偏移。
    /// 所以_server_base_time要保持在0
    /// </summary>
    public static long GetClientTimeTicks()
    {
        // The int cast cuts elapsed time to whole ms: 1.2345 s gives 1234 ms, which is 12,340,000
        // ticks.
        var delta_time = Time.realtimeSinceStartup - _start_time;
        long delta_tick = ((int)(delta_time * 1000)) * TicksPerMs;
        return _start_tick + delta_tick;
    }

    public static long GetClientTimeMs()
    {
        // Counts from DateTime's tick zero in local time, not from the Unix epoch.
        return GetClientTimeTicks() / TicksPerMs;
    }

    /// <summary>
    /// 获取从开始到现在的秒数
    /// </summary>
    public static int GetClientPassSec()
    {
        var ticks = GetClientTimeTicks();
        // Only the elapsed time is kept, truncated: 90,500 ms gives 90.
        var pass_ticks = ticks - _start_tick;
        var pass_sec = pass_ticks / TicksPerMs / 1000;
        return (int)pass_sec;
    }

    // =======================================
    // 主线程UpdateFrame时调用 (在这个函数之前可能有一些其他的Update调用到了时间)

    public static void UpdateFrame()
    {
        // Both snapshot values come from one tick reading; before any sync the offset is 0, so
        // server ms equals client ms.
        _frame_client_time_tick = GetClientTimeTicks();
        _frame_client_time_ms = _frame_client_time_tick / TicksPerMs;
        _frame_server_time_ms = _frame_client_time_ms + _server_time_add_ms;
    }

    // =======================================
    // 在本帧内，已经在Update函数中读取的时间
    public static long GetServerTimeMs()
    {
        // Every caller in one frame gets the same value; this is not a fresh reading.
        return _frame_server_time_ms;
    }

    public static int GetServerTimeSec()
    {
        return (int)(_frame_server_time_ms / 1000);
    }

    // ==============================================
    // 完整的时间同步流程？（一直没有改变对_server_time_add_ms的赋值，现在已经不再需要了，原因是只在本帧中给时间赋值，一帧对应其实就是0毫秒了）
    // a. 客户端记录发送时间 - 发送
    // b. 服务端记录收到时间、发送时间 - 计算服务端时间 - 返回
    // c. 客户端记录收到时间 - 计算网络延迟和时间差
    // d. 为了避免时间误差，统一用客户端时间作为计算标准，时间差加在服务端时间上
    // e. 调用GetServerTimeAsDateTime - 计算当前服务器时间（客户端时间+服务端时间差）

    public static void SetServerTime(long client_send_ms, long server_send_ms, int timezone)
    {
        // client_send_ms is subtracted from GetClientTimeMs-scale time, so it must be read from
        // GetClientTimeMs when sending. Example: sent at 1000, read at 1200, server stamp 50000
        // gives NetDelay 200, server now 50100 and ms offset 48900.
        var time_now = GetClientTimeTicks();
        long ms_now = time_now / TicksPerMs;
        NetDelay = ms_now - client_send_ms;
        long ms_server_now_base = server_send_ms + NetDelay / 2;
        // Goes through GetServerTick, so this offset also carries the base time and the timezone.
        long tick_server_now_base = GetServerTick(ms_server_now_base, timezone);
        _server_timezone = timezone;
        _server_time_add_ms = ms_server_now_base - ms_now;
        _server_time_add_tick = tick_server_now_base - time_now;
    }

    public static int get_server_timezone()
    {
        return _server_timezone;
    }
    /// <summary>
    /// Leaves the offsets from the last SetServerTime unchanged.
    /// </summary>
    public static void SetDelay(int delay_ms)
    {
        NetDelay = delay_ms;
    }
    private static long GetServerTick(long server_ms, int timezone)
    {
        // Timezone hours are added before converting to ticks; timezone 8 turns server_ms 0 into
        // 08:00 on the base day.
        long add_hour_ms = server_ms + (long)timezone * 3600 * 1000;
        long add_hour_tick = add_hour_ms * TicksPerMs;
        return _server_base_time.Ticks + add_hour_tick;
    }

    // ===============================================================
    //从游戏开始计算的时间，一直在变化（会受到Time.timeScale影响）

    public static long GetGameTimeMs()
    {
        // Only this branch follows Time.timeScale; it and the server snapshot are on different
        // scales.
        if (TimeUtils.UseLocalGameTime)
        {
            return (long)(Time.time * 1000);
        }
        return _frame_server_time_ms;
    }
    public static int GetGameTimeSec()
    {
        return (int)(GetGameTimeMs() / 1000);
    }
    // ======================================================
    // 将服务器时间转化成游戏世界时间
    public static long ServerTime2GameTimeMs(long server_ms)
    {
        // A server time 5000 ms past this frame's maps to this frame's game time plus 5000.
        long add = server_ms - GetServerTimeMs();
        return GetGameTimeMs() + add;
    }

    public static float ServerTime2UnityTime(long server_ms)
    {
        long add = server_ms - GetServerTimeMs();
        return Time.time + ((float)add / 1000);
    }

    // ======================================================
    // 获取服务器时间
    //
    // Get Server Time (Can only get Time.time Base in GameWorld! )
    // 获取当前服务器的时间
    //
    public static DateTime GetServerTimeAsDateTime()
    {
        // Live reading, so it can differ from the frame snapshot; before SetServerTime it is
        // client local time.
        var ticks = GetClientTimeTicks() + _server_time_add_tick;
        return new DateTime(ticks);
    }

    public static DateTime GetServerTimeAsDateTime_AtMs(long server_ms)
    {
        // Uses the timezone stored by the last SetServerTime.
        var ticks = GetServerTick(server_ms, _server_timezone);
        return new DateTime(ticks);
    }

    public static DateTime GetServerTimeAsDateTime_AtSec(int server_sec)
    {
        // Widened to long first so the ms product cannot overflow int.
        long ms = ((long)server_sec) * 1000;
        return GetServerTimeAsDateTime_AtMs(ms);
    }

    // ======================================================
    // 获取服务器偏移时间
    //
    // Get Server Time (Can only get Time.time Base in GameWorld! )
    //
    public static DateTime GetServerTimeAsDateTime_Offset(long offset_ms)
    {
        // A negative offset_ms gives an earlier time.
        var ticks = GetClientTimeTicks() + _server_time_add_tick + offset_ms * TicksPerMs;
        return new DateTime(ticks);
    }

    // ======================================================
    // 计算服务器时间
    //
    // Calculate Server Time (return sec by UTC Time)
    public static int GetServerTimeSecByDateTime(DateTime dt)
    {
        // Inverse of GetServerTick in whole seconds: with timezone 8, 08:00:30 on the base day
        // gives 28830 - 28800 = 30.
        var ticks = dt.Ticks;
        var delta_ticks = ticks - _server_base_time.Ticks;
        var ms = delta_ticks / TicksPerMs;
        var delta_sec = ms / 1000;
        delta_sec -= _server_timezone * 3600;
        return (int)delta_sec;
    }

    /// <summary>
    /// UTC的标准时间戳
    /// </summary>
    public static DateTime GetTimeFromStamp(long stamp)
    {
        // Stamp 0 with timezone 8 gives 08:00 on the base day, the same wall-clock basis
        // GetServerTimeAsDateTime uses.
        var time_span = new TimeSpan(_server_timezone, 0, 0);
        return _server_base_time.AddSeconds(stamp) + time_span;
    }

    ///异常检测：客户端，服务端速度一致
    private static long _ts_last_send = 0;
    private static long _ts_last_recv = 0;
    private static long _ts_last_server = 0;

    public static void ResetTimeSpeed()
    {
        // With a zero send time, the next CheckTimeSpeed only records values.
        _ts_last_server = _ts_last_recv = _ts_last_send = 0;
    }

    /// <summary>
    /// 两次时间点客户端与服务端的处理速度检测
    /// </summary>
    /// <param name="time_send">客户端发送时间</param>
    /// <param name="time_server">服务端发送时间</param>
    public static bool CheckTimeSpeed(long time_send, long time_server)
    {
        // Compares client time from the last receive to this send with server time between the two
        // stamps: 2020 against 2000 gives 1.01 and passes, while 2100 gives 1.05 and fails. The
        // check is skipped on the first record, when client_pass is 10 ms or less, or when
        // server_pass is not positive.
        bool ok = true;
        var now_time = TimeUtils.GetClientTimeMs();

        var last_send_time = _ts_last_send;
        var last_recv_time = _ts_last_recv;
        var client_pass = (float)(time_send - last_recv_time);
        var server_pass = (float)(time_server - _ts_last_server);

        //网络抖动比较严重的地方或协议本身是阻塞协议的容易触发
        if (last_send_time != 0 && client_pass > 10 && server_pass > 0)
        {
            float pass_rate = client_pass / server_pass;
            if (pass_rate > 1.01)
            {
                ok = false;
                Log.LogError("[REPORT]time speed error!  client_times:{0},{1},{2},{3}, server_times:{4},{5}, client_pass:{6}, server_pass:{7}, pass_rate:{8}", last_send_time, _ts_last_recv, time_send, now_time, _ts_last_server, time_server, client_pass, server_pass, pass_rate);
            }
        }

        // Stored even after a failure, so each call compares with the one before it.
        _ts_last_send = time_send;
        _ts_last_recv = now_time;
        _ts_last_server = time_server;
        return ok;
    }


    /// <summary>
    /// 判断某个时间是否在当天之前
    /// </summary>
    public static bool isBeforeToday(long dtime)
    {
        DateTime target_time = GetTimeFromStamp(dtime);
        DateTime today_time = GetServerTimeAsDateTime();
        // Both sides include the timezone hours, so this compares server calendar days.
        DateTime today_start_time = new DateTime(today_time.Year, today_time.Month, today_time.Day, 0, 0, 0, 0);
        return target_time < today_start_time;
    }

    public static bool isSameToday(long dtime)
    {
        DateTime target_time = GetTimeFromStamp(dtime);
        DateTime today_time = GetServerTimeAsDateTime();
        DateTime today_start_time = new DateTime(today_time.Year, today_time.Month, today_time.Day, 0, 0, 0, 0);
        // Compares calendar days only: 00:10 and 23:50 of the current server day both return true.
        DateTime target_start_time = new DateTime(target_time.Year, target_time.Month, target_time.Day, 0, 0, 0, 0);
        return target_start_time == today_start_time;
    }

    /// <summary>
    /// time_str must be a time that DateTime.Parse accepts after a date, such as "05:00"; otherwise
    /// it throws FormatException.
    /// </summary>
    public static long ToStampByTimeStr(string time_str)
    {
        // Builds a string from today's server date and time_str, then parses it with the current
        // culture. The server's timezone hours are taken off, so the result is a UTC stamp.
        return (long)(DateTime.Parse(Format_Date(GetServerTimeAsDateTime()) + " " + time_str) - _server_base_time).TotalSeconds - _server_timezone * 3600;
    }

    public static string ToDateTimeStr(this DateTime dt)
    {
        return dt.ToString(DATE_TIME_FORMAT);
    }

    public static string ToTimeStr(this DateTime dt)
    {
        return dt.ToString("HH:mm:ss");
    }

    /// <summary>
    /// Uses the current culture; unreadable text throws FormatException.
    /// </summary>
    public static DateTime Parse_DateTime(string str)
    {
        return DateTime.Parse(str);
    }

    public static string Format_Date(DateTime dt)
    {
        return string.Format("{0:yyyy-MM-dd}", dt);
    }
    public static string Format_DateTime(DateTime dt)
    {
        return string.Format("{0:yyyy-MM-dd HH:mm:ss}", dt);
    }
    public static string Format_DateTime_ServerSec(int server_time_sec)
    {
        // Seconds since _server_base_time, shown with the stored timezone.
        long time_ms = ((long)server_time_sec) * 1000;
        var dt = TimeUtils.GetServerTimeAsDateTime_AtMs(time_ms);
        return string.Format("{0:yyyy-MM-dd HH:mm:ss}", dt);
    }

    public static string Format_DateHour(DateTime dt)
    {
        return string.Format("{0:HH:mm:ss}", dt);
    }
    public static string Format_Time_Sec_XX(int sec)
    {
        // Negatives show as 0 and nothing is padded: 125 gives 2'5".
        if (sec < 0)
        {
            sec = 0;
        }
        if (sec >= 60)
        {
            return (sec / 60) + "'" + (sec % 60) + "\"";
        }
        return string.Empty + sec + "\"";
    }
    ///显示倒计时
    public static string Format_Time_By_Seconds(int seconds, bool hasHour)
    {
        // Negatives show as zero; 3725 gives 01:02:05 with hours and 62:05 without, since minutes
        // are not capped.
        if (seconds < 0)
        {
            seconds = 0;
        }

        if (hasHour)
        {
            var h = seconds / 3600;
            seconds -= h * 3600;
            var m = seconds / 60;
            seconds -= m * 60;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, seconds);
        }
        else
        {
            var m = seconds / 60;
            seconds -= m * 60;
            return string.Format("{0:D2}:{1:D2}", m, seconds);
        }
    }

    /// <summary>
    /// 显示秒数
    /// 有小时显示时:分:秒，否则显示分:秒
    /// </summary>
    public static string Format_Time_By_Seconds(int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }

        // 3599 gives 59:59, while 3600 gives 01:00:00.
        var h = seconds / 3600;
        seconds -= h * 3600;
        var m = seconds / 60;
        seconds -= m * 60;
        if (h > 0)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", h, m, seconds);
        }
        else
        {
            return string.Format("{0:D2}:{1:D2}", m, seconds);
        }

    }

    /// <summary>
    /// 格式化当前服务器时间
    /// </summary>
    public static string DateTimeToDisplayStr(DateTime datetime)
    {
        // The first matching check wins, so tomorrow, the day after and yesterday beat the plain
        // date forms; each of those needs a calendar-day difference and a bound on the real gap.
        // datetime should share GetServerTimeAsDateTime's wall-clock basis.
        DateTime current_time = TimeUtils.GetServerTimeAsDateTime();
        string date_str = string.Empty;
        //明天
        if (datetime > current_time && (datetime - current_time).TotalDays < 2 && (datetime.Date - current_time.Date).Days == 1)
        {
            date_str = Lang.GetString("datetime_006");
        }
        //后天
        else if (datetime > current_time && (datetime - current_time).TotalDays < 3 && (datetime.Date - current_time.Date).Days == 2)
        {
            date_str = Lang.GetString("datetime_007");
        }
        //昨天
        else if (datetime < current_time && (current_time - datetime).TotalDays < 2 && (current_time.Date - datetime.Date).Days == 1)
        {
            date_str = Lang.GetString("datetime_002");
        }
        //今天
        else if (datetime.Date == current_time.Date)
        {
            date_str = Lang.GetString("datetime_001");
        }
        else if (datetime.Year == current_time.Year)
        {
            if (datetime.Month == current_time.Month)
            {
                if (datetime.Day == current_time.Day)
                    date_str = Lang.GetString("datetime_001");
                else
                    date_str = Lang.GetString("datetime_003", datetime.Day);
            }
            else
            {
                date_str = Lang.GetString("datetime_004", datetime.Month, datetime.Day);
            }
        }
        else
        {
            date_str = Lang.GetString("datetime_005", datetime.Year, datetime.Month, datetime.Day);
        }

        // Every label gets two spaces and a zero-padded 24-hour time.
        date_str += "  " + string.Format("{0:d2}:{1:d2}", datetime.Hour, datetime.Minute);
        return date_str;
    }

    ///根据频率计算是否达到条件
    private static Dictionary<object, int> _freq_last_times = new Dictionary<object, int>();

    /// <summary>
    /// Set only on a false result, to the wait rounded up to whole seconds.
    /// </summary>
    public static int CheckFreq_LastWaitTimeSec = 0;

    public static bool CheckFreq(object key, int duration)
    {
        // Keys never seen count from 0. Uses scaled Time.time: duration 3000, last 10000 and now
        // 11200 give a wait of 1800, a false result and 2 s.
        int last_time;
        if (!_freq_last_times.TryGetValue(key, out last_time))
        {
            last_time = 0;
        }

        int now_time = (int)(Time.time * 1000);
        var pass = now_time - last_time;
        var wait = duration - pass;
        if (wait <= 0)
        {
            _freq_last_times[key] = now_time;
            return true;
        }
        CheckFreq_LastWaitTimeSec = Mathf.CeilToInt(wait / 1000f);
        return false;
    }

    public static void ResumeTimeScale()
    {
        // Writes and logs only on a change.
        if (Time.timeScale != 1)
        {
            Log.LogGameState("ResumeTimeScale, scale:{0}", 1);
            Time.timeScale = 1;
        }
    }

    public static void SetTimeScale(float scale)
    {
        if (Time.timeScale != scale)
        {
            Log.LogGameState("SetTimeScale, scale:{0}", scale);
            Time.timeScale = scale;
        }
    }
}
