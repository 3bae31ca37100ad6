/*
 * Plays the tutorials of levels 1, 2, 7, 10 and 33 and checks that each reacts only to the right
 * input, stores its PlayerPrefs flag when done and then hands over to regular play. Hits and
 * deaths are counted through static events. Shoot compares the hit count before and after each
 * shot, and the Theory replays each level with its flag stored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : LevelTest
{
    MainGameScene _scene;
    /// <summary>
    /// Counted by the handlers below. Each test gets a fresh instance, so both counts start at
    /// zero.
    /// </summary>
    int _hits, _deaths;

    void Hit() { _hits++; }
    void Died() { _deaths++; }

    public TutorialTests()
    {
        MonsterBrain.OnEnemyHit += Hit;
        EventHub.OnCritTutorialHit += Hit;
        EnemyScript.OnDied += Died;
    }

    /// <summary>
    /// The events are static, so the handlers come off before the base cleanup; otherwise a
    /// finished test's handlers would stay attached.
    /// </summary>
    public override void Dispose()
    {
        MonsterBrain.OnEnemyHit -= Hit;
        EventHub.OnCritTutorialHit -= Hit;
        EnemyScript.OnDied -= Died;
        base.Dispose();
    }

    /// <summary>Loads the level (0-based); the player throws rocks that fall, as the tutorials' aim
    /// above their targets expects.</summary>
    void Play(int level, string tutorialDone = null)
    {
        // Gravity is set on the rock's bullet before the level is built from it, so every rock
        // thrown falls.
        Weapon rock = MainGameScene.Rock();
        rock.BulletInstance.GetComponent<Rigidbody2D>().gravityScale = 1f;
        _scene = MainGameScene.Level(level, tutorialDone, rock);
        _scene.Root.SetActive(true);
    }

    /// <summary>
    /// Returns null while no active object of the type exists, which the waits below poll for.
    /// </summary>
    static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    /// <summary>A shot held for the given seconds, with the aim the tutorial locks; true when it
    /// landed on a target.</summary>
    bool Shoot(Component target, float hold)
    {
        int hits = _hits;
        _scene.Shoot(target.transform, hold);
        // The rock gets 0.8 seconds to fly and land before the count is compared.
        EngineLoop.Run(0.8f);
        return _hits > hits;
    }

    /// <summary>
    /// A flag never set reads 0, so it counts as not done.
    /// </summary>
    bool Flag(string name) { return PlayerPrefs.GetInt(name) == 1; }

    [Fact]
    public void Level1ShootingTutorialHurtsItsTargetsOnlyWithRightlyPoweredShots()
    {
        Play(0);
        RunUntil(() => GameObject.Find("TutorialHand(Clone)") != null, 6f);
        TutorialCarl carl = Find<TutorialCarl>();
        EngineLoop.Run(0.6f);
        // Too weak, then at full power: both land and Carl shrugs them off.
        Assert.True(Shoot(carl, 0.3f));
        Assert.True(Shoot(carl, 1.1f));
        Assert.Equal(1f, MainGameScene.Health(carl));
        // A hold of 0.8 seconds is rightly powered, and one such shot brings Carl to zero health.
        Assert.True(Shoot(carl, 0.8f));
        Assert.True(MainGameScene.Health(carl) <= 0f);

        RunUntil(() => Find<TutorialZit>() != null, 3f);
        TutorialZit zit = Find<TutorialZit>();
        EngineLoop.Run(1.6f);
        Assert.True(Shoot(zit, 1.1f));
        Assert.Equal(1f, MainGameScene.Health(zit));
        // The flag stays unset until the zit dies. Each shot of the loop below must land, so a
        // miss fails the test rather than looping on.
        Assert.False(Flag("tutorial_done"));
        while (MainGameScene.Health(zit) > 0) Assert.True(Shoot(zit, 0.8f));
        Assert.True(Flag("tutorial_done"));
        RunUntil(() => Find<CarlEnemy>() != null, 4f);
    }

    [Fact]
    public void Level2CritTutorialTakesThreeCritsThenPaysItsBounty()
    {
        Play(1);
        // Factor is set to 2 before the bounty, which the test expects to arrive as 10000 coins.
        Save.Factor = 2;
        RunUntil(() => GameObject.Find("TutorialHand(Clone)") != null, 8f);
        SpaceshipTutorial ship = Find<SpaceshipTutorial>();
        // The left control key, pressed in play, is no kill.
        Input.PressKey(KeyCode.LeftControl);
        EngineLoop.Run(1f);
        Assert.Equal(0, Save.Coins);
        // Rightly powered for the shooting tutorial, but no crit: the rock breaks on the ship, which feels nothing.
        Assert.False(Shoot(ship, 0.9f));
        // No rock is left active in Joe's pool after the miss.
        Assert.DoesNotContain(_scene.Joe.GetComponent<ObjectPooler>().GetReferencesToElements(), go => go.activeSelf && go.GetComponent<RockBullet>() != null);
        for (int crit = 1; crit <= 3; crit++) Assert.True(Shoot(ship, 1.1f));
        Assert.Equal(0, Save.Coins);
        // The bounty comes within two seconds after the third crit, not at once.
        RunUntil(() => Save.Coins == 10000, 2f);
        Assert.Equal("10000", _scene.Notifications.GetComponentInChildren<Text>().text);
        Assert.True(Flag("crit_tutorial_done"));
        RunUntil(() => Find<CarlEnemy>() != null, 3f);
    }

    [Fact]
    public void Level7BombTutorialGivesBombsUntilAllFiveTargetsAreDead()
    {
        Play(6);
        RunUntil(() => Find<TutorialBomb>() != null, 6f);
        // Each bomb comes at the tutorial's spot for it, left of the targets.
        Vector3 spot = _scene.God.BombTutorialPosition.position + new Vector3(-10f, 2f, 0f);
        Assert.Equal(spot, Find<TutorialBomb>().transform.position);
        // Dropped at once, the bomb finds the last targets in their first second, when nothing hurts them.
        _scene.Drag(Find<TutorialBomb>().transform, new Vector3(3f, 1f, 0f));
        EngineLoop.Run(0.5f);
        // The first drop kills between one and four of the five targets. The second drop, one step
        // after landing, finishes the rest.
        Assert.InRange(_deaths, 1, 4);
        Assert.False(Flag("pwr_tutorial_done"));
        RunUntil(() => Find<TutorialBomb>() != null, 1f);
        Assert.Equal(spot, Find<TutorialBomb>().transform.position);
        _scene.Drag(Find<TutorialBomb>().transform, new Vector3(3f, 1f, 0f));
        EngineLoop.Step();
        Assert.Equal(5, _deaths);
        Assert.True(Flag("pwr_tutorial_done"));
        // The drags threw no rock; now the player is free.
        Assert.Equal(0, _scene.Weapons.WeaponIndex);
        // The first shot after the tutorial moves WeaponIndex from 0 to 1.
        _scene.Shoot(_scene.Joe.transform, 0.1f);
        Assert.Equal(1, _scene.Weapons.WeaponIndex);
        RunUntil(() => Find<PowerUpBomb>() != null && Find<CarlEnemy>() != null, 3f);
    }

    [Fact]
    public void Level10SteroidTutorialTakesTheCrystalsSteroidsOnlyOnceItHasBegun()
    {
        Play(9);
        RunUntil(() => Find<TutorialSteroids>() != null, 8f);
        TutorialSteroids steroids = Find<TutorialSteroids>();
        // A tap before the pop-in shows leaves the steroids in place.
        _scene.Tap(steroids.transform);
        Assert.True(steroids.gameObject.activeSelf);
        RunUntil(() => MainGameScene.Shows(steroids.gameObject, "SteroidTutorialPopIn1"), 2f);
        int shots = _scene.Weapons.WeaponIndex;
        _scene.Tap(steroids.transform);
        Assert.False(steroids.gameObject.activeSelf);
        // Taking the steroids fires nothing.
        Assert.Equal(shots, _scene.Weapons.WeaponIndex);
        Assert.NotNull(GameObject.Find("SteroidTutorialText(Clone)"));
        // The text lasts more than 4.4 seconds and no more than 4.6 seconds after the take.
        EngineLoop.Run(4.4f);
        Assert.NotNull(GameObject.Find("SteroidTutorialText(Clone)"));
        EngineLoop.Run(0.2f);
        Assert.Null(GameObject.Find("SteroidTutorialText(Clone)"));
        _scene.Shoot(_scene.Joe.transform, 0.1f);
        Assert.NotEqual(shots, _scene.Weapons.WeaponIndex);
    }

    [Fact]
    public void Level33SuperWeaponTutorialArmsTheCrystalForABarrageAndEndsWithIt()
    {
        // Night is set before the level is built. The background is then activated and stepped
        // once to start its animation.
        BackgroundScript.IsNight = true;
        Play(32);
        GameObject back = MainGameScene.Background(typeof(BackgroundDinosaurs));
        back.SetActive(true);
        EngineLoop.Step();
        Assert.True(MainGameScene.Shows(back, "DinoInstaDay"));
        RunUntil(() => GameObject.Find("ArmageddonText(Clone)") != null, 12f);
        Assert.True(_scene.Crystal.NukeEffect.activeSelf);
        Assert.True(MainGameScene.Shows(back, "DinoDarkenScreen"));
        EngineLoop.Run(0.5f);
        // Tapping the armed crystal fires the barrage, clears the text and turns the nuke effect
        // off, but the flag is set only later.
        _scene.Tap(_scene.Crystal.transform);
        Assert.NotNull(Find<ArmaggeddonBulletScript>());
        Assert.Null(GameObject.Find("ArmageddonText(Clone)"));
        Assert.False(_scene.Crystal.NukeEffect.activeSelf);
        Assert.False(Flag("amgdn_tutorial_done"));
        RunUntil(() => Flag("amgdn_tutorial_done"), 10f);
        Assert.True(MainGameScene.Shows(back, "DinoBrightenScreen"));
    }

    [Theory]
    [InlineData(0, "tutorial_done")]
    [InlineData(1, "crit_tutorial_done")]
    [InlineData(6, "pwr_tutorial_done")]
    [InlineData(32, "amgdn_tutorial_done")]
    public void AReplayWithTheTutorialsFlagStoredSkipsItAndLeavesThePlayerFree(int level, string flag)
    {
        Play(level, flag);
        // Nine seconds are given for the regular Carl to arrive.
        EngineLoop.Run(9f);
        Assert.NotNull(Find<CarlEnemy>());
        Assert.True(Find<TutorialCarl>() == null && Find<TutorialZit>() == null && Find<SpaceshipTutorial>() == null && Find<TutorialBomb>() == null);
        Assert.Null(GameObject.Find("ArmageddonText(Clone)"));
        Assert.False(MainGameScene.Shows(_scene.Crystal.gameObject, "SWTUT"));
        _scene.Shoot(_scene.Joe.transform, 0.1f);
        Assert.Equal(1, _scene.Weapons.WeaponIndex);
    }
}
