using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PowerTests : LevelTest
{
    /// <summary>The crystal throws a power-up of the type; the player presses on it, moves to the
    /// point and lets go, or taps it.</summary>
    static void ThrowAndCollect(MainGameScene scene, int type, Vector3 to, bool tap = false)
    {
        EngineLoop.Run(0.4f);
        scene.God.SpawnPowerUp(type);
        EngineLoop.Run(1f);
        PowerUpScript powerUp = null;
        foreach (GameObject go in scene.God.ObjPoolPowerUps.GetReferencesToElements())
            if (go.activeSelf) powerUp = go.GetComponent<PowerUpScript>();
        if (tap) scene.Tap(powerUp.transform);
        else scene.Drag(powerUp.transform, to);
        Assert.False(powerUp.gameObject.activeSelf);
    }

    [Fact]
    public void TheCrystalThrowsPowerUpsThatDoTheirPartWhenTapped()
    {
        MainGameScene scene = Level1();
        ((PowerUpHealth)scene.God.PowerUps[1]).Heal = 20;
        ((PowerUpHealth)scene.God.PowerUps[1]).HealIncreasePerLevel = 0.5f; // none at level 1
        ((PowerUpSteroids)scene.God.PowerUps[2]).Damage = 1f;
        ((PowerUpSteroids)scene.God.PowerUps[2]).Duration = 5f;
        ((PowerUpBomb)scene.God.PowerUps[0]).ExplosionsDamage = 30;
        scene.Root.SetActive(true);
        Save.Factor = 2;
        // The level opens with its weapons' presentation, which stops time.
        EngineLoop.Run(2.5f);

        ThrowAndCollect(scene, 4, Vector3.zero);
        ThrowAndCollect(scene, 5, Vector3.zero);
        Assert.Equal((500 + 50) * 2, Save.Coins);

        scene.Joe.ApplyDamage(50f);
        ThrowAndCollect(scene, 1, Vector3.zero);
        Assert.Equal(20, JoeHealthChanges[JoeHealthChanges.Count - 1]);

        ThrowAndCollect(scene, 2, Vector3.zero);
        EnemyScript carl = NextMonster(scene);
        scene.Shoot(carl.transform, 0.3f);
        Assert.Equal(2f, UnityEngine.Object.FindObjectOfType<RockBullet>().JimsMultiplier);

        // The bomb is dropped on a monster and blows its head: 30 damage, doubled on the head.
        EngineLoop.Run(1.5f);
        float health = MainGameScene.Health(carl);
        ThrowAndCollect(scene, 0, carl.transform.position);
        Assert.Equal(health - 60 / 400.0, MainGameScene.Health(carl), 1e-4);

        // Mines laid in the next monster's way blow it up when it walks on them.
        EnemyScript next = null;
        RunUntil(() => scene.LiveMonsters().Count > 1 && (next = scene.LiveMonsters()[1]).transform.position.x < 6f);
        ThrowAndCollect(scene, 3, next.transform.position + new Vector3(-2f, 0, 0));
        RunUntil(() => MainGameScene.Health(next) <= 0, 5f);
    }

    [Fact]
    public void APressOnAPowerUpIsNoShot()
    {
        MainGameScene scene = Level1();
        scene.Root.SetActive(true);
        EngineLoop.Run(2.5f);
        ThrowAndCollect(scene, 3, Vector3.zero);
        Assert.Equal(0, scene.Weapons.WeaponIndex);
        // The nickel collects on the press itself.
        ThrowAndCollect(scene, 5, Vector3.zero, true);
        Assert.Equal(0, scene.Weapons.WeaponIndex);
    }

    [Fact]
    public void TheFullCrystalRainsTheSuperWeaponOnceADay()
    {
        MainGameScene scene = Level1();
        PlayerPrefs.SetInt("amgdn_tutorial_done", 1);
        scene.Root.SetActive(true);
        RunUntil(() => scene.LiveMonsters().Count > 1);
        List<EnemyScript> monsters = scene.LiveMonsters();
        DateTime before = DateTime.Now;
        scene.Tap(scene.God.PowerCrystal.transform);
        RunUntil(() => monsters.TrueForAll(m => MainGameScene.Health(m) <= 0), 15f);
        Assert.False(Save.CanUseSuperweapon);
        DateTime tomorrow = before.AddDays(1);
        Assert.InRange(Save.NextSuperweaponUse, tomorrow.Hour <= 9 ? tomorrow.AddHours(8) : tomorrow, DateTime.Now.AddDays(1).AddHours(8));

        // The save refuses it now: a tap rains nothing.
        EngineLoop.Run(10f);
        scene.Tap(scene.God.PowerCrystal.transform);
        EngineLoop.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<ArmaggeddonBulletScript>());

        // Once the time has passed, the next start gives it back.
        Save.NextSuperweaponUse = DateTime.Now.AddDays(-3);
        Relaunch();
        Program.BuildPreloaderScene();
        Assert.True(Save.CanUseSuperweapon);
    }

    [Fact]
    public void TheSuperWeaponIsOffOnTheFirstWorldsLastLevel()
    {
        var scene = MainGameScene.Build(24, new List<EnemyScript> { MainGameScene.Monster(typeof(CarlEnemy)) }, MainGameScene.Rock());
        PlayerPrefs.SetInt("amgdn_tutorial_done", 1);
        // No boss comes here: only the crystal matters.
        scene.Builder.enabled = false;
        scene.Root.SetActive(true);
        EngineLoop.Run(3f);
        scene.Tap(scene.God.PowerCrystal.transform);
        EngineLoop.Step();
        Assert.Null(UnityEngine.Object.FindObjectOfType<ArmaggeddonBulletScript>());
        Assert.True(Save.CanUseSuperweapon);
    }
}
