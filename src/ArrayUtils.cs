/*
 * Extension and static helpers over arrays and lists: membership tests, copy-on-append growth,
 * bounds-checked reads with defaults or type conversion, integer averaging, repetition and
 * slicing, a set-style difference of two arrays, and de-duplicating list inserts. Several helpers
 * treat a null array as empty, but the two-array Add, SubArray and GetRandom index their inputs
 * directly. No helper changes an input array in place; growth always returns a fresh array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ArrayUtils
{
	public static bool Contains<T>(this T[] arr, T value)
    {
        if (arr == null)
            return false;

        // Array.IndexOf uses the default equality comparer, so a null value matches a null
        // element.
        return Array.IndexOf<T>(arr, value) >= 0;
    }

    public static bool Contains<T>(this T[] arr, Func<T, bool> func)
    {
        if (arr == null)
            return false;

        for (int i = 0, n = arr.Length; i < n; i++)
        {
            var it = arr[i];
            if (func(it))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Each call allocates an array one longer and copies every element, so appending n items one
    /// at a time costs O(n²). A null arr yields a one-element array.
    /// </summary>
    public static T[] Add<T>(this T[] arr, T value)
    {
		T[] new_array = null;
		if (arr != null) {
			new_array = new T[arr.Length + 1];
			Array.Copy(arr, new_array, arr.Length);
			new_array[arr.Length] = value;
		}
		else {
			new_array = new T[] { value };
		}

        return new_array;
    }

    /// <summary>
    /// Unlike the single-value Add, both arrays must be non-null. Example: {1,2} plus {3} copies
    /// arr2 starting at index 2, giving {1,2,3}.
    /// </summary>
    public static T[] Add<T>(this T[] arr1, T[] arr2)
    {
        int count = arr1.Length + arr2.Length;
        T[] arr = new T[count];
        Array.Copy(arr1, 0, arr, 0, arr1.Length);
        Array.Copy(arr2, 0, arr, arr1.Length, arr2.Length);

        return arr;
    }

    public static T SafeGet<T>(this T[] arr, int index)
    {
        if (arr == null || index < 0 || index >= arr.Length)
            return default(T);

        return arr[index];
    }

    public static T SafeGet<T>(this T[] arr, int index, T def_value)
    {
        if (arr == null || index < 0 || index >= arr.Length)
            return def_value;

        return arr[index];
    }

	public static T SafeGet<T>(this ArrayList list, int index)
	{
		if (list == null || index < 0 || index >= list.Count)
			return default(T);

		// Convert.ChangeType converts the stored object to T, so a boxed int can be read back as a
		// long. It throws if the element cannot be converted.
		return (T)Convert.ChangeType(list[index], typeof(T));
	}

	public static T2 SafeGet2<T1, T2>(this T1[] arr, int index)
	{
		if (arr == null || index < 0 || index >= arr.Length)
			return default(T2);

		return (T2)Convert.ChangeType(arr[index], typeof(T2));
	}

    public static int GetAvg(List<int> list)
    {
        // Returning 0 for an empty list keeps the division below from dividing by zero.
        if(list.Count == 0)
        {
            return 0;
        }

        int sum = 0;
        foreach(var i in list)
        {
            sum += i;
        }

        // Integer division truncates toward zero. Example: {1,2,2} sums to 5 and returns 1.
        return sum / list.Count;
    }

	public static T[] Duplicate<T>(T value, int count) where T : struct
	{
		var arr = new T[count];
		for (int i = 0; i < count; i++) {
			arr[i] = value;
		}
		return arr;
	}

	/// <summary>
	/// Copies count elements beginning at start, so start + count must not exceed arr.Length.
	/// </summary>
	public static T[] SubArray<T>(T[] arr, int start, int count)
	{
		var result = new T[count];
		for (int i = 0; i < count; i++) {
			result[i] = arr[start + i];
		}
		return result;
	}

	/// <summary>
	/// Elements only in arr2 go to add_list and elements only in arr1 go to remove_list, and either
	/// list stays null rather than empty. Empty arrays are first turned into null so they take the
	/// same branches. Example: arr1 {1,2} and arr2 {2,3} give remove {1} and add {3}.
	/// </summary>
	public static bool FindDiff<T>(T[] arr1, T[] arr2, out List<T> add_list, out List<T> remove_list) where T : struct
	{
		if (arr1 != null && arr1.Length == 0)
			arr1 = null;

		if (arr2 != null && arr2.Length == 0)
			arr2 = null;

		add_list = null;
		remove_list = null;

		if (arr1 == null && arr2 == null) {

		} else if (arr1 == null) {
			add_list = new List<T>(arr2);
		} else if (arr2 == null) {
			remove_list = new List<T>(arr1);
		} else {
			foreach (var v in arr1) {
				// This resolves to the T[] Contains extension above, a linear scan, so the diff
				// costs O(n·m). Repeated values in arr1 appear once per occurrence.
				if (!arr2.Contains(v)) {
					if (remove_list == null)
						remove_list = new List<T>();
					remove_list.Add(v);
				}
			}
			foreach (var v in arr2) {
				if (!arr1.Contains(v)) {
					if (add_list == null)
						add_list = new List<T>();
					add_list.Add(v);
				}
			}
		}

		// This compares references. Both lists are null only when nothing differs, so true means
		// at least one list was built.
		return add_list != remove_list;
	}

	public static void AddToList<T>(List<T> list, T value)
	{
		// A linear Contains keeps the list free of repeats, at O(n) per insert.
		if (!list.Contains(value)) {
			list.Add(value);
		}
	}

	public static void AddToList<T>(List<T> list, IEnumerable<T> values)
	{
		foreach (var v in values) {
			if (!list.Contains(v)) {
				list.Add(v);
			}
		}
	}

	public static bool IsEqual<T>(T[] arr, int index, T value)
	{
		// Length > index guards only the upper bound, so index must be non-negative.
		return arr != null && arr.Length > index && arr[index].Equals(value);
	}

    public static T GetRandom<T>(this T[] arr)
    {
		// Random.Range with int arguments excludes the upper bound, so every index from 0 to
		// Length-1 can be picked. An empty array fails on indexing.
		return arr[UnityEngine.Random.Range(0, arr.Length)];
    }
}
