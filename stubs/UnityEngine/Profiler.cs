// Stand-in for UnityEngine.Profiler (Unity engine, the pre-5.5 class): memory figures read from the .NET runtime and the process.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Profiler
    {
        // True while a profiler is attached; none is here.
        public static bool enabled { get; set; }

        public static uint usedHeapSize { get { return GetTotalAllocatedMemory(); } }

        public static uint GetMonoHeapSize() { return Clamp(Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false))); }

        public static uint GetMonoUsedSize() { return Clamp(GC.GetTotalMemory(false)); }

        public static uint GetTotalAllocatedMemory() { return Clamp(Environment.WorkingSet); }

        public static uint GetTotalReservedMemory()
        {
            using (Process p = Process.GetCurrentProcess())
                return Clamp(Math.Max(p.PrivateMemorySize64, Environment.WorkingSet));
        }

        public static uint GetTotalUnusedReservedMemory()
        {
            uint reserved = GetTotalReservedMemory(), used = GetTotalAllocatedMemory();
            return reserved > used ? reserved - used : 0;
        }

        // The object's own data: a texture's pixels, a text asset's bytes.
        public static int GetRuntimeMemorySize(Object o)
        {
            Texture t = o as Texture;
            if (t != null)
                return t.width * t.height * 4;
            TextAsset ta = o as TextAsset;
            if (ta != null)
                return ta.bytes.Length;
            return 0;
        }

        static uint Clamp(long v) { return (uint)Math.Min(Math.Max(v, 0L), uint.MaxValue); }
    }
}
