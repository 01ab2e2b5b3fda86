/*
 * Reads and writes a text file list whose lines hold a relative path, a version string, a size and
 * an optional packed resource version, all separated by commas. ParseFilelist passes each line to
 * the string ParseInfo, which copies the line into a char buffer for the char-array ParseInfo.
 * That parser walks the fields in one pass and splits the path into base name, format suffix and
 * extension. SaveLocalFilelist writes the first three fields back through FormatLine. The
 * remaining helpers split a name at its double-hyphen format suffix, then query, remove or append
 * tags within it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace resource
{
    public static class FileListUtils
    {
        /// <summary>
        /// This buffer is shared by every string ParseInfo call and is overwritten each time.
        /// </summary>
        static char[] _line_buff = new char[1024];

        /// <summary>
        /// Example: "ui/icon--a-b.png" loses its directory and extension, then splits at the last
        /// "--" into basename "icon" and fmts "--a-b". A name without "--" gives null fmts.
        /// </summary>
        public static void SplitBaseNameFormat(string fname, out string basename, out string fmts)
        {
            fname = System.IO.Path.GetFileNameWithoutExtension(fname);
            int idx = fname.LastIndexOf("--");
            if (idx >= 0)
            {
                basename = fname.Substring(0, idx);
                fmts = fname.Substring(idx);
            }
            else
            {
                basename = fname;
                fmts = null;
            }
        }

        /// <summary>
        /// The tag runs from the prefix to the next hyphen after it. Example: in "--a-b", the
        /// prefix "-b" is found at 3, no hyphen follows, so "-b" is returned.
        /// </summary>
        public static string GetFormat(string fmts, string prefix)
        {
            int idx = fmts.IndexOf(prefix);
            if(idx >= 0)
            {
                int idx1 = fmts.IndexOf('-', idx+1);
                if(idx1 > 0)
                    return fmts.Substring(idx, idx1 - idx);
                else
                    return fmts.Substring(idx);
            }
            return null;
        }

        public static bool HasFormat(string fmts, string prefix)
        {
            int idx = fmts.IndexOf(prefix);
            return idx >= 0;
        }

        /// <summary>
        /// Example: removing "-a" from "--a-b" cuts the two characters before the next hyphen,
        /// leaving "--b".
        /// </summary>
        public static string RemoveFormat(string fmts, string prefix)
        {
            int idx = fmts.IndexOf(prefix);
            if (idx >= 0)
            {
                int idx1 = fmts.IndexOf('-', idx + 1);
                if (idx1 > 0)
                    return fmts.Remove(idx, idx1 - idx);
                else
                    return fmts.Remove(idx);
            }
            return fmts;
        }

        /// <summary>
        /// A null suffix starts as "-", so adding "-a" gives "--a", matching the double hyphen that
        /// SplitBaseNameFormat looks for.
        /// </summary>
        public static string AddFormat(string fmts, string prefix)
        {
            if (fmts == null)
                fmts = "-";
            return fmts + prefix;
        }

        public static string SaveLocalFilelist(Dictionary<string, FileInfo> dict)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in dict.Values)
            {
                // Only path, version and size are written, so basepath and res_ver are not kept.
                sb.Append(FormatLine(item.rel_pathname, item.version_str, item.size));
            }
            return sb.ToString();
        }

        public static string FormatLine(string pathname, string version, int size)
        {
            return string.Format("{0},{1},{2}{3}", pathname, version, size, System.Environment.NewLine);
        }

        /// <summary>
        /// Reading stops at the first empty line or at the end of the text. Lines starting with
        /// skip_prefix are ignored. A single unparsable line makes the whole result null. A
        /// repeated path keeps its last entry.
        /// </summary>
        public static Dictionary<string, FileInfo> ParseFilelist(string basepath, string text, string skip_prefix)
        {
            System.IO.StringReader sr = new System.IO.StringReader(text);
            var dict = new Dictionary<string, FileInfo>();
            while (true)
            {
                string line = sr.ReadLine();
                if (string.IsNullOrEmpty(line)) break;

                if (skip_prefix != null 
                    && line.StartsWith(skip_prefix))
                    continue;

                FileInfo info = ParseInfo(line);
                if (info == null)
                {
                    dict = null;
                    break;
                }
                info.basepath = basepath;
                dict[info.rel_pathname] = info;
            }

            return dict;
        }

        public static FileInfo ParseInfo(string line)
        {
            if (string.IsNullOrEmpty(line))
                return null;
            var buff = _line_buff;
            int idx = 0;
            int count = line.Length;
            // The char parser writes a terminator one slot past the text, so a line that fills the
            // shared buffer gets a private buffer one char longer.
            if (count >= buff.Length)
                buff = new char[count + 1];
            line.CopyTo(0, buff, 0, count);
            FileInfo info = ParseInfo(buff, idx, count);
            if (info == null 
                || info.HasError)
            {
                Log.LogError("parse line failed! line:{0}, info:{1}", line, info);
                info = null;
            }
            return info;
        }

        //interel file_nam,version,size,res_ver
        public static FileInfo ParseInfo(char[] buff, int idx, int count)
        {
            // The bound keeps buff[idx + count] inside the array for the terminator written below.
            if (buff == null || idx < 0 || count <= 0 || count >= buff.Length - idx)
                return null;
            FileInfo info = new FileInfo();
            int end = idx + count;
            buff[end] = (char)0;

            // file_name
            int rel_pathname = idx;
            int basename = idx;
            int fmts = -1;
            int ext = -1;
            int dots = -1;
            int ext_dot = -1;
            while (true)
            {
                var cc = buff[idx++];
                if (cc == '/')
                {
                    basename = idx;
                    fmts = ext = dots = ext_dot = -1;
                }
                else if (cc == '-')
                {
                    // A hyphen directly after another marks a "--", and ext_dot records where the
                    // pair starts.
                    if (fmts == idx - 2)
                    {
                        ext_dot = fmts;
                    }
                    fmts = idx - 1;
                }
                else if (cc == '.')
                {
                    ext = idx - 1;
                    if (dots < 0)
                    {
                        dots = ext;
                    }
                }
                else if (cc == ',')
                {
                    // end;
                    int nxt = idx - 1;
                    // Example: for "ui/icon--a-b.png,3,120", the code finds basename start 3, "--"
                    // at 7 and the dot at 12. This gives ext ".png" and fmts "--a-b", and the base
                    // name ends at the "--", giving "icon". Without "--", the base name stops at
                    // the first dot after the last slash.
                    info.rel_pathname = new string(buff, rel_pathname, nxt - rel_pathname);
                    if (ext > 0)
                    {
                        info.ext = new string(buff, ext, nxt - ext);
                        nxt = ext;
                    }
                    if (ext_dot > 0)
                    {
                        info.fmts = new string(buff, ext_dot, nxt - ext_dot);
                        nxt = ext_dot;
                    }
                    if (dots >= 0 && nxt > dots)
                        nxt = dots;
                    info.basename = new string(buff, basename, nxt - basename);
                    break;
                }

                if (idx >= end)
                    return null;
            }
            // version
            int version = idx;
            while (true)
            {
                var cc = buff[idx++];
                if (cc == ',')
                {
                    // end;
                    int nxt = idx - 1;
                    info.version_str = new string(buff, version, nxt - version);
                    break;
                }
                else if (idx >= end)
                    return null;
            }

            // size
            int size = idx;
            while (true)
            {
                var cc = buff[idx++];
                // The size may end at the terminator, so a line with three fields ends here.
                // int.Parse throws on text that is not a number.
                if (cc == ',' || cc == '\0')
                {
                    // end;
                    int nxt = idx - 1;
                    string str = new string(buff, size, nxt - size);
                    info.size = int.Parse(str);
                    break;
                }
                if (idx > end)
                    return null;
            }

            // The optional fourth field is the rest of the line, parsed by ParseVer.
            if (idx >= end)
                return info;

            // res_ver
            int start = idx;
            string res_ver_str = new string(buff, start, end - start);
            info.res_ver = ParseVer(res_ver_str);

            return info;
        }

        public static uint ParseVer(string str)
        {
            uint ver = 0;
            string[] vers = str.Split('.');
            if (vers.Length < 1)
                return 0;
            // Up to four dot-separated numbers are packed from the high byte down. Example:
            // "1.2.3" gives 0x01020300, and any parts after the fourth are ignored.
            ver |= uint.Parse(vers[0]) << 24;
            if (vers.Length < 2)
                return ver;
            ver |= uint.Parse(vers[1]) << 16;
            if (vers.Length < 3)
                return ver;
            ver |= uint.Parse(vers[2]) << 8;
            if (vers.Length < 4)
                return ver;
            ver |= uint.Parse(vers[3]);
            return ver;
        }


    }
}
