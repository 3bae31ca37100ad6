// Builds the title screen and the screens it leads to as their scenes hold them: the named objects
// that the scripts look up, blank, built inactive with the inspector fields wired, then activated.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public static class TitleScenes
{
    /// <summary>Registers what loading each title-side scene creates.</summary>
    public static void Register()
    {
        EngineLoop.RegisterScene("TitleScene", Title);
        EngineLoop.RegisterScene("StoryBoardScene", StoryBoard);
        EngineLoop.RegisterScene("MonsterInfoScene", MonsterInfo);
        EngineLoop.RegisterScene("LevelsScene_v2", Levels);
        EngineLoop.RegisterScene("CreditsScene", () => Scene("CreditsScene").SetActive(true));
    }

    public static void Title()
    {
        GameObject root = Scene("TitleScene");
        GameObject manager = Child(root, "TitleManager");
        var title = manager.AddComponent<TitlesceneManager>();
        title.Monster = Add<SpriteRenderer>(root, "Monster").gameObject;
        title.Monster_Shadow = Add<SpriteRenderer>(root, "Monster_Shadow").gameObject;

        var daily = manager.AddComponent<DailyReward>();
        daily.DailyAnimator = Add<Animator>(root, "DailyReward");
        daily.GiftAnimator = Add<Animator>(daily.DailyAnimator.gameObject, "Gift");
        daily.ClickButton = Button(daily.GiftAnimator.gameObject, "GiftButton");
        daily.ClickButton.interactable = false;
        daily.CoinsAmount = Add<Text>(daily.DailyAnimator.gameObject, "CoinsAmount");
        daily.GiftOpenAnimation = new AnimationClip { length = 1f };

        GameObject settings = Add<Animator>(root, "SettingsPanel").gameObject;
        var sound = settings.AddComponent<SoundControls>();
        sound._soundButton = Button(settings, "SoundButton").gameObject;
        sound._musicButton = Button(settings, "MusicButton").gameObject;
        Button(settings, "RestorePurchases").interactable = false;
        root.SetActive(true);
    }

    public static void StoryBoard()
    {
        GameObject root = Scene("StoryBoardScene");
        var story = Child(root, "StoryBoard").AddComponent<StoryBoardScript>();
        story.NextButton = Button(root, "Next");
        story.ActualButton = Button(root, "NextArea");
        story.SkipButton = Button(root, "Skip");
        story.ActualSkipButton = Button(root, "SkipArea");
        story.LastAnimator = Add<Animator>(root, "Last_Page");
        foreach (string page in new[] { "Page_1", "Page_2", "Page_3", "Page_4", "Page_5", "Page_6", "Page_7", "Final_Page_1", "ToBeContinued" })
            Add<Animator>(root, page);
        root.SetActive(true);
    }

    /// <summary>A card for each monster, "x_id"; monster id unlocks at level 5 * id.</summary>
    public static void MonsterInfo()
    {
        GameObject root = Scene("MonsterInfoScene");
        for (int id = 0; id < PersistentObject._monsterCount; id++)
        {
            GameObject card = Child(root, "x_" + id);
            card.AddComponent<ShowMonsterInfoScript>().UnlocksAtLevel = 5 * id;
            foreach (string text in new[] { "DescriptionText", "HealthText", "SpeedText", "AttackText" })
                Add<Text>(card, text);
            Add<Image>(card, "MonsterImage");
        }
        root.SetActive(true);
    }

    /// <summary>Two packs of 25 "Level_i" buttons, each tapping LevelsManager.LevelClick; the
    /// LevelsManager is there, disabled, for that handler. Level 1 has an unlockable figure.</summary>
    public static void Levels()
    {
        GameObject root = Scene("LevelsScene_v2");
        var canvas = Add<RectTransform>(root, "Canvas");
        canvas.sizeDelta = new Vector2(1280f, 720f);
        GameObject manager = Child(root, "LevelsManager");
        var levels = manager.AddComponent<LevelsManagerV2>();
        var click = manager.AddComponent<LevelsManager>();
        click.enabled = false;
        levels.ScrollRects = new GameObject[2];
        levels.Graphics = new GameObject[2];
        levels.Titles = new Sprite[2];
        for (int pack = 0; pack < 2; pack++)
        {
            var rect = Add<RectTransform>(canvas.gameObject, "Pack_" + pack);
            rect.anchoredPosition = new Vector2(1280f * pack, 0f);
            levels.ScrollRects[pack] = rect.gameObject;
            levels.Graphics[pack] = Add<SpriteRenderer>(root, "Background_" + pack).gameObject;
            levels.Titles[pack] = new Sprite { name = "title_" + (pack + 1) };
        }
        levels.PackTitle = Add<Image>(canvas.gameObject, "PackTitle");
        levels.PackTitle.gameObject.AddComponent<Animator>();
        Add<Text>(canvas.gameObject, "starsCount");
        levels.Unlockables = new GameObject[PersistentObject._levelCount];
        for (int i = 0; i < PersistentObject._levelCount; i++)
        {
            GameObject button = Button(levels.ScrollRects[i / PersistentObject._levelPackSize], "Level_" + i).gameObject;
            foreach (string part in new[] { "BackImage", "Number", "Lock", "Star_1", "Star_2", "Star_3" })
                Add<Image>(button, part);
            button.GetComponent<Button>().onClick.AddListener(() => click.LevelClick(button));
        }
        levels.Unlockables[1] = Child(root, "Figure_1");
        Add<Image>(levels.Unlockables[1], "piatra");
        Add<Image>(levels.Unlockables[1], "figure");
        root.SetActive(true);
    }

    /// <summary>A scene's root, inactive, with the transition that each scene holds.</summary>
    static GameObject Scene(string name)
    {
        GameObject root = Editor.InactiveRoot(name);
        Editor.Transition(root.transform);
        return root;
    }

    static GameObject Child(GameObject parent, string name) { return Editor.Obj(name, parent.transform); }

    static T Add<T>(GameObject parent, string name) where T : Component { return Child(parent, name).AddComponent<T>(); }

    static Button Button(GameObject parent, string name)
    {
        var button = Add<Button>(parent, name);
        button.gameObject.AddComponent<Image>();
        return button;
    }
}

/// <summary>A test of the title-side screens: their scenes registered, standard output kept, the
/// native dialogs answering NO.</summary>
public abstract class TitleTest : GameTest, IDisposable
{
    readonly TextWriter _stdout = Console.Out;
    readonly StringWriter _output = new StringWriter();

    protected TitleTest()
    {
        Console.SetOut(_output);
        NativePopup.Answer = AndroidDialogResult.NO;
        TitleScenes.Register();
    }

    /// <summary>Ends the test, failing it when a script threw from an engine message.</summary>
    public new void Dispose()
    {
        Exception[] thrown = EngineLoop.Exceptions.ToArray();
        Console.SetOut(_stdout);
        NativePopup.Answer = AndroidDialogResult.NO;
        base.Dispose();
        Assert.Empty(thrown);
    }

    /// <summary>What the run wrote to standard output.</summary>
    protected string Output { get { return _output.ToString(); } }

    protected int Count(string text) { return Output.Split(text).Length - 1; }

    /// <summary>Starts the game from the preloader and steps until the title scene has started.</summary>
    protected static TitlesceneManager StartGame()
    {
        Program.BuildPreloaderScene();
        RunUntil(() => EngineLoop.LoadedScene == "TitleScene");
        EngineLoop.Step();
        return UnityEngine.Object.FindObjectOfType<TitlesceneManager>();
    }

    protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    protected static int State(string animator) { return Find<Animator>(animator).GetInteger("CurrentState"); }

    /// <summary>Taps the button once it can be pressed.</summary>
    protected static void Tap(Button button)
    {
        RunUntil(() => button.interactable);
        button.onClick.Invoke();
    }

    /// <summary>Loads the scene and steps until its scripts have started.</summary>
    protected static void LoadAndStart(string scene)
    {
        Application.LoadLevel(scene);
        EngineLoop.Step();
        EngineLoop.Step();
    }
}
