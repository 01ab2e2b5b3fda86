// Stand-in for UnityEngine.UI.Text (Unity UI, the project's modified version): text, font and style values, and SetTextByArgs; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ITextOwner
    {
        string m_Text = "";
        string m_Format;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? "";
                m_Format = null;
            }
        }

        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;

        // The text as first set is the format ("{0}/{1}"); each call fills it with new arguments.
        public void SetTextByArgs(params object[] args)
        {
            if (m_Format == null)
                m_Format = m_Text;
            m_Text = string.Format(m_Format, args);
        }
    }
}
