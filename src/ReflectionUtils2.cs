/*
 * Reads and writes fields by name through reflection, returning null or a default when the object
 * or field is missing.
 */
using System;
using System.Reflection;

public static class ReflectionUtils2
{
	/// <summary>
	/// Instance lookup on the runtime type finds public fields and inherited public fields, but not
	/// private fields declared on base classes.
	/// </summary>
	public static object GetFieldValue(this object obj, string field_name)
	{
		if (obj != null)
		{
			var t = obj.GetType();
			var field = t.GetField(field_name, BindingFlags.Public
				| BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null)
				return field.GetValue(obj);
		}
		return null;
	}

	/// <summary>
	/// The (T) cast throws InvalidCastException if the stored value is not a T. Only a missing
	/// object or field yields dft_value.
	/// </summary>
	public static T GetFieldValue<T>(this object obj, string field_name, T dft_value)
	{
		if (obj != null)
		{
			var t = obj.GetType();
			var field = t.GetField(field_name, BindingFlags.Public
				| BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null)
				return (T)field.GetValue(obj);
		}
		return dft_value;
	}

	public static void SetFieldValue(this object obj, string field_name, object value)
	{
		if (obj != null)
		{
			var t = obj.GetType();
			var field = t.GetField(field_name, BindingFlags.Public
				| BindingFlags.NonPublic | BindingFlags.Instance);
			if (field != null)
				field.SetValue(obj, value);
		}
	}

	/// <summary>
	/// Static lookup, so GetValue takes null as the target.
	/// </summary>
	public static T GetStaticField<T>(Type t, String name, T dft_value)
	{
		var field = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		if (field != null)
		{
			return (T)field.GetValue(null);
		}
		return dft_value;
	}
}
