/*
 * Draws an IMGUI label twice from one GUIStyle: an optional shadow copy shifted by the offset,
 * then the text in its own colour over it.
 */
using UnityEngine;

/// <summary>
/// An IMGUI label drawn with a drop shadow behind it.
/// </summary>
public class ShadowStyle
{
    GUIStyle _style;
    Color _color;
    bool _shadow;
    Color _shadow_color;
    /// <summary>
    /// Added to rc's position for the shadow only.
    /// </summary>
    Vector2 _offset;

    public ShadowStyle(Color color, TextAnchor anchor, int font_size, bool shadow, Color shadow_color, Vector2 offset)
    {
        _style = new GUIStyle();
        _style.alignment = anchor;
        _style.fontSize = font_size;
        _color = color;
        _shadow = shadow;
        _shadow_color = shadow_color;
        _offset = offset;
    }

    public void Draw(Rect rc, string text)
    {
        // GUI.color's alpha (a fade) applies to both labels.
        Color old = GUI.color;
        if (_shadow)
        {
            // A fade of 0.4 on a shadow alpha of 0.5 draws the shadow at 0.2.
            GUI.color = new Color(_shadow_color.r, _shadow_color.g, _shadow_color.b, _shadow_color.a * old.a);
            GUI.Label(new Rect(rc.x + _offset.x, rc.y + _offset.y, rc.width, rc.height), text, _style);
        }
        GUI.color = new Color(_color.r, _color.g, _color.b, _color.a * old.a);
        GUI.Label(rc, text, _style);
        // Restored so later GUI calls don't inherit the text colour.
        GUI.color = old;
    }
}
