using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MainGameScene;

/// <summary>The second world's generated levels and its dinosaurs, and the first world's shooters
/// and divers.</summary>
public class DinoTests : GameTest
{
    readonly List<int> _joe = new List<int>();
    void Joe(int change) { _joe.Add(change); }

    public DinoTests() { EventHub.OnJoeAffectHealth += Joe; }

    public override void Dispose()
    {
        EventHub.OnJoeAffectHealth -= Joe;
        Assert.Empty(EngineLoop.Exceptions);
        base.Dispose();
    }

    static MainGameScene Level(int level, List<EnemyScript> monsters, bool dinos = true)
    {
        MainGameScene scene = Build(level, monsters, Rock()).WithBosses(null, dinos);
        scene.Joe.MaxHealth = 100000;
        return scene;
    }

    [Fact]
    public void AGeneratedLevelSendsItsFirstDinosaursAndIsWonByShootingThemDown()
    {
        MainGameScene scene = Level(25, Dinosaurs());
        scene.Root.SetActive(true);
        var seen = new HashSet<string>();
        while (EngineLoop.LoadedScene == "")
        {
            Assert.True(Time.time < 150f, "the level goes on");
            List<EnemyScript> live = scene.Standing().OrderBy(m => m.transform.position.x).ToList();
            seen.UnionWith(live.Select(m => m.GetType().Name));
            if (live.Count == 0 || live[0].transform.position.x > 5f) { EngineLoop.Step(); continue; }
            scene.Shoot(live[0].transform, 0.3f);
            EngineLoop.Run(0.3f);
        }
        Assert.Equal("LevelsScene_v2", EngineLoop.LoadedScene);
        Assert.Equal(new[] { "Fatosaurus", "Spikeosaurus" }, seen.OrderBy(n => n));
        Assert.Contains(-10, _joe);
        Assert.Equal(3, Save.Levels[25].StarsCount);
        Assert.False(Save.Levels[26].Locked);
    }

    [Fact]
    public void Level50sBossosaurusScreamsBuffsTheFieldIsHurtOnlyAfterItsAttackAndItsDeathWinsTheLevel()
    {
        MainGameScene scene = Level(49, Dinosaurs());
        var health = new List<int>();
        EventHub.DoubleIntTransmitter relay = (left, max) => health.Add(left);
        EventHub.OnAffectDinoBossHealth += relay;
        try
        {
            scene.Root.SetActive(true);
            RunUntil(() => Time.time > 4.9f, 8f);
            Assert.Null(Object.FindObjectOfType<Bossosaurus>());
            RunUntil(() => Object.FindObjectOfType<Bossosaurus>() != null, 1f);
            Bossosaurus boss = Object.FindObjectOfType<Bossosaurus>();
            // Walking in it cannot be hurt; the rock's hits on it are lost.
            EngineLoop.Run(1.5f);
            boss.gameObject.SendMessage("ApplyDamage", 70);
            Assert.Empty(health);
            // Its attack is a scream that speeds up every monster of the waves.
            RunUntil(() => Plays(boss.Ani, "DinoBossBattleCry"), 15f);
            List<EnemyScript> field = scene.Standing();
            Assert.NotEmpty(field);
            Assert.All(field, m => Assert.Same(m.BuffSprites[0], m.BuffStat.sprite));
            // Then it can be hurt: every hit takes its full damage, the one that breaks its
            // armor too, and the health that it passes on shows it.
            for (int left = 300; left > 0; left = health.Last())
            {
                boss.gameObject.SendMessage("ApplyDamage", 70);
                Assert.Equal(left - 70, health.Last());
                EngineLoop.Run(0.3f);
            }
            Assert.True(Plays(boss.Ani, "DinoBossDead"));
            RunUntil(() => EngineLoop.LoadedScene != "", 4f);
            Assert.Equal("LevelsScene_v2", EngineLoop.LoadedScene);
            Assert.Equal(3, Save.Levels[49].StarsCount);
        }
        finally { EventHub.OnAffectDinoBossHealth -= relay; }
    }
}
