// Stand-in for UnityEngine.GUI, GUISkin, GUIStyle, GUIStyleState and GUIContent (Unity engine, IMGUI): styles and sizes are plain values; nothing is drawn and no button is ever pressed.
using System;

namespace UnityEngine
{
    public static partial class GUI
    {
        static GUISkin s_Skin;

        public static GUISkin skin
        {
            get { return s_Skin ?? (s_Skin = new GUISkin()); }
            set { s_Skin = value; }
        }

        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }

        // Nothing clicks in the stand-in.
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public partial class GUISkin : Object
    {
        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        // A built-in style or a custom one by name (case-insensitive); a missing one warns and gives GUIStyle.none.
        public GUIStyle GetStyle(string styleName)
        {
            foreach (GUIStyle s in new[] { label, box, button })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                    return s;
            foreach (GUIStyle s in customStyles)
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
                    return s;
            Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return GUIStyle.none;
        }
    }

    public sealed class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public partial class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }

        public GUIStyle() { }

        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            normal.textColor = other.normal.textColor;
        }

        public string name { get; set; } = "";
        // 0: the default font size.
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        // A plain estimate for a fixed-width font: 0.6 em a character, 1.2 em a line.
        public Vector2 CalcSize(GUIContent content)
        {
            float em = fontSize > 0 ? fontSize : 13;
            string[] lines = (content.text ?? "").Split('\n');
            int widest = 0;
            foreach (string l in lines)
                widest = Math.Max(widest, l.Length);
            return new Vector2((float)Math.Ceiling(widest * em * 0.6f), (float)Math.Ceiling(lines.Length * em * 1.2f));
        }
    }

    public class GUIContent
    {
        public GUIContent(string text) { this.text = text; }

        public string text { get; set; }
    }
}
