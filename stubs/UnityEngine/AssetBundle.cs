// Stand-in for UnityEngine.AssetBundle and its requests (Unity engine): the bytes are a zip archive, one entry an asset named by its file name.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    // .prefab: an empty GameObject of that name; .png/.jpg: a Texture2D of the header's size with blank
    // pixels; .txt/.bytes/.json/.ini/.xml: a TextAsset; .mat: a Material. The main asset is the entry
    // named main.*, else the only entry.
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>();
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        bool m_Unloaded;

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            AssetBundle ab = new AssetBundle();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.Name.Length == 0)
                            continue;
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open())
                            s.CopyTo(ms);
                        ab.m_Entries[e.Name] = ms.ToArray();
                    }
                }
            }
            catch (Exception e) when (e is InvalidDataException || e is ArgumentException || e is NotSupportedException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
                return null;
            }
            ab.name = "Memory";
            return ab;
        }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
        {
            return new AssetBundleCreateRequest(binary);
        }

        public Object mainAsset
        {
            get
            {
                string main = null;
                foreach (string n in m_Entries.Keys)
                    if (Path.GetFileNameWithoutExtension(n) == "main")
                        main = n;
                if (main == null && m_Entries.Count == 1)
                    foreach (string n in m_Entries.Keys)
                        main = n;
                return main != null ? Load(main) : null;
            }
        }

        // By the asset's name, with or without its extension; case does not matter, as in Unity.
        public Object LoadAsset(string name)
        {
            foreach (string n in m_Entries.Keys)
                if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(n), name, StringComparison.OrdinalIgnoreCase))
                    return Load(n);
            return null;
        }

        public Object[] LoadAllAssets()
        {
            List<Object> all = new List<Object>();
            foreach (string n in m_Entries.Keys)
            {
                Object o = Load(n);
                if (o != null)
                    all.Add(o);
            }
            return all.ToArray();
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            Object o = LoadAsset(name);
            return new AssetBundleRequest(o != null && type.IsInstanceOfType(o) ? o : null);
        }

        // The bundle's data goes; with unloadAllLoadedObjects the assets made from it are destroyed too.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Loaded.Values)
                    DestroyImmediate(o, true);
            m_Loaded.Clear();
            m_Entries.Clear();
            m_Unloaded = true;
        }

        Object Load(string entry)
        {
            if (m_Unloaded)
                return null;
            Object o;
            if (m_Loaded.TryGetValue(entry, out o) && o != null)
                return o;
            o = MakeAsset(entry, m_Entries[entry]);
            m_Loaded[entry] = o;
            return o;
        }

        static Object MakeAsset(string entry, byte[] data)
        {
            string name = Path.GetFileNameWithoutExtension(entry);
            Object o;
            switch (Path.GetExtension(entry).ToLowerInvariant())
            {
                case ".prefab":
                    GameObject go = new GameObject(name);
                    EngineLoop.Unregister(go);
                    o = go;
                    break;
                case ".png":
                case ".jpg":
                case ".jpeg":
                    Texture2D tex = new Texture2D(2, 2);
                    tex.LoadImage(data);
                    o = tex;
                    break;
                case ".txt":
                case ".bytes":
                case ".json":
                case ".ini":
                case ".xml":
                    o = new TextAsset(data);
                    break;
                case ".mat":
                    o = new Material(Shader.Find("Standard"));
                    break;
                default:
                    return null;
            }
            o.name = name;
            return o;
        }
    }

    // Completes on the frame after it was made, as Unity's async load does.
    public class AssetBundleCreateRequest : AsyncOperation
    {
        readonly byte[] m_Binary;
        readonly int m_Frame = Time.frameCount;
        AssetBundle m_Bundle;
        bool m_Loaded;

        internal AssetBundleCreateRequest(byte[] binary) { m_Binary = binary; }

        public override bool isDone { get { return Time.frameCount > m_Frame; } }

        public override float progress { get { return isDone ? 1f : 0f; } }

        /// <summary>
        /// Here the archive is decoded on the first read of this property, whatever isDone says,
        /// and that result is kept for every later read; Unity does the loading in the background.
        /// </summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!m_Loaded)
                {
                    m_Loaded = true;
                    m_Bundle = AssetBundle.LoadFromMemory(m_Binary);
                }
                return m_Bundle;
            }
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        /// <summary>
        /// The asset passed in is not stored, so this request gives no access to it. In Unity the
        /// request's asset property returns the loaded object, and the request may finish over
        /// later frames rather than at once.
        /// </summary>
        internal AssetBundleRequest(Object asset)
        {
            isDone = true;
            progress = 1f;
        }
    }
}
