// Stand-ins for the sign-in service (Social) and the video ads (UnityEngine.Advertisements).
// Sign-in always succeeds; scores are kept for this run; an ad is ready once initialised,
// shows at once and reports Finished on the next frame, as the service does after the video.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) scores[board] = score;
			Console.WriteLine("ReportScore " + score + " to " + board);
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboard:");
			foreach (var pair in scores) Console.WriteLine("  " + pair.Key + ": " + pair.Value);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId, bool testMode) { initialized = true; }

		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId) { Show(placementId, null); }

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Video ad " + placementId + " shown");
			if (options != null && options.resultCallback != null) EngineLoop.Later(0, () => options.resultCallback(ShowResult.Finished));
		}
	}
}
