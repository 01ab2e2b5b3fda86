// Stand-in for UnityEngine.RenderTexture and RenderTextureFormat (Unity engine): a size and format; nothing is rendered.
namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; private set; }
        public RenderTextureFormat format { get; private set; }
    }
}
