// Stand-in for UnityEngine.Resources (Unity engine): the game's built-in art is not here, so a texture is a blank placeholder.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Texture2D> s_Loaded = new Dictionary<string, Texture2D>();

        // Images load as an 8x8 blank Texture2D named by the path's last part, one per path as Unity
        // keeps them; other types are missing (null).
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!typeof(Texture2D).IsAssignableFrom(systemTypeInstance) && systemTypeInstance != typeof(Texture) && systemTypeInstance != typeof(Object))
                return null;
            Texture2D tex;
            if (!s_Loaded.TryGetValue(path, out tex) || tex == null)
            {
                s_Loaded[path] = tex = new Texture2D(8, 8);
                tex.name = path.Substring(path.LastIndexOf('/') + 1);
            }
            return tex;
        }

        // Completes on the next frame; the stand-in's assets are plain objects the runtime collects.
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new NextFrameOperation();
        }

        sealed class NextFrameOperation : AsyncOperation
        {
            readonly int m_Frame = Time.frameCount;

            public override bool isDone { get { return Time.frameCount > m_Frame; } }
            public override float progress { get { return isDone ? 1f : 0f; } }
        }
    }
}
