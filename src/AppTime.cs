/// <summary>
/// The frame's time, taken once at the start of the frame (TimeUtils' frame snapshot).
/// </summary>
public static class AppTime
{
    public static void Update()
    {
        TimeUtils.UpdateFrame();
    }
}
