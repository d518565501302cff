/*
 * Wraps the mobile ads client for a banner and interstitials; Awake publishes the latest instance
 * as Instance for other scripts. The banner is built and loaded on the first ShowBanner and reused
 * afterwards, while ShowInterstitial shows an ad only once RequestInterstitial has created and
 * loaded one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsScript : MonoBehaviour {
	public static GoogleMobileAdsScript Instance;
	public string bannerID;
	public string interstitialID;

	/// <summary>
	/// Static, as the banner stays on screen across scene loads until it is hidden.
	/// </summary>
	public static BannerView bannerView;
	[HideInInspector]
	public InterstitialAd interstitial;

	void Awake () {
		Instance = this;
	}

	public void ShowBanner () {
		if (bannerView == null) {
			bannerView = new BannerView (bannerID, AdSize.Banner, AdPosition.Bottom);
			bannerView.LoadAd (new AdRequest.Builder ().Build ());
		}
		bannerView.Show ();
	}

	public void HideBanner () {
		if (bannerView != null) {
			bannerView.Hide ();
		}
	}

	public void RequestInterstitial () {
		interstitial = new InterstitialAd (interstitialID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
