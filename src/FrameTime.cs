/// <summary>
/// The start of a frame. Nothing in the game reads a frame's start or time budget.
/// </summary>
public static class FrameTime
{
    public static void StartFrame(int targetFrameRate)
    {
    }
}
