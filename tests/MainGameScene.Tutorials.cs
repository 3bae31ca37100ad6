// Test helper, the MainGame scene's tutorial, pop-up and effect parts: God's tutorial prefabs and
// positions, the power crystal with its power-ups, the messages on the canvas, the background, the
// time control and the cameras' shakes, wired as the editor would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Editor;

public partial class MainGameScene
{
    public PowerCrystalScript Crystal;
    public RectTransform Notifications;
    public Animator BlackBack;
    public TimeControlManager TimeControl;
    public CameraShake OldShake;

    /// <summary>The level's scene (0-based) with the tutorials' and pop-ups' parts and a monster
    /// (a Carl placeholder when none is given), not yet loaded; the tutorial whose flag is given is
    /// stored as done.</summary>
    public static MainGameScene Level(int level, string tutorialDone = null, Weapon weapon = null, EnemyScript monster = null)
    {
        MainGameScene scene = Build(level, new List<EnemyScript> { monster ?? Monster(typeof(CarlEnemy)) }, weapon ?? Rock()).WithTutorials();
        // The save's first start clears the tutorials' flags, so they are stored after it.
        if (tutorialDone != null) PlayerPrefs.SetInt(tutorialDone, 1);
        return scene;
    }

    /// <summary>Adds the tutorials' parts, the crystal with every kind of power-up and the pop-ups'
    /// parts to the scene that Build made, before it is loaded.</summary>
    public MainGameScene WithTutorials()
    {
        Transform root = Root.transform, canvas = MyTools.FindChildObject(Root, "Canvas").transform;
        God.TutorialPosition = Obj("TutorialPosition", root, 1f, -2f).transform;
        God.FlyingTutorialPosition = Obj("FlyingTutorialPosition", root, 5f, 0f).transform;
        God.BombTutorialPosition = Obj("BombTutorialPosition", root, 3f, -1f).transform;
        God.SpaceShipSpawn = Obj("SpaceShipSpawn", root, 4f, 23.5f).transform;
        using (EngineLoop.AssetScope())
        {
            God.Tutorial = Obj("TutorialHand", null, typeof(SpriteRenderer), typeof(Animator));
            God.PuffInMonster = Obj("Puff", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            God.SteroidTutorialText = Obj("SteroidTutorialText", null, typeof(Animator));
            God.ArmageddonText = Obj("ArmageddonText", null, typeof(Animator));
            God.SpaceShipTutorial = Spaceship();
            God.BombTutorial = Obj("TutorialBomb", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(TutorialBomb)).GetComponent<TutorialBomb>();
            God.BombTutorial.Boom = Wire(Obj("TutorialBoom", null, typeof(TutorialBoom)).GetComponent<TutorialBoom>()).gameObject;
        }
        God.CarlT = (TutorialCarl)Trainee(typeof(TutorialCarl));
        God.ZitTutorial = (TutorialZit)Trainee(typeof(TutorialZit));

        Crystal = God.PowerCrystal;
        Crystal.TutorialSteroidsPowerUp = (TutorialSteroids)PowerUp(typeof(TutorialSteroids));

        var messages = Obj("MessagesManager", root, typeof(MessagesManager)).GetComponent<MessagesManager>();
        messages.SpawningNotificationsPoint = Obj("NotificationsPoint", canvas, -500f, 300f, typeof(RectTransform));
        messages.MonsterInfoNotifiations = Obj("Notifications", canvas, typeof(RectTransform));
        Notifications = messages.MonsterInfoNotifiations.GetComponent<RectTransform>();
        BlackBack = Obj("BlackBack", canvas, typeof(Image), typeof(Animator)).GetComponent<Animator>();
        return this;
    }

    /// <summary>Adds the hit-stop and the second camera shake.</summary>
    public MainGameScene WithEffects()
    {
        TimeControl = Obj("TimeControlManager", Root.transform, typeof(TimeControlManager)).GetComponent<TimeControlManager>();
        OldShake = Obj("ShakeCamera", Root.transform, typeof(CameraShake)).GetComponent<CameraShake>();
        OldShake.Magnitude = 0.5f;
        OldShake.Frequency = 0.05f;
        return this;
    }

    /// <summary>A background of the given kind (BackgroundScript or BackgroundDinosaurs): a root of
    /// its own, as it keeps itself across loads, built inactive; load it after the scene.</summary>
    public static GameObject Background(Type script)
    {
        GameObject back = InactiveRoot("Background");
        back.AddComponent<Animator>();
        Wire((MonoBehaviour)back.AddComponent(script));
        return back;
    }

    public static bool Shows(GameObject animated, string state)
    {
        return animated.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    }

    /// <summary>A tutorial monster that stands where God puts it, with less health than the placeholder.</summary>
    static EnemyScript Trainee(Type script)
    {
        EnemyScript trainee = Monster(script);
        trainee.BaseSpeed = 0f;
        trainee.MaxHealth = 100;
        return trainee;
    }

    static GameObject Spaceship()
    {
        GameObject ship = Obj("SpaceshipTutorial", null, typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpaceshipTutorial));
        ship.tag = "EnemySpaceShip";
        ship.GetComponent<Rigidbody2D>().isKinematic = true;
        ship.GetComponent<BoxCollider2D>().size = new Vector2(3f, 1.5f);
        var script = Wire(ship.GetComponent<SpaceshipTutorial>());
        script.Explosions = new GameObject[5];
        for (int i = 0; i < 5; i++) script.Explosions[i] = Obj("Explosion" + i, ship.transform, typeof(SpriteRenderer));
        return ship;
    }

    /// <summary>A tap on an object of the scene: press and release over it.</summary>
    public void Tap(Transform target)
    {
        Input.PressMouse(Camera.WorldToScreenPoint(target.position));
        EngineLoop.Step();
        Input.ReleaseMouse();
        EngineLoop.Step();
    }

    /// <summary>A drag: press over the object, move to the point and let go.</summary>
    public void Drag(Transform target, Vector3 to)
    {
        Input.PressMouse(Camera.WorldToScreenPoint(target.position));
        EngineLoop.Step();
        Input.MoveMouse(Camera.WorldToScreenPoint(to));
        EngineLoop.Step();
        Input.ReleaseMouse();
        EngineLoop.Step();
    }
}
