// Stand-ins for the ad services the game calls: Unity Ads (UnityEngine.Advertisements), the AdMob plugin (admob)
// and StartApp. No ad is fetched or shown: each call says on the console what it did. Unity Ads is ready once
// initialised; an AdMob interstitial is ready once loaded and until it is shown.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize (string gameId, bool testMode)
		{
			initialized = true;
			Debug.Log ("Unity Ads: initialized " + gameId);
		}

		public static bool IsReady () => initialized;
		public static bool IsReady (string placement) => initialized;
		public static void Show () => Debug.Log ("Unity Ads: shows a video");
	}
}

namespace admob
{
	public enum AdSize { SmartBanner }
	public enum AdPosition { TOP_CENTER }

	public class Admob
	{
		static readonly Admob instance = new Admob ();
		bool interstitialLoaded;

		public static Admob Instance () => instance;
		public void setTesting (bool testing) => Debug.Log ("AdMob: testing " + testing);
		public void initAdmob (string bannerId, string interstitialId) => Debug.Log ("AdMob: initialized " + bannerId + ", " + interstitialId);
		public void showBannerRelative (AdSize size, AdPosition position, int marginY, string name) => Debug.Log ("AdMob: shows banner " + name + " (" + size + ", " + position + ")");
		public void removeBanner (string name) => Debug.Log ("AdMob: removes banner " + name);
		public bool isInterstitialReady () => interstitialLoaded;

		public void loadInterstitial ()
		{
			interstitialLoaded = true;
			Debug.Log ("AdMob: loads an interstitial");
		}

		public void showInterstitial ()
		{
			interstitialLoaded = false;
			Debug.Log ("AdMob: shows the interstitial");
		}
	}
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void init () => Debug.Log ("StartApp: initialized");
		public static void loadAd () => Debug.Log ("StartApp: loads an ad");
		public static void showAd () => Debug.Log ("StartApp: shows an ad");
		public static void showSplash () => Debug.Log ("StartApp: shows the splash");
	}
}
