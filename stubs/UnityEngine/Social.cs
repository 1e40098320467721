// Stand-in for the platform's leaderboard (UnityEngine.Social, Game Center): it only prints that it opened.
namespace UnityEngine
{
	public static class Social
	{
		public static void ShowLeaderboardUI() { Debug.Log("[game center] leaderboard opened"); }
	}
}
