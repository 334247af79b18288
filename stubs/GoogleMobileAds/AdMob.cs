// Stand-in for AdMob (GoogleMobileAds.Api): an interstitial loads on request and shows by
// printing, raising OnAdOpening and then OnAdClosed; the host may switch Ready off.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;

			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		/// <summary>Set by the host: whether AdMob has an ad to fill.</summary>
		public static bool Ready = true;

		readonly string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded() => loaded && Ready;

		public void Show()
		{
			if (!IsLoaded())
			{
				return;
			}
			loaded = false;
			Debug.Log("AdMob shows interstitial " + adUnitId);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
		}
	}

	public class BannerView
	{
		public void Show() => Debug.Log("AdMob shows a banner");

		public void Hide()
		{
		}
	}

	public class NativeExpressAdView
	{
		public void Show() => Debug.Log("AdMob shows a native ad");

		public void Hide()
		{
		}
	}
}
