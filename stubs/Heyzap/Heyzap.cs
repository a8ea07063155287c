// Stand-in for the Heyzap ads plug-in. Not an ad service: no network, nothing is shown.
// Does: HZIncentivizedAd.Fetch readies one rewarded video, Show uses it up and tells the display
// listener "incentivized_result_complete"; interstitial and banner calls only log what they'd do.
using UnityEngine;

namespace Heyzap
{
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static bool ready;
		private static AdDisplayListener listener;

		public static void Fetch()
		{
			ready = true;
		}

		public static bool IsAvailable()
		{
			return ready;
		}

		public static void Show()
		{
			if (!ready)
				return;
			ready = false;
			if (listener != null)
				listener("incentivized_result_complete", "");
		}

		public static void SetDisplayListener(AdDisplayListener displayListener)
		{
			listener = displayListener;
		}
	}

	public static class HZInterstitialAd
	{
		public static void Show()
		{
			Debug.Log("Heyzap stand-in: would show an interstitial ad");
		}
	}

	public static class HZBannerAd
	{
		public static void Hide()
		{
			Debug.Log("Heyzap stand-in: would hide the banner ad");
		}
	}
}
