using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MainGameScene;

/// <summary>The second world's generated levels and its dinosaurs, and the first world's shooters
/// and divers.</summary>
public class DinoTests : BattleTest
{
    readonly List<int> _boss = new List<int>();
    void Boss(int health, int max) { _boss.Add(health); }

    public DinoTests() { EventHub.OnAffectDinoBossHealth += Boss; }

    public override void Dispose()
    {
        EventHub.OnAffectDinoBossHealth -= Boss;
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
            seen.UnionWith(scene.Standing().Select(m => m.GetType().Name));
            scene.ShootNearest();
        }
        Assert.Equal("LevelsScene_v2", EngineLoop.LoadedScene);
        Assert.Equal(new[] { "Fatosaurus", "Spikeosaurus" }, seen.OrderBy(n => n));
        Assert.Equal(3, Save.Levels[25].StarsCount);
        Assert.False(Save.Levels[26].Locked);
    }

    [Fact]
    public void Level50sBossosaurusScreamsBuffsTheFieldIsHurtOnlyAfterItsAttackAndItsDeathWinsTheLevel()
    {
        MainGameScene scene = Level(49, Dinosaurs());
        scene.Root.SetActive(true);
        RunUntil(() => Time.time > 4.9f, 8f);
        Assert.Null(Object.FindObjectOfType<Bossosaurus>());
        RunUntil(() => Object.FindObjectOfType<Bossosaurus>() != null, 1f);
        Bossosaurus boss = Object.FindObjectOfType<Bossosaurus>();
        // Walking in it cannot be hurt; the rock's hits on it are lost.
        EngineLoop.Run(1.5f);
        boss.gameObject.SendMessage("ApplyDamage", 70);
        Assert.Empty(_boss);
        // Its attack is a scream that speeds up every monster of the waves.
        RunUntil(() => Plays(boss.Ani, "DinoBossBattleCry"), 15f);
        List<EnemyScript> field = scene.Standing();
        Assert.NotEmpty(field);
        Assert.All(field, m => Assert.Same(m.BuffSprites[0], m.BuffStat.sprite));
        // Then it can be hurt: every hit takes its full damage, the one that breaks its
        // armor too, and the health that it passes on shows it.
        for (int left = 300; left > 0; left = _boss.Last())
        {
            boss.gameObject.SendMessage("ApplyDamage", 70);
            Assert.Equal(left - 70, _boss.Last());
            EngineLoop.Run(0.3f);
        }
        Assert.True(Plays(boss.Ani, "DinoBossDead"));
        RunUntil(() => EngineLoop.LoadedScene != "", 4f);
        Assert.Equal("LevelsScene_v2", EngineLoop.LoadedScene);
        Assert.Equal(3, Save.Levels[49].StarsCount);
    }

    [Fact]
    public void TheChargerChargesAndBlowsUpInFrontOfThePlayerAndTheHopperHopsUntilCloseThenWalks()
    {
        MainGameScene scene = Level(30, Dinosaurs()).WithoutEvents();
        scene.Release(0, 6f, 0, 2);
        RunUntil(() => scene.Standing().Count == 2, 7f);
        EngineLoop.Step();
        EnemyScript spiky = scene.Standing()[0], charger = scene.Standing()[1];
        // It charges four times as fast as the others walk, with its smoke trail.
        Assert.True(Plays(charger.Ani, "BlueCharge"));
        Assert.True(((Chargeosaurus)charger).SmokeTrailEffect.gameObject.activeSelf);
        float x = charger.transform.position.x;
        EngineLoop.Run(0.25f);
        Assert.Equal(4f * 2f * 0.25f, x - charger.transform.position.x, 2);
        // In range of the player it blows up: he takes five times its damage, its blast kills
        // the dinosaur standing beside it, and both count as killed from their wave.
        RunUntil(() => !charger.gameObject.activeSelf, 5f);
        Assert.Equal(-50, JoeHealthChanges.Last());
        Assert.Contains(scene.God.AlienAmmoObjectPool.GetReferencesToElements(), g => g.activeSelf && g.GetComponent<Chargesplosion>());
        RunUntil(() => ClearedWaves.Contains(0), 1f);
        Assert.Equal(0f, Health(spiky));
        // The hopper rises off its lane and lands back on it, hop after hop, until it is
        // close enough; then it walks up and bites.
        scene.Release(1, 0f, 3);
        RunUntil(() => scene.Standing().Count == 1, 3f);
        EngineLoop.Step();
        EnemyScript hopper = scene.Standing()[0];
        float lane = hopper.transform.position.y, top = lane;
        while (!Plays(hopper.Ani, "GreenWalk"))
        {
            Assert.True(hopper.transform.position.y >= lane && Time.time < 30f);
            top = Mathf.Max(top, hopper.transform.position.y);
            EngineLoop.Step();
        }
        Assert.True(top > lane + 1f, "it hops");
        Assert.Equal(lane, hopper.transform.position.y);
        int bites = JoeHealthChanges.Count;
        RunUntil(() => Plays(hopper.Ani, "GreenAttackLoop") && JoeHealthChanges.Count > bites, 10f);
        Assert.Equal(lane, hopper.transform.position.y);
    }

    /// <summary>The enemies' shots and blasts of the type that are out.</summary>
    static List<GameObject> Out<T>(MainGameScene scene) where T : Component
    {
        return scene.God.AlienAmmoObjectPool.GetReferencesToElements().Where(g => g.activeSelf && g.GetComponent<T>()).ToList();
    }

    static bool Near(GameObject go, Vector2 at)
    {
        return ((Vector2)go.transform.position - at).magnitude < 2.5f;
    }

    [Fact]
    public void TheEggosaurusThrowsItsEggAtThePlayerOrDropsItWhenHurtAndFliesAwayInShame()
    {
        MainGameScene scene = Level(30, Dinosaurs()).WithoutEvents();
        scene.Release(0, 0f, 4);
        RunUntil(() => scene.Standing().Count == 1, 1f);
        EnemyScript thrower = scene.Standing()[0];
        // In range it winds up, throws its egg at the player and flies on, its egg gone.
        RunUntil(() => Out<EggProjectile>(scene).Count == 1, 10f);
        EngineLoop.Run(0.05f);
        Assert.True(Out<EggProjectile>(scene)[0].GetComponent<Rigidbody2D>().velocity.x < 0);
        int hits = JoeHealthChanges.Count;
        RunUntil(() => JoeHealthChanges.Count > hits, 2f);
        Assert.Equal(-10, JoeHealthChanges.Last());
        float x = thrower.transform.position.x;
        EngineLoop.Run(2f);
        Assert.Equal(x - 4f, thrower.transform.position.x, 1);
        Assert.Empty(Out<EggProjectile>(scene));
        // Another one, hit on the head while it holds its egg, flinches and flies on; hurt down
        // to a quarter of its health, it drops its egg and flies away upwards.
        scene.Release(1, 0f, 4);
        RunUntil(() => scene.Standing().Count == 2, 1f);
        EnemyScript dropper = scene.Standing().Single(m => m != thrower);
        EngineLoop.Run(1.2f);
        dropper.GetComponentInChildren<MonsterHeadScript>().gameObject.SendMessage("ApplyDamageToHead", 20);
        Assert.True(Plays(dropper.Ani, "OrangeHit"));
        EngineLoop.Run(0.3f);
        Assert.True(Plays(dropper.Ani, "OrangeThrow"));
        dropper.gameObject.SendMessage("ApplyDamage", 70);
        Assert.Empty(Out<EggProjectile>(scene));
        float at = dropper.transform.position.x;
        dropper.gameObject.SendMessage("ApplyDamage", 30);
        Rigidbody2D egg = Out<EggProjectile>(scene).Single().GetComponent<Rigidbody2D>();
        Assert.Equal(at, egg.transform.position.x, 2);
        Vector3 from = dropper.transform.position;
        EngineLoop.Run(0.5f);
        Assert.Equal(0f, egg.velocity.x);
        Assert.True(egg.velocity.y < 0, "the egg falls");
        Assert.True(dropper.transform.position.y > from.y + 1f && dropper.transform.position.x < from.x, "it flies away upwards");
    }

    [Fact]
    public void EggosaurusesThatFlyOffAliveAfterTheirThrowOrTheirDropLeaveTheirWave()
    {
        MainGameScene scene = Level(30, Dinosaurs()).WithoutEvents();
        scene.Release(0, 0f, 4, 4);
        RunUntil(() => scene.Standing().Count == 2, 1f);
        EngineLoop.Run(1.2f);
        // One, hurt, drops its egg and flies away upwards; the other throws its egg and flies
        // on past the player: both leave the field alive, and their wave with it.
        scene.Standing()[0].gameObject.SendMessage("ApplyDamage", 140);
        RunUntil(() => ClearedWaves.Contains(0), 30f);
    }

    [Fact]
    public void ASpeedBuffedEggosaurusFliesAwayUpwardsToo()
    {
        MainGameScene scene = Level(30, Dinosaurs()).WithoutEvents();
        scene.Release(0, 0f, 4);
        RunUntil(() => scene.Standing().Count == 1, 1f);
        EnemyScript dropper = scene.Standing()[0];
        EngineLoop.Run(1.2f);
        dropper.Buff(0);
        dropper.gameObject.SendMessage("ApplyDamage", 140);
        Vector3 from = dropper.transform.position;
        EngineLoop.Run(0.5f);
        Assert.True(dropper.transform.position.y > from.y + 1f && dropper.transform.position.x < from.x, "it flies away upwards");
    }

    [Fact]
    public void AChargerHandedOutAgainRightAfterItBlewUpBurningChargesAndBurnsAsBefore()
    {
        MainGameScene scene = Level(30, Dinosaurs()).WithoutEvents();
        for (int wave = 0; wave < 2; wave++)
        {
            scene.Release(wave, 0f, 2);
            RunUntil(() => scene.Standing().Count == 1, 1f);
            EngineLoop.Step();
            EnemyScript charger = scene.Standing()[0];
            // A burning shot sets it alight; it charges along its lane and blows up in front of
            // the player, still burning, and the next wave gets the same charger back at once.
            charger.ApplyBurnDuration(10);
            charger.ApplyBurnDamage(0.1f);
            charger.ApplyBurnDamageBase(100);
            charger.ApplyDebuff(CustomDataTypes.StatusEffect.Burn);
            Assert.True(charger.BurnParticle.activeSelf, "it burns");
            RunUntil(() => !charger.gameObject.activeSelf, 5f);
        }
    }

    [Fact]
    public void ADiverThatDivesFromThePlayersHeightTiltsIntoItsDive()
    {
        MainGameScene scene = Level(30, FirstWorld(), false).WithoutEvents();
        scene.God.AerialSpawnRange = 0f;
        scene.God.AerialSpawnPosition.position = scene.Joe.transform.position + new Vector3(16f, 0.5f, 0f);
        scene.Release(0, 0f, 3);
        RunUntil(() => scene.Standing().Count == 1, 1f);
        EnemyScript diver = scene.Standing()[0];
        RunUntil(() => !diver.GetComponent<Rigidbody2D>().isKinematic, 10f);
        Assert.Equal(320f, diver.transform.rotation.eulerAngles.z, 1);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShootersFireTheirAmmoAtThePlayerAndDiversStrikeHim(bool dinos)
    {
        MainGameScene scene = Level(30, dinos ? Dinosaurs() : FirstWorld(), dinos).WithoutEvents();
        Vector2 joe = scene.Joe.transform.position;
        // The shooter flies up into range and fires (the Mosquitosaurus through the relay that
        // its attack clip calls); the shot hits the player.
        scene.Release(0, 0f, dinos ? 6 : 4);
        RunUntil(() => scene.Standing().Count == 1, 1f);
        EnemyScript gunner = scene.Standing()[0];
        RunUntil(() => ((Vector2)gunner.transform.position - joe).magnitude < 8.5f, 10f);
        EngineLoop.Run(0.5f);
        if (dinos) gunner.GetComponentInChildren<MosquitoSyncScript>().Fire();
        RunUntil(() => Out<ZitWurstAmmo>(scene).Count > 0, 2f);
        GameObject shot = Out<ZitWurstAmmo>(scene)[0];
        int hits = JoeHealthChanges.Count;
        RunUntil(() => JoeHealthChanges.Count > hits, 3f);
        Assert.Equal(-10, JoeHealthChanges.Last());
        Assert.True(Near(shot, joe));
        gunner.gameObject.SendMessage("ApplyDamage", 1000);
        RunUntil(() => Out<ZitWurstAmmo>(scene).Count == 0, 3f);
        // The diver dives at the player and strikes him: the Akhbar blows up on him, the
        // Pterodactylosaurus slashes him; it is gone two seconds after its dive at the latest.
        scene.Joe.Slash.SetActive(false);
        scene.Release(1, 0f, dinos ? 5 : 3);
        RunUntil(() => scene.Standing().Count == 1, 1f);
        EnemyScript diver = scene.Standing()[0];
        hits = JoeHealthChanges.Count;
        RunUntil(() => JoeHealthChanges.Count > hits, 10f);
        Assert.Equal(-10, JoeHealthChanges.Last());
        Assert.Equal(dinos, scene.Joe.Slash.activeSelf);
        Assert.Equal(dinos ? 0 : 1, Out<AkhbarExplosion>(scene).Count(b => Near(b, joe)));
        RunUntil(() => !diver.gameObject.activeSelf, 2f);
        Assert.Equal(new[] { 0, 1 }, ClearedWaves);
    }
}
