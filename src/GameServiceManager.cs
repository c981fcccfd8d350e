/*
 * Opens leaderboard and achievement screens only when the game service is connected, and unlocks
 * five score achievements. Each Report method unlocks its achievement only when the score is
 * strictly above its threshold and Check confirms a connection with progress below 100. It returns
 * whether it asked for an unlock.
 */
using Welrinor;
using UnityEngine;

public class GameServiceManager : WelrinorSingleton<GameServiceManager>
{
    /// <summary>
    /// The leaderboard id passed to ShowLeaderBoardUI for the high-score screen.
    /// </summary>
    public const string SCORE_LEADERBOARD_ID = "Richest";

    /// <summary>
    /// Thresholds are compared with '&gt;', so a score of exactly 5000 does not earn Bettor but
    /// 5001 does.
    /// </summary>
    private const int BETTOR_SCORE = 5000;
    private const int GAMBLER_SCORE = 10000;
    private const int HIGHROLLER_SCORE = 15000;
    private const int GAMESTER_SCORE = 20000;
    private const int RISKTAKER_SCORE = 25000;

    public void ShowLeaderboardsUI()
    {
        if (PromptConnect())
        {
            UM_GameServiceManager.instance.ShowLeaderBoardsUI();
        }
    }

    public void ShowLeaderboardHighScoreUI()
    {
        if (PromptConnect())
        {
            UM_GameServiceManager.instance.ShowLeaderBoardUI(SCORE_LEADERBOARD_ID);
        }
    }

    public void ShowAchievementUI()
    {
        if (PromptConnect())
        {
            UM_GameServiceManager.instance.ShowAchievementsUI();
        }
    }

    public bool ReportBettor(long score)
    {
        // Returns false when not connected or already complete, so repeated calls never ask for a
        // second unlock.
        if (score > BETTOR_SCORE && Check("Bettor"))
        {
            UM_GameServiceManager.instance.UnlockAchievement("Bettor");
            return true;
        }

        return false;
    }

    public bool ReportGambler(long score)
    {
        if (score > GAMBLER_SCORE && Check("Gambler"))
        {
            UM_GameServiceManager.instance.UnlockAchievement("Gambler");
            return true;
        }

        return false;
    }

    public bool ReportHighRoller(long score)
    {
        if (score > HIGHROLLER_SCORE && Check("High Roller"))
        {
            UM_GameServiceManager.instance.UnlockAchievement("High Roller");
            return true;
        }

        return false;
    }

    public bool ReportGamester(long score)
    {
        if (score > GAMESTER_SCORE && Check("Gamester"))
        {
            UM_GameServiceManager.instance.UnlockAchievement("Gamester");
            return true;
        }

        return false;
    }

    public bool ReportRiskTaker(long score)
    {
        if (score > RISKTAKER_SCORE && Check("Risk Taker"))
        {
            UM_GameServiceManager.instance.UnlockAchievement("Risk Taker");
            return true;
        }

        return false;
    }


    /// <summary>
    /// Progress of exactly 100 counts as already unlocked. Any other value, including partial
    /// progress, allows an unlock.
    /// </summary>
    private bool Check(string id)
    {
        return LoginManager.Instance.IsConnected && UM_GameServiceManager.instance.GetAchievementProgress(id) != 100f;
    }

    /// <summary>
    /// When disconnected it starts a connection and returns false, so the requested screen is not
    /// opened on this call. The player has to ask again once connected.
    /// </summary>
    private bool PromptConnect()
    {
        if (!LoginManager.Instance.IsConnected)
        {
            LoginManager.Instance.Connect();

            return false;
        }

        return true;
    }
}
