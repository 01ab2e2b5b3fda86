using System.IO;
using System.Text;
using UnityEngine;

namespace Spark
{
	/// <summary>
	/// File access for Lua: bytes or UTF-8 text. A relative path is taken under
	/// Application.persistentDataPath; reading a missing file gives null.
	/// </summary>
	public static class FileHelper
	{
		public static byte[] ReadBytes(string path)
		{
			path = FullPath(path);
			return File.Exists(path) ? File.ReadAllBytes(path) : null;
		}

		public static string ReadString(string path)
		{
			path = FullPath(path);
			return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : null;
		}

		public static void WriteBytes(string path, byte[] bytes)
		{
			File.WriteAllBytes(FolderFor(path), bytes);
		}

		public static void WriteString(string path, string text)
		{
			File.WriteAllText(FolderFor(path), text, new UTF8Encoding(false));
		}

		static string FullPath(string path)
		{
			return Path.Combine(Application.persistentDataPath, path);
		}

		// The full path, with its folder made.
		static string FolderFor(string path)
		{
			path = FullPath(path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			return path;
		}
	}
}
