// Stand-in for Unity's Social API, the game service that the game signs in to and reports
// achievements and scores to. The service is not rebuilt: sign-in always succeeds, and what is
// reported is kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social: signed in");
			callback?.Invoke(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>What was reported, in order: "achievement ID 100" or "score N BOARD".</summary>
		public static readonly List<string> reported = new List<string>();

		public static LocalUser localUser { get; } = new LocalUser();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report("achievement " + achievementID + " " + progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Report("score " + score + " " + board, callback);
		}

		static void Report(string what, Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (ok)
				reported.Add(what);
			Debug.Log("Social: " + (ok ? "reported " : "not signed in, dropped ") + what);
			callback?.Invoke(ok);
		}

		public static void ShowAchievementsUI() { Debug.Log("Social: achievements screen"); }
		public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboards screen"); }
	}
}
