// Stand-in for the TMPro enums and small types TextMeshPro names (TextMesh Pro, old API): plain values.
using UnityEngine;

namespace TMPro
{
    public enum MaskingTypes { MaskOff = 0, MaskHard = 1, MaskSoft = 2 }

    [System.Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256 }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5 }

    public enum TextAlignmentOptions
    {
        TopLeft, Top, TopRight, TopJustified, Left, Center, Right, Justified,
        BottomLeft, Bottom, BottomRight, BottomJustified, BaselineLeft, Baseline, BaselineRight, BaselineJustified
    }

    public enum TextureMappingOptions { Character = 0, Line = 1, Paragraph = 2, MatchAspect = 3 }

    public enum TextRenderFlags { DontRender = 0, Render = 255 }

    /// <summary>
    /// Empty in this stub. TextMesh Pro's VertexGradient holds four corner colours: topLeft,
    /// topRight, bottomLeft and bottomRight.
    /// </summary>
    public struct VertexGradient
    {
    }

    public class TMP_TextInfo
    {
        public int characterCount;
    }

    public class TextMeshProFont : Object
    {
    }

    public class TextContainer
    {
    }
}
