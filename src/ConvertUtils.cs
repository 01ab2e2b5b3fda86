/*
 * Converts loosely typed values into typed .NET objects by reflection. ChangeType4Csv turns CSV
 * cell strings into strings, primitives, arrays or LuaParse2 tables. ChangeType4Hashtable
 * recursively maps parsed Hashtable/ArrayList trees, or JSON strings, onto arrays, dictionaries
 * and class instances. It fills class fields through SetProperty, which converts each value back
 * through ChangeType4Hashtable. CopyProbufFields and CopyFields copy same-named members between
 * objects; the former converts values and recurses through the SetProtoValue helpers. The static
 * _last_value/_last_type pair is shared by all calls and read by GetLastConvertInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

public class ConvertUtils {
	//..cache for error message
	static object		_last_value;
	static Type			_last_type;

	/// <summary>
	/// For value types Activator gives the boxed default (0, false). The converters use it as the
	/// result for a missing primitive, and Object2Hashtable uses it as the zero to compare against.
	/// </summary>
	private static object CreateInstance(Type type) {
		object ret = Activator.CreateInstance(type);
		if ( ret == null ) {
			Log.LogError("cant create instance, type:{0}", type);
		}
		return ret;
	}

	/// <summary>
	/// Null and empty cells are treated alike: strings become "", primitives their default,
	/// ArrayList and Hashtable an empty collection, and arrays a zero-length array. Any other type,
	/// enums included, throws NotSupportedException.
	/// </summary>
	public static object ChangeType4Csv(string value, Type type) {
		if (value != null && value.GetType() == type) {return value;}
		if (value == string.Empty) {value = null;}
		
		if (type == typeof(string)) {
			if (value == null) {return string.Empty;}
			return value;
		}
		if (type.IsPrimitive) {
			if (value == null) {return CreateInstance(type);}
			// Invariant culture makes "1.5" parse as 1.5 whatever the device locale.
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
		if (type == typeof(System.Collections.ArrayList)) {
			return ChangeType4Csv_ArrayList(value, true);
		}
		if (type == typeof(System.Collections.Hashtable)) {
			// An empty string was already turned into null above, so this only catches the null
			// case.
			if (string.IsNullOrEmpty(value)) {
				return new System.Collections.Hashtable();
			}
			// The parse result is cast with as, so a result that is not a Hashtable comes back as
			// null.
			return LuaParse2.ParseString(value) as System.Collections.Hashtable;
		}
		if (type.IsArray) {
			string[] value_arr = null;
			int count = 0;
			if (!string.IsNullOrEmpty(value)) {
				// Braces are stripped, not parsed, so "{1,2,3}" and "1,2,3" both give three
				// elements for int[], and nesting is flattened. "{}" leaves an empty string and a
				// zero-length array.
				if (value.IndexOf('{') >= 0) {
					value = value.Replace("{", null).Replace("}", null);
				}
				if (!string.IsNullOrEmpty(value)) {
					value_arr = value.Split(new char[]{','});
					count = value_arr.Length;
				}
			}
			Type element_type = type.GetElementType();
			var ret = Array.CreateInstance(element_type, count);
			for (int i = 0; i < count; i++) {
				// Pieces are not trimmed. An empty piece, as in "1,,2", stays "" for string
				// elements but does not convert to a number.
				ret.SetValue(Convert.ChangeType(value_arr[i], element_type, CultureInfo.InvariantCulture), i);
			}
			return ret;
		}
		throw new NotSupportedException(string.Format("ChangeType4Csv not supported! type:{0}, value:{1}",
			type, value));
	}

	/// <summary>
	/// use_default chooses between an empty ArrayList and null for empty input; ChangeType4Csv
	/// always passes true.
	/// </summary>
	public static System.Collections.ArrayList ChangeType4Csv_ArrayList(string value, bool use_default) {
		if (string.IsNullOrEmpty(value)) {
			return use_default ? new System.Collections.ArrayList() : null;
		}
		return LuaParse2.ParseString(value) as System.Collections.ArrayList;
	}

	public static string GetLastConvertInfo() {
		// Reports the pair last recorded by ChangeType4Hashtable, e.g. "value:5,
		// type:System.Int32".
		return string.Format("value:{0}, type:{1}", _last_value, _last_type);
	}

	/// <summary>
	/// Dispatches first on the target type (ArrayList, Hashtable, object, string, primitive), then
	/// on the source shape (Hashtable, ArrayList, JSON string). Anything left logs an error and
	/// returns null. Null input returns null even for primitive targets.
	/// </summary>
	public static object ChangeType4Hashtable(object value, Type type) {
		if (value != null && value.GetType() == type) {return value;}
		if (value == null) {return null;}

		ArrayList al = null;
		Hashtable ht = null;
		_last_value = value;
		_last_type = type;

		if (type == typeof(ArrayList)) {
			if (value == null) {
				al = new ArrayList();
			} else if (value is Hashtable) {
				// Values are appended in the Hashtable's enumeration order, which is not key
				// order, and the keys are dropped.
				al = new ArrayList();
				ht = value as Hashtable;
				foreach (DictionaryEntry kv in ht) 
					al.Add(kv.Value);
			} else if (value is ArrayList) {
				al = value as ArrayList;
			}
			return al;
		}
		if (type == typeof(Hashtable)) {
			if (value == null) {
				ht = new Hashtable();
			} else if (value is ArrayList) {
				ht = new Hashtable();
				al = value as ArrayList;
				// List positions become 1-based int keys, e.g. [a, b] gives {1: a, 2: b}.
				for (int i = 0; i < al.Count; i++) {
					ht.Add(i + 1, al[i]);
				}
			} else if (value is Hashtable) {
				ht = value as Hashtable;
			}
			return ht;
		}
		if (type == typeof(object)) {
			return value;
		}
		if (type == typeof(string)) {
			if (value == null) {
				return string.Empty;
			}
			return value.ToString();
		}
		if (type.IsPrimitive) {
			if (value == null) {return CreateInstance(type);}
			// Unlike ChangeType4Csv, no culture is passed, so numeric strings parse with the
			// current culture.
			return Convert.ChangeType(value, type);
		}
		if (value is Hashtable) {
			ht = value as Hashtable;
			if (type.IsClass) { // 处理类实例
				// Any class target with two generic arguments is filled as a Dictionary built from
				// those arguments. Keys go through Convert.ChangeType and values are converted
				// recursively, e.g. {"1": "a"} to Dictionary<int,string> gives {1: "a"}.
				if (type.IsGenericType && type.GetGenericArguments().Length == 2) {
					var arg_types = type.GetGenericArguments();
					Type kt = arg_types[0];
					Type vt = arg_types[1];
					Type dict_type = typeof(Dictionary<,>).MakeGenericType(kt, vt);
					IDictionary d = CreateInstance(dict_type) as IDictionary;
					foreach(DictionaryEntry kv in ht) {
						var k = Convert.ChangeType(kv.Key, kt);
						var v = ChangeType4Hashtable(kv.Value, vt);
						d.Add(k, v);
					}
					return d;
				} else {
					// Other classes need a public parameterless constructor; the new instance's
					// fields are then filled from the table by SetProperty.
					var result = CreateInstance(type);
					SetProperty(result, ht);
					return result;
				}
			}
		}
		if (value is ArrayList) {
			al = value as ArrayList;
			// Each element is converted recursively to the element type, so nested tables become
			// element instances.
			if (type.IsArray) {
				var element_type = type.GetElementType();
				var arr = Array.CreateInstance(element_type, al.Count);
				for (int i = 0; i < arr.Length; i++) {
					var v = ChangeType4Hashtable(al[i], element_type);
					arr.SetValue(v, i);
				}
				return arr;
			} else if (al.Count == 0) {
				return CreateInstance(type);
			}
		}
		if (value is string && type.IsClass) {
			// If the string does not decode to a JSON object, ht is null; SetProperty then logs an
			// error and the fresh instance is returned unfilled.
			ht = MiniJSON.JsonDecode(value as string) as Hashtable;
			var result = CreateInstance(type);
			SetProperty(result, ht);
			return result;
		}

		Log.LogError("Not support from value:{0} => type:{1} ", value, type);
		return null;
	}


	/// <summary>
	/// Null returns default(T) before the non-generic overload runs; otherwise that overload's
	/// result is cast to T.
	/// </summary>
	public static T ChangeType4Hashtable<T>(object value) {
		if (value == null) {return default(T);}
		return (T)ChangeType4Hashtable(value, typeof(T));
	}
	
	
	/// <summary>
	/// Hashtable keys are converted to K, and list items get keys 1..n converted to K, e.g. K =
	/// string on [x, y] gives {"1": x, "2": y}. Any other input returns an empty dictionary. Two
	/// keys that convert to the same K make Dictionary.Add throw.
	/// </summary>
	public static Dictionary<K, V> ConvertHashtable<K, V>(object obj) {
		var dict = new Dictionary<K, V>();

		// .. 尝试转成Hashtable
		var ht = obj as Hashtable;
		if (ht != null) {
			foreach (DictionaryEntry kv in ht) {
				K k = (K)Convert.ChangeType(kv.Key, typeof(K));
				V v = ChangeType4Hashtable<V>(kv.Value);
				dict.Add(k, v);
			}
			return dict;
		}

		// .. 尝试转成ArrayList
		var al = obj as ArrayList;
		if (al != null) {
			for (int i = 0; i < al.Count; i++) {
				K k = (K)Convert.ChangeType(i + 1, typeof(K));
				V v = ChangeType4Hashtable<V>(al[i]);
				dict.Add(k, v);
			}
			return dict;
		}
		return dict;
	}
	
	
	/// <summary>
	/// Copies public fields and properties of T1 into same-named members of T2, preferring a target
	/// property over a field. Member lists come from the static types T1/T2, or from the runtime
	/// types where a static type is object (the nested copies; a null nested target is left alone).
	/// Null source values are skipped, so the target keeps its value.
	/// </summary>
	public static T2 CopyProbufFields<T1, T2>(T1 from, T2 to) {
		Type ft = typeof(T1) == typeof(object) ? from.GetType() : typeof(T1);
		Type tt = typeof(T2) == typeof(object) && to != null ? to.GetType() : typeof(T2);
		
		foreach (FieldInfo fi in ft.GetFields()) {
			// 优先匹配属性
			PropertyInfo pi_2 = tt.GetProperty(fi.Name);
			if (pi_2 != null) {
				object v = fi.GetValue(from);
				if (v != null) {
					SetProtoValue4(fi, pi_2, tt, to, v);
				}
			} else {
				FieldInfo fi_2 = tt.GetField(fi.Name);
				if (fi_2 != null) {
					object v = fi.GetValue(from);
					if (v != null) {
						SetProtoValue(fi, fi_2, tt, to, v);
					}
				}
			}
		}

		foreach (PropertyInfo pi in ft.GetProperties()) {
			// 优先匹配属性
			PropertyInfo pi_2 = tt.GetProperty(pi.Name);
			if (pi_2 != null) {
				object v = pi.GetValue(from, null);
				if (v != null) {
					SetProtoValue2(pi, pi_2, tt, to, v);
				}
			} else {
				FieldInfo fi_2 = tt.GetField(pi.Name);
				if (fi_2 != null) {
					object v = pi.GetValue(from, null);
					if (v != null) {
						SetProtoValue3(pi, fi_2, tt, to, v);
					}
				}
			}
		}
		
		return to;
	}
	
	/// <summary>
	/// Enum targets need Enum.ToObject, e.g. int 2 becomes the member with value 2; other value
	/// types such as int to float use Convert.ChangeType.
	/// </summary>
	static object ChangeValueType(object value, Type type) {
		return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
	}

	/// <summary>
	/// Order of checks: identical types are assigned directly, and types whose name contains "List"
	/// or "Hashtable" are left untouched. Enums go through Enum.ToObject, other value types through
	/// Convert.ChangeType.
	/// </summary>
	static void SetProtoValue<T1, T2>(FieldInfo f1, FieldInfo f2, Type t2, T1 to, T2 value) {
		// Here to is the target object and value is the non-null source value; f1 only supplies
		// the source member's type.
		if (f2.FieldType == f1.FieldType) {
			f2.SetValue(to, value);
		} else if (f2.FieldType.ToString().IndexOf("List") >= 0 ||
		           f2.FieldType.ToString().IndexOf("Hashtable") >= 0) {
		} else if (f2.FieldType.IsValueType) {
			f2.SetValue(to, ChangeValueType(value, f2.FieldType));
		} else {
			// For other reference types, the target's existing member object is filled in place by
			// a recursive copy typed as object, so runtime types pick the members. The member
			// reference itself is never replaced.
			CopyProbufFields(value, f2.GetValue(to));
		}
	}

	/// <summary>
	/// Same order of checks as SetProtoValue, for a source property copied into a target property.
	/// </summary>
	static void SetProtoValue2<T1, T2>(PropertyInfo f1, PropertyInfo f2, Type t2, T1 to, T2 value) {
		if (f2.PropertyType == f1.PropertyType) {
			f2.SetValue(to, value, null);
		} else if (f2.PropertyType.ToString().IndexOf("List") >= 0 ||
		           f2.PropertyType.ToString().IndexOf("Hashtable") >= 0) {
		} else if (f2.PropertyType.IsValueType) {
			f2.SetValue(to, ChangeValueType(value, f2.PropertyType), null);
		} else {
			CopyProbufFields(value, f2.GetValue(to, null));
		}
	}

	/// <summary>
	/// Same order of checks, for a source property copied into a target field.
	/// </summary>
	static void SetProtoValue3<T1, T2>(PropertyInfo f1, FieldInfo f2, Type t2, T1 to, T2 value) {
		if (f2.FieldType == f1.PropertyType) {
			f2.SetValue(to, value);
		} else if (f2.FieldType.ToString().IndexOf("List") >= 0 ||
		           f2.FieldType.ToString().IndexOf("Hashtable") >= 0) {
		} else if (f2.FieldType.IsValueType) {
			f2.SetValue(to, ChangeValueType(value, f2.FieldType));
		} else {
			CopyProbufFields(value, f2.GetValue(to));
		}
	}

	/// <summary>
	/// Same order of checks, for a source field copied into a target property.
	/// </summary>
	static void SetProtoValue4<T1, T2>(FieldInfo f1, PropertyInfo f2, Type t2, T1 to, T2 value) {
		if (f1.FieldType == f2.PropertyType) {
			f2.SetValue(to, value, null);
		} else if (f2.PropertyType.ToString().IndexOf("List") >= 0 ||
		           f2.PropertyType.ToString().IndexOf("Hashtable") >= 0) {
		} else if (f2.PropertyType.IsValueType) {
			f2.SetValue(to, ChangeValueType(value, f2.PropertyType), null);
		} else {
			CopyProbufFields(value, f2.GetValue(to, null));
		}
	}
	
	/// <summary>
	/// Unlike CopyProbufFields, members match only by name and exact type, and member lists always
	/// come from the static types. Null values are copied too, so a null source member clears the
	/// target.
	/// </summary>
	public static T2 CopyFields<T1, T2>(T1 from, T2 to) {
		Type ft = typeof(T1);
		Type tt = typeof(T2);
		
		foreach (FieldInfo fi in ft.GetFields()) {
			FieldInfo fi_2 = tt.GetField(fi.Name);
			if (fi_2 != null && fi.FieldType == fi_2.FieldType) {
				object v = fi.GetValue(from);
				fi_2.SetValue(to, v);
			}
		}

		foreach (PropertyInfo pi in ft.GetProperties()) {
			PropertyInfo pi_2 = tt.GetProperty(pi.Name);
			if (pi_2 != null && pi.PropertyType == pi_2.PropertyType) {
				object v = pi.GetValue(from, null);
				pi_2.SetValue(to, v, null);
			}
		}
		
		return to;
	}

	/// <summary>
	/// Null in gives null out. Primitives and strings go through Convert.ChangeType and everything
	/// else through ChangeType4Hashtable, so table items become instances of T.
	/// </summary>
	public static T[] ToArray<T>(ArrayList al) {
		if (al == null) {return null;}
		int count = al.Count;
		var ret = new T[count];
		var t = typeof(T);
		if (t.IsPrimitive || t == typeof(string)) {
			for (int i = 0; i < count; i++) {
				ret[i] = (T)Convert.ChangeType(al[i], typeof(T));
			}
		} else {
			for (int i = 0; i < count; i++) {
				ret[i] = (T)ChangeType4Hashtable(al[i], t);
			}
		}
		return ret;
	}

	/// <summary>
	/// Same per-item conversion as ToArray, collected into a List&lt;T&gt;.
	/// </summary>
	public static List<T> ArrayToList<T>(ArrayList al) {
		if (al == null) {return null;}
		int count = al.Count;
		var ret = new List<T>();
		var t = typeof(T);
		if (t.IsPrimitive || t == typeof(string)) {
			for (int i = 0; i < count; i++) {
				ret.Add((T)Convert.ChangeType(al[i], typeof(T)));
			}
		} else {
			for (int i = 0; i < count; i++) {
				ret.Add((T)ChangeType4Hashtable(al[i], t));
			}
		}
		return ret;
	}

	/// <summary>
	/// A null or unparsable string gives 0, e.g. "12a" returns 0; the same holds for the float,
	/// long and ulong variants below.
	/// </summary>
	public static int ToInt(string str) {
		int ret;
		if (!int.TryParse(str, out ret)) {
			ret = 0;
		}
		return ret;
	}

	public static float ToFloat(string str) {
		float ret;
		if (!float.TryParse(str, out ret)) {
			ret = 0;
		}
		return ret;
	}

	public static long ToLong(string str) {
		long ret;
		if (!long.TryParse(str, out ret)) {
			ret = 0;
		}
		return ret;
	}

	public static ulong ToULong(string str) {
		ulong ret;
		if (!ulong.TryParse(str, out ret)) {
			ret = 0;
		}
		return ret;
	}

	/// <summary>
	/// Each entry is written to the field named by its key, and keys must be strings or the cast
	/// throws. Entries are skipped when the value is null, TypeUtils.GetFieldEx finds no field, or
	/// the key is in ignore_keys. Values of another type go through ChangeType4Hashtable first.
	/// </summary>
	public static void SetProperty(object obj, Hashtable ht, Hashtable diff, List<string> ignore_keys = null) {
		if (obj == null || ht == null) {
			Log.LogError("params error! obj:{0}, ht:{1}", obj == null, ht == null);
			return;
		}

		var ot = obj.GetType();

		foreach (DictionaryEntry kv in ht) {
			var k = (string)kv.Key;
			var v = kv.Value;
			if (v == null) {continue;}
			var t = v.GetType();
			
			var fi = TypeUtils.GetFieldEx(ot, k);
			if (fi == null) {continue;}

			if (ignore_keys != null && ignore_keys.Contains(k)) {
				continue;
			}

			// .. 类型不同则尝试转换
			var ft = fi.FieldType;
			if (t != ft) {
				v = ConvertUtils.ChangeType4Hashtable(v, ft);
			}

			// The diff is taken before SetValue because it needs the old field value. Primitive
			// fields record new minus old, e.g. 10 to 15 gives diff[k] = 5.0, and nothing when the
			// values are equal; bool fields never record, since "True" does not parse as double.
			// Other fields are marked true whether or not they changed.
			if (diff != null) {
				if (ft.IsPrimitive) {
					// .. 数值类型是计算差异值
					double doldv, dnewv;
					if (double.TryParse(fi.GetValue(obj).ToString(), out doldv) 
					    && double.TryParse(v.ToString(), out dnewv) 
					    && doldv != dnewv) {
						diff[k] = dnewv - doldv;
					}
				} else {
					// .. 其它类型只是标记修改过
					diff[k] = true;
				}
			}

			fi.SetValue(obj, v);
		}
	}
	
	public static void SetProperty(object obj, Hashtable ht) {
		SetProperty(obj, ht, null);
	}
	

	/// <summary>
	/// Every value-type entry becomes a double multiplied by zoom_multi, e.g. 3 with zoom_multi 100
	/// becomes 300.0, and is then converted to the field type. Strings and tables pass through
	/// unscaled. No diff or ignore list is used.
	/// </summary>
	public static void SetProperty(object obj, Hashtable ht, int zoom_multi) {
		if (obj == null || ht == null) {
			Log.LogError("params error! obj:{0}, ht:{1}, diff:{2}", obj == null, ht == null, zoom_multi);
			return;
		}
		
		var ot = obj.GetType();

		foreach (DictionaryEntry kv in ht) {
			var k = (string)kv.Key;
			var v = kv.Value != null && kv.Value.GetType().IsValueType ? Convert.ToDouble(kv.Value) * zoom_multi : kv.Value;
			if (v == null) {continue;}
			var t = v.GetType();

			var fi = TypeUtils.GetFieldEx(ot, k);
			if (fi == null) {continue;}

			// .. 类型不同则尝试转换
			var ft = fi.FieldType;
			if (t != ft) {
				v = ConvertUtils.ChangeType4Hashtable(v, ft);
			}

			fi.SetValue(obj, v);
		}
	}

	/// <summary>
	/// A key returned twice by get_key_func makes Dictionary.Add throw ArgumentException.
	/// </summary>
	public static Dictionary<K, V> List2Dict<K, V>(List<V> list, Func<V, K> get_key_func) {
		var ret = new Dictionary<K, V>();
		foreach (var v in list) {
			ret.Add(get_key_func(v), v);
		}
		return ret;
	}

	/// <summary>
	/// Only public fields of the static type T are read, keyed by field name; properties are not
	/// included.
	/// </summary>
	public static Hashtable Object2Hashtable<T>(T from, bool is_0_no_add) {
		var ft = typeof(T);
		var ht = new Hashtable();

		foreach (FieldInfo fi in ft.GetFields()) {
			var v = fi.GetValue(from);
			if (v == null) {continue;}
			// Only a value type is tested, against its zero value; strings and classes are kept.
			if (is_0_no_add && v.GetType().IsValueType) {
				// E.g. int 0 and false are skipped while 1 and true are kept.
				if (v.Equals(CreateInstance(v.GetType()))) {
					continue;
				}
			}
			ht[fi.Name] = v;
		}

		return ht;
	}
}
