// Stands in for Unity Ads (UnityEngine.Advertisements): an ad is ready once initialized and online, and a shown ad is
// watched to the end; the result comes later on the frame loop.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static string gameId;

		public static void Initialize(string gameId) { Advertisement.gameId = gameId; }

		public static bool IsReady(string placementId)
		{
			return gameId != null && Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
			Player.Print(result == ShowResult.Finished ? "ad shown: " + placementId : "ad not ready: " + placementId);
			if (options != null && options.resultCallback != null) Player.Post(() => options.resultCallback(result));
		}
	}
}
