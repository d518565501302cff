// Stand-in for the mobile ad service's client (GoogleMobileAds.Api): no network, no ads drawn. An ad
// loads when its ad unit id is not empty; Show plays a loaded ad once, after which it must be
// loaded again.
using System;

namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class Reward : EventArgs {
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize ();
	}

	public enum AdPosition {
		Bottom
	}

	public class RewardBasedVideoAd {
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;

		public void LoadAd (AdRequest request, string adUnitId) {
			loaded = !string.IsNullOrEmpty (adUnitId);
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (loaded) {
				loaded = false;
				if (OnAdRewarded != null) {
					OnAdRewarded (this, new Reward ());
				}
			}
		}
	}

	/// <summary>
	/// What the interstitial and the banner share: an ad unit that loads when its id is not empty.
	/// </summary>
	public class AdUnit {
		string adUnitId;
		protected bool loaded;
		public bool shown;

		protected AdUnit (string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			loaded = !string.IsNullOrEmpty (adUnitId);
		}
	}

	public class InterstitialAd : AdUnit {
		public InterstitialAd (string adUnitId) : base (adUnitId) {
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			shown = loaded;
			loaded = false;
		}
	}

	public class BannerView : AdUnit {
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) : base (adUnitId) {
		}

		public void Show () {
			shown = loaded;
		}

		public void Hide () {
			shown = false;
		}
	}
}
