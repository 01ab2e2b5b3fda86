// Stand-in for UnityEngine.Application (Unity engine): the folders are set by the host; Quit ends the frame loop.
using System;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian,
        Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai,
        Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static partial class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback s_LogHandler;

        /// <summary>
        /// In this stub these paths can be set and are empty until the host sets them; in Unity
        /// they are read-only and the engine fills them in.
        /// </summary>
        public static string persistentDataPath { get; set; } = "";
        public static string dataPath { get; set; } = "";
        public static string streamingAssetsPath { get; set; } = "";
        public static string temporaryCachePath { get; set; } = "";

        public static int targetFrameRate { get; set; } = -1;
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        public static event LogCallback logMessageReceived;

        [Obsolete("Use logMessageReceived")]
        public static void RegisterLogCallback(LogCallback handler) { s_LogHandler = handler; }

        internal static void CallLogCallback(string condition, string stackTrace, LogType type)
        {
            s_LogHandler?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        public static void Quit() { EngineLoop.RequestQuit(); }

        /// <summary>
        /// This stub only logs the URL; Unity hands it to the system, which opens it, for example
        /// in the browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }
}
