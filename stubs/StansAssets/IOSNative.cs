// Stand-in for Stan's Assets' iOS native plugin: the rate pop-up (NativePopup), local
// notifications kept in a list, and Game Center sign-in that authenticates a local player and
// keeps scores and achievements.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ISN_Result
{
    public ISN_Result(bool succeeded) { IsSucceeded = succeeded; }

    public bool IsSucceeded { get; }
}

public class IOSRateUsPopUp : NativePopup
{
    public static IOSRateUsPopUp Create(string title, string message) { return Open<IOSRateUsPopUp>(title, message); }
}

public class IOSNotificationController : SA_Singleton<IOSNotificationController>
{
    /// <summary>The notifications scheduled and not cancelled; the title is the app's.</summary>
    public readonly List<LocalNotification> Scheduled = new List<LocalNotification>();

    public event Action<ISN_Result> OnNotificationScheduleResult;

    public void RequestNotificationPermissions() { }

    public void ScheduleNotification(int seconds, string message, bool useSound, int badges)
    {
        Scheduled.Add(new LocalNotification { Message = message, Seconds = seconds });
        OnNotificationScheduleResult?.Invoke(new ISN_Result(true));
    }

    public void CancelAllLocalNotifications() { Scheduled.Clear(); }
}

public class GameCenterPlayerTemplate
{
    public string Id { get; internal set; }
    public string Alias { get; internal set; }
}

public class GameCenterManager : SA_Singleton<GameCenterManager>
{
    Action<ISN_Result> _authFinished, _scoreSubmitted;
    GameCenterPlayerTemplate _player;

    /// <summary>The best score kept for each leaderboard.</summary>
    public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
    /// <summary>The progress, in percent, of each achievement.</summary>
    public readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();
    /// <summary>What the player was last shown: a leaderboard's id, or "achievements".</summary>
    public string Shown;

    public static event Action<ISN_Result> OnAuthFinished { add { instance._authFinished += value; } remove { instance._authFinished -= value; } }
    public static event Action<ISN_Result> OnScoreSubmitted { add { instance._scoreSubmitted += value; } remove { instance._scoreSubmitted -= value; } }

    public static GameCenterPlayerTemplate Player { get { return instance._player; } }
    public static bool IsPlayerAuthenticated { get { return instance._player != null; } }

    /// <summary>Authenticates the local player.</summary>
    public static void init()
    {
        instance._player = new GameCenterPlayerTemplate { Id = "local", Alias = "Player" };
        instance._authFinished?.Invoke(new ISN_Result(true));
    }

    public static void ShowLeaderboard(string leaderboardId) { instance.Shown = leaderboardId; }

    public static void ShowAchievements() { instance.Shown = "achievements"; }

    public static void ReportScore(long score, string leaderboardId)
    {
        instance.Scores[leaderboardId] = Math.Max(score, instance.Scores.TryGetValue(leaderboardId, out long old) ? old : long.MinValue);
        instance._scoreSubmitted?.Invoke(new ISN_Result(true));
    }

    public static void SubmitAchievement(float percent, string achievementId) { SubmitAchievement(percent, achievementId, true); }

    public static void SubmitAchievement(float percent, string achievementId, bool notifyComplete)
    {
        instance.Achievements[achievementId] = Mathf.Min(100f, percent);
    }

    public static float GetAchievementProgress(string achievementId)
    {
        return instance.Achievements.TryGetValue(achievementId, out float p) ? p : 0f;
    }
}
