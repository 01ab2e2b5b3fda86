using UnityEngine;

/// <summary>
/// The start and time budget of the current frame (1/target frame rate).
/// </summary>
public static class FrameTime
{
    public static float frame_start;
    public static float frame_budget;

    public static void StartFrame(int targetFrameRate)
    {
        frame_start = Time.realtimeSinceStartup;
        frame_budget = targetFrameRate > 0 ? 1.0f / targetFrameRate : 0;
    }
}
