// Stand-in for UnityEngine.Debug (Unity engine): writes to the console and reaches the log callbacks.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4
    }

    public static partial class Debug
    {
        static readonly object s_Lock = new object();
        [ThreadStatic] static bool s_InCallback;

        static void Write(LogType type, string message, string stackTrace)
        {
            lock (s_Lock)
                (type == LogType.Log ? Console.Out : Console.Error).WriteLine(type == LogType.Log ? message : type + ": " + message);
            if (s_InCallback)
                return;
            s_InCallback = true;
            try
            {
                Application.CallLogCallback(message, stackTrace, type);
            }
            finally
            {
                s_InCallback = false;
            }
        }

        /// <summary>
        /// Log and LogWarning give the log callbacks an empty stack trace; Unity passes one by
        /// default.
        /// </summary>
        public static void Log(object message) { Write(LogType.Log, Convert.ToString(message), ""); }
        public static void LogWarning(object message) { Write(LogType.Warning, Convert.ToString(message), ""); }
        public static void LogError(object message) { Write(LogType.Error, Convert.ToString(message), Environment.StackTrace); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? ""); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
    }
}
