namespace Spark
{
	/// <summary>
	/// The loader the Spark UI loads through.
	/// </summary>
	public static class Assets
	{
		public static ILoader loader { get; private set; }

		public static void SetLoader(ILoader value)
		{
			loader = value;
		}

		// The loader's bundles come from resource.BundleManager: its caches let go of them, so a
		// reload loads them again.
		public static void UnloadAssetBundles()
		{
			resource.BundleManager.ClearCache(false);
		}
	}
}
