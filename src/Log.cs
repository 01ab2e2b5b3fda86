using System;
using UnityEngine;

/// <summary>
/// The game's log over UnityEngine.Debug. A message is formatted only when args are given, so
/// raw text holding '{' or '}' passes as it is. Safe to call from worker threads.
/// </summary>
public static class Log
{
    static readonly object s_lock = new object();

    /// <summary>Turns LogGameState on or off (App sets it from Config each frame).</summary>
    public static bool EnableGameState { get; set; } = true;
    public static bool EnableNetLog { get; set; }
    public static bool EnableUI { get; set; }

    public static void LogInfo(string fmt, params object[] args)
    {
        Write(LogType.Log, fmt, args);
    }

    public static void LogError(string fmt, params object[] args)
    {
        Write(LogType.Error, fmt, args);
    }

    /// <summary>A trace of the game's start and state changes, written while EnableGameState.</summary>
    public static void LogGameState(string fmt, params object[] args)
    {
        if (EnableGameState)
            Write(LogType.Log, fmt, args);
    }

    static void Write(LogType type, string fmt, object[] args)
    {
        string msg = args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
        lock (s_lock)
        {
            if (type == LogType.Error)
                Debug.LogError(msg);
            else
                Debug.Log(msg);
        }
    }
}
