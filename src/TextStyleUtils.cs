using UnityEngine;

public static class TextStyleUtils
{
    /// <summary>
    /// The palette colour of a text style; None is white.
    /// </summary>
    public static Color GetColor(TextStyleId id)
    {
        switch (id)
        {
            case TextStyleId.DarkBrown: return new Color(0.36f, 0.22f, 0.12f, 1);
            default: return Color.white;
        }
    }
}
