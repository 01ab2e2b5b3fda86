using UnityEngine;

/// <summary>
/// IMGUI sizes are designed for a 640 pixel high screen.
/// </summary>
public static class GUIScale
{
    public static int Scale(int px)
    {
        return Mathf.RoundToInt(px * Screen.height / 640f);
    }
}
