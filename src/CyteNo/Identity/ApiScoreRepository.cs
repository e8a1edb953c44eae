using SimpleJSON;

namespace CyteNo.Identity
{
    /// <summary>
    /// Submits a score to the server through Routes.SubmitScore; the callback gets its rank.
    /// </summary>
    public class ApiScoreRepository : ScoreRepository
    {
        public void SubmitScore(Score score, LeaderboardController.SubmitScoreCallback callback)
        {
            var body = new JSONClass();
            body["playerId"] = new JSONData(score.Player.ID);
            body["value"] = new JSONData(score.Value);
            HttpClient.Send(Routes.SubmitScore(score.Leaderboard), body, delegate (JSONNode answer) {
                callback(answer["rank"].AsInt);
            }, delegate (string error) {
                UnityEngine.Debug.LogError("Score not submitted: " + error);
            });
        }
    }
}
