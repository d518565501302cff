/*
 * Tests of the main menu. Each fact builds the menu through Menu or creates components directly,
 * calls the menu and button handlers, advances time with Run, and then checks PlayerPrefs keys,
 * active flags, sprites, colours and texts. The fields menu and buttons are set only by Menu, so
 * any fact that uses them calls Menu first. PlayerPrefs and the static CanvasPanelHandler.mute
 * carry values from one call to the next within a fact.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>
	/// Handler under test, first from Program.MainMenu and later re-read from
	/// CanvasPanelHandler.Instance.
	/// </summary>
	CanvasPanelHandler menu;
	/// <summary>
	/// Button handler whose clicks drive the menu's panels.
	/// </summary>
	ButtonScript buttons;

	/// <summary>
	/// The start's MainMenu scene, with the panels and buttons the menu's clicks use.
	/// </summary>
	void Menu () {
		menu = Program.MainMenu ();
		// The settings panel needs an Animator because the settings fact reads its off bool.
		menu.settingPanel = Make<Animator> ("Settings", menu.gameObject).gameObject;
		menu.busSelectionPanel = Program.Child ("BusSelection", menu.gameObject, false);
		menu.loadingPanel = Program.Child ("Loading", menu.gameObject, false);
		menu.buttons = Make<Image> ("Buttons").gameObject;
		menu.steering = Make<Image> ("Steering").gameObject;
		menu.tilt = Make<Image> ("Tilt").gameObject;
		buttons = Make<ButtonScript> ();
		// Lets the start-up code run before any assertion looks at the menu.
		Run (0.1f);
	}

	[Fact]
	public void StartClearsPanelAndLoadsMainMenu () {
		// A non-zero value is stored first so the fact can see it reset to 0.
		PlayerPrefs.SetInt ("Panel", 3);
		Make<BeforeMainMenu> ();
		Run (0.1f);
		// The default of -1 tells a missing key apart from a stored 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("Panel", -1));
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void MenuOpensMainPanelOrLevelSelectionAfterNext () {
		PlayerPrefs.SetInt ("Coins", 70);
		Menu ();
		Assert.True (menu.MainMenu.activeSelf);
		Assert.False (menu.LevelSelection.activeSelf);
		Assert.Equal (1, AudioListener.volume);
		Assert.Same (menu.toggleOn, menu.soundToggle.GetComponent<Image> ().sprite);
		Assert.True (menu.soundToggle.isOn);
		Assert.Equal ("70", menu.coins_Text.text);
		// Coins change after start-up, and after 0.1 s the text shows 90, so the text is refreshed
		// from PlayerPrefs and not only set once.
		PlayerPrefs.SetInt ("Coins", 90);
		Run (0.1f);
		Assert.Equal ("90", menu.coins_Text.text);
		Assert.True (GoogleMobileAdsScript.bannerView.shown);
		Assert.True (RewardBasedVideoAd.Instance.IsLoaded ());

		// Mute is set before Next so the menu that follows can be checked for muted sound and the
		// off sprite.
		CanvasPanelHandler.mute = true;
		buttons.Next ();
		Run (0.1f);
		// The reference is re-read from the static Instance so that the checks below look at the
		// current handler, not the one Menu built.
		menu = CanvasPanelHandler.Instance;
		Assert.False (menu.MainMenu.activeSelf);
		Assert.True (menu.LevelSelection.activeSelf);
		Assert.Equal (0, AudioListener.volume);
		Assert.Same (menu.toggleoff, menu.soundToggle.GetComponent<Image> ().sprite);
		Assert.False (menu.soundToggle.isOn);
	}

	[Fact]
	public void SettingsPanelSoundAndControlStyle () {
		Menu ();
		buttons.Setting ();
		Assert.True (menu.settingPanel.activeSelf);
		Assert.False (menu.settingPanel.GetComponent<Animator> ().bools["off"]);
		menu.settingsClose ();
		Assert.True (menu.settingPanel.GetComponent<Animator> ().bools["off"]);

		// Turning sound off and then on switches the volume between 0 and 1, the mute flag and the
		// toggle sprite together.
		menu.OnSoundToggle (false);
		Assert.Equal (0, AudioListener.volume);
		Assert.True (CanvasPanelHandler.mute);
		Assert.Same (menu.toggleoff, menu.soundToggle.GetComponent<Image> ().sprite);
		menu.OnSoundToggle (true);
		Assert.Equal (1, AudioListener.volume);
		Assert.False (CanvasPanelHandler.mute);
		Assert.Same (menu.toggleOn, menu.soundToggle.GetComponent<Image> ().sprite);

		// Only the chosen control is orange. Each switch turns the image of the previous choice
		// back to white.
		Color32 orange = new Color32 (255, 180, 0, 255), white = new Color32 (255, 255, 255, 255);
		menu.buttonControl ();
		Assert.Equal ("button", PlayerPrefs.GetString ("control"));
		Assert.Equal (orange, menu.buttons.GetComponent<Image> ().color);
		menu.SteeringControl ();
		Assert.Equal ("steering", PlayerPrefs.GetString ("control"));
		Assert.Equal (orange, menu.steering.GetComponent<Image> ().color);
		Assert.Equal (white, menu.buttons.GetComponent<Image> ().color);
		menu.TiltControl ();
		Assert.Equal ("tilt", PlayerPrefs.GetString ("control"));
		Assert.Equal (orange, menu.tilt.GetComponent<Image> ().color);
		Assert.Equal (white, menu.steering.GetComponent<Image> ().color);
	}

	[Fact]
	public void BusSelectionShowsBusesByNameAndStoresTheChoice () {
		Menu ();
		buttons.busParent = Program.Child ("Buses", menu.gameObject, false);
		// Two buses, with only the first one active at the start.
		menu.vehicles = new[] { Program.Child ("Bus1", buttons.busParent, true), Program.Child ("Bus2", buttons.busParent, false) };
		GameObject one = Program.Child ("1", menu.gameObject, true), two = Program.Child ("2", menu.gameObject, false);
		buttons.Play ();
		Assert.True (menu.busSelectionPanel.activeSelf);
		Assert.True (buttons.busParent.activeSelf);
		// After moving to two and then calling thisWeapon with one, bus 2 and object two stay
		// shown while bus 1 and object one are hidden.
		menu.NextWeapon (two);
		menu.thisWeapon (one);
		Assert.True (menu.vehicles[1].activeSelf && two.activeSelf);
		Assert.False (menu.vehicles[0].activeSelf || one.activeSelf);
		menu.PrevWeapon (one);
		Assert.True (menu.vehicles[0].activeSelf && one.activeSelf);
		// The Select object sits under the object named 2, and BusSelected is then expected to be
		// 2. Level selection opens in place of bus selection.
		menu.SelectWeapon (Program.Child ("Select", two, true));
		Assert.Equal (2, PlayerPrefs.GetInt ("BusSelected"));
		Assert.True (menu.LevelSelection.activeSelf);
		Assert.False (menu.busSelectionPanel.activeSelf);
	}

	[Fact]
	public void BuyingABusTakesItsPriceUnlessTooFewCoins () {
		Menu ();
		GameObject bus = Program.Child ("3", menu.gameObject, true);
		Image select = Make<Image> ("Select", bus);
		select.enabled = false;
		Text price = Make<Text> ("Buy", bus);
		price.text = "300";
		// With 299 coins against a price of 300, the purchase is refused: coins stay the same, key
		// "3" stays empty and Buy stays shown.
		PlayerPrefs.SetInt ("Coins", 299);
		menu.BuyWeapon (price.gameObject);
		Assert.Equal (299, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("", PlayerPrefs.GetString ("3"));
		Assert.True (price.gameObject.activeSelf);

		// With 500 coins the purchase goes through: 500 − 300 leaves 200. Key "3" becomes
		// Unlocked, Buy is hidden and Select is enabled.
		PlayerPrefs.SetInt ("Coins", 500);
		menu.BuyWeapon (price.gameObject);
		Assert.Equal (200, PlayerPrefs.GetInt ("Coins"));
		Assert.Equal ("Unlocked", PlayerPrefs.GetString ("3"));
		Assert.Equal ("200", menu.coins_Text.text);
		Assert.False (price.gameObject.activeSelf);
		Assert.True (select.enabled);
	}

	[Fact]
	public void LevelSelectionUnlocksIconsAndPlaysALevel () {
		// With 2 stored, the level-2 icon is opened and the level-3 icon stays locked.
		PlayerPrefs.SetInt ("BussLevelCompleted", 2);
		Menu ();
		LevelIconController[] icons = new LevelIconController[3];
		for (int i = 0; i < 3; i++) {
			icons[i] = Make<LevelIconController> ("Level" + (i + 1), menu.LevelSelection);
			icons[i].level = i + 1;
			icons[i].gameObject.AddComponent<Button> ().enabled = false;
			// Text is added before Lock so that GetChild(1) in the checks below is the lock.
			Program.Child ("Text", icons[i].gameObject, true);
			Program.Child ("Lock", icons[i].gameObject, true);
		}
		menu.LevelSelection.SetActive (true);
		Run (0.1f);
		Assert.True (icons[1].GetComponent<Button> ().enabled);
		Assert.False (icons[1].transform.GetChild (1).gameObject.activeSelf);
		Assert.False (icons[2].GetComponent<Button> ().enabled);
		Assert.True (icons[2].transform.GetChild (1).gameObject.activeSelf);

		// Playing a level stores its number and swaps level selection for the loading panel.
		// mainMenu then goes back.
		menu.PlayLevel (2);
		Assert.Equal (2, PlayerPrefs.GetInt ("Level"));
		Assert.False (menu.LevelSelection.activeSelf);
		Assert.True (menu.loadingPanel.activeSelf);
		menu.mainMenu ();
		Assert.False (menu.loadingPanel.activeSelf);
		Assert.True (menu.MainMenu.activeSelf);
	}

	[Fact]
	public void RewardedAdPaysOrSaysNotAvailable () {
		Menu ();
		GameObject result = menu.ResultImage;
		menu.ShowRewardedAd ();
		Assert.Equal (250, PlayerPrefs.GetInt ("Coins"));
		Assert.True (result.activeSelf);
		Assert.StartsWith ("Great", result.GetComponentInChildren<Text> ().text);
		// After 2.1 s the result image has hidden itself.
		Run (2.1f);
		Assert.False (result.activeSelf);

		// With an empty ad id, no reward is paid: coins stay at 250 and the not-available message
		// is shown.
		menu.rewardedAdID = "";
		menu.ShowRewardedAd ();
		Assert.Equal (250, PlayerPrefs.GetInt ("Coins"));
		Assert.True (result.activeSelf);
		Assert.Contains ("not  available", result.GetComponentInChildren<Text> ().text);
	}

	[Fact]
	public void RateUsMoreAppsAndQuit () {
		// Made without Menu, because these handlers only record the URL they open or the quit
		// request.
		ButtonScript b = Make<ButtonScript> ();
		b.RateUs ();
		Assert.Contains ("details?id=", Application.openedURL);
		b.MoreApps ();
		Assert.Contains ("dev?id=", Application.openedURL);
		b.Quit ();
		Assert.True (Application.quitCalled);
	}
}
