/*
 * Drives the menu scene's panels: main menu, level selection, loading, settings and bus selection.
 * It also manages mute, the control scheme, bus unlocking and rewarded-video ads. Start opens the
 * panel chosen by the static levelPanelOn and applies the static mute. It also subscribes to the
 * reward event, which OnDestroy removes again. Coins, the chosen level, bus and control, and
 * unlocked buses all live in PlayerPrefs, where the game scenes read some of them back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasPanelHandler : MonoBehaviour {

	public GameObject MainMenu;
	public GameObject LevelSelection;
	public GameObject loadingPanel;
	public GameObject settingPanel;
	public GameObject busSelectionPanel;
	public static CanvasPanelHandler Instance;
	public Toggle soundToggle;
	public static bool levelPanelOn;

	public static bool mute;

	public GameObject buttons;
	public GameObject steering;
	public GameObject tilt;

	public Sprite toggleOn;
	public Sprite toggleoff;

	public GameObject[] vehicles;

	Color32 selectedColor;
	Color32 unSelectedColor;

	public Text coins_Text;
	private int counter;

	GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
	public string rewardedAdID;
	public GameObject ResultImage;
	private bool AdhasShown;

	void Start(){
		PlayerPrefs.GetInt ("Coins", 0);
		// ButtonScript reaches this component through Instance, so it is only valid once Start has
		// run.
		Instance = this;
		Time.timeScale = 1;
		// levelPanelOn is static and is set by ButtonScript just before it loads this scene.
		if (levelPanelOn == false) {
			MainMenu.gameObject.SetActive (true);
		} else {
			LevelSelection.gameObject.SetActive (true);
		}

		// Orange marks the chosen control button and white marks the others.
		selectedColor = new Color32 (255, 180, 0, 255);
		unSelectedColor = new Color32 (255, 255, 255, 255);

		counter = 1;
		// mute is static, so it survives scene loads and is applied again on each start.
		if (mute == false) {
			AudioListener.volume = 1f;
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleOn;
			soundToggle.isOn = true;
		} else {
			AudioListener.volume = 0f;
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleoff;
			soundToggle.isOn = false;
		}

		AdhasShown = false;
		// RewardBasedVideoAd.Instance is a shared singleton. The handler attached below is
		// therefore detached in OnDestroy, so a destroyed menu does not receive rewards.
		rewardBasedVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
		ResultImage.SetActive(false);
		RequestRewardBasedVideo();

		// Called when the user should be rewarded for watching a video.
		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

		GoogleMobileAdsScript.Instance.ShowBanner ();
	}

	void OnDestroy(){
		if (rewardBasedVideo != null) {
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		}
	}

	void Update(){
		// The coin label is refreshed from PlayerPrefs every frame.
		coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString();
	}

	public void PlayLevel (int n) {
		// The game scene reads "Level" back, for example in BusStop, LevelComplete and
		// GameOverAndCompleteHandler.
		PlayerPrefs.SetInt ("Level", n);
		LevelSelection.SetActive (false);
		loadingPanel.SetActive (true);

	}

	public void mainMenu () {
		LevelSelection.SetActive (false);
		settingPanel.SetActive (false);
		busSelectionPanel.SetActive (false);
		loadingPanel.SetActive (false);
		MainMenu.SetActive (true);
	}

	public void settings () {
		settingPanel.SetActive (true);
		// The panel stays active; closing only sets the Animator's "off" flag to true.
		settingPanel.GetComponent<Animator> ().SetBool ("off", false);
	}

	public void settingsClose () {
		settingPanel.GetComponent<Animator> ().SetBool ("off", true);
	}

	public void OnSoundToggle(bool value){
		if (value) {
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleOn;
			AudioListener.volume = 1f;
			mute = false;
		} else {
			soundToggle.GetComponentInChildren<Image> ().sprite = toggleoff;
			AudioListener.volume = 0f;
			mute = true;
		}
	}

	public void buttonControl () {
		// GameOverAndCompleteHandler checks for "steering" to switch the steering wheel input off
		// and on.
		PlayerPrefs.SetString ("control", "button");
		buttons.GetComponent<Image> ().color = selectedColor;
		tilt.GetComponent<Image> ().color = unSelectedColor;
		steering.GetComponent<Image> ().color = unSelectedColor;
	}

	public void SteeringControl () {
		PlayerPrefs.SetString ("control", "steering");
		buttons.GetComponent<Image> ().color = unSelectedColor;
		tilt.GetComponent<Image> ().color = unSelectedColor;
		steering.GetComponent<Image> ().color = selectedColor;

	}

	public void TiltControl () {
		PlayerPrefs.SetString ("control", "tilt");
		buttons.GetComponent<Image> ().color = unSelectedColor;
		tilt.GetComponent<Image> ().color = selectedColor;
		steering.GetComponent<Image> ().color = unSelectedColor;
	}

	public void NextWeapon(GameObject next){
		// The button object's name must parse as a 1-based number, so a button named "2" shows
		// vehicles[1].
		vehicles[(int.Parse(next.name) -1)].SetActive(true);
		next.SetActive (true);
	}

	public void thisWeapon(GameObject th){
		vehicles[(int.Parse(th.name) -1)].SetActive (false);
		th.SetActive(false);
	}

	public void PrevWeapon(GameObject prev){
		vehicles [(int.Parse(prev.name) -1)].SetActive (true);
		prev.SetActive(true);
	}

	public void SelectWeapon(GameObject  thisButton){
		// The chosen bus id is the parent's name parsed as an int.
		PlayerPrefs.SetInt ("BusSelected", int.Parse(thisButton.transform.parent.gameObject.name));
		LevelSelection.SetActive(true);
		settingPanel.SetActive (false);
		busSelectionPanel.SetActive(false);
	}
		
	public void BuyWeapon(GameObject buyButton){
		// The price is read from the button's own text. For example, 500 coins and a price of 300
		// leave 200 coins, and the parent's name is stored as "Unlocked". With fewer coins than
		// the price, nothing changes.
		int requiredCoins = int.Parse(buyButton.GetComponent<Text> ().text);

		if (PlayerPrefs.GetInt ("Coins", 0) < requiredCoins) {
			return;
		}
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) - requiredCoins);
		PlayerPrefs.SetString(buyButton.transform.parent.gameObject.name, "Unlocked");
		coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
		buyButton.gameObject.SetActive(false);
		// GameObject.Find returns an active object named "Select", whose Image is re-enabled.
		GameObject.Find ("Select").GetComponent<Image> ().enabled = true;
	}
		

	public void ShowRewardedAd(){
		RequestRewardBasedVideo ();
		ShowRewardedVideoAds();
	}

	public void RequestRewardBasedVideo()
	{
		this.rewardBasedVideo.LoadAd(new GoogleMobileAds.Api.AdRequest.Builder().Build(), this.rewardedAdID);
	}

	public void ShowRewardedVideoAds(){
		// If an ad is loaded it is shown and the next one is requested. Otherwise a message is
		// shown for two seconds.
		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
			RequestRewardBasedVideo ();
		} else {
			ResultImage.SetActive(true);
			ResultImage.GetComponentInChildren<Text> ().text = "Sorry, the ad  is   not  available";
			Invoke ("Setoff", 2f);
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender,GoogleMobileAds.Api.Reward args)
	{
		ResultImage.SetActive(true);
		ResultImage.GetComponentInChildren<Text> ().text = "Great, you have been rewarded with 250 coins";
		Invoke ("Setoff", 2f);
		// Each reward adds 250 coins.
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins", 0) + 250);
		coins_Text.text = PlayerPrefs.GetInt ("Coins", 0).ToString ();
	}

	void Setoff()
	{
		ResultImage.SetActive(false);
		AdhasShown = false;
	}
}
