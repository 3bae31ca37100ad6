/*
 * Starts the title scene through StartGame and checks its menu, daily reward, sound settings,
 * sign-in to the Android and iOS score services, notifications, purchase restore and outgoing
 * calls. Each test sets static state such as Application.platform, HasConnectedToServices or the
 * save before StartGame, because the start reads it. Later checks read the fake services' recorded
 * state and the captured output.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : TitleTest
{
    const string EnergyMessage = "Your energy has been fully recharged";

    [Fact]
    public void TitleMenuPlaysMusicAnimatesLogsInOnceAndOpensEachScreen()
    {
        // With the services marked unconnected the start logs in, as the connected state below and
        // the single login message at the end both show.
        TitlesceneManager.HasConnectedToServices = false;
        Application.platform = RuntimePlatform.Android;
        TitlesceneManager title = StartGame();
        Vector3 monster = GameObject.Find("Monster").transform.position;
        EngineLoop.Run(0.6f);
        Assert.True(AudioController.IsPlaying("Menu_Music"));
        Assert.True(GameObject.Find("Monster").transform.position.y > monster.y);
        Assert.True(GameObject.Find("Monster_Shadow").transform.localScale.x < 1f);
        Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);

        // Each entry pairs a title button with the scene it loads. The loop checks that the hint
        // shown on the tap keeps its text once that scene has had a frame, then goes back to the
        // title.
        var buttons = new (Action<TitlesceneManager> tap, string scene)[]
        {
            (t => t.GoToLevelscene(), "LevelsScene_v2"), (t => t.GoToStoryboard(), "StoryBoardScene"),
            (t => t.CreditsButton(), "CreditsScene"), (t => t.GoToMonsterInfo(), "MonsterInfoScene"),
        };
        foreach (var (tap, scene) in buttons)
        {
            tap(title);
            string hint = Find<Text>("TipText").text;
            Assert.StartsWith("Hint : ", hint);
            RunUntil(() => EngineLoop.LoadedScene == scene);
            EngineLoop.Step();
            Assert.Equal(hint, Find<Text>("TipText").text);
            LoadAndStart("TitleScene");
            // Reloading the title builds a new TitlesceneManager, so the next tap must go to it.
            title = UnityEngine.Object.FindObjectOfType<TitlesceneManager>();
            EngineLoop.Run(0.6f);
        }
        // Four returns to the title still log only one login attempt.
        Assert.Equal(1, Count("[MyGameCenter] Trying to Log In"));
        StoryBoardScript.FromTitlescene = false;
    }

    [Fact]
    public void DailyRewardOnANewDayGivesCoinsOnceThatDay()
    {
        int today = DateTime.Now.DayOfYear;
        _ = Save; // a new save marks today as given
        // Any value other than today counts as a new day, and today % 365 + 1 never equals today:
        // day 40 stores 41, day 365 stores 1 and day 366 stores 2.
        PlayerPrefs.SetInt("date_day", today % 365 + 1);
        StartGame();
        int coins = Save.Coins, score = Save.Score;
        Button gift = Find<Button>("GiftButton");
        Tap(gift);
        Assert.Equal("5000", Find<Text>("CoinsAmount").text);
        Assert.Equal(coins + 5000, Save.Coins);
        Assert.Equal(score + 5000, Save.Score);
        Assert.Equal(today, PlayerPrefs.GetInt("date_day"));
        Assert.False(gift.interactable);
        Assert.Equal(2, State("Gift"));
        EngineLoop.Run(2.6f);
        Assert.Equal(2, State("DailyReward"));

        // A reload on the same day finds date_day already at today, so the reward is not shown
        // again and the gift stays disabled.
        LoadAndStart("TitleScene");
        EngineLoop.Run(1f);
        Assert.Equal(0, State("DailyReward"));
        Assert.False(Find<Button>("GiftButton").interactable);
    }

    [Fact]
    public void SoundAndMusicButtonsTurnTheSavedFlagsOverAndSettingsShowsRestore()
    {
        // Music is turned off and saved before the start, so the title must build its buttons and
        // the Music volume of 0.01 from the saved flags.
        Save.MusicStatus = false;
        DataStorage.Instance.saveProgress(true);
        TitlesceneManager title = StartGame();
        Image sound = Find<Image>("SoundButton"), music = Find<Image>("MusicButton");
        Assert.Equal("Button_Base", sound.sprite.name);
        Assert.Equal("Button_Disabled", music.sprite.name);
        Assert.Equal(0.01f, AudioController.GetCategoryVolume("Music"));

        var controls = UnityEngine.Object.FindObjectOfType<SoundControls>();
        // Each click turns its saved flag over: sound goes from on to off and music from off to
        // on, with 0.01 as the off volume and 1 as the on volume.
        controls.SoundClick();
        controls.MusicClick();
        Assert.False(Save.SoundStatus);
        Assert.True(Save.MusicStatus);
        Assert.Equal(0.01f, AudioController.GetCategoryVolume("Sounds"));
        Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
        Assert.Equal("Button_Disabled", sound.sprite.name);
        Assert.Equal("Button_Base", music.sprite.name);

        Animator panel = Find<Animator>("SettingsPanel");
        Button restore = Find<Button>("RestorePurchases");
        // Settings toggles: the first call shows the panel and enables restore, and the second
        // hides the panel and disables restore again.
        title.Settings(panel);
        Assert.True(panel.GetBool("SettingsShown") && restore.interactable);
        title.Settings(panel);
        Assert.False(panel.GetBool("SettingsShown") || restore.interactable);
    }

    [Fact]
    public void LeaderboardAndAchievementsLogInToGooglePlayWhichKeepsScores()
    {
        // Marked connected, the start does not log in, so the state stays disconnected until a
        // button needs the service.
        TitlesceneManager.HasConnectedToServices = true;
        Application.platform = RuntimePlatform.Android;
        TitlesceneManager title = StartGame();
        EngineLoop.Run(1f);
        Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
        MyGameCenter center = MyGameCenter.Instance;
        center.AndroidLeadboardID = "board";
        title.LeaderboardBtn();
        Assert.Equal("board", GooglePlayManager.instance.Shown);
        title.AchievementsBtn();
        Assert.Equal("achievements", GooglePlayManager.instance.Shown);

        // The board keeps the save's whole score: 1000 already in the save plus the 250 submitted
        // gives 1250.
        Save.Score = 1000;
        center.SubmitScore(250);
        center.UnlockAchievement("first");
        center.UnlockAchievementsIncremental("steps", 2f);
        Assert.Equal(1250, GooglePlayManager.instance.Scores["board"]);
        Assert.Equal(int.MaxValue, GooglePlayManager.instance.Achievements["first"]);
        Assert.Equal(2, GooglePlayManager.instance.Achievements["steps"]);
    }

    [Fact]
    public void OnIOSAScoreReachesGameCenterOnlyOnceSignedIn()
    {
        TitlesceneManager.HasConnectedToServices = true;
        Application.platform = RuntimePlatform.IPhonePlayer;
        TitlesceneManager title = StartGame();
        MyGameCenter center = MyGameCenter.Instance;
        center.IOSLeaderboardID = "board";
        // Before sign-in the submitted score reaches nothing. The achievements button signs in,
        // and the later leaderboard button leaves Save.Score as the board's score.
        center.SubmitScore(100);
        Assert.Empty(GameCenterManager.instance.Scores);

        title.AchievementsBtn();
        Assert.Equal("achievements", GameCenterManager.instance.Shown);
        center.SubmitScore(50);
        center.UnlockAchievementsIncremental("steps", 30f);
        center.UnlockAchievementsIncremental("steps", 30f);
        title.LeaderboardBtn();
        Assert.Equal(Save.Score, GameCenterManager.instance.Scores["board"]);
        Assert.Equal(60f, GameCenterManager.GetAchievementProgress("steps"));
        Assert.Equal("board", GameCenterManager.instance.Shown);
    }

    [Fact]
    public void EscapeOnAndroidAsksOnceAndYesSchedulesTheNotificationsAndQuits()
    {
        Application.platform = RuntimePlatform.Android;
        StartGame();
        Save.Energy = 10;
        // Two presses one frame apart, within half a second, open a single dialog and do not quit.
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Step();
        Input.PressKey(KeyCode.Escape);
        EngineLoop.Run(0.5f);
        Assert.Equal(1, Count("AndroidDialog: "));
        Assert.False(EngineLoop.QuitRequested);

        EngineLoop.Run(1f);
        NativePopup.Answer = AndroidDialogResult.YES;
        Input.PressKey(KeyCode.Escape);
        RunUntil(() => EngineLoop.QuitRequested, 1f);
        Assert.Equal(2, Count("AndroidDialog: "));
        Assert.Contains(AndroidNotificationManager.instance.Scheduled, n => n.Message == EnergyMessage);
    }

    [Fact]
    public void PausingSchedulesNotificationsAndResumingCancelsThem()
    {
        Application.platform = RuntimePlatform.Android;
        StartGame();
        Save.Energy = 10;
        Save.CanUseSuperweapon = false;
        Save.NextSuperweaponUse = DateTime.Now;
        EngineLoop.Pause(true);
        // The list is held by reference, so it being empty after the resume shows the cancel.
        var scheduled = AndroidNotificationManager.instance.Scheduled;
        Assert.Equal(2, scheduled.Count);
        Assert.Equal(EnergyMessage, scheduled[0].Message);
        Assert.InRange(scheduled[0].Seconds, EnergySeconds(10) - 2, EnergySeconds(10) + 2);
        double weapon = (Save.NextSuperweaponUse - DateTime.Now).TotalSeconds;
        Assert.StartsWith("Mass destruction time!", scheduled[1].Message);
        Assert.InRange(scheduled[1].Seconds, weapon - 2, weapon + 2);

        EngineLoop.Pause(false);
        Assert.Empty(scheduled);
    }

    [Fact]
    public void OnIOSAFullOrNewSaveSchedulesNoEnergyNotification()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        StartGame();
        var manager = GameObject.Find("_IntegrationManager").GetComponent<GameManager>();
        var scheduled = IOSNotificationController.instance.Scheduled;
        // A new save starts above the maximum energy. Both that and an exactly full bar schedule
        // nothing, while one below the maximum schedules one notification.
        Assert.True(Save.Energy > EnergyManager.MaximumEnergy);
        manager.CreateNotifications();
        Save.Energy = EnergyManager.MaximumEnergy;
        manager.CreateNotifications();
        Assert.Empty(scheduled);

        Save.Energy = EnergyManager.MaximumEnergy - 1;
        manager.CreateNotifications();
        Assert.Equal(EnergyMessage, scheduled.Single().Message);
        Assert.InRange(scheduled[0].Seconds, EnergySeconds(Save.Energy) - 2, EnergySeconds(Save.Energy) + 2);
    }

    [Fact]
    public void RestorePurchasesGivesDoubleCoinsBackOnlyWhenPaid()
    {
        TitlesceneManager title = StartGame();
        // Before any payment, restore leaves the factor at 1 and ads on.
        title.RestorePurchases();
        Assert.Equal(1, Save.Factor);
        Assert.True(Save.AdsEnabled);

        // The pack name is CoinPacksName with 7 appended as text. Once that pack is paid, restore
        // doubles the factor, turns ads off and logs an analytics hit.
        string pack = GameObject.Find("_IntegrationManager").GetComponent<StoreManager>().CoinPacksName + 7;
        Unibiller.PayForTest(pack);
        title.RestorePurchases();
        Assert.Equal(2, Save.Factor);
        Assert.False(Save.AdsEnabled);
        Assert.Contains("Analytics event hit IAP / Restored / " + pack, Output);
    }

    [Fact]
    public void FacebookButtonOpensThePage()
    {
        StartGame().GoToFacebook();
        Assert.Contains("Opened URL http://m.facebook.com/", Output);
    }

    [Fact]
    public void AnalyticsHitsAndPushReachTheirServices()
    {
        Application.platform = RuntimePlatform.Android;
        StartGame();
        Assert.Contains("Analytics session started", Output);
        OneSignal.Handler("Come back", null, false);
        Assert.Contains("The message sent is : Come back", Output);
    }

    /// <summary>When the energy notification is due, as the rule says: refill time, and nine hours
    /// later when that falls between midnight and ten.</summary>
    static double EnergySeconds(int energy)
    {
        // The cast makes the division floating-point. For example, with the energy one below the
        // maximum, the delay is one step of TimeToFillFullBar / MaximumEnergy.
        double seconds = (double)EnergyManager.TimeToFillFullBar / EnergyManager.MaximumEnergy * (EnergyManager.MaximumEnergy - energy);
        // Hour <= 9 covers 00:00 to 09:59, so a refill that lands at 03:30 moves to 12:30.
        return DateTime.Now.AddSeconds(seconds).Hour <= 9 ? seconds + 9 * 3600 : seconds;
    }
}
