/*
 * Keeps the best score in memory and under "BestScore". Initialize loads it and should come before
 * SubmitScore. SubmitScore raises the best only for a higher score and, while the player is signed
 * in, posts the best rather than the score given.
 */
using Welrinor;
using UnityEngine;

public class ScoreManager : WelrinorSingleton<ScoreManager>
{
    private const string BestScorePPKey = "BestScore";

    private int bestScore;

    public void Initialize()
    {
        bestScore = PlayerPrefs.GetInt(BestScorePPKey, 0);
    }

    public void SubmitScore(int score)
    {
        if (score > bestScore)
        {
            bestScore = score;
            PlayerPrefs.SetInt(BestScorePPKey, bestScore);
        }

        if (LoginManager.Instance.IsConnected)
        {
            UM_GameServiceManager.instance.SubmitScore(GameServiceManager.SCORE_LEADERBOARD_ID, bestScore);
        }
    }
}
