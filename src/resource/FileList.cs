using System.Collections.Generic;

namespace resource
{
    /// <summary>
    /// The files the resource server offers, by rel_pathname and by base name. With a quality
    /// above 1 a name resolves to its "--q<quality>" variant when the list has one.
    /// </summary>
    public class FileList
    {
        public static string Filename = "filelist.txt";

        static int s_quality = 1;

        public Dictionary<string, FileInfo> rel_pathname_map = new Dictionary<string, FileInfo>();
        Dictionary<string, FileInfo> _basename_map = new Dictionary<string, FileInfo>();

        public static void SetQuality(int quality)
        {
            s_quality = quality;
        }

        /// <summary>
        /// Parses "path,version,size[,res_ver]" lines; null when a line is bad.
        /// </summary>
        public static FileList Parse(string basepath, string text)
        {
            var dict = FileListUtils.ParseFilelist(basepath, text, "#");
            if (dict == null)
            {
                return null;
            }
            var fl = new FileList();
            foreach (FileInfo info in dict.Values)
            {
                fl.Add(info);
            }
            return fl;
        }

        public void Add(FileInfo info)
        {
            rel_pathname_map[info.rel_pathname] = info;
            FileInfo old;
            if (!_basename_map.TryGetValue(info.basename, out old) || old.rel_pathname == info.rel_pathname || old.fmts != null)
            {
                _basename_map[info.basename] = info;
            }
        }

        public void Merge(FileList fl)
        {
            foreach (FileInfo info in fl.rel_pathname_map.Values)
            {
                Add(info);
            }
        }

        /// <summary>
        /// name is a rel_pathname ("icons/a.ab") or a base name ("a"); http urls are not in the
        /// list.
        /// </summary>
        public FileInfo GetFileInfo(string name)
        {
            if (name.StartsWith("http"))
            {
                return null;
            }
            FileInfo info;
            if (!rel_pathname_map.TryGetValue(name, out info) && !_basename_map.TryGetValue(name, out info))
            {
                return null;
            }
            if (s_quality > 1)
            {
                string ext = info.ext ?? string.Empty;
                string head = info.rel_pathname.Substring(0, info.rel_pathname.Length - ext.Length - (info.fmts ?? string.Empty).Length);
                FileInfo q;
                if (rel_pathname_map.TryGetValue(head + "--q" + s_quality + ext, out q))
                {
                    return q;
                }
            }
            return info;
        }
    }
}
