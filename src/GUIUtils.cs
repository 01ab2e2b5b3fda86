using UnityEngine;

public static class GUIUtils
{
    /// <summary>
    /// Scales the font sizes of the skin's styles to the screen (GUIScale).
    /// </summary>
    public static void ScaleSkin(GUISkin skin)
    {
        if (skin == null)
        {
            return;
        }
        ScaleStyle(skin.label);
        ScaleStyle(skin.button);
        foreach (GUIStyle style in skin.customStyles)
        {
            ScaleStyle(style);
        }
    }

    static void ScaleStyle(GUIStyle style)
    {
        if (style != null && style.fontSize > 0)
        {
            style.fontSize = GUIScale.Scale(style.fontSize);
        }
    }
}
