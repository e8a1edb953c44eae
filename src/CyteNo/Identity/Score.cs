/*
 * An immutable leaderboard entry built from server answers; when submitting, only Leaderboard, the
 * player's ID and Value are sent, and the server answers with the rank.
 */
using System;

namespace CyteNo.Identity
{
    public class Score
    {
        public Score(string leaderboard, Player player, int rank, float value, DateTime created)
        {
            Leaderboard = leaderboard;
            Player = player;
            Rank = rank;
            Value = value;
            Created = created;
        }

        public string Leaderboard { get; private set; }
        public Player Player { get; private set; }
        public int Rank { get; private set; }
        public float Value { get; private set; }
        public DateTime Created { get; private set; }
    }
}
