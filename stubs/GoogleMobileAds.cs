// A plain stand-in for the Google Mobile Ads plug-in, which does not run here: no network and no ad
// is shown. A load succeeds at once, and each call prints what the ad would do.
using System;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Bottom }

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class BannerView {
		string adUnitId;
		public BannerView (string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;
		public void LoadAd (AdRequest request) => Console.WriteLine ("ad: banner " + adUnitId + " loaded");
		public void Show () => Console.WriteLine ("ad: banner " + adUnitId + " shown");
		public void Hide () => Console.WriteLine ("ad: banner " + adUnitId + " hidden");
		public void Destroy () => Console.WriteLine ("ad: banner " + adUnitId + " destroyed");
	}

	public class InterstitialAd {
		string adUnitId;
		bool loaded;
		public InterstitialAd (string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd (AdRequest request) {
			loaded = true;
			Console.WriteLine ("ad: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded () => loaded;
		public void Show () => Console.WriteLine ("ad: interstitial " + adUnitId + " shown full screen");
	}
}
