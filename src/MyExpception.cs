using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's exception and error-report hooks. HandleException logs an exception (as Unity's
/// exception log) and counts it handled; OnLogCallback (registered with
/// Application.RegisterLogCallback) appends every exception and every "[REPORT]" error to
/// report.log in the persistent data folder.
/// </summary>
public static class MyExpception
{
    static readonly object s_lock = new object();

    /// <summary>Logs e; true = handled, the caller goes on.</summary>
    public static bool HandleException(Exception e)
    {
        Debug.LogException(e);
        return true;
    }

    public static void OnLogCallback(string condition, string stackTrace, LogType type)
    {
        bool report = type == LogType.Exception
            || (type == LogType.Error && condition != null && condition.StartsWith("[REPORT]"));
        string dir = Application.persistentDataPath;
        if (!report || string.IsNullOrEmpty(dir))
            return;
        lock (s_lock)
        {
            File.AppendAllText(Path.Combine(dir, "report.log"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}\n{3}\n", DateTime.Now, type, condition, stackTrace));
        }
    }
}
