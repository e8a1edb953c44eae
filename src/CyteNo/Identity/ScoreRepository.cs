/*
 * Submits a score and reports the outcome through a callback.
 */
namespace CyteNo.Identity
{
	public interface ScoreRepository
	{
		void SubmitScore(Score score, LeaderboardController.SubmitScoreCallback callback);
	}
}
