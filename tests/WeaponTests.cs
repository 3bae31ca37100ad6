/*
 * Builds level 1 with a single weapon slot unlocked and checks each weapon's bullet, hit effect
 * and rank sprite, then crits, bursts, clusters, the boomerang, the sticky bomb and the wheel.
 * Level1With prepares the save before activating the scene root. NextMonster supplies the target,
 * and RunUntil waits for its health to drop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WeaponTests : LevelTest
{
    /// <summary>Level 1 (its tutorial done) with only the weapon of the slot unlocked, at the level given.</summary>
    static MainGameScene Level1With(int slot, int level = 1)
    {
        MainGameScene scene = Level1(MainGameScene.WeaponOfSlot(slot));
        // Only the chosen slot of the seven stays unlocked. This is set after the scene is made
        // but before its root is active.
        for (int i = 0; i < 7; i++) Save.Weapons[i].Locked = i != slot;
        Save.Weapons[slot].CurrentWeaponlevel = level;
        scene.Root.SetActive(true);
        return scene;
    }

    static UnityEngine.Object Find(Type type)
    {
        // Reflection calls the generic FindObjectOfType with a Type known only at run time,
        // because the Theory's data passes types.
        return (UnityEngine.Object)typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
    }

    [Theory]
    [InlineData(0, typeof(RockBullet), typeof(Radusplosion))]
    [InlineData(1, typeof(Boomerang), typeof(BoomerangHit))]
    [InlineData(2, typeof(BoneScript), typeof(BoneHit))]
    [InlineData(3, typeof(StickyBomb), typeof(Painsplosion))]
    [InlineData(4, typeof(SquareWheelGhost), typeof(Wheelsplosion))]
    [InlineData(5, typeof(RailGunBulletv2), typeof(RailgunHit))]
    [InlineData(6, typeof(PlasmaBall), typeof(PlasmaHit))]
    public void EachWeaponThrowsItsBulletAtItsLevelAndHurtsWithItsEffect(int slot, Type bullet, Type effect)
    {
        MainGameScene scene = Level1With(slot, 3);
        EnemyScript carl = NextMonster(scene);
        // At weapon level 3 the test expects RankSprites[2]. Slots 5 and 6 show it on the laser
        // gun rather than on the equipped weapon.
        Assert.Same(scene.Weapons.CurrentWeapon.BulletInstance.RankSprites[2], slot >= 5 ? scene.Weapons.LaserGun.sprite : scene.Weapons.EquippedWeapon.sprite);
        scene.Shoot(carl.transform, 0.3f);
        var thrown = (Bullet)Find(bullet);
        Assert.Same(thrown.RankSprites[2], thrown.GetComponent<SpriteRenderer>().sprite);
        RunUntil(() => MainGameScene.Health(carl) < 1f, 3f);
        Assert.NotNull(Find(effect));
    }

    [Fact]
    public void AFullChargeCritsBurstsFireExtraShotsAndAHardCritAlwaysCrits()
    {
        MainGameScene scene = Level1With(0);
        var fired = new List<bool>();
        // Records the crit flag of every shot fired.
        EventHub.SimpleBoolTransmitter record = crit => fired.Add(crit);
        EventHub.OnFire += record;
        // OnFire is static, so the finally block takes the handler off even when an assertion
        // fails.
        try
        {
            EnemyScript carl = NextMonster(scene);
            scene.Shoot(carl.transform, 1.1f);
            RunUntil(() => MainGameScene.Health(carl) < 1f, 3f);
            // Full power, a crit: 80 * 1.2 at level 1, times 1.5 * 1.2.
            Assert.Equal(1 - 172 / 400.0, MainGameScene.Health(carl), 1e-4);
            scene.Weapons.CurrentWeapon.WeaponProps.IsBurstEnabled = true;
            scene.Shoot(carl.transform, 0.3f);
            EngineLoop.Run(0.5f);
            // By power, a burst of three to five fires its three at low power.
            scene.Weapons.CurrentWeapon.WeaponProps.IsBurstDependentOnPower = true;
            scene.Weapons.CurrentWeapon.WeaponProps.MinBurstBullets = 3;
            scene.Weapons.CurrentWeapon.WeaponProps.MaxBurstBullets = 5;
            scene.Shoot(carl.transform, 0.3f);
            EngineLoop.Run(0.5f);
            scene.Weapons.CurrentWeapon.WeaponProps.IsBurstEnabled = false;
            // With the hard crit on, a 0.3-second hold, which did not crit in the bursts, still
            // crits.
            scene.Weapons.IsHardCrit = true;
            scene.Weapons.HardCritCap = 0.5f;
            scene.Shoot(carl.transform, 0.3f);
        }
        finally { EventHub.OnFire -= record; }
        // The eight entries are the first crit, three shots from each burst and the final hard
        // crit, so the burst that ignores power also fires three.
        Assert.Equal(new[] { true, false, false, false, false, false, false, true }, fired);
    }

    [Fact]
    public void AnArmedClusterThatTouchesAMonsterSpitsItsMiniClustersOnce()
    {
        MainGameScene scene = Level1With(0);
        EnemyScript carl = NextMonster(scene);
        ClusterMini mini = MainGameScene.Bullet<ClusterMini>();
        Cluster cluster = MainGameScene.Bullet<Cluster>(mini);
        cluster.MiniCluster = mini;
        // The cluster's collider is made a trigger, so it passes into the monster instead of
        // bouncing off it.
        cluster.GetComponent<CircleCollider2D>().isTrigger = true;
        var pool = scene.Weapons.GetComponent<ObjectPooler>();
        pool.InsertPool(cluster, 1);
        pool.InsertPool(mini, 0);
        GameObject shot = pool.GetPooledObject(typeof(Cluster));
        shot.GetComponent<Cluster>().ObjectPool = pool;
        shot.transform.position = carl.transform.position + new Vector3(0, 5f, 0);
        shot.SetActive(true);
        // Armed above the monster, then put onto it: ClusterAmount 4 spits five.
        EngineLoop.Run(0.6f);
        shot.transform.position = carl.transform.position;
        EngineLoop.Step();
        // Counted as active ClusterMini objects in the shared pool.
        Assert.Equal(5, pool.GetReferencesToElements().FindAll(go => go.activeSelf && go.GetComponent<ClusterMini>() != null).Count);
    }

    [Fact]
    public void TheBoomerangComesBackAndTheBoomberrySticksToWhatItHits()
    {
        MainGameScene scene = Level1With(1);
        scene.Shoot(NextMonster(scene).transform, 0.3f);
        Rigidbody2D boomerang = UnityEngine.Object.FindObjectOfType<Boomerang>().GetComponent<Rigidbody2D>();
        // A negative x velocity means the boomerang has turned back.
        RunUntil(() => boomerang.velocity.x < 0, 2f);

        // Reset clears the engine so the second level starts fresh.
        EngineLoop.Reset();
        scene = Level1With(3);
        EnemyScript carl = NextMonster(scene);
        scene.Shoot(carl.transform, 0.3f);
        var bomb = UnityEngine.Object.FindObjectOfType<StickyBomb>();
        // The bomb turns kinematic once stuck. Its offset from Carl must then hold within 1e-3
        // over the next 0.3 seconds.
        RunUntil(() => bomb.GetComponent<Rigidbody2D>().isKinematic, 2f);
        Vector3 offset = bomb.transform.position - carl.transform.position;
        EngineLoop.Run(0.3f);
        Assert.True((offset - (bomb.transform.position - carl.transform.position)).magnitude < 1e-3f, "moves with the monster");
    }

    [Fact]
    public void ABoomberryThatSticksLateBlowsByItsFuseAndTheNextThrowFlies()
    {
        MainGameScene scene = Level1With(3);
        EnemyScript carl = NextMonster(scene, 9f);
        scene.Shoot(carl.transform, 0.05f);
        // A slow throw at a monster coming in sticks more than a second into the bomb's two
        // seconds of lifetime, so its one second's fuse outlasts that.
        RunUntil(() => MainGameScene.Health(carl) < 1f, 3f);
        float hurt = MainGameScene.Health(carl);
        // A further drop in health from this throw shows that it flew and hurt on its own.
        scene.Shoot(carl.transform, 0.3f);
        RunUntil(() => MainGameScene.Health(carl) < hurt, 3f);
    }

    [Fact]
    public void TheWheelsClustersTakeTheWheelsRank()
    {
        MainGameScene scene = Level1With(4, 3);
        scene.Shoot(NextMonster(scene).transform, 0.3f);
        RunUntil(() => UnityEngine.Object.FindObjectOfType<SquareWheel>() != null, 2f);
        var cluster = UnityEngine.Object.FindObjectOfType<SquareWheel>();
        // Level 3 again maps to RankSprites[2], now on the wheel's clusters.
        Assert.Same(cluster.RankSprites[2], cluster.GetComponent<SpriteRenderer>().sprite);
    }
}
