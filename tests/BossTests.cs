using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MainGameScene;

/// <summary>The first world's boss, and the buffing bosses of both worlds.</summary>
public class BossTests : BattleTest
{
    readonly List<string> _hub = new List<string>();

    void Rage(int rage, int max) { _hub.Add("rage " + rage); }
    void BossHealth(int health, int max) { _hub.Add("health " + health); }
    void Hatch(int state) { _hub.Add(state == 1 ? "open" : "closed"); }
    void Ray(float charge, float max) { _hub.Add("ray " + charge); }

    public BossTests()
    {
        EventHub.OnAffectBossRage += Rage;
        EventHub.OnAffectBossHealth += BossHealth;
        EventHub.OnChangeBossState += Hatch;
    }

    public override void Dispose()
    {
        EventHub.OnAffectBossRage -= Rage;
        EventHub.OnAffectBossHealth -= BossHealth;
        EventHub.OnChangeBossState -= Hatch;
        EventHub.OnBossRayGunCharge -= Ray;
        StoryBoardScript.AfterLastLevel = false;
        base.Dispose();
    }

    static MainGameScene Level(int level, OverDorkEnemy boss = null)
    {
        MainGameScene scene = Build(level, FirstWorld(), Rock()).WithBosses(boss);
        scene.Joe.MaxHealth = 100000;
        return scene;
    }

    [Fact]
    public void Level25sBossComesWithItsWavesOpensUnderHeadShotsAndItsDeathLeadsToTheEnding()
    {
        MainGameScene scene = Level(24, OverDork(150, 300, 100));
        scene.Root.SetActive(true);
        // The boss event follows the level's start, and the level's end waits on the boss alone.
        RunUntil(() => Object.FindObjectOfType<OverDorkEnemy>() != null, 1f);
        OverDorkEnemy boss = Object.FindObjectOfType<OverDorkEnemy>();
        Transform chump = boss.GetComponentInChildren<OverChumpScript>().transform;
        RunUntil(() => Plays(boss.AnimatorController, "BossIdle"), 10f);
        for (int shot = 0; !boss.ChainExplosions.activeSelf; shot++)
        {
            Assert.True(shot < 40, "the boss lives on");
            bool open = _hub.LastIndexOf("open") > _hub.LastIndexOf("closed");
            scene.Shoot(open ? chump : boss.transform, 0.3f, open ? 0f : 1.8f, 0f);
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

    [Fact]
    public void TheBossTakesRageClosedAndDamageOpenFiresItsRayAndHidesPastItsThreshold()
    {
        MainGameScene scene = Level(24, OverDork(300, 280)).WithoutEvents();
        EventHub.OnBossRayGunCharge += Ray;
        scene.God.SpawnBoss();
        OverDorkEnemy boss = Object.FindObjectOfType<OverDorkEnemy>();
        GameObject head = boss.GetComponentInChildren<BossHeadScript>().gameObject, chump = boss.GetComponentInChildren<OverChumpScript>().gameObject;
        scene.Release(0, 0f, 0);
        EngineLoop.Step();
        // Rolling in it shrugs hits off; standing, its body and head build rage (the head twice,
        // with a flinch) and its chump takes nothing while closed.
        boss.gameObject.SendMessage("ApplyDamage", 50);
        RunUntil(() => Plays(boss.AnimatorController, "BossIdle"), 10f);
        head.SendMessage("ApplyDamageToHead", 50);
        Assert.True(Plays(boss.AnimatorController, "BossHit"));
        EngineLoop.Run(0.6f);
        boss.gameObject.SendMessage("ApplyDamage", 50);
        chump.SendMessage("ApplyDamageToHead", 50);
        Assert.Equal(new[] { "rage 100", "rage 150" }, _hub);
        // Its battle cry buffs the monsters on the field.
        RunUntil(() => Plays(boss.AnimatorController, "BossAttackStart"), 10f);
        EnemyScript carl = scene.Standing()[0];
        Assert.Same(carl.BuffSprites[0], carl.BuffStat.sprite);
        Assert.True(carl.SpeedBuffParticle.activeSelf);
        // Full of rage it opens; it charges and fires its ray at the player, then closes.
        RunUntil(() => Plays(boss.AnimatorController, "BossIdle"), 4f);
        _hub.Clear();
        boss.gameObject.SendMessage("ApplyDamage", 130);
        RunUntil(() => _hub.Contains("closed"), 10f);
        Assert.Equal(new[] { "rage 280", "open", "rage 0", "ray 0", "ray 0" }, _hub.Take(5));
        Assert.Equal("ray 0", _hub[_hub.Count - 4]);
        Assert.True(float.Parse(_hub[_hub.Count - 5].Substring(4)) > 2.9f, "charged to its full three seconds");
        Assert.True(Plays(boss.AnimatorController, "BossClose"));
        int ray = JoeHealthChanges.Count;
        RunUntil(() => JoeHealthChanges.Skip(ray).Contains(-boss.RayGunDamage), 6f);
        // Open again, it hides once its chump has taken 40 percent of its health.
        RunUntil(() => Plays(boss.AnimatorController, "BossIdle"), 4f);
        _hub.Clear();
        head.SendMessage("ApplyDamageToHead", 140);
        RunUntil(() => Plays(boss.AnimatorController, "BossOpenIdle"), 3f);
        chump.SendMessage("ApplyDamageToHead", 100);
        Assert.True(Plays(boss.AnimatorController, "BossOpenHit"));
        chump.SendMessage("ApplyDamageToHead", 100);
        Assert.Equal(new[] { "rage 280", "open", "rage 0", "ray 0", "health 200", "health 100", "closed" }, _hub.Take(7));
        Assert.False(boss.ChainExplosions.activeSelf);
    }

    [Fact]
    public void Level9sBuffingBossWalksInScreamsSpeedIntoTheWaveAndSinksAway()
    {
        MainGameScene scene = Level(8);
        scene.Root.SetActive(true);
        BuffingBoss buffer = Object.FindObjectOfType<BuffingBoss>();
        Vector3 home = buffer.transform.position;
        EngineLoop.Run(2.5f);
        Assert.Equal(home, buffer.transform.position);
        // Its event summons it three seconds in: it walks up to the player and waits.
        RunUntil(() => Plays(buffer.Ani, "BossIdle"), 6f);
        Assert.True(Vector3.Distance(buffer.transform.position, scene.Joe.transform.position) < 20f);
        Assert.DoesNotContain(scene.Standing(), m => m.SpeedBuffParticle.activeSelf);
        float y = buffer.transform.position.y;
        RunUntil(() => Plays(buffer.Ani, "BossAttackStart"), 6f);
        Assert.True(buffer.transform.position.y > y, "it rises before it screams");
        // Its scream speeds up every monster on the field: they wear the speed sprite and walk
        // half again as fast.
        List<EnemyScript> field = scene.Standing();
        Assert.All(field, m => Assert.Same(m.BuffSprites[0], m.BuffStat.sprite));
        Assert.All(field, m => Assert.True(m.SpeedBuffParticle.activeSelf));
        EnemyScript walker = field.OrderBy(m => m.transform.position.x).Last();
        float x = walker.transform.position.x;
        EngineLoop.Run(0.2f);
        Assert.Equal(3f * 0.2f, x - walker.transform.position.x, 1);
        // Then it sinks away for six seconds and goes back home; the buff wears off after five.
        RunUntil(() => Plays(buffer.Ani, "BossAttackStop"), 3f);
        EngineLoop.Run(5.5f);
        Assert.True(buffer.transform.position.y < y - 7f, "it sinks");
        Assert.DoesNotContain(field, m => m.SpeedBuffParticle.activeInHierarchy);
        RunUntil(() => buffer.transform.position == home, 1f);
    }

    [Fact]
    public void TheDinoBuffGuyBuffsDamageOrArmorAsSummonedThenWalksOffAndComesBackHome()
    {
        MainGameScene scene = Build(25, Dinosaurs(), Rock()).WithBosses(null, true);
        scene.Joe.MaxHealth = 100000;
        scene.WithoutEvents().Release(0, 0f, 0);
        DinoBuffGuy guy = Object.FindObjectOfType<DinoBuffGuy>();
        Vector3 home = guy.transform.position;
        // The level's buff event: a damage buff.
        var director = new LevelEventDirector();
        director.BuffMonsters(1);
        RunUntil(() => Plays(guy.Ani, "DinoBossBattleCry"), 8f);
        EnemyScript spiky = scene.Standing()[0];
        Assert.Same(spiky.BuffSprites[1], spiky.BuffStat.sprite);
        Assert.True(spiky.DamageBuffParticle.activeSelf);
        int hits = JoeHealthChanges.Count;
        RunUntil(() => JoeHealthChanges.Count > hits, 2f);
        Assert.Equal(-15, JoeHealthChanges.Last());
        // It walks off to the right and, six seconds later, is back home.
        RunUntil(() => Plays(guy.Ani, "DinoBossWalk2"), 3f);
        float x = guy.transform.position.x;
        EngineLoop.Run(1f);
        Assert.True(guy.transform.position.x > x);
        RunUntil(() => guy.transform.position == home, 6f);
        // Summoned again with a type past the armor buff, it gives the armor buff: the dinosaur's
        // health comes back and a hit takes half.
        spiky.SendMessage("ApplyDamage", 70);
        Assert.Equal(0.65f, Health(spiky), 2);
        director.BuffMonsters(7);
        RunUntil(() => Plays(guy.Ani, "DinoBossBattleCry"), 10f);
        Assert.Same(spiky.BuffSprites[3], spiky.BuffStat.sprite);
        Assert.True(spiky.ArmorBuffParticle.activeSelf);
        Assert.Equal(1f, Health(spiky));
        spiky.SendMessage("ApplyDamage", 70);
        Assert.Equal(0.825f, Health(spiky), 3);
    }
}
