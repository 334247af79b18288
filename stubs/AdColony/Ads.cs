// Stand-in for AdColony (AdColony): a requested ad is answered through OnRequestInterstitial on
// the next frame, unless the host switches Ready off; showing it prints and raises OnRewardGranted.
using System;
using UnityEngine;

namespace AdColony
{
	public enum AdOrientationType
	{
		AdColonyOrientationPortrait,
		AdColonyOrientationLandscape,
		AdColonyOrientationAll
	}

	public class AppOptions
	{
		public AdOrientationType AdOrientation { get; set; }
	}

	public class AdOptions
	{
		public bool ShowPrePopup { get; set; }

		public bool ShowPostPopup { get; set; }
	}

	public class InterstitialAd
	{
		public string ZoneId { get; internal set; }
	}

	public static class Ads
	{
		/// <summary>Set by the host: whether AdColony fills a request.</summary>
		public static bool Ready = true;

		public static event Action<InterstitialAd> OnRequestInterstitial;

		/// <summary>Zone, success, reward name, reward amount.</summary>
		public static event Action<string, bool, string, int> OnRewardGranted;

		internal static void Reset()
		{
			Ready = true;
			OnRequestInterstitial = null;
			OnRewardGranted = null;
		}

		public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
		{
		}

		public static void RequestInterstitialAd(string zoneId, AdOptions adOptions)
		{
			Engine.nextFrame.Add(() =>
			{
				if (Ready)
				{
					OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
				}
			});
		}

		public static void ShowAd(InterstitialAd ad)
		{
			Debug.Log("AdColony shows rewarded ad " + ad.ZoneId);
			OnRewardGranted?.Invoke(ad.ZoneId, true, "reward", 1);
		}
	}
}
