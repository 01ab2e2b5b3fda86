using UnityEngine;

namespace Spark
{
	/// <summary>
	/// Where the Spark UI gets its views (set through Assets.SetLoader).
	/// </summary>
	public interface ILoader
	{
		GameObject GetBundleObj(string config);
	}
}
