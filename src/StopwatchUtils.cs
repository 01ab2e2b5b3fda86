/*
 * Extension helpers that restart a Stopwatch from zero, or stop it and return the elapsed whole
 * milliseconds.
 */
using System.Diagnostics;

public static class StopwatchUtils
{
    public static void ResetAndStart(this Stopwatch sw)
    {
        sw.Reset();
        sw.Start();
    }

    public static long StopAndGetTimeMs(this Stopwatch sw)
    {
        sw.Stop();
        return sw.ElapsedMilliseconds;
    }
}
