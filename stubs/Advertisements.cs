// Stand-in for Unity's ads service (UnityEngine.Advertisements): there is no ad network, so an ad
// shown runs to its end at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool ready;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode)
		{
			ready = !string.IsNullOrEmpty(gameId);
		}

		public static bool IsReady()
		{
			return ready;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			options.resultCallback(ShowResult.Finished);
		}
	}
}
