/*
 * Turns one server page into Score objects and hands them, with the next page number, to the
 * callback; a failure reaches errorCallback as the error text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;

namespace CyteNo.Identity
{
    /// <summary>
    /// A page of a leaderboard from the server, through Routes.Scores.
    /// </summary>
    public class ApiLeaderboardRepository : LeaderboardRepository
    {
        public void GetScores(string name, int page, LeaderboardController.GetScoresCallback callback, LeaderboardController.ErrorCallback errorCallback)
        {
            HttpClient.Send(Routes.Scores(name, page), null, delegate (JSONNode answer) {
                var scores = new List<Score>();
                JSONNode list = answer["scores"];
                // A missing scores list gives an empty page instead of an error.
                for (int i = 0; list != null && i < list.Count; i++)
                {
                    JSONNode score = list[i];
                    // Created is parsed with invariant culture and RoundtripKind, so a trailing Z
                    // or offset keeps the DateTime's kind.
                    scores.Add(new Score(name, ApiPlayerRepository.ReadPlayer(score["player"]), score["rank"].AsInt, score["value"].AsFloat,
                        DateTime.Parse(score["created"].Value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)));
                }
                callback(answer["nextPage"].AsInt, scores);
            }, errorCallback.Invoke);
        }
    }
}
