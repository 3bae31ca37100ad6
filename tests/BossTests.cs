using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MainGameScene;

/// <summary>The first world's boss, and the buffing bosses of both worlds.</summary>
public class BossTests : GameTest
{
    readonly List<string> _hub = new List<string>();
    readonly List<int> _joe = new List<int>();

    void Rage(int rage, int max) { _hub.Add("rage " + rage); }
    void Health(int health, int max) { _hub.Add("health " + health); }
    void Hatch(int state) { _hub.Add(state == 1 ? "open" : "closed"); }
    void Ray(float charge, float max) { _hub.Add("ray " + charge); }
    void Joe(int change) { _joe.Add(change); }

    public BossTests()
    {
        EventHub.OnAffectBossRage += Rage;
        EventHub.OnAffectBossHealth += Health;
        EventHub.OnChangeBossState += Hatch;
        EventHub.OnJoeAffectHealth += Joe;
    }

    public override void Dispose()
    {
        EventHub.OnAffectBossRage -= Rage;
        EventHub.OnAffectBossHealth -= Health;
        EventHub.OnChangeBossState -= Hatch;
        EventHub.OnBossRayGunCharge -= Ray;
        EventHub.OnJoeAffectHealth -= Joe;
        StoryBoardScript.AfterLastLevel = false;
        Assert.Empty(EngineLoop.Exceptions);
        base.Dispose();
    }

    static MainGameScene Level(int level, OverDorkEnemy boss = null)
    {
        MainGameScene scene = Build(level, FirstWorld(), Rock()).WithBosses(boss);
        scene.Joe.MaxHealth = 5000;
        return scene;
    }

    [Fact]
    public void Level25sBossComesOpensUnderHeadShotsAndItsDeathLeadsToTheEnding()
    {
        MainGameScene scene = Level(24, OverDork(150, 300, 100));
        scene.Root.SetActive(true);
        RunUntil(() => Object.FindObjectOfType<OverDorkEnemy>() != null, 1f);
        OverDorkEnemy boss = Object.FindObjectOfType<OverDorkEnemy>();
        Transform chump = boss.transform.Find("Chump");
        RunUntil(() => Plays(boss.AnimatorController, "BossIdle"), 10f);
        for (int shot = 0; !boss.ChainExplosions.activeSelf; shot++)
        {
            Assert.True(shot < 40, "the boss lives on");
            bool open = _hub.LastIndexOf("open") > _hub.LastIndexOf("closed");
            scene.ShootPast(open ? chump : boss.transform, open ? 0f : 1.8f);
            EngineLoop.Run(0.5f);
        }
        // Each head hit raised the rage by twice its damage, and a full rage opened the hatch.
        List<int> rage = _hub.TakeWhile(e => e != "open").Select(e => int.Parse(e.Substring(5))).ToList();
        Assert.Equal(Enumerable.Range(1, rage.Count).Select(n => 140 * n), rage);
        Assert.True(rage.Last() >= 300);
        Assert.Equal(new[] { "health 80", "health 10", "health -60" }, _hub.Where(e => e.StartsWith("health")));
        Assert.True(Plays(boss.AnimatorController, "BossOpenDead"));
        RunUntil(() => EngineLoop.LoadedScene != "", 5f);
        Assert.Equal("StoryBoardScene", EngineLoop.LoadedScene);
        Assert.True(StoryBoardScript.AfterLastLevel);
        Assert.False(Save.Levels[25].Locked);
    }
}
