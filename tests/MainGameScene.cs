// Test helper: the MainGame scene that the gameplay tests play, built as the editor wired it, with
// placeholder prefabs for the monsters, bullets and effects that its pools hold.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Editor;

public partial class MainGameScene
{
    /// <summary>
    /// Built inactive by Build; the tests call Root.SetActive(true) when they want the scene to
    /// start, so all wiring happens before any component on it wakes.
    /// </summary>
    public GameObject Root;
    public God God;
    public LevelBuilder Builder;
    public CharacterControl Joe;
    public WeaponSystem Weapons;
    public MainGameGUIManager Gui;
    public SaveCavemanScript SaveMe;
    public Camera Camera;

    /// <summary>A monster prefab of the given script: body tagged Enemy, head tagged EnemyWeakspot,
    /// brain, sensor and every part its script reads.</summary>
    public static EnemyScript Monster(Type script, Type sensor = null)
    {
        // Everything is made inside EngineLoop.AssetScope, and the value is returned from within
        // the using block, so the scope closes on that return too.
        using (EngineLoop.AssetScope())
        {
            // With no sensor type given, MonsterSensorModule is used; the script type passed in
            // must derive from EnemyScript, or the cast below throws.
            GameObject go = Obj(script.Name, null, typeof(MonsterBrain), sensor ?? typeof(MonsterSensorModule), script, typeof(Rigidbody2D), typeof(BoxCollider2D));
            go.tag = "Enemy";
            go.GetComponent<BoxCollider2D>().size = new Vector2(1f, 1.5f);
            // The body's box is 1.5 tall and centred on the root, so it spans -0.75 to 0.75; the
            // 0.8 head box at y 1.2 spans 0.8 to 1.6 and sits just above it without overlapping.
            GameObject head = Obj("Head", go.transform, 0, 1.2f, typeof(MonsterHeadScript), typeof(BoxCollider2D));
            head.tag = "EnemyWeakspot";
            head.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
            var brain = go.GetComponent<MonsterBrain>();
            // Every monster needs this bar: Health and LiveMonsters read its HealthBar's x scale
            // as the monster's remaining health.
            brain.HealthBarController = Obj("HealthBar", go.transform, typeof(HealthBarController), typeof(Animator)).GetComponent<HealthBarController>();
            Wire(brain.HealthBarController);
            var enemy = (EnemyScript)go.GetComponent(script);
            enemy.MaxHealth = 400;
            enemy.BaseSpeed = 0.1f;
            // Both pairs have equal components, so every monster built here gets the same speed
            // variation and damage.
            enemy.BaseSpeedVariation = new Vector2(1f, 1f);
            enemy.BaseDamage = new Vector2(10f, 10f);
            enemy.AttackRangeMin = 1.5f;
            enemy.AttackRangeMax = 2f;
            enemy.DeployAnimationDuration = 0.3f;
            return Wire(enemy);
        }
    }

    /// <summary>A bullet prefab: a body without gravity, a round collider, its rank sprites.</summary>
    public static T Bullet<T>(Bullet cluster = null) where T : Bullet
    {
        using (EngineLoop.AssetScope())
        {
            GameObject go = Obj(typeof(T).Name, null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(T));
            go.GetComponent<Rigidbody2D>().gravityScale = 0;
            go.GetComponent<CircleCollider2D>().radius = 0.2f;
            var bullet = go.GetComponent<T>();
            // HasClusters follows the argument: a null cluster leaves the bullet without one.
            bullet.HasClusters = cluster != null;
            bullet.ClusterInstance = cluster;
            return Wire(bullet);
        }
    }

    /// <summary>A power-up prefab: a heavy body without gravity that the crystal throws slowly.</summary>
    public static PowerUpScript PowerUp(Type script)
    {
        using (EngineLoop.AssetScope())
        {
            GameObject go = Obj(script.Name, null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(CircleCollider2D), script);
            go.GetComponent<Rigidbody2D>().gravityScale = 0;
            go.GetComponent<Rigidbody2D>().mass = 20;
            go.GetComponent<CircleCollider2D>().radius = 0.5f;
            // As a trigger the power-up reports overlaps instead of bouncing off bodies; the
            // gravity scale of 0 keeps it where the crystal's throw sends it.
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            return Wire((PowerUpScript)go.GetComponent(script));
        }
    }

    public static MineScript Mine()
    {
        // Made through Bullet, so it already has no gravity and a 0.2 radius; the mass and damage
        // set afterwards are the only differences from a plain bullet.
        MineScript mine = Bullet<MineScript>();
        mine.GetComponent<Rigidbody2D>().mass = 20;
        mine.BaseDamage = new Vector2(300, 300);
        return mine;
    }

    static ArmaggeddonBulletScript SuperWeaponShot()
    {
        using (EngineLoop.AssetScope())
        {
            // Unlike Bullet, this shot has no SpriteRenderer, and its explosion is a separate
            // object with no parent.
            GameObject go = Obj("ArmaggeddonBullet", null, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(ArmaggeddonBulletScript));
            go.GetComponent<ArmaggeddonBulletScript>().Explosion = Obj("Armaggeddonsplosion", null, typeof(Armaggeddonsplosion)).GetComponent<Armaggeddonsplosion>();
            return go.GetComponent<ArmaggeddonBulletScript>();
        }
    }

    public static Explosion Effect(Type script)
    {
        // The same factory serves WeaponSystem's eleven effects and God's three, so each call
        // makes a new prefab even for a type already built.
        using (EngineLoop.AssetScope())
            return Wire((Explosion)Obj(script.Name, null, typeof(SpriteRenderer), script).GetComponent(script));
    }

    /// <summary>The scene for the save's level (0-based), with the given monster prefabs in God's
    /// pool and in LevelBuilder's list, and the player's weapons.</summary>
    public static MainGameScene Build(int level, List<EnemyScript> monsters, params Weapon[] weapons)
    {
        // The level is written into the save before any object exists, so anything that reads it
        // while waking sees this value; it is 0-based.
        DataStorage.Instance.persistentObject.CurrentLevel = level;
        // The root is inactive, so components placed under it don't wake until a test activates
        // it.
        var s = new MainGameScene { Root = InactiveRoot("MainGame") };
        Transform root = s.Root.transform;
        Transition(root);
        Obj("EventHub", root, typeof(EventHub));
        Obj("Canvas", root, typeof(RectTransform));
        GameObject camera = Obj("Main Camera", root, 0, 0, typeof(Camera), typeof(CameraShakeV2));
        camera.tag = "MainCamera";
        // The camera sits 10 units in front of the play plane at z 0; Shoot converts world points
        // through it to screen points.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        s.Camera = camera.GetComponent<Camera>();

        // Joe stands on the left at (-7, -2); monsters spawn on the right at x 9, and Shoot leads
        // them toward lower x.
        GameObject joe = Obj("Joe", root, -7f, -2f, typeof(CharacterControl), typeof(WeaponSystem), typeof(ObjectPooler), typeof(BoxCollider2D));
        joe.tag = "Player";
        joe.GetComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
        s.Joe = joe.GetComponent<CharacterControl>();
        s.Weapons = joe.GetComponent<WeaponSystem>();
        s.Joe.Weapons = s.Weapons;
        // The weapons keep their local positions under Joe; at least one is required, since
        // weapons[0] becomes the current weapon.
        foreach (Weapon w in weapons) w.transform.SetParent(joe.transform, false);
        s.Weapons.WeaponsList = new List<Weapon>(weapons);
        s.Weapons.CurrentWeapon = weapons[0];
        s.Weapons.Explosions = new List<Explosion>();
        // Eleven effect prefabs, added in this order to WeaponSystem's list.
        foreach (Type t in new[] { typeof(SimplePoof), typeof(Radusplosion), typeof(ExplosionScript), typeof(ShardExplosion), typeof(Painsplosion),
                                   typeof(BoneHit), typeof(BoomerangHit), typeof(RailgunHit), typeof(PlasmaHit), typeof(Wheelsplosion), typeof(SpikyPoof) })
            s.Weapons.Explosions.Add(Effect(t));
        Wire(s.Weapons);
        // These are set after Wire(s.Weapons); Shoot aims from WeaponOffset's world position,
        // which is Joe's position plus (0.5, 0.5).
        s.Weapons.WeaponOffset.localPosition = new Vector3(0.5f, 0.5f, 0);
        s.Weapons.LaserOffset.localPosition = new Vector3(0.5f, 0.5f, 0);
        Wire(s.Joe);

        GameObject god = Obj("God", root, typeof(God), typeof(ObjectPooler));
        s.God = god.GetComponent<God>();
        s.God.Joe = s.Joe;
        // God keeps the caller's list itself, while the LevelBuilder below gets a copy, so the
        // padding there never changes this one.
        s.God.Enemies = monsters;
        s.God.EnemyBullets = new List<EnemyBullet>();
        s.God.Explosions = new List<Explosion>();
        s.God.Exploziones = new[] { Effect(typeof(Painsplosion)), Effect(typeof(Minesplosion)), Effect(typeof(Coinsposion)) };
        s.God.PowerUps = new[] { PowerUp(typeof(PowerUpBomb)), PowerUp(typeof(PowerUpHealth)), PowerUp(typeof(PowerUpSteroids)),
                                 PowerUp(typeof(PowerUpMines)), PowerUp(typeof(PowerUpCoins)), PowerUp(typeof(PowerUpNickle)) };
        s.God.Mines = new[] { Mine() };
        s.God.ABullet = SuperWeaponShot();
        // The ground box is 40 wide and 1 tall at y -4.5, so its top edge is at y -4.
        GameObject ground = Obj("Ground", root, 0f, -4.5f, typeof(BoxCollider2D));
        ground.tag = "Ground";
        ground.GetComponent<BoxCollider2D>().size = new Vector2(40f, 1f);
        // Above the screen and far to its left: the walkers of the upper lanes, that pass the
        // player out of their bite's range, are shot down before they get there.
        CleanUpZone(root, -30f, 0f, 8f, 30f);
        CleanUpZone(root, 0f, 11f, 60f, 8f);
        // Four separate poolers; God's own ObjectPooler, on the God object, holds the monsters
        // that LiveMonsters reads.
        s.God.AlienAmmoObjectPool = Obj("AlienAmmo", root, typeof(ObjectPooler)).GetComponent<ObjectPooler>();
        s.God.ObjPoolExplosions = Obj("Explosions", root, typeof(ObjectPooler)).GetComponent<ObjectPooler>();
        s.God.ObjPoolPowerUps = Obj("PowerUps", root, typeof(ObjectPooler)).GetComponent<ObjectPooler>();
        s.God.ObjPoolMines = Obj("Mines", root, typeof(ObjectPooler)).GetComponent<ObjectPooler>();
        GameObject crystal = Obj("PowerCrystal", root, -5f, 0f, typeof(Animator), typeof(BoxCollider2D), typeof(PowerCrystalScript));
        s.God.PowerCrystal = crystal.GetComponent<PowerCrystalScript>();
        // The crystal throws into the same pooler that God uses for power-ups, so both see the
        // same instances.
        s.God.PowerCrystal.PowerUpPool = s.God.ObjPoolPowerUps;
        Wire(s.God.PowerCrystal);
        // Both spawn points sit at x 9 on the right, one below and one above the middle of the
        // screen.
        s.God.PurpleSpawnPosition = Obj("PurpleSpawn", root, 9f, -2f).transform;
        s.God.AerialSpawnPosition = Obj("AerialSpawn", root, 9f, 2f).transform;
        s.God.ArmaggeddonLeftBoundary = Obj("ArmaggeddonLeft", root, -4f, 6f).transform;
        s.God.ArmaggeddonRightBoundary = Obj("ArmaggeddonRight", root, 8f, 6f).transform;

        s.Builder = Obj("LevelBuilder", root, typeof(LevelBuilder)).GetComponent<LevelBuilder>();
        s.Builder.Jesus = s.God;
        s.Builder.Monsters = new List<EnemyScript>(monsters);
        while (s.Builder.Monsters.Count < 6) s.Builder.Monsters.Add(monsters[0]);

        GameObject gui = Obj("_GameGUIManager", root, typeof(MainGameGUIManager), typeof(CurrentWeaponScript), typeof(SaveCavemanScript));
        s.Gui = Wire(gui.GetComponent<MainGameGUIManager>());
        CurrentWeaponScript current = Wire(gui.GetComponent<CurrentWeaponScript>());
        // Made after Wire, since it needs CurrentLevelText to exist under the GUI object.
        Obj("Level_Number", current.CurrentLevelText.transform, typeof(Image));
        s.SaveMe = gui.GetComponent<SaveCavemanScript>();
        s.SaveMe.CharacterScript = s.Joe;
        // The revive panel's prefab; its child names are the ones SaveMeTests finds buttons and
        // texts by.
        s.SaveMe.SaveMePrefab = SaveMePanel();
        return s;
    }

    /// <summary>A trigger off the screen that deactivates the monsters that fly into it.</summary>
    static void CleanUpZone(Transform root, float x, float y, float width, float height)
    {
        // The zone's centre is (x, y), and width and height give the full size of the trigger.
        var zone = Obj("EnemyCleanUp", root, x, y, typeof(BoxCollider2D), typeof(EnemyCleanUp)).GetComponent<BoxCollider2D>();
        zone.size = new Vector2(width, height);
        zone.isTrigger = true;
    }

    static GameObject SaveMePanel()
    {
        using (EngineLoop.AssetScope())
        {
            GameObject panel = Obj("SaveMe", null, typeof(RectTransform), typeof(Animator));
            Obj("Timer_bar", panel.transform, typeof(Image));
            // Each button gets an Image and a Button, so the tests can invoke its onClick after
            // GameObject.Find.
            foreach (string button in new[] { "Save_Button", "Buy_Button", "SaveAdButton", "SaveMeButton", "SaveBuyButton" })
                Obj(button, panel.transform, typeof(Image), typeof(Button));
            foreach (string text in new[] { "BuyButton_Amount", "SaveButton_Amount", "CurrentSavesText" })
                Obj(text, panel.transform, typeof(Text));
            return panel;
        }
    }

    /// <summary>A weapon of the player that throws the given bullet prefab, for the save's slot.</summary>
    public static Weapon Weapon(Bullet bullet, int slot)
    {
        // Made outside AssetScope, straight in the running scene; Build reparents it under Joe.
        var weapon = new GameObject(bullet.name + "Weapon").AddComponent<Weapon>();
        weapon.BulletInstance = bullet;
        weapon.WeaponProps.WeaponIdx = slot;
        return weapon;
    }

    public static Weapon Rock()
    {
        // A rock whose clusters are rock shards, in the save's weapon slot 0.
        return Weapon(Bullet<RockBullet>(Bullet<RockShardScript>()), 0);
    }

    public static float Health(EnemyScript monster)
    {
        // Health is the bar's x scale, not a hit-point count; LiveMonsters counts a monster as
        // dead once it is at or below 0.
        return monster.GetComponent<MonsterBrain>().HealthBarController.HealthBar.transform.localScale.x;
    }

    /// <summary>The pooled monsters that are out and alive.</summary>
    public List<EnemyScript> LiveMonsters()
    {
        var live = new List<EnemyScript>();
        // Inactive pooled monsters and those whose bar is at 0 are skipped, so the list holds only
        // monsters in play, in the pooler's order.
        foreach (GameObject go in God.GetComponent<ObjectPooler>().GetReferencesToElements())
            if (go.activeSelf && Health(go.GetComponent<EnemyScript>()) > 0) live.Add(go.GetComponent<EnemyScript>());
        return live;
    }

    /// <summary>Shoots the monsters down, one after the other, as they come into the field.</summary>
    public void ShootDownMonsters(int count)
    {
        for (int killed = 0; killed < count;)
        {
            List<EnemyScript> live = LiveMonsters();
            // Until a monster is present and has walked to x 5 or less, it only steps one frame
            // and checks again.
            if (live.Count == 0 || live[0].transform.position.x > 5f) { EngineLoop.Step(); continue; }
            // A 0.3 s hold, then 0.6 s for the shot to land; the same monster is shot again until
            // its bar is empty, and the method returns only after count kills.
            Shoot(live[0].transform, 0.3f);
            EngineLoop.Run(0.6f);
            if (Health(live[0]) <= 0) killed++;
        }
    }

    /// <summary>Presses on a monster, holds for the given seconds, and releases aiming where it
    /// will be when the shot gets there (power 1 after a second's hold), higher by the given height
    /// (it walks at the given speed).</summary>
    public void Shoot(Transform monster, float hold, float height = 0f, float walk = 2f)
    {
        // The press lands where the monster is at that moment; the aim is corrected at release,
        // after the hold.
        Input.PressMouse(Camera.WorldToScreenPoint(monster.position));
        EngineLoop.Run(hold);
        Vector3 from = Weapons.WeaponOffset.position, at = monster.position + new Vector3(0, height, 0);
        // The hold picks a speed from 500 at 0 s to 1000 at 1 s and beyond, scaled by the fixed
        // time step: a 0.3 s hold gives 650, which is 13 units per second if the step is 0.02 s.
        float speed = Mathf.Lerp(500f, 1000f, Mathf.Clamp01(hold)) * Time.fixedDeltaTime;
        // The flight time is distance over speed; at 13 units per second, a target 10 units away
        // takes about 0.77 s, so at walk 2 the aim moves about 1.54 units toward lower x.
        at.x -= walk * ((Vector2)at - (Vector2)from).magnitude / speed;
        Input.MoveMouse(Camera.WorldToScreenPoint(at));
        Input.ReleaseMouse();
        // One step after the release lets the weapon fire before the caller goes on.
        EngineLoop.Step();
    }
}
