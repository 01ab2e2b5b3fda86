// Stand-in for UnityEngine.SystemInfo and QualitySettings (Unity engine): the machine as .NET sees it; a renderer that keeps 32-bit colour only.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    // Every public property is static: callers list them by reflection.
    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return RuntimeInformation.OSDescription + " " + RuntimeInformation.OSArchitecture; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsShaderLevel { get { return 30; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static bool supportsRenderTextures { get { return true; } }

        // The stand-in renderer keeps 32-bit colour: 16-bit formats are not supported.
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return format != RenderTextureFormat.ARGB4444 && format != RenderTextureFormat.ARGB1555 && format != RenderTextureFormat.RGB565;
        }
    }

    public static class QualitySettings
    {
        public static int GetQualityLevel() { return 0; }
    }
}
