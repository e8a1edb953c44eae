/*
 * Each call passes straight to the API repositories this service creates; nothing is cached, so
 * every page request and submission goes to the server.
 */
namespace CyteNo.Identity
{
    /// <summary>
    /// Leaderboard pages and score submission; results arrive through the callbacks.
    /// </summary>
    public class LeaderboardService
    {
        private readonly LeaderboardRepository leaderboardRepository = new ApiLeaderboardRepository();
        private readonly ScoreRepository scoreRepository = new ApiScoreRepository();

        public void GetScoresByLeaderboardName(string name, int page, LeaderboardController.GetScoresCallback callback, LeaderboardController.ErrorCallback errorCallback)
        {
            leaderboardRepository.GetScores(name, page, callback, errorCallback);
        }

        /// <summary>
        /// ApiScoreRepository only logs a failed submission, so callback runs only when the server
        /// accepts the score.
        /// </summary>
        public void SubmitScore(Score score, LeaderboardController.SubmitScoreCallback callback)
        {
            scoreRepository.SubmitScore(score, callback);
        }
    }
}
