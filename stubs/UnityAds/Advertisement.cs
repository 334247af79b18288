// Stand-in for Unity Ads (UnityEngine.Advertisements): ready once initialized unless the host
// switches Ready off; showing prints and answers the callback with Result (Finished unless set).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Set by the host: whether Unity Ads has an ad to show.</summary>
		public static bool Ready = true;

		/// <summary>Set by the host: how the next shown ad ends.</summary>
		public static ShowResult Result = ShowResult.Finished;

		static bool initialized;

		internal static void Reset()
		{
			Ready = true;
			Result = ShowResult.Finished;
			initialized = false;
		}

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady(string placementId) => initialized && Ready;

		public static void Show(string placementId) => Show(placementId, null);

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Unity Ads shows " + placementId + ": " + Result);
			showOptions?.resultCallback?.Invoke(Result);
		}
	}
}
