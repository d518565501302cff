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
		SceneManager.Register ("MainMenu", () => Program.MainMenu ());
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
	/// Runs frames of a tenth of a second for that many seconds, sending each the physics message
	/// while the receiver is active.
	/// </summary>
	public static void Run (float seconds, Component receiver = null, string message = null, object value = null) {
		for (int i = 0; i < Math.Round (seconds * 10); i++) {
			if (receiver && receiver.gameObject.activeInHierarchy) {
				receiver.gameObject.SendMessage (message, value);
			}
			PlayerLoop.Frame (0.1f);
		}
	}

	/// <summary>
	/// The player's bus, tagged Bus: child 0 holds the two door animators and the boarding point.
	/// </summary>
	public static Collider Bus () {
		Collider bus = Make<Collider> ("Bus");
		bus.gameObject.tag = "Bus";
		bus.gameObject.AddComponent<RCCCarControllerV2> ();
		bus.gameObject.AddComponent<RCCCarCameraConfig> ();
		GameObject doors = new GameObject ("Doors");
		doors.transform.SetParent (bus.transform);
		Make<Animator> ("Door1", doors);
		Make<Animator> ("Door2", doors);
		new GameObject ("Point").transform.SetParent (doors.transform);
		return bus;
	}
}
