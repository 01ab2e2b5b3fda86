using UnityEngine;

/// <summary>
/// The frame's time, taken once at the start of the frame.
/// </summary>
public static class AppTime
{
    public static float time;
    public static float realtime;
    public static int frame;

    public static void Update()
    {
        time = Time.time;
        realtime = Time.realtimeSinceStartup;
        frame = Time.frameCount;
    }
}
