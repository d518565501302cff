using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Resets the engine's and the scripts' static state, and builds objects as a scene holds them.
/// </summary>
public class GameTest {
	public GameTest () {
		SceneManager.LoadScene ("Test");
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		CanvasPanelHandler.levelPanelOn = false;
		CanvasPanelHandler.mute = false;
		CityBusStop.BusOnStop = false;
		TourBusScript.triggercheck = false;
	}

	public static T Make<T> (string name = "object", GameObject parent = null) where T : Component, new() {
		GameObject g = new GameObject (name);
		if (parent != null) {
			g.transform.SetParent (parent.transform);
		}
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Runs frames of a tenth of a second for that many seconds.
	/// </summary>
	public static void Run (float seconds) {
		for (int i = 0; i < Math.Round (seconds * 10); i++) {
			PlayerLoop.Frame (0.1f);
		}
	}
}
