/*
 * Covers the revive panel that opens when the player dies on level 1. DyingOnLevel1 sets the lives
 * and coins, counts OnJoeGotSaved through _saved, starts the scene, and kills the player after 2.5
 * s. Each test then taps one of the panel's buttons: a life from the save, a coin price for more
 * lives, or a video. Dispose removes the handler, so the static event keeps no handler from a
 * finished test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveMeTests : LevelTest
{
    /// <summary>
    /// Counts the OnJoeGotSaved events raised during one test; each test checks it is 1 for a
    /// revive and 0 for none.
    /// </summary>
    int _saved;

    void Saved() { _saved++; }

    /// <summary>Level 1, its tutorial done, with a player who dies at once, and the save's lives and coins.</summary>
    MainGameScene DyingOnLevel1(int lives, int coins)
    {
        MainGameScene scene = Level1();
        ShopScene.OutOfMoney(scene.Root);
        Save.Health = lives;
        Save.Coins = coins;
        EventHub.OnJoeGotSaved += Saved;
        scene.Root.SetActive(true);
        // 2.5 s into the level, 1000 damage kills the player outright; one more second lets the
        // panel open.
        EngineLoop.Run(2.5f);
        scene.Joe.ApplyDamage(1000f);
        EngineLoop.Run(1f);
        return scene;
    }

    public override void Dispose()
    {
        EventHub.OnJoeGotSaved -= Saved;
        base.Dispose();
    }

    static void Tap(string button)
    {
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        // A second after the click lets the panel's handlers and animations finish before the
        // asserts.
        EngineLoop.Run(1f);
    }

    [Fact]
    public void ALifeFromTheSaveBringsThePlayerBackAndTheLevelGoesOn()
    {
        DyingOnLevel1(2, 0);
        Assert.Equal("2", GameObject.Find("CurrentSavesText").GetComponent<Text>().text);
        Tap("SaveMeButton");
        Assert.Equal(1, _saved);
        Assert.Equal(1, Save.Health);
        // Eight more seconds of play, and the scene name is still the one it was.
        EngineLoop.Run(8f);
        Assert.Equal("", EngineLoop.LoadedScene);
    }

    [Fact]
    public void WithoutLivesTheCoinPriceBuysFiveMore()
    {
        DyingOnLevel1(0, 50000);
        // The price is 40000, so 50000 coins leave 10000; five lives are bought and one is spent
        // on this revive, which leaves 4.
        Assert.Equal("40000", GameObject.Find("BuyButton_Amount").GetComponent<Text>().text);
        Tap("SaveMeButton");
        Assert.Equal(1, _saved);
        Assert.Equal(10000, Save.Coins);
        Assert.Equal(4, Save.Health);
    }

    [Fact]
    public void WithTooFewCoinsTheOutOfMoneyPanelOpens()
    {
        DyingOnLevel1(0, 100);
        Tap("SaveMeButton");
        // Too few coins buys nothing, and both the coins and the save count stay as they were.
        Assert.Equal(0, _saved);
        Assert.Equal(1, ShopScene.PanelState("OutOfMoney"));
        Assert.Equal(100, Save.Coins);
        // The revive panel closed without a save: the level is lost, as when its countdown runs out.
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2", 8f);
    }

    [Fact]
    public void AWatchedVideoBuysFiveLives()
    {
        var ads = new GameObject("Ads");
        ads.AddComponent<MyAdMobManager>();
        // The ads manager is created and given one step before the level starts, so the video
        // button has a service to call.
        EngineLoop.Step();
        DyingOnLevel1(0, 0);
        Tap("SaveAdButton");
        Assert.Equal(1, _saved);
        Assert.Equal(4, Save.Health);
    }

    /// <summary>Dies with neither lives nor coins, taps the watch-ad button and closes the video
    /// before its end: the ads SDK reports it shown, incomplete and hidden.</summary>
    void DieAndCloseTheVideoEarly()
    {
        new GameObject("Ads").AddComponent<MyAdMobManager>();
        EngineLoop.Step();
        DyingOnLevel1(0, 0);
        GameObject.Find("SaveAdButton").GetComponent<Button>().onClick.Invoke();
        CloseTheVideoEarly();
        EngineLoop.Run(1f);
        Assert.Equal(0, _saved);
        Assert.Equal(0, Save.Health);
    }

    [Fact]
    public void AfterAVideoClosedEarlyTheNextWatchedOneBuysFiveLivesOnce()
    {
        DieAndCloseTheVideoEarly();
        // The early close left no pending reward, so this full video raises the event once and
        // leaves 4 lives.
        Tap("SaveAdButton");
        Assert.Equal(1, _saved);
        Assert.Equal(4, Save.Health);
    }

    [Fact]
    public void AVideoClosedEarlyLeavesNoLivesForTheShopsVideoOnceTheLevelIsLost()
    {
        DieAndCloseTheVideoEarly();
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2", 8f);
        int coins = Save.Coins;
        // The shop is built after the lost level; its video card then adds 5000 coins, and the
        // early close from the level adds no lives and raises no save.
        ShopScene.Build();
        EngineLoop.Step();
        ShopScene.Buy("VideoAd_0");
        EngineLoop.Run(1f);
        Assert.Equal(coins + 5000, Save.Coins);
        Assert.Equal(0, Save.Health);
        Assert.Equal(0, _saved);
    }
}
