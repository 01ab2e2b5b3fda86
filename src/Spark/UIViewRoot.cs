using SLua;
using UnityEngine;

namespace Spark
{
	/// <summary>
	/// The parent of the opened views.
	/// </summary>
	public class UIViewRoot : MonoBehaviour
	{
		// Builds the view named by openView.config (see Loader.Open) through the loader, under this
		// root; the table gets its gameObject and style and is returned.
		public LuaTable Open(LuaTable openView, int style)
		{
			GameObject go = Assets.loader.GetBundleObj(openView["config"] as string);
			go.transform.SetParent(transform, false);
			openView["gameObject"] = go;
			openView["style"] = style;
			return openView;
		}
	}
}
