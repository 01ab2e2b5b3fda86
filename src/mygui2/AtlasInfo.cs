using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace mygui2
{
    /// <summary>
    /// The sprite table of an atlas bundle, its TextAsset "info". Layout (little-endian,
    /// BinaryWriter): int32 NumTex, int32 count, then per sprite: string name, int32 tex_idx,
    /// float x, y, width, height (pixels), float border left, bottom, right, top.
    /// </summary>
    public class AtlasInfo
    {
        public class SpriteInfo
        {
            public string name;
            public int tex_idx;
            public Rect rect;
            public Vector4 border;
        }

        Dictionary<string, SpriteInfo> _sprites = new Dictionary<string, SpriteInfo>();

        public int NumTex { get; private set; }

        public void Read(BinaryReader br)
        {
            NumTex = br.ReadInt32();
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                var si = new SpriteInfo();
                si.name = br.ReadString();
                si.tex_idx = br.ReadInt32();
                si.rect = new Rect(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                si.border = new Vector4(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                _sprites[si.name] = si;
            }
        }

        public SpriteInfo Get(string name)
        {
            SpriteInfo si;
            _sprites.TryGetValue(name, out si);
            return si;
        }

        public string[] GetAllNames()
        {
            var names = new string[_sprites.Count];
            _sprites.Keys.CopyTo(names, 0);
            return names;
        }

        public string Dump()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("AtlasInfo, num_tex:{0}, sprites:{1}\n", NumTex, _sprites.Count);
            foreach (SpriteInfo si in _sprites.Values)
            {
                sb.AppendFormat("  {0}, tex:{1}, rect:{2}\n", si.name, si.tex_idx, si.rect);
            }
            return sb.ToString();
        }
    }
}
