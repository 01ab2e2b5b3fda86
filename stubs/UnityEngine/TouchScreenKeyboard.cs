// Stand-in for UnityEngine.TouchScreenKeyboard (Unity engine): a keyboard handle that holds its text; the host or a test types by setting text.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default = 0,
    }

    public class TouchScreenKeyboard
    {
        public string text;
        public bool active;
        public TouchScreenKeyboardType type;

        /// <summary>The last keyboard opened, so the host can type into it.</summary>
        public static TouchScreenKeyboard current { get; private set; }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection,
            bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            current = new TouchScreenKeyboard { text = text, type = keyboardType, active = true };
            return current;
        }
    }
}
