/*
 * Holds one file's version record (location, content hash, size, versions, format list). It
 * answers validity, version-match and download-URL questions from that record.
 */
using System.IO;
using resource;
using UnityEngine;

namespace resource {
	// .. 文件版本信息
	public class FileInfo {
		public string basepath;		// 所属路径
		public string rel_pathname;	// 相对路径
		public string version_str;	// 文件内容MD5
		public int size;			// 文件大小
		public uint res_ver;		// 依赖res_ver
		public int version;			// 资源版本号
		public string basename;		// 基础名称
		public string fmts;			// 构成图片的各种图片格式，如assets_assets_test_uimeishi_image.png+1|android.png+1|ios.pvr+1
		public string ext;			// 文件扩展名(如果一个文件对应多个扩展名的话)
		public bool valid;			// 是否有效(用在全部加载然后过滤的地方，其它地方忽略这个字段)
		public bool is_dynamic_added = false; // 是否是动态加入的
		
		public override string ToString() {
			return string.Format("FileInfo, rel_pathname:{0}, version:{1}, size:{2}, res_ver:{3}, basepath:{4}, basename:{5}, fmts:{6}, ext:{7}", 
				rel_pathname, version_str, size, res_ver, basepath, basename, fmts, ext);
		}
		
		public string VersionInfo {
			get {
				return string.Format("version:{0}, size:{1}", version_str, size);
			}
		}
		
		/// <summary>
		/// An empty version_str still passes, but a null one or a zero size counts as an error.
		/// </summary>
		public bool HasError {
			get {
				return string.IsNullOrEmpty(rel_pathname) ||
					string.IsNullOrEmpty(basename) || version_str == null || size == 0;
			}
		}
		
		public string GetDownloadUrl() {
			return WWWLoaderEx.GetVersionedUrl(basepath, rel_pathname, version_str);
		}
		
		/// <summary>
		/// Only the hash string and size are compared; version and res_ver are ignored.
		/// </summary>
		public bool IsVersionMatch(FileInfo other) {
			return version_str == other.version_str && size == other.size;
		}
	}
}
