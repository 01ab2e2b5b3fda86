/*
 * Converts strings or ints to enum values. A failed case-insensitive name parse is logged and
 * returns def_value; if Enum.ToObject throws, the plain int is returned.
 */
using System;
using UnityEngine;

public static class EnumUtils {
	public static T Parse<T>(string str, T def_value) {
		try {
			return (T)Enum.Parse(typeof(T), str, true);
		} catch (Exception e) {
			Log.LogError("Enum.Parse failed! type:{0}, str:{1}, err:{2}", typeof(T).Name, str, e);
			return def_value;
		}
	}

	public static object ToObject(Type type, int value) {
		object ret;
		try {
			ret = Enum.ToObject(type, value);
		} catch (Exception) {
			ret = value;
		}
		return ret;
	}
}
