// Stand-in for TMPro.TextMeshPro (TextMesh Pro, old API): holds the text and its settings; SetText fills in numbers, nothing is drawn.
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        string m_Text = "";
        TextContainer m_TextContainer;
        Mesh m_Mesh;

        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                hasChanged = true;
            }
        }

        public TextMeshProFont font { get; set; }
        public Material fontMaterial { get; set; }
        public Material fontSharedMaterial { get; set; }
        public bool isOverlay { get; set; }
        public Color color { get; set; } = Color.white;
        public VertexGradient colorGradient { get; set; }
        public bool enableVertexGradient { get; set; }
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);
        public float outlineWidth { get; set; }
        public float fontSize { get; set; } = 36f;
        public FontStyles fontStyle { get; set; }
        public float characterSpacing { get; set; }
        public bool richText { get; set; } = true;
        public TextOverflowModes OverflowMode { get; set; }
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        public bool enableKerning { get; set; }
        public bool anchorDampening { get; set; }
        public bool overrideColorTags { get; set; }
        public bool extraPadding { get; set; }
        public bool enableWordWrapping { get; set; } = true;
        public TextureMappingOptions horizontalMapping { get; set; }
        public TextureMappingOptions verticalMapping { get; set; }
        public bool ignoreVisibility { get; set; }
        public bool isOrthographic { get; set; }
        public bool enableCulling { get; set; }
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        public bool hasChanged { get; set; }
        public TextRenderFlags renderMode { get; set; } = TextRenderFlags.Render;
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public int pageToDisplay { get; set; } = 1;
        public bool enableAutoSizing { get; set; }
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public MaskingTypes maskType { get; set; }

        // The size relative to the default font size, 36.
        public float fontScale { get { return fontSize / 36f; } }

        // No font metrics here: a character is taken as half the font size wide.
        public float preferredWidth
        {
            get
            {
                float widest = 0f;
                foreach (string line in Plain(m_Text).Split('\n'))
                    widest = System.Math.Max(widest, line.Length * (fontSize * 0.5f + characterSpacing));
                return widest;
            }
        }

        public Bounds bounds
        {
            get
            {
                float height = Plain(m_Text).Split('\n').Length * (fontSize + lineSpacing);
                return new Bounds(Vector3.zero, new Vector3(preferredWidth, height, 0f));
            }
        }

        public TextContainer textContainer { get { return m_TextContainer ?? (m_TextContainer = new TextContainer()); } }
        public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } }
        /// <summary>
        /// Each read builds a new TMP_TextInfo with only characterCount set, tags stripped as in
        /// Plain. TextMesh Pro keeps one instance that it fills when it generates the mesh.
        /// </summary>
        public TMP_TextInfo textInfo { get { return GetTextInfo(m_Text); } }

        // The indices of the spaces in the text.
        public int[] spacePositions
        {
            get
            {
                string plain = Plain(m_Text);
                System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
                for (int i = 0; i < plain.Length; i++)
                    if (plain[i] == ' ')
                        list.Add(i);
                return list.ToArray();
            }
        }

        public TMP_TextInfo GetTextInfo(string text)
        {
            TMP_TextInfo info = new TMP_TextInfo();
            info.characterCount = Plain(text ?? "").Length;
            return info;
        }

        public void SetText(string text, float arg0) { SetText(text, arg0, 0f, 0f); }
        public void SetText(string text, float arg0, float arg1) { SetText(text, arg0, arg1, 0f); }

        // {n} puts argument n in with no decimals, {n:d} with d decimals.
        public void SetText(string text, float arg0, float arg1, float arg2)
        {
            float[] args = { arg0, arg1, arg2 };
            this.text = Regex.Replace(text, @"\{([0-2])(?::(\d))?\}", m =>
                args[m.Groups[1].Value[0] - '0'].ToString("F" + (m.Groups[2].Success ? m.Groups[2].Value : "0"), CultureInfo.InvariantCulture));
        }

        public void SetCharArray(char[] charArray) { text = new string(charArray); }

        /// <summary>
        /// Only the type is kept. The coordinates and softness are dropped, whereas TextMesh Pro
        /// passes them on to the material's mask properties.
        /// </summary>
        public void SetMask(MaskingTypes type, Vector4 maskCoords) { maskType = type; }
        public void SetMask(MaskingTypes type, Vector4 maskCoords, float softnessX, float softnessY) { maskType = type; }

        /// <summary>
        /// All three do nothing here. In TextMesh Pro, ForceMeshUpdate rebuilds the mesh and
        /// textInfo at once, and UpdateMeshPadding recomputes the padding from the material.
        /// </summary>
        public void UpdateMeshPadding() { }
        public void ForceMeshUpdate() { }
        public void UpdateFontAsset() { }

        // With rich text on, tags are no characters.
        string Plain(string s) { return richText ? Regex.Replace(s, "<[^>]*>", "") : s; }
    }
}
