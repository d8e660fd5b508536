// Stand-in for the Admob ads plug-in: no ad network, it keeps whether the banner shows and records what was asked.
using UnityEngine;

public class Admob : MonoBehaviour {

	public static bool admobBannerHidden;
	public static Admob bannerView;
	public static bool bannerShowing;

	// The banner is there and shows once the plug-in has started.
	void Start () {
		bannerView = this;
		bannerShowing = true;
		admobBannerHidden = false;
	}

	public static void hideBanner() {
		bannerShowing = false;
		Engine.Ask("banner hidden");
	}

	public static void showBanner() {
		bannerShowing = true;
		Engine.Ask("banner shown");
	}

	public static void ShowInterstitial() {
		Engine.Ask("interstitial shown");
	}
}
