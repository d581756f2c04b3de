// Stand-in for the Play Games sign-in plug-in (Prime31.PlayGameServices) and its helper GSConfig,
// which can't be had here: nobody is signed in, and the requests are only printed.
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public static bool isSignedIn() { return false; }
		public static void authenticate() { Debug.Log("Play Games: sign-in requested; not signed in"); }
	}
}

public static class GSConfig
{
	public static void ShowAchievements() { Debug.Log("Play Games: achievements requested"); }
	public static void ShowLeaderBoard() { Debug.Log("Play Games: leaderboard requested"); }
}
