using System.Collections.Generic;
using SLua;

namespace Spark
{
	/// <summary>
	/// String-keyed values shared by the views of a UI.
	/// </summary>
	public class UIContext
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public UIContext()
		{
		}

		// Starts with the string keys of the table and their values.
		public UIContext(LuaTable table)
		{
			foreach (var pair in table)
				if (pair.key is string)
					values[(string)pair.key] = pair.value;
		}

		public object Get(string key)
		{
			object value;
			values.TryGetValue(key, out value);
			return value;
		}

		public bool TryGet(string key, out object value)
		{
			return values.TryGetValue(key, out value);
		}

		public void Set(string key, object value)
		{
			values[key] = value;
		}

		public void Remove(string key)
		{
			values.Remove(key);
		}

		public bool Contains(string key)
		{
			return values.ContainsKey(key);
		}
	}
}
