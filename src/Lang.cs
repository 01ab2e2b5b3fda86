/*
 * Holds one shared string table filled from key=value text and looks up localized strings by id. A
 * missing id or a failed format logs an error and returns the id in braces.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class Lang {

	static Dictionary<string, string> _dict = new Dictionary<string, string>();

	public static void LoadString(string text) {
		// Each call parses into the same shared dictionary.
		TextParser.ParseIni(text, _dict, '=', false);
	}

	public static bool Contains(string id) {
		return _dict.ContainsKey(id);
	}

	public static string GetString(string id) {
		string str = null;
		if (_dict.TryGetValue(id, out str)) {
			return str;
		} else {
			Log.LogError("GetString, lost id:{0}", id);
			return "{" + id + "}";
		}
	}

	public static string GetString(string id, params object[] args) {
		string str = null;
		if (_dict.TryGetValue(id, out str)) {
			try {
				return string.Format(str, args);
			} catch (Exception e) {
				Log.LogError("GetString, id:{0}, str:{1}, err:{2}", id, str, e.Message);
			}
		}
		// Also reached after a format exception, so that case logs two errors before returning the
		// braced id.
		Log.LogError("GetString, lost id:{0}", id);
		return "{" + id + "}";
	}

	public static List<string> FilterId(string prefix) {
		List<string> ids = new List<string>();
		foreach (var pair in _dict) {
			if (pair.Key.StartsWith(prefix)) {
				ids.Add(pair.Key);
			}
		}
		return ids;
	}

	public static char FirstChar(string id) {
		string str = GetString(id);
		// A missing id yields '{' here, because GetString returns "{id}" rather than null.
		return str!=null && str.Length>0 ? str[0] : '\0';
	}

	public static string ChineseNum(int n) {
		if (n>=0 && n<=9) {
			string str = null;
			switch (BuilderConfig.lang_id) {
			case "cn":
				str = "零一二三四五六七八九";
				break;
			case "tw":
				str = "零壹贰叁肆伍陆柒捌玖";
				break;
			default:
				str = "0123456789";
				break;
			}
			// Only 0 to 9 are mapped; other values return "?". Unknown language ids fall back to
			// ASCII digits.
			return str.Substring(n, 1);
		}
		return "?";
	}

}
