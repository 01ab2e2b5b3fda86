// Stand-in for UnityEngine.LightmapData, LightmapSettings, Renderer and MeshRenderer (Unity engine): plain values; nothing is lit or drawn.
namespace UnityEngine
{
    public sealed class LightmapData
    {
    }

    public static class LightmapSettings
    {
        static LightmapData[] s_Lightmaps = new LightmapData[0];

        public static LightmapData[] lightmaps
        {
            get { return (LightmapData[])s_Lightmaps.Clone(); }
            set { s_Lightmaps = value != null ? (LightmapData[])value.Clone() : new LightmapData[0]; }
        }
    }

    public class Renderer : Component
    {
        // -1: no lightmap.
        public int lightmapIndex { get; set; } = -1;
    }

    public class MeshRenderer : Renderer
    {
    }
}
