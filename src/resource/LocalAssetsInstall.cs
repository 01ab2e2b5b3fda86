/*
 * Copies bundled asset files from the streaming assets folder into the asset cache as a coroutine
 * and reports progress through GetLoaded and GetTotal. _Install_Ios clears the cache, copies each
 * listed file, then saves their entries as the local file list and sets InstallOk.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


namespace resource
{
	internal class LocalAssetsInstall : IProgress
	{
		private int _total;
		private int _current;
		private bool _done;
		public LocalAssetsInstall()
		{

		}
		public bool InstallOk { get { return _done; } }
		/// <summary>
		/// Sets progress to 0 of 1 and ends on its first step, without copying files or setting
		/// InstallOk.
		/// </summary>
		public IEnumerator Install(Dictionary<string, FileInfo> flist_data)
		{
			Log.LogGameState("LocalAssetsInstall.Install");
			_current = 0;
			_total = 1;

			yield break;
		}

		void SaveFileList(string text)
		{
			string fpath = CacheManager.GetLocalFilelistName();
			System.IO.File.WriteAllText(fpath, text);
		}
		IEnumerator _Install_Ios(Dictionary<string, FileInfo> flist_data)
		{
			_current = 0;
			_total = flist_data.Count;
			Log.LogGameState("_Install_Ios, total:{0}", _total);
			CacheManager.ClearCache();
			StringBuilder sb = new StringBuilder();
			string src_path = Application.streamingAssetsPath + "/local_assets/";
			string dst_path = CacheManager.GetAssetPath();
			foreach (FileInfo fitem in flist_data.Values)
			{
				string src_fpath = src_path + fitem.rel_pathname;
				string dst_fpath = dst_path + fitem.rel_pathname;
				// Files absent from the source are skipped and left out of the saved list, but
				// still counted toward progress.
				if (System.IO.File.Exists(src_fpath))
				{
					sb.Append(FileListUtils.FormatLine(fitem.rel_pathname, fitem.version_str, fitem.size));
					CacheManager.CheckDirectory(dst_fpath);
					System.IO.File.Copy(src_fpath, dst_fpath);
				}

				_current++;
				// Yields one frame per 100 files; 250 files yield twice.
				if (_current % 100 == 0)
				{
					yield return null;
				}
			}
			// The list is written only after every file is handled, so InstallOk turns true last.
			SaveFileList(sb.ToString());
			_done = true;
		}

		public float GetLoaded()
		{
			return _current;
		}
		public float GetTotal()
		{
			return _total;
		}
	}
}
