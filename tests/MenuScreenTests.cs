/*
 * Drives the title-side scenes through the TitleTest helpers: the storyboard from the title and
 * after the last level, the monster gallery, and level select. Each test sets static flags and
 * save fields first, loads a scene, then taps buttons or invokes their onClick and waits with
 * RunUntil for the next scene's name. Animator states are read through State, and child parts of a
 * card through the two helpers at the end. Statics that outlive a test, such as
 * LevelsManagerV2.CurrentPack, are reset at the start of a test and sometimes again at its end.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuScreenTests : TitleTest
{
    [Fact]
    public void StoryboardFromTheTitlePagesThroughSevenPagesAndReturns()
    {
        // Both flags are static and survive between tests, so each storyboard test clears them
        // before it starts.
        StoryBoardScript.FromTitlescene = StoryBoardScript.AfterLastLevel = false;
        StartGame().GoToStoryboard();
        RunUntil(() => EngineLoop.LoadedScene == "StoryBoardScene");
        Button next = Find<Button>("NextArea");
        // For each of the seven pages, it waits for that page's state to reach 1, checks from page
        // 2 on that the page before is at 2, and taps Next; the seventh tap returns to the title.
        for (int page = 1; page <= 7; page++)
        {
            RunUntil(() => State("Page_" + page) == 1);
            if (page > 1) Assert.Equal(2, State("Page_" + (page - 1)));
            Tap(next);
        }
        Assert.True(AudioController.IsPlaying("Storyboard_Music"));
        RunUntil(() => EngineLoop.LoadedScene == "TitleScene");
        Assert.False(StoryBoardScript.FromTitlescene);
        // Paging to the end leaves storyboard_seen at 0, while skipping in the next test sets it
        // to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("storyboard_seen"));
    }

    [Fact]
    public void StoryboardSkipStartsTheGameAndTheEndingOpensTheSecondPack()
    {
        StoryBoardScript.FromTitlescene = StoryBoardScript.AfterLastLevel = false;
        LoadAndStart("StoryBoardScene");
        Tap(Find<Button>("SkipArea"));
        RunUntil(() => EngineLoop.LoadedScene == "MainGame");
        Assert.Equal(1, PlayerPrefs.GetInt("storyboard_seen"));

        // After the last level the storyboard can't be skipped: there is no Skip object and
        // SkipArea doesn't take taps.
        StoryBoardScript.AfterLastLevel = true;
        // Pack 0 is set here, so the PackTitle of title_2 checked after the ending shows that the
        // storyboard moved the level select on to the next pack.
        LevelsManagerV2.CurrentPack = 0;
        LoadAndStart("StoryBoardScene");
        Assert.Null(GameObject.Find("Skip"));
        Assert.False(Find<Button>("SkipArea").interactable);
        RunUntil(() => State("Last_Page") == 1);
        Tap(Find<Button>("NextArea"));
        RunUntil(() => State("ToBeContinued") == 1);
        Assert.Equal(1, State("Final_Page_1"));
        Assert.Equal(2, State("Last_Page"));
        Tap(Find<Button>("NextArea"));
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2");
        Assert.False(StoryBoardScript.AfterLastLevel);
        RunUntil(() => Find<Image>("PackTitle").sprite?.name == "title_2");
        // CurrentPack is static, so it is put back for the tests that follow.
        LevelsManagerV2.CurrentPack = 0;
    }

    [Fact]
    public void MonsterGalleryShowsUnlockedMonstersAndHidesLockedOnes()
    {
        // With Levels[5] unlocked, the test expects x_1 to show its stats and x_2 its locked form.
        Save.Levels[5].Locked = false;
        LoadAndStart("MonsterInfoScene");
        GameObject open = GameObject.Find("x_1"), locked = GameObject.Find("x_2");
        Assert.Equal("Medium", Text(open, "HealthText"));
        Assert.Equal("Slow", Text(open, "SpeedText"));
        Assert.Equal("Medium", Text(open, "AttackText"));
        Assert.Equal(Save.Monsters[1].Description, Text(open, "DescriptionText"));
        Assert.Equal("Monster_1", Part(open, "MonsterImage").sprite.name);
        // A locked card hides its stats behind question marks and shows the lock sprite in place
        // of the monster.
        Assert.Equal("Health - ????", Text(locked, "HealthText"));
        Assert.Equal("Monster_2_lock", Part(locked, "MonsterImage").sprite.name);

        open.GetComponent<ShowMonsterInfoScript>().GoToHome();
        RunUntil(() => EngineLoop.LoadedScene == "TitleScene");
    }

    [Fact]
    public void LevelSelectShowsTheSaveSlidesBetweenPacksAndChoosesALevel()
    {
        LevelsManagerV2.CurrentPack = 0;
        // Level_1 stands for Levels[1]: it is open and shows two stars, while Level_2 stays
        // locked. The total of 5 is 3 stars from level 0 plus 2 from level 1.
        Save.Levels[0].StarsCount = 3;
        Save.Levels[1].Locked = false;
        Save.Levels[1].StarsCount = 2;
        LoadAndStart("LevelsScene_v2");
        GameObject level1 = GameObject.Find("Level_1"), level2 = GameObject.Find("Level_2");
        Assert.True(level1.GetComponent<Button>().interactable);
        Assert.False(level2.GetComponent<Button>().interactable);
        Assert.True(Part(level1, "Star_2").enabled && !Part(level1, "Star_3").enabled);
        Assert.False(Part(level2, "Star_1").enabled);
        Assert.False(Part(level1, "Lock").enabled);
        Assert.True(Part(level2, "Lock").enabled);
        // The number sprite counts from 1, so Level_1 shows number_2.
        Assert.Equal("number_2", Part(level1, "Number").sprite.name);
        Assert.Equal("monster_back_1", Part(GameObject.Find("Level_24"), "BackImage").sprite.name);
        Assert.Equal(Color.white, Part(GameObject.Find("Figure_1"), "figure").color);
        Assert.Equal("5/150", Find<Text>("starsCount").text);

        var levels = Object.FindObjectOfType<LevelsManagerV2>();
        RectTransform pack1 = Find<RectTransform>("Pack_0"), pack2 = Find<RectTransform>("Pack_1");
        levels.NextPack();
        EngineLoop.Run(1f);
        // Each pack is 1280 wide: after NextPack the first pack moves fully to the left and the
        // second takes its place at 0.
        Assert.Equal(new Vector2(-1280f, 0f), pack1.anchoredPosition);
        Assert.Equal(new Vector2(0f, 0f), pack2.anchoredPosition);
        Assert.Equal("title_2", Find<Image>("PackTitle").sprite.name);
        levels.PreviousPack();
        EngineLoop.Run(1f);
        Assert.Equal(new Vector2(0f, 0f), pack1.anchoredPosition);
        Assert.Equal(0, LevelsManagerV2.CurrentPack);
        // Back again while the slide to the second pack still runs: the packs come to rest as before.
        levels.NextPack();
        EngineLoop.Run(0.1f);
        levels.PreviousPack();
        EngineLoop.Run(1f);
        // Only within 0.5 of a unit, since the reversed slide may stop just short of its end.
        Assert.Equal(0f, pack1.anchoredPosition.x, 0.5f);
        Assert.Equal(1280f, pack2.anchoredPosition.x, 0.5f);

        // The click turns off Level_0's button at once, before the shop loads, and stores the
        // chosen level in the save.
        level1.GetComponent<Button>().onClick.Invoke();
        Assert.False(GameObject.Find("Level_0").GetComponent<Button>().interactable);
        RunUntil(() => EngineLoop.LoadedScene == "ShopScene");
        Assert.Equal(1, Save.CurrentLevel);
    }

    [Fact]
    public void ALockedLevelKeepsTheCurrentLevelAndAFirstPlayOpensTheStoryboard()
    {
        LevelsManagerV2.CurrentPack = 0;
        Save.CurrentLevel = 0;
        LoadAndStart("LevelsScene_v2");
        // The shop still opens for a locked level, but the save's current level stays 0.
        GameObject.Find("Level_2").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => EngineLoop.LoadedScene == "ShopScene");
        Assert.Equal(0, Save.CurrentLevel);

        LoadAndStart("LevelsScene_v2");
        // Level 0 is the current level here, and playing it opens the storyboard instead of the
        // shop.
        GameObject.Find("Level_0").GetComponent<Button>().onClick.Invoke();
        RunUntil(() => EngineLoop.LoadedScene == "StoryBoardScene");

        LoadAndStart("LevelsScene_v2");
        Input.PressKey(KeyCode.Escape);
        RunUntil(() => EngineLoop.LoadedScene == "TitleScene");
    }

    /// <summary>
    /// Both helpers find the child by name under the card and read its Text or Image.
    /// </summary>
    static string Text(GameObject parent, string child) { return MyTools.FindChildObject(parent, child).GetComponent<Text>().text; }

    static Image Part(GameObject parent, string child) { return MyTools.FindChildObject(parent, child).GetComponent<Image>(); }
}
