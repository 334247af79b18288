// Stand-in for AppLovin (AppLovin): ads load on request and show by printing; its events go by
// SendMessage to onAppLovinEventReceived on the GameObject named in SetUnityAdListener. The host
// may switch Ready off.
using UnityEngine;

public static class AppLovin
{
	/// <summary>Set by the host: whether AppLovin has ads to show.</summary>
	public static bool Ready = true;

	static string listener;
	static bool interstitial;
	static bool rewarded;

	internal static void Reset()
	{
		Ready = true;
		listener = null;
		interstitial = false;
		rewarded = false;
	}

	public static void SetUnityAdListener(string gameObjectName)
	{
		listener = gameObjectName;
	}

	public static void InitializeSdk()
	{
	}

	static void Send(string ev)
	{
		GameObject target = GameObject.Find(listener);
		if (target != null)
		{
			target.SendMessage("onAppLovinEventReceived", ev);
		}
	}

	public static void PreloadInterstitial()
	{
		interstitial = true;
		Send("LOADEDINTER");
	}

	public static bool HasPreloadedInterstitial() => interstitial && Ready;

	public static void ShowInterstitial()
	{
		interstitial = false;
		Debug.Log("AppLovin shows an interstitial");
		Send("HIDDENINTER");
	}

	public static void LoadRewardedInterstitial()
	{
		rewarded = true;
		Send("LOADEDREWARDED");
	}

	public static bool IsIncentInterstitialReady() => rewarded && Ready;

	public static void ShowRewardedInterstitial()
	{
		rewarded = false;
		Debug.Log("AppLovin shows a rewarded ad");
		Send("REWARDAPPROVEDINFO");
		Send("HIDDENREWARDED");
	}
}
