using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class admobAds : MonoBehaviour {
	private InterstitialAd interstitial;
	private BannerView bannerView;
	private AdRequest request;

	/// <summary>
	/// Each call destroys the previous BannerView, if any, and creates a new one in its place.
	/// </summary>
	private void RequestBanner()
	{
		string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";

		if (bannerView != null) {
			bannerView.Destroy ();
		}
		bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		// Create an empty ad request.
		request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);

		// Create an empty ad request.
		request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	public void LoadBannerAd(){
		RequestBanner();
	}
	/// <summary>
	/// BannerShow and BannerHide need LoadBannerAd first, because bannerView is null until then.
	/// </summary>
	public void BannerShow(){
		bannerView.Show ();
	}
	public void BannerHide(){
		bannerView.Hide ();
	}


	public void loadFullScreeAd(){
		RequestInterstitial ();
	}
	/// <summary>
	/// loadFullScreeAd must run first, because interstitial is null before that. If the ad has not
	/// finished loading, this call does nothing.
	/// </summary>
	public void showFullScreenAd(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
}
