// Stand-in for the ads service: it prints what it would show and keeps the banner's state.
using UnityEngine;

public static class Ads
{
	public static bool bannerVisible;

	public static void ShowInterstitial() { Debug.Log("[ads] interstitial"); }
	public static void ShowMoreGames() { Debug.Log("[ads] more games"); }
	public static void ShowBanner() { bannerVisible = true; Debug.Log("[ads] banner shown"); }
	public static void HideBanner() { bannerVisible = false; Debug.Log("[ads] banner hidden"); }
}
