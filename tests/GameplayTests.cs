/*
 * Plays levels end to end and checks the rules of play: head shots against body shots and the next
 * wave, the coins, stars and unlocks of a win or a loss and their storage, leaderboard and
 * achievement reports, the one-time boomerang unlock, the mark for the rating prompt, a locked or
 * saved player, and monsters walking in and attacking. EventHub's events are static, so each
 * handler a test adds is removed in a finally block. That way it cannot fire in a later test, even
 * when an assertion fails.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : LevelTest
{
    static MainGameScene PlayLevel1()
    {
        MainGameScene scene = Level1();
        scene.Root.SetActive(true);
        return scene;
    }

    [Fact]
    public void ShotsHurtHarderOnTheHeadAndKillingAWaveBringsTheNext()
    {
        // The first argument is a zero-based level: Build(1, …) below is the level whose win
        // unlocks Save.Levels[2]. This level has a CarlEnemy and a PoodingEnemy.
        var scene = MainGameScene.Build(2, new List<EnemyScript> { MainGameScene.Monster(typeof(CarlEnemy)), MainGameScene.Monster(typeof(PoodingEnemy)) }, MainGameScene.Rock());
        scene.Root.SetActive(true);
        RunUntil(() => Object.FindObjectOfType<PoodingEnemy>() != null && Object.FindObjectOfType<PoodingEnemy>().transform.position.x < 4f);
        PoodingEnemy pooding = Object.FindObjectOfType<PoodingEnemy>();
        scene.Shoot(pooding.transform, 0.3f);
        // Each shot that counts moves WeaponIndex on by one: 1 here and 2 after the second shot.
        Assert.Equal(1, scene.Weapons.WeaponIndex);
        RunUntil(() => MainGameScene.Health(pooding) < 1f, 3f);
        // Health is a fraction of full health, compared with 1, so body is the share that the body
        // shot took.
        float body = 1f - MainGameScene.Health(pooding);
        EngineLoop.Run(0.5f);
        scene.Shoot(pooding.transform, 0.3f, 1.2f);
        Assert.Equal(2, scene.Weapons.WeaponIndex);
        RunUntil(() => 1f - MainGameScene.Health(pooding) > body + 0.01f, 3f);
        // For example, if the body shot took 0.10, the shot aimed with 1.2 must take more than
        // 0.15.
        Assert.True(1f - MainGameScene.Health(pooding) - body > body * 1.5f, "a head shot hurts about twice as much");
        // Fires body shots with pauses until Pooding's health is gone.
        while (MainGameScene.Health(pooding) > 0)
        {
            EngineLoop.Run(0.5f);
            scene.Shoot(pooding.transform, 0.3f);
            EngineLoop.Run(1f);
        }
        // Passes only when a Pooding other than the dead one turns up.
        RunUntil(() => Object.FindObjectOfType<PoodingEnemy>() != null && Object.FindObjectOfType<PoodingEnemy>() != pooding, 10f);
    }

    [Fact]
    public void WinningPaysStoresAndOpensTheNextLevel()
    {
        MainGameScene scene = PlayLevel1();
        Save.Factor = 2;
        scene.ShootDownMonsters(4);
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2", 15f);
        Assert.Equal(6000, Save.Coins);
        // A win on level index 0 gives 3 stars and unlocks index 1 but not index 2.
        Assert.Equal(3, Save.Levels[0].StarsCount);
        Assert.False(Save.Levels[1].Locked);
        Assert.True(Save.Levels[2].Locked);
        // The stored save holds the win.
        EngineLoop.Reset();
        Assert.False(DataStorage.Instance.persistentObject.Levels[1].Locked);
    }

    [Fact]
    public void LosingPaysAnEighthAndUnlocksNothing()
    {
        MainGameScene scene = PlayLevel1();
        // With 10 health, Joe falls to the monsters' own attacks; this test fires no shot.
        scene.Joe.MaxHealth = 10;
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2", 60f);
        Assert.Equal(370, Save.Coins);
        Assert.True(Save.Levels[1].Locked);
        Assert.Equal(0, Save.Levels[0].StarsCount);
    }

    [Fact]
    public void ALevelsCoinsReachTheLeaderboardAndAnUnlockedWeaponItsAchievement()
    {
        PlayLevel1().ShootDownMonsters(4);
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2", 15f);
        // Not signed in, the coins still count in the save's score.
        Assert.Equal(Save.Coins, Save.Score);
        // From here the player is signed in on Android, so reports go to GooglePlayManager under
        // the leaderboard ID set here.
        Application.platform = RuntimePlatform.Android;
        MyGameCenter.Instance.AndroidLeadboardID = "board";
        MyGameCenter.Instance.Login();
        EnemyScript carl = MainGameScene.Monster(typeof(CarlEnemy));
        carl.MaxHealth = 50;
        var scene = MainGameScene.Build(1, new List<EnemyScript> { carl }, MainGameScene.Rock());
        PlayerPrefs.SetInt("crit_tutorial_done", 1);
        scene.Root.SetActive(true);
        // Shoots until the win unlocks Save.Levels[2]. The assertion on Time.time ends the loop
        // with a failure if the level is not won by 150.
        while (Save.Levels[2].Locked)
        {
            Assert.True(Time.time < 150f, "level 2 is won");
            scene.ShootNearest();
        }
        Assert.Equal(Save.Coins, Save.Score);
        Assert.Equal(Save.Score, GooglePlayManager.instance.Scores["board"]);
        Assert.Equal(int.MaxValue, GooglePlayManager.instance.Achievements["achievement_weapon_unlocked_boomerang"]);
    }

    [Fact]
    public void Level2UnlocksTheBoomerangOnce()
    {
        var announced = new List<List<string>>();
        EventHub.StringListTransmitter listen = keys => announced.Add(keys);
        EventHub.OnUnlockElements += listen;
        try
        {
            // Plays the same level twice, half a second each time, so a second unlock would show
            // in the second announcement.
            for (int play = 0; play < 2; play++)
            {
                var scene = MainGameScene.Build(1, new List<EnemyScript> { MainGameScene.Monster(typeof(CarlEnemy)) }, MainGameScene.Rock());
                PlayerPrefs.SetInt("crit_tutorial_done", 1);
                scene.Root.SetActive(true);
                EngineLoop.Run(0.5f);
                // Destroy takes effect at the end of a frame, so one step removes this level
                // before the next play starts.
                Object.Destroy(scene.Root);
                EngineLoop.Step();
            }
        }
        finally { EventHub.OnUnlockElements -= listen; }
        Assert.Equal(new[] { "w_1" }, announced[0]);
        // The second play still announces, but with an empty list.
        Assert.Empty(announced[1]);
        Assert.False(Save.Weapons[1].Locked);
        Assert.Equal(1, PlayerPrefs.GetInt("w_1"));
    }

    [Fact]
    public void AWinOpeningLevel10MarksItForTheRatingPrompt()
    {
        // Level index 8 is the ninth level. Finishing it opens index 9, the tenth level, hence the
        // flag unlocked_level_10.
        Save.CurrentLevel = 8;
        // Builds only a GUI root with a transition, an EventHub and the GUI manager. They are
        // activated together and stepped once, so they have started before FinishedGame.
        GameObject root = Editor.InactiveRoot("GUI");
        Editor.Transition(root.transform);
        Editor.Obj("EventHub", root.transform, typeof(EventHub));
        Editor.Obj("_GameGUIManager", root.transform, typeof(MainGameGUIManager));
        root.SetActive(true);
        EngineLoop.Step();
        new LevelEventDirector().FinishedGame();
        RunUntil(() => EngineLoop.LoadedScene != "", 5f);
        Assert.False(Save.Levels[9].Locked);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocked_level_10"));
        Assert.Equal("LevelsScene_v2", EngineLoop.LoadedScene);
    }

    [Fact]
    public void ALockedPlayerDoesNotShootAndDiesOnceUntilSaved()
    {
        MainGameScene scene = PlayLevel1();
        int deaths = 0;
        EventHub.SimpleTransmitter died = () => deaths++;
        EventHub.OnJoeDeath += died;
        try
        {
            EngineLoop.Run(3f);
            // Joe is locked from here on. Three blows of 60, one of them sent by message as an
            // int, must still give a single death.
            scene.Joe.Lock();
            scene.Shoot(scene.Joe.transform, 0.3f);
            Assert.Equal(0, scene.Weapons.WeaponIndex);
            scene.Joe.ApplyDamage(60f);
            scene.Joe.SendMessage("ApplyDamage", 60);
            scene.Joe.ApplyDamage(60f);
            Assert.Equal(1, deaths);
            scene.SaveMe.SaveCaveman();
            scene.Joe.ApplyDamage(99f);
            Assert.Equal(new[] { -60, -60, 100, -99 }, JoeHealthChanges.Skip(JoeHealthChanges.Count - 4));
            // The blow of 99 after SaveCaveman does not count a second death.
            Assert.Equal(1, deaths);
        }
        finally { EventHub.OnJoeDeath -= died; }
    }

    [Fact]
    public void ATapDuringTheWeaponsPresentationIsNoShotAndTheLevelGoesOn()
    {
        MainGameScene scene = PlayLevel1();
        EngineLoop.Run(0.5f);
        scene.Shoot(scene.Joe.transform, 0.1f);
        Assert.Equal(0, scene.Weapons.WeaponIndex);
        EngineLoop.Run(15f);
        // timeScale is back at 1 after 15 s and monsters are alive, so the tap neither froze time
        // nor ended the level.
        Assert.Equal(1f, Time.timeScale);
        Assert.NotEmpty(scene.LiveMonsters());
    }

    [Fact]
    public void Level1WavesComeWalkAndAttack()
    {
        MainGameScene scene = PlayLevel1();
        RunUntil(() => Object.FindObjectOfType<CarlEnemy>() != null, 10f);
        EnemyScript carl = Object.FindObjectOfType<CarlEnemy>();
        float x = carl.transform.position.x;
        EngineLoop.Run(1f);
        Assert.True(carl.transform.position.x < x, "walks towards the player");
        // Joe's first recorded health change must be a loss.
        RunUntil(() => JoeHealthChanges.Count > 0, 20f);
        Assert.True(JoeHealthChanges[0] < 0);
    }
}
