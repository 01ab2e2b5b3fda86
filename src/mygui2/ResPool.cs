/*
 * Holds the UI's loaded resources in static tables and serves them to UI components by string id.
 * Atlases come from downloaded bundles through AddAtlas, and their sprites are created on demand
 * and cached. Each atlas holds its bundle item only weakly, and GetAtlasInfo unloads an atlas once
 * that item has been collected. A lazily created singleton answers the lookups, logging failures
 * and returning null or a fallback.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using resource;

namespace mygui2
{
    /// <summary>
    /// One atlas: its name, its parsed layout info, its textures and the sprites made from them so
    /// far. Load must run before any other member is used.
    /// </summary>
    public class AtlasInfoEx
    {
        string _name;
        bool _is_q2;
        AtlasInfo _info;
        Texture2D[] _texs;
        WeakReference _item_ref;
        Dictionary<string, Sprite> _sprites;
        
        public bool IsValid
        {
            get
            {
                return _item_ref.IsAlive;
            }
        }

        public bool IsValidItem(DownloadItem item)
        {
            return _item_ref.Target == item;
        }

        public void CollectResUse(ResUseInfo info)
        {
            foreach (Texture2D tex in _texs)
            {
                info.AddObj(tex);
            }
        }

        /// <summary>
        /// Reads the binary layout from the item's "info" text asset, then loads NumTex textures
        /// named "tex_0", "tex_1" and so on, asserting that each exists. The asset bundle is
        /// unloaded only after every object has been taken out of it.
        /// </summary>
        public void Load(string name, DownloadItem item)
        {
            TextAsset info_txt = item.LoadObj("info") as TextAsset;
            MemoryStream ms = new MemoryStream(info_txt.bytes, false);
            BinaryReader br = new BinaryReader(ms);

            _name = name;
            // A relative path containing "-q2" makes CreateSprite halve the pixels per unit for
            // this atlas.
            _is_q2 = item.RelPathname.Contains("-q2");

            _info = new AtlasInfo();
            _info.Read(br);

            // 加载纹理
            _texs = new Texture2D[_info.NumTex];
            for (int i = 0; i < _texs.Length; ++i)
            {
                Texture2D tex = _texs[i] = item.LoadObj("tex_" + i) as Texture2D;
                Assert.AssertTrue(tex);
            }

            _item_ref = new WeakReference(item);
            _sprites = new Dictionary<string, Sprite>();

            // 清除ab
            item.UnloadAssetbundle();
        }

        /// <summary>
        /// Drops every reference and destroys the sprites this atlas created; the fields are then
        /// null, so the instance is only fit to be discarded, as GetAtlasInfo does.
        /// </summary>
        public void Unload()
        {
            _info = null;
            _texs = null;
            _item_ref = null;


            foreach (Sprite sprite in _sprites.Values)
            {
                UnityEngine.Object.Destroy(sprite);
            }
            _sprites = null;
        }

        /// <summary>
        /// Creates a sprite the first time a name is requested and caches it. A name that is not
        /// found is cached as null too, so its error is logged once and later calls just return
        /// null.
        /// </summary>
        public Sprite GetSprite(string name)
        {
            Sprite sprite;
            if (!_sprites.TryGetValue(name, out sprite))
            {
                sprite = CreateSprite(_info, name, _texs, _is_q2);

                if (sprite != null)
                {
                    sprite.name = name;
                    sprite.hideFlags = HideFlags.DontSave;
                }

                else
                {
                    Log.LogError("GetSprite, cant find sprite:{0} in atlas:{1}, cur ui:{2}", name, _name, UIBundle2.CurrentBundleConfig);
                }

                _sprites.Add(name, sprite);
            }

            return sprite;
        }

        public bool HasSprite(string name)
        {
            return _info.Get(name) != null;
        }
        
        public string[] GetAllSpriteNames()
        {
            return _info.GetAllNames();
        }

        public string Dump()
        {
            return _info.Dump();
        }

        static Vector2 s_pivot = new Vector2(0.5f, 0.5f);
        static float s_ppu = 100.0f;
        /// <summary>
        /// Looks up the sprite's texture index, rect and border in the atlas info and builds a
        /// full-rect sprite centred on its pivot. An unknown name yields null; an out-of-range
        /// texture index or an exception from Sprite.Create is logged and also yields null.
        /// </summary>
        static Sprite CreateSprite(AtlasInfo info, string name, Texture2D[] texs, bool is_q2)
        {
            AtlasInfo.SpriteInfo si = info.Get(name);

            if (si != null)
            {
                if (si.tex_idx < 0 || si.tex_idx >= texs.Length)
                {
                    Log.LogError("CreateSprite, name:{0}, tex_idx:{1}, tex_count:{2}, info:{3}", name, si.tex_idx, texs.Length, info.Dump());
                    return null;
                }

                Texture2D tex = texs[si.tex_idx];
                try
                {
                    // A 200-pixel-wide rect is 2 units wide at 100 pixels per unit, but 4 units in
                    // a q2 atlas, where ppu is 50.
                    float ppu = !is_q2 ? s_ppu : s_ppu * 0.5f;
                    return Sprite.Create(tex, si.rect, s_pivot, ppu, 0, SpriteMeshType.FullRect, si.border);
                }
                catch (Exception e)
                {
                    Log.LogError("CreateSprite failed, info:{0}, err:{1}", info, e.Message);
                }
            }

            return null;
        }
    }

    public class UIResPool : IResourceLoader
    {
        static UIResPool _instance;
        /// <summary>
        /// Standalone textures keyed by lower-cased bundle base name and held weakly, so unused
        /// ones can be collected.
        /// </summary>
        static WeakDictionary<string, Texture> _texs = new WeakDictionary<string, Texture>();
        /// <summary>
        /// Atlases keyed by lower-cased bundle base name; GetAtlasInfo prunes an entry lazily once
        /// its bundle item has been collected.
        /// </summary>
        static Dictionary<string, AtlasInfoEx> _atlas = new Dictionary<string, AtlasInfoEx>();

        // 语言包
        static Dictionary<string, string> _langs = null;

        // 字体
        static Dictionary<string, Font> _fonts = new Dictionary<string, Font>();
        static Font _def_font = null;

        private UIResPool()
        {
        }

        public static void CollectResUse(ResUseMap map)
        {
            ResUseInfo info_tex = map.GetOrCreate("UIResPool.texs");
            foreach (Texture tex in _texs.GetAllValues())
            {
                info_tex.AddObj(tex);
            }

            ResUseInfo info_atlas = map.GetOrCreate("UIResPool.atlas");
            foreach (AtlasInfoEx atlas in _atlas.Values)
            {
                atlas.CollectResUse(info_atlas);
            }

            ResUseInfo info_font = map.GetOrCreate("UIResPool.font");
            foreach (Font font in _fonts.Values)
            {
                info_font.AddObj(font);
            }
        }

        public static void DumpAtlas(string name)
        {
            AtlasInfoEx info = GetAtlasInfo(name);
            if (info == null)
            {
                Log.LogError("DumpAtlas, cant find:{0}", name);
                return;
            }

            Log.LogInfo("DumpAtlas, name:{0}, info:{1}", name, info.Dump());
        }

        /// <summary>
        /// Items that failed to download are ignored. An atlas whose item is still alive is kept as
        /// it is; a load of the same name from a different item is logged as a duplicate and
        /// dropped rather than replacing it.
        /// </summary>
        public static void AddAtlas(DownloadItem item)
        {
            if (item.HasError) return;
           
            string name = item.BaseName.ToLower();
            AtlasInfoEx info = GetAtlasInfo(name);

            if (info != null)
            {
                if (!info.IsValidItem(item))
                {
                    Log.LogError("AddAtlas, item 重复加载, item2:{0}", item);
                }
                
                return;
            }

            info = new AtlasInfoEx();
            info.Load(name, item);
            _atlas[name] = info;
        }

        /// <summary>
        /// The stale entry is removed before Unload, so the caller sees null and a later AddAtlas
        /// can load that atlas afresh.
        /// </summary>
        public static AtlasInfoEx GetAtlasInfo(string atlas_name)
        {
            AtlasInfoEx info = null;
            if (_atlas.TryGetValue(atlas_name, out info))
            {
                if (!info.IsValid)
                {
                    _atlas.Remove(atlas_name);
                    info.Unload();
                    info = null;
                }
            }

            return info;
        }

        /// <summary>
        /// Registers the item's main object under its lower-cased base name; any exception raised
        /// here is logged and swallowed.
        /// </summary>
        public static void AddTexture(DownloadItem item)
        {
            if (item.HasError) return;

            try
            {
                string name = item.BaseName.ToLower();
                _texs.Add(name, item.MainObj as Texture2D);
            }
            catch (Exception)
            {
                Log.LogError("[REPORT]AddTexture, exception! item:{0}", item);
            }
        }

        /// <summary>
        /// The first dictionary becomes the table itself rather than a copy, so later merges write
        /// into that caller's dictionary, and a later entry overwrites an earlier one with the same
        /// key.
        /// </summary>
        public static void AddLang(Dictionary<string, string> dict)
        {
            if (_langs == null)
            {
                _langs = dict;
                return;
            }

            foreach (KeyValuePair<string, string> kv in dict)
            {
                _langs[kv.Key] = kv.Value;
            }
        }

        public bool HasSprite(string atlas_name, string sprite_name)
        {
            AtlasInfoEx atlas = GetAtlasInfo(atlas_name);
            return atlas != null && atlas.HasSprite(sprite_name); 
        }

        void OnLoadFailed(string msg, Component comp, string id)
        {
            if (id != null) msg = string.Format("{0}, id:{1}", msg, id);
            if (comp != null) msg = string.Format("{0}, ui:{1}, path:{2}", msg, UIBundle2.CurrentBundleConfig, comp.gameObject.GetPath());

            Log.LogError(msg);
        }

        /// <summary>
        /// Ids take the form "atlas/sprite" and are split on '/', so "common/white" gives atlas
        /// "common" and sprite "white"; any other number of parts is logged and rejected.
        /// </summary>
        public UnityEngine.Sprite SpriteFromId(UnityEngine.Component comp, string id)
        {
            if (string.IsNullOrEmpty(id)) return null;

            string[] ss = id.Split('/');
            if (ss.Length != 2)
            {
                Log.LogError("SpriteFromId, 格式错误, id:{0}", id);
                return null;
            }

            string atlas_name = ss[0];
            string sprite_name = ss[1];

            AtlasInfoEx atlas = GetAtlasInfo(atlas_name);
            if (atlas == null)
            {
                OnLoadFailed("SpriteFromId, 图集不存在!", comp, id);
                return null;
            }

            Sprite sprite = atlas.GetSprite(sprite_name);            
            if (sprite == null)
            {
                return null;
            }

            return sprite;
        }

        /// <summary>
        /// The id is used directly as a texture key, so it must match the lower-cased base name
        /// that AddTexture stored.
        /// </summary>
        public UnityEngine.Texture TextureFromId(UnityEngine.Component comp, string id)
        {
            if (string.IsNullOrEmpty(id)) return null;

            Texture tex = _texs.Get(id);
            if (tex == null)
            {
                OnLoadFailed("TextureFromId, 贴图不存在", comp, id);
            }

            return tex;
        }

        public UnityEngine.Font FontFromId(UnityEngine.Component comp, string id)
        {
            Font font = null;
            if (id == null || !_fonts.TryGetValue(id, out font)) font = _def_font;

            return font;
        }

        /// <summary>
        /// The reserved id "__clear" returns null. A missing id is logged and returned wrapped in
        /// braces, such as "{title}", so the gap shows in the UI.
        /// </summary>
        public string LangFromId(UnityEngine.Component comp, string id)
        {
            if (id == "__clear") return null;

            string lang;
            if (!_langs.TryGetValue(id, out lang))
            {
                lang = "{" + id + "}";
                OnLoadFailed("LangFromId, 语言包不存在", comp, id);
            }

            return lang;
        }

        static List<Component> s_comp_list = new List<Component>();
        /// <summary>
        /// Walks every component under go, inactive ones included, and asks each IResourceOwner to
        /// load its resources from the singleton; the shared list is emptied afterwards so it keeps
        /// no components between calls.
        /// </summary>
        public void ReloadResource(GameObject go)
        {
            go.GetComponentsInChildren(true, s_comp_list);
            foreach (Component comp in s_comp_list)
            {
                IResourceOwner owner = comp as IResourceOwner;
                if (owner != null)
                {
                    owner.LoadResource(instance);
                }
            }

            s_comp_list.Clear();
        }

        public void ReloadFonts(GameObject go)
        {
            go.GetComponentsInChildren(true, s_comp_list);
            foreach (Component comp in s_comp_list)
            {
                Text text = comp as Text;
                if (text != null)
                {
                    text.font = _def_font;
                }
            }

            s_comp_list.Clear();
        }

        public static UIResPool instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UIResPool();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Frame count for each chat-face id, built once, on first use, from the chatface atlas.
        /// </summary>
        Dictionary<int, int> _anim_lens_info;
        /// <summary>
        /// Returns the number of animation frames for a face, or 0 if the face or the chatface
        /// atlas is unknown; a missing atlas leaves the table unbuilt, so a later call tries again.
        /// </summary>
        private int GetAnimLen(int face_id)
        {
            if (_anim_lens_info == null)
            {
                AtlasInfoEx atlas = GetAtlasInfo("chatface");
                if (atlas == null)
                {
                    Log.LogError("GetAnimLen cant find atlas: chatface!");
                    return 0;
                }

                _anim_lens_info = new Dictionary<int, int>();
                string[] all_names = atlas.GetAllSpriteNames();
                Array.Sort(all_names);

                int last_face_id = -1;
                // Sorting puts a face's frames in ascending order, so walking backwards meets each
                // face's highest frame first and skips that face's later names.
                for (int i = all_names.Length - 1; i >= 0; --i)
                {
                    string name = all_names[i];
                    if (name.Length != 15)
                    {
                        continue;   
                    }

                    // "chatface-012_07" has 15 characters: characters 9–11 give face 12 and
                    // characters 13–14 give frame 7, so face 12 gets 8 frames.
                    int face_id2 = int.Parse(name.Substring(9, 3));                    
                    if (face_id2 != last_face_id)
                    {
                        int len = int.Parse(name.Substring(13, 2)) + 1;
                        _anim_lens_info.Add(face_id2, len);
                        last_face_id = face_id2;
                    }
                }
            }

            int frames = 0;
            _anim_lens_info.TryGetValue(face_id, out frames);
            return frames;
        }

        Dictionary<int, int> _anim_nums_info;
        /// <summary>
        /// Caches, for each face, the width-to-height ratio of its frame-0 sprite rounded to an
        /// int, so 96×32 gives 3; a face with no sprite is cached as 0.
        /// </summary>
        public int GetCharNum(int face_id)
        {
            if (_anim_nums_info == null)
            {
                _anim_nums_info = new Dictionary<int, int>();
            }

            int num;
            if (!_anim_nums_info.TryGetValue(face_id, out num))
            {
                string id = GetSpriteId(face_id, 0);
                Sprite sprite = SpriteFromId(null, id);
                
                if (sprite == null)
                {
                    num = 0;
                }
                else
                {
                    float aspect = sprite.rect.width / sprite.rect.height;
                    num = Mathf.RoundToInt(aspect);
                }

                _anim_nums_info.Add(face_id, num);
            }

            return num;
        }

        /// <summary>
        /// Faces without animation use frame 0. Animated faces advance five frames per second from
        /// time_start and wrap around: with 4 frames, 1.3 seconds in gives (int)6.5 = 6, and 6 % 4
        /// gives frame 2.
        /// </summary>
        public Sprite GetSprite(int face_id, float time_start)
        {
            int fid = 0;
            if (HasAnim(face_id))
            {
                int max_frame_len = GetAnimLen(face_id);
                if (max_frame_len == 0) return null;

                fid = ((int)((Time.time - time_start) * 5)) % max_frame_len;
            }

            string sid = GetSpriteId(face_id, fid);
            return SpriteFromId(null, sid);
        }

        /// <summary>
        /// An animated face maps into the chatface atlas with a three-digit face and a two-digit
        /// frame, so face 12, frame 3 is "chatface/chatface-012_03"; any other face maps to
        /// "common/icon-NNN" and ignores fid.
        /// </summary>
        string GetSpriteId(int face_id, int fid)
        {
            if (HasAnim(face_id))
            {
                return string.Format("chatface/chatface-{0:d3}_{1:d2}", face_id, fid);
            }

            return string.Format("common/icon-{0:d3}", face_id);
        }

        public Sprite GetUnderLineSprite(bool has_anim)
        {
            if (has_anim)
            {
                return SpriteFromId(null, "chatface/white");
            }

            return SpriteFromId(null, "common/white");
        }

        /// <summary>
        /// Every face id up to 500, zero and negatives included, counts as animated.
        /// </summary>
        public bool HasAnim(int face_id)
        {
            return face_id <= 500;
        }
    }
}
