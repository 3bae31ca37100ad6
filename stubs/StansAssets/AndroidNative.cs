// Stand-in for Stan's Assets' Android native plugin: dialogs and the rate pop-up (NativePopup),
// local notifications kept in a list, Google Analytics events written to standard output, and
// Google Play sign-in that connects a local player and keeps scores and achievements.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND }

public class AndroidDialog : NativePopup
{
    public static AndroidDialog Create(string title, string message) { return Open<AndroidDialog>(title, message); }
}

public class AndroidRateUsPopUp : NativePopup
{
    public static AndroidRateUsPopUp Create(string title, string message, string url) { return Open<AndroidRateUsPopUp>(title, message); }
}

/// <summary>A scheduled local notification.</summary>
public class LocalNotification
{
    public string Message;
    public int Seconds;
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    /// <summary>The notifications scheduled and not cancelled.</summary>
    public readonly List<LocalNotification> Scheduled = new List<LocalNotification>();

    public event Action<int> OnNotificationIdLoaded;

    public void ScheduleLocalNotification(string title, string message, int seconds)
    {
        Scheduled.Add(new LocalNotification { Message = message, Seconds = seconds });
    }

    public void CancelAllLocalNotifications() { Scheduled.Clear(); }

    /// <summary>The app was not launched from a notification here: the id is -1.</summary>
    public void LocadAppLaunchNotificationId() { OnNotificationIdLoaded?.Invoke(-1); }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void SendEvent(string category, string action, string label)
    {
        Debug.Log("Analytics event " + category + " / " + action + " / " + label);
    }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess { get; internal set; }
    public object code { get; internal set; }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    GPConnectionState _state = GPConnectionState.STATE_DISCONNECTED;
    Action<GooglePlayConnectionResult> _received;

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived
    {
        add { instance._received += value; }
        remove { instance._received -= value; }
    }

    public static GPConnectionState state { get { return instance._state; } }

    /// <summary>Signs the local player in.</summary>
    public void connect()
    {
        _state = GPConnectionState.STATE_CONNECTED;
        _received?.Invoke(new GooglePlayConnectionResult { IsSuccess = true, code = "SUCCESS" });
    }
}

public class GP_GamesResult
{
    public string leaderboardId { get; internal set; }
    public string message { get; internal set; }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    Action<GP_GamesResult> _scoreSubmitted;

    /// <summary>The best score kept for each leaderboard.</summary>
    public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
    /// <summary>The steps of each achievement; an unlocked one holds int.MaxValue.</summary>
    public readonly Dictionary<string, int> Achievements = new Dictionary<string, int>();
    /// <summary>What the player was last shown: a leaderboard's id, or "achievements".</summary>
    public string Shown;

    public static event Action<GP_GamesResult> ActionScoreSubmited
    {
        add { instance._scoreSubmitted += value; }
        remove { instance._scoreSubmitted -= value; }
    }

    public void LoadLeaderBoards() { }

    public void ShowLeaderBoardById(string leaderboardId) { Shown = leaderboardId; }

    public void ShowAchievementsUI() { Shown = "achievements"; }

    public void SubmitScoreById(string leaderboardId, long score)
    {
        Scores[leaderboardId] = Math.Max(score, Scores.TryGetValue(leaderboardId, out long old) ? old : long.MinValue);
        _scoreSubmitted?.Invoke(new GP_GamesResult { leaderboardId = leaderboardId, message = "SUCCESS" });
    }

    public void UnlockAchievement(string achievementId) { Achievements[achievementId] = int.MaxValue; }

    public void IncrementAchievementById(string achievementId, int numsteps)
    {
        Achievements.TryGetValue(achievementId, out int steps);
        Achievements[achievementId] = steps == int.MaxValue ? steps : steps + numsteps;
    }
}
