// Stand-in for the game services plug-in (sign-in, leaderboards, achievements): signs in at once and keeps scores and achievements in memory.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UM_GameServiceManager
{
    public static UM_GameServiceManager instance = new UM_GameServiceManager();

    private readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    private readonly Dictionary<string, float> achievements = new Dictionary<string, float>();

    public bool IsConnected { get; private set; }

    public void Connect() => IsConnected = true;

    public void SubmitScore(string leaderboardId, long score) => scores[leaderboardId] = System.Math.Max(score, scores.GetValueOrDefault(leaderboardId));

    public void ShowLeaderBoardsUI() => Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

    public void ShowLeaderBoardUI(string leaderboardId) => Debug.Log("Leaderboard " + leaderboardId + ": " + scores.GetValueOrDefault(leaderboardId));

    public void ShowAchievementsUI() => Debug.Log("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));

    public void UnlockAchievement(string id) => achievements[id] = 100;

    public float GetAchievementProgress(string id) => achievements.GetValueOrDefault(id);
}
