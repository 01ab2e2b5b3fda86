// Stand-in for UnityEngine.TextAsset, AudioClip, AnimationClip, Font and Mesh (Unity engine): asset objects; nothing is played or drawn.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        public string text
        {
            get
            {
                using (StreamReader r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                    return r.ReadToEnd();
            }
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class AnimationClip : Object
    {
    }

    public class Font : Object
    {
    }

    public sealed class Mesh : Object
    {
    }
}
