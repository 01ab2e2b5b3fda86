using SLua;
using UnityEngine;
using UnityEngine.UI;

namespace Spark
{
	/// <summary>
	/// Where the Spark UI gets its views, images, sprites and prefabs (set through Assets.SetLoader).
	/// </summary>
	public interface ILoader
	{
		GameObject GetBundleObj(string config);
		void SetImage(GameObject go, string res_id);
		void SetImage(RawImage rawImage, string res_id);
		void SetImage(Image im, string res_id);
		Texture LoadImage(string res_id);
		Sprite LoadSprite(string atlasName, string sprite_name);
		void SetSprite(GameObject go, string atlasName, string sprite_name);
		void SetSprite(Image image, string atlasName, string sprite_name);
		GameObject LoadPrefab(string config);
		GameObject GetPrefab(string config);
		LuaTable Open(UIViewRoot viewRoot, LuaTable openView, int style);
	}
}
