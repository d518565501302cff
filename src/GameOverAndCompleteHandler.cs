/*
 * Acts as the game scene's singleton for pausing, losing and finishing. Each of those sets time
 * scale and volume to 0, shows its panel, and turns off steering-wheel input when the stored
 * control is "steering". They then show an ad. Resume undoes the pause. Start requests an
 * interstitial and hides the banner shown in the menu.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
public class GameOverAndCompleteHandler : MonoBehaviour {
	public GameObject GameOver;
	public GameObject PausePanel;
	public GameObject LevelComplete;
	public static GameOverAndCompleteHandler Instance;
	public GameObject timer;
	public GameObject coins_icon;
	bool check;

	void Start () {
		Instance = this;
		check = true;
		GoogleMobileAdsScript.Instance.RequestInterstitial ();

		GoogleMobileAdsScript.Instance.HideBanner ();
	}

	public void GameOverFunc () {
		timer.gameObject.SetActive (false);
		coins_icon.SetActive (false);
		Time.timeScale = 0;
		GameOver.gameObject.SetActive (true);
		AudioListener.volume = 0;
		if (PlayerPrefs.GetString ("control") == "steering") {
			RCCCarControllerV2.Instance.steeringWheelControl = false;
		}
		// A Unity Ads video is shown if one is ready; otherwise an AdMob interstitial is requested
		// and shown at once.
		if (Advertisement.IsReady ()) {
			Advertisement.Show ();
		} else {
			GoogleMobileAdsScript.Instance.RequestInterstitial ();
			GoogleMobileAdsScript.Instance.ShowInterstitial ();
		}
	}

	public void PausePanelFunc () {
		timer.gameObject.SetActive (false);
		coins_icon.SetActive (false);
		Time.timeScale = 0;
		PausePanel.gameObject.SetActive (true);
		AudioListener.volume = 0;
		if (PlayerPrefs.GetString ("control") == "steering") {
			RCCCarControllerV2.Instance.steeringWheelControl = false;
		}

		GoogleMobileAdsScript.Instance.RequestInterstitial ();
		GoogleMobileAdsScript.Instance.ShowInterstitial ();
	}

	public void LevelCompleteFunc () {
		Time.timeScale = 0;
		this.LevelComplete.gameObject.SetActive (true);
		AudioListener.volume = 0;
		if (PlayerPrefs.GetString ("control") == "steering") {
			RCCCarControllerV2.Instance.steeringWheelControl = false;
		}
		GoogleMobileAdsScript.Instance.RequestInterstitial ();
		GoogleMobileAdsScript.Instance.ShowInterstitial ();
	}

	public void Resume () {
		// The timer comes back only on levels below 16.
		if (PlayerPrefs.GetInt ("Level") < 16) {
			timer.gameObject.SetActive (true);
		}
		coins_icon.SetActive (true);
		Time.timeScale = 1;
		Instance.PausePanel.gameObject.SetActive (false);
		// Volume is restored from the menu's mute setting because pausing forced it to 0.
		if (CanvasPanelHandler.mute == false) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		if (PlayerPrefs.GetString ("control") == "steering") {
			RCCCarControllerV2.Instance.steeringWheelControl = true;
		}
	}
}
