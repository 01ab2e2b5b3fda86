/*
 * Keeps a lock-guarded set of names for data that has finished loading. WaitData yields until a
 * name is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class LoadDataState
{
	public const string ShareAssets = "ShareAssets";

	private static HashSet<string> _load_data_state = new HashSet<string>();

	public static bool IsLoaded(string state)
	{
		lock (_load_data_state)
			return _load_data_state.Contains(state);
	}

	public static void SetLoaded(string state)
	{
		Log.LogGameState("SetLoaded, state:{0}", state);

        lock (_load_data_state)
        {
            if (!_load_data_state.Contains(state))
                _load_data_state.Add(state);
        }
    }

    /// <summary>
    /// Returns without yielding if already loaded, and logs only when it actually waits.
    /// </summary>
    public static IEnumerator WaitData(string state)
	{
		if (!IsLoaded(state))
		{
			Log.LogGameState("WaitData, state:{0}", state);
			while (!IsLoaded(state))
				yield return null;
			Log.LogGameState("WaitData, done, state:{0}", state);
		}
	}
}
