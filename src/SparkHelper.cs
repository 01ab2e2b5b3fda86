using System;

/// <summary>
/// Hooks of the Spark framework: onReload asks the launchers to start the Lua code again.
/// </summary>
public static class SparkHelper
{
	public static event Action onReload;

	public static void Reload()
	{
		if (onReload != null)
			onReload();
	}
}
