/*
 * Resets shared state, loads scenes and finds their objects by name for the tests. Tests run one
 * at a time because PlayerPrefs, Time.timeScale, the quit flag and the loaded scene are shared
 * static state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes afresh and reaches their objects, as the program does.</summary>
static class Play {
	public static GameObject Enemy;

	public static void Load(string scene) {
		// Wipes stored values and restores time and the quit flag, so no test sees what an earlier
		// one left.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Host.quitRequested = false;
		Scenes.Register();
		Host.Load(scene);
	}

	/// <summary>
	/// An object name that is not found makes this throw NullReferenceException, because
	/// GetComponent is called on null.
	/// </summary>
	public static T Get<T>(string objectName) where T : class => GameObject.Find(objectName).GetComponent<T>();
	public static string Text(string objectName) => Get<UnityEngine.UI.Text>(objectName).text;
	public static GameObject Player => GameObject.Find("2D Character");
	public static GameAttribute State => GameAttribute.instance;

	/// <summary>The Game scene with no enemies falling; the player stands still unless running.</summary>
	public static void Game(bool running = false, System.Action setUp = null) {
		Load("Game");
		setUp?.Invoke();
		// A speed of -1 keeps the player standing.
		if (!running) Get<Platformer2DUserControl>("2D Character").speed = -1;
		// The spawner's first prefab is kept for Drop, then the spawner is switched off so that
		// nothing falls unasked.
		Enemy = Get<SpawnScript>("Spawner").obj[0];
		GameObject.Find("Spawner").SetActive(false);
		Host.RunFrames(5);
	}

	public static GameObject Drop(GameObject prefab, Vector3 at) => (GameObject)Object.Instantiate(prefab, at, Quaternion.identity);

	/// <summary>
	/// Captures standard error while act runs and puts the old writer back even if act throws.
	/// </summary>
	public static string Log(System.Action act) {
		TextWriter err = System.Console.Error;
		var log = new StringWriter();
		System.Console.SetError(log);
		try { act(); } finally { System.Console.SetError(err); }
		return log.ToString();
	}
}
