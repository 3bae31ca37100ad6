// Test helper, the bosses' part of the MainGame scene: the first world's monsters and the
// dinosaurs as LevelBuilder lists them, their ammo and blasts, the boss that God spawns and the
// buffing boss that stands in the scene (BuffingBoss in MainGame, DinoBuffGuy in MainGameDino).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Editor;

public partial class MainGameScene
{
    /// <summary>The first world's monsters in LevelBuilder's order (Monsters[0..4]); a rock's body
    /// shot kills one that wears no armor.</summary>
    public static List<EnemyScript> FirstWorld()
    {
        var monsters = new List<EnemyScript> { Walker(typeof(CarlEnemy)), Walker(typeof(PoodingEnemy)), Walker(typeof(OctoPussyDestroyerEnemy)),
                                               Flyer(typeof(AkhbarEnemy), true), Flyer(typeof(ZitWurstEnemy), false) };
        monsters.ForEach(m => m.MaxHealth = 70);
        return monsters;
    }

    /// <summary>The dinosaurs in LevelBuilder's order (the generated levels draw Monsters[0..5]),
    /// then the boss that God spawns from the same pool.</summary>
    public static List<EnemyScript> Dinosaurs()
    {
        var hopper = (Hoposaurus)Walker(typeof(Hoposaurus));
        hopper.HopSpeed = hopper.DownWardHopSpeed = 80f;
        var boss = Walker(typeof(Bossosaurus), typeof(DinoBossSensorModule));
        boss.AttackRangeMin = 8f;
        boss.AttackRangeMax = 8.5f;
        boss.BaseAttackTime = 2f;
        EnemyScript eggs = Flyer(typeof(Eggosaurus), false);
        eggs.MaxHealth = 180;
        return new List<EnemyScript> { Walker(typeof(Spikeosaurus)), Walker(typeof(Fatosaurus)), Walker(typeof(Chargeosaurus)), hopper,
                                       eggs, Flyer(typeof(Pterodactylosaurus), true), Mosquito(), boss };
    }

    /// <summary>A monster that walks the lanes and stops near the player, whichever lane it is on;
    /// three body shots kill it.</summary>
    static EnemyScript Walker(Type script, Type sensor = null)
    {
        EnemyScript walker = Monster(script, sensor);
        walker.MaxHealth = 200;
        walker.AttackRangeMin = 4.5f;
        walker.AttackRangeMax = 5f;
        return walker;
    }

    /// <summary>A flying monster that shoots or dives from afar, aiming true (no imprecision); a
    /// diver's body is a trigger, as its contact with the player is.</summary>
    static EnemyScript Flyer(Type script, bool diver)
    {
        EnemyScript flyer = Walker(script);
        flyer.IsFlying = true;
        flyer.AttackRangeMin = 8f;
        flyer.AttackRangeMax = 8.5f;
        flyer.GetComponent<BoxCollider2D>().isTrigger = diver;
        script.GetField("ImprecisionRange").SetValue(flyer, 0f);
        return flyer;
    }

    /// <summary>Its attack clip fires through the relay on its body.</summary>
    static EnemyScript Mosquito()
    {
        var mosquito = (Mosquitosaurus)Flyer(typeof(Mosquitosaurus), false);
        using (EngineLoop.AssetScope())
            Obj("Body", mosquito.transform, typeof(MosquitoSyncScript)).GetComponent<MosquitoSyncScript>().MosquitosaurusScript = mosquito;
        return mosquito;
    }

    /// <summary>An enemy's shot: a round body that flies straight (or falls, with gravity).</summary>
    public static T Ammo<T>(float gravity = 0f, float mass = 1f) where T : EnemyBullet
    {
        using (EngineLoop.AssetScope())
        {
            GameObject go = Obj(typeof(T).Name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(T));
            go.GetComponent<Rigidbody2D>().gravityScale = gravity;
            go.GetComponent<Rigidbody2D>().mass = mass;
            go.GetComponent<CircleCollider2D>().radius = 0.2f;
            return go.GetComponent<T>();
        }
    }

    /// <summary>The first world's boss: body (Enemy), head (BossHeadScript) and the chump in its
    /// hatch (OverChumpScript), both weak spots; the ray, particles and chain of blasts.</summary>
    public static OverDorkEnemy OverDork(int maxHealth, int maxRage, int hidePercentage = 40)
    {
        using (EngineLoop.AssetScope())
        {
            GameObject go = Obj("OverDork", null, typeof(OverDorkBrain), typeof(OverDorkSensorModule), typeof(OverDorkEnemy),
                                typeof(ObjectPooler), typeof(Rigidbody2D), typeof(BoxCollider2D));
            go.tag = "Enemy";
            go.GetComponent<Rigidbody2D>().isKinematic = true;
            go.GetComponent<BoxCollider2D>().size = new Vector2(2.5f, 2f);
            GameObject head = Obj("Head", go.transform, 0, 1.8f, typeof(BossHeadScript), typeof(BoxCollider2D));
            head.tag = "EnemyWeakspot";
            head.GetComponent<BoxCollider2D>().size = new Vector2(1f, 0.6f);
            head.GetComponent<BossHeadScript>().Sensor = go.GetComponent<OverDorkSensorModule>();
            GameObject chump = Obj("Chump", go.transform, -1.6f, 0f, typeof(OverChumpScript), typeof(BoxCollider2D));
            chump.tag = "EnemyWeakspot";
            chump.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
            GameObject chain = Obj("ChainExplosions", go.transform, typeof(ChainSplosion));
            chain.GetComponent<ChainSplosion>().Splosions = new List<GameObject> { Obj("Boom", chain.transform), Obj("Boom", chain.transform) };
            chain.SetActive(false);
            var boss = go.GetComponent<OverDorkEnemy>();
            boss.MaxHealth = maxHealth;
            boss.MaxRage = maxRage;
            boss.DamageThresholdPercentage = hidePercentage;
            boss.Speed = 0.05f;
            boss.AttackRangeMin = 11f;
            boss.AttackRangeMax = 11.5f;
            boss.DeathRayChargeTime = 3f;
            boss.ChainExplosions = chain;
            boss.RailGunBullet = Ammo<BossAmmo>();
            return Wire(boss);
        }
    }

    /// <summary>Adds the bosses' parts to a scene built for the first world (or the second): the
    /// boss prefab, the enemies' ammo and blasts (a charger's blast reaching the monsters beside it)
    /// in God's pools, and the buffing boss off screen.</summary>
    public MainGameScene WithBosses(OverDorkEnemy boss = null, bool dinos = false)
    {
        God.Boss = boss;
        God.EnemyBullets.AddRange(new EnemyBullet[] { Ammo<ZitWurstAmmo>(), Ammo<EggProjectile>(0.1f) });
        foreach (Type t in new[] { typeof(Chargesplosion), typeof(AkhbarExplosion), typeof(ExplosionScript) })
            God.Explosions.Add(Effect(t));
        God.Explosions.Find(e => e is Chargesplosion).Radius = 2f;
        if (dinos) Root.name = "MainGameDino";
        Wire((MonoBehaviour)Obj(dinos ? "DinoBuffGuy" : "BuffingBoss", Root.transform, 20f, -2f, dinos ? typeof(DinoBuffGuy) : typeof(BuffingBoss))
            .GetComponent(dinos ? typeof(DinoBuffGuy) : typeof(BuffingBoss)));
        return this;
    }

    /// <summary>The wave's monsters that are out and not yet killed (a monster that the pool hands
    /// out again shows its last health on its bar until it is hit).</summary>
    public List<EnemyScript> Standing()
    {
        return God.GetComponent<ObjectPooler>().GetReferencesToElements().Where(go => go.activeSelf)
            .Select(go => go.GetComponent<EnemyScript>()).Where(m => m.OnKilled != null).ToList();
    }

    public static bool Plays(Animator animator, string state)
    {
        return animator.GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    /// <summary>Shoots once, as a player would, at the monster on the screen nearest the player,
    /// aiming ahead of it if it walks; steps a frame when there is none.</summary>
    public void ShootNearest()
    {
        EnemyScript m = Standing().Where(e => e.transform.position.x < 8f).OrderBy(e => e.transform.position.x).FirstOrDefault();
        float x = m ? m.transform.position.x : 0f;
        EngineLoop.Step();
        if (!m) return;
        Shoot(m.transform, 0.3f, 0f, m.transform.position.x < x ? 2f : 0f);
        EngineLoop.Run(0.3f);
    }

    /// <summary>Loads the scene without its level's events, for a test that releases its own waves.</summary>
    public MainGameScene WithoutEvents()
    {
        Builder.enabled = false;
        Root.SetActive(true);
        EngineLoop.Step();
        return this;
    }

    /// <summary>Releases through God a wave of the given monsters (indices in LevelBuilder's list),
    /// one every gap seconds.</summary>
    public void Release(int index, float gap, params int[] monsters)
    {
        var wave = new MonsterWave(index);
        for (int i = 0; i < monsters.Length; i++) wave.AddMonster(Builder.Monsters[monsters[i]], gap * i);
        Builder.ReleaseWave(wave);
    }
}
