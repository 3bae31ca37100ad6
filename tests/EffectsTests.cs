/*
 * Plays levels with their visual and timing effects and checks them: the background turning
 * between day and night with its fireflies, a critical throw slowing time, hits and a death
 * stopping time and shaking the camera, and a bomb power-up shaking both cameras. Every test
 * starts with Play, which fills the two fields the checks read. Time.timeScale and
 * Time.fixedDeltaTime are engine-wide, so the crit test asserts that both are back at 1 and 0.02
 * once its slow-down is over.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectsTests : LevelTest
{
    /// <summary>
    /// Set by Play and null until it runs.
    /// </summary>
    MainGameScene _scene;
    GameObject _back;

    /// <summary>Loads the level's scene with its background, its tutorial skipped when a flag is given.</summary>
    void Play(int level, string tutorialDone = null, int health = 400)
    {
        EnemyScript carl = MainGameScene.Monster(typeof(CarlEnemy));
        carl.MaxHealth = health;
        _scene = MainGameScene.Level(level, tutorialDone, null, carl).WithEffects();
        _back = MainGameScene.Background(typeof(BackgroundScript));
        _scene.Root.SetActive(true);
        _back.SetActive(true);
        // Runs one frame so the activated scene and background have started before a test reads
        // them.
        EngineLoop.Step();
    }

    bool Shows(string state) { return MainGameScene.Shows(_back, state); }

    /// <summary>
    /// Levels are zero-based: 5 is the level the test name calls Level6, and 13 is Level14. start
    /// is the state shown at load, and turn is the transition shown once IsNight flips.
    /// </summary>
    [Theory]
    [InlineData(5, "InstaDay", "DayNightTransition", true)]
    [InlineData(13, "InstaNight", "NightDayTransition", false)]
    public void Level6TurnsToNightAndLevel14ToDayOnTheirEvents(int level, string start, string turn, bool night)
    {
        Play(level);
        Assert.True(Shows(start));
        RunUntil(() => BackgroundScript.IsNight == night, 4f);
        Assert.True(Shows(turn));
        Assert.Equal(night, _back.GetComponent<BackgroundScript>().FireFlies.enableEmission);
    }

    [Fact]
    public void ACritSlowsTimeThenBringsItAndThePhysicsStepBack()
    {
        Play(5);
        _scene.TimeControl.SlowDownChance = 100;
        // Past the weapons' presentation, which stops time at the start.
        EngineLoop.Run(3f);
        // Thrown at the empty sky: the slow-down runs without hits.
        _scene.Shoot(Editor.Obj("Sky", null, -6f, 4f).transform, 1.1f);
        Assert.True(Shows("BackShakeAniamtion"));
        float lowest = 1f;
        // lowest keeps the smallest timeScale seen. The condition holds on the first frame that
        // time is back to 1 after a drop, so a run of 1, 0.2, 0.2, 1 stops on the last frame with
        // lowest at 0.2.
        RunUntil(() => (lowest = Mathf.Min(lowest, Time.timeScale)) < 1f && Time.timeScale == 1f, 5f);
        Assert.Equal(0.2f, lowest);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void AHitStopsTimeAMomentAtMostOnceASecondAndADeathStopsItAndShakesTheCamera()
    {
        Play(0, "tutorial_done", 300);
        RunUntil(() => _scene.LiveMonsters().Count > 0 && _scene.LiveMonsters()[0].transform.position.x < -3f, 15f);
        EnemyScript carl = _scene.LiveMonsters()[0];
        Vector3 rest = _scene.Camera.transform.position;
        var stops = new List<string>();
        float firstHit = 0;
        // Each pass fires one shot at Carl, waits for it to land, then counts how many of the next
        // ten frames have time stopped.
        while (MainGameScene.Health(carl) > 0)
        {
            float health = MainGameScene.Health(carl);
            _scene.Shoot(carl.transform, 0.1f, 1.2f);
            // Frames of 5 ms: a stop of 10 ms shows in two of them.
            for (int frame = 0; frame < 200 && MainGameScene.Health(carl) == health; frame++) EngineLoop.Step(0.005f);
            // firstHit stays 0 until the first hit lands, then keeps that hit's unscaled time.
            if (firstHit == 0) firstHit = Time.unscaledTime;
            bool dead = MainGameScene.Health(carl) <= 0;
            if (dead) Assert.NotEqual(rest, _scene.Camera.transform.position);
            int stopped = 0;
            // The check comes before each step, so frame 0 is the frame that showed the damage.
            for (int frame = 0; frame < 10; frame++, EngineLoop.Step(0.005f)) if (Time.timeScale == 0f) stopped++;
            stops.Add((dead ? "death " : "hit ") + stopped);
        }
        Assert.True(Time.unscaledTime - firstHit < 1f);
        // Carl has 300 health and dies on the third shot. The second shot lands within a second of
        // the first, so it gets no stop.
        Assert.Equal(new[] { "hit 2", "hit 0", "death 2" }, stops);
        EngineLoop.Run(0.3f);
        Assert.Equal(rest, _scene.Camera.transform.position);
    }

    [Fact]
    public void ABombPowerUpShakesBothCamerasUntilTheyRestAgain()
    {
        Play(6, "pwr_tutorial_done");
        RunUntil(() => Object.FindObjectOfType<PowerUpBomb>() != null, 6f);
        EngineLoop.Run(1f);
        Vector3 rest = _scene.Camera.transform.position, oldRest = _scene.OldShake.transform.position;
        // The tap acts at once: the Painsplosion exists before any step.
        _scene.Tap(Object.FindObjectOfType<PowerUpBomb>().transform);
        Assert.NotNull(Object.FindObjectOfType<Painsplosion>());
        var swings = new List<float>();
        // t counts sixtieths of a second and the camera check runs before each step, so the first
        // sample is taken on the frame of the tap.
        for (float t = 0; t < 0.1f; t += 1f / 60f, EngineLoop.Step())
        {
            Assert.NotEqual(rest, _scene.Camera.transform.position);
            swings.Add(_scene.OldShake.transform.position.x - oldRest.x);
        }
        Assert.True(swings[0] > 0.4f && swings[swings.Count - 1] < 0.1f, "the second camera swings out and back");
        EngineLoop.Run(0.5f);
        Assert.Equal(rest, _scene.Camera.transform.position);
        Assert.Equal(oldRest, _scene.OldShake.transform.position);
    }
}
