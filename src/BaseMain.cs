/*
 * Plugin entry that initialises BaseApp first and then starts the base asset loading.
 */
using UnityEngine;
using resource;

class BaseMain : IGamePlugin {
	public void Start() {
		Log.LogGameState("BaseMain.Start");

		BaseApp.Init();
		BaseMM.base_loader.StartBase();
	}
}
