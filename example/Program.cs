// Plays the engine's part at the start: registers the MainMenu scene, opens the first scene with
// BeforeMainMenu, runs a few frames through the stand-in's player loop and prints what a player sees.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {
	public static void Main () {
		SceneManager.Register ("MainMenu", () => MainMenu ());
		new GameObject ("BeforeMainMenu").AddComponent<BeforeMainMenu> ();
		for (int i = 0; i < 3; i++) {
			PlayerLoop.Frame (0.02f);
		}
		CanvasPanelHandler menu = CanvasPanelHandler.Instance;
		Console.WriteLine ("Scene: " + SceneManager.GetActiveScene ().name);
		Console.WriteLine ("Panel: " + (menu.MainMenu.activeSelf ? "main menu" : menu.LevelSelection.activeSelf ? "level selection" : "none"));
		Console.WriteLine ("Coins: " + menu.coins_Text.text);
	}

	/// <summary>
	/// The MainMenu scene: the canvas with what CanvasPanelHandler's Start and Update use, and the ads.
	/// </summary>
	public static CanvasPanelHandler MainMenu () {
		GameObject canvas = new GameObject ("Canvas");
		CanvasPanelHandler menu = canvas.AddComponent<CanvasPanelHandler> ();
		menu.MainMenu = Child ("MainMenu", canvas, false);
		menu.LevelSelection = Child ("LevelSelection", canvas, false);
		menu.soundToggle = Child ("SoundToggle", canvas, true).AddComponent<Toggle> ();
		menu.soundToggle.gameObject.AddComponent<Image> ();
		menu.toggleOn = new Sprite ();
		menu.toggleoff = new Sprite ();
		menu.coins_Text = Child ("Coins", canvas, true).AddComponent<Text> ();
		menu.ResultImage = Child ("ResultImage", canvas, true);
		Child ("ResultText", menu.ResultImage, true).AddComponent<Text> ();
		menu.rewardedAdID = "example-rewarded";
		GoogleMobileAdsScript ads = new GameObject ("GoogleMobileAds").AddComponent<GoogleMobileAdsScript> ();
		ads.bannerID = "example-banner";
		ads.interstitialID = "example-interstitial";
		return menu;
	}

	public static GameObject Child (string name, GameObject parent, bool active) {
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}
}
