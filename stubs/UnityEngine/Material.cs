// Stand-in for UnityEngine.Material and Shader (Unity engine): named shaders and texture slots; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        // Every shader name is known to the stand-in renderer; one Shader object per name.
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s) || s == null)
                s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Shader shader { get; set; }

        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }

        // Activates a pass for GL drawing in Unity; the stand-in draws nothing, so every pass is ready.
        public bool SetPass(int pass) { return true; }
    }
}
