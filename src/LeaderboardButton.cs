/*
 * Opens the high-score leaderboard when clicked, after the base button's click handling.
 */
using Welrinor;
using UnityEngine;

public class LeaderboardButton : WelrinorButtonInteractable
{
    protected override void OnClick()
    {
        base.OnClick();
        GameServiceManager.Instance.ShowLeaderboardHighScoreUI();
    }
}
