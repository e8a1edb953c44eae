/*
 * Fetches one page of a named leaderboard's scores, reporting through success or error callbacks.
 */
namespace CyteNo.Identity
{
	public interface LeaderboardRepository
	{
		void GetScores(string name, int page, LeaderboardController.GetScoresCallback callback, LeaderboardController.ErrorCallback errorCallback);
	}
}
