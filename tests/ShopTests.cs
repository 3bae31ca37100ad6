// The shop scene's jobs, each started from ShopManager.Start and the taps that its cards and panels
// take: the strip of cards, upgrades, coin packs, video for coins, energy and play, the rate prompt.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ShopScene;

public class ShopTests : GameTest
{
    /// <summary>
    /// One step after building lets ShopManager.Start lay out the cards before a test reads them.
    /// </summary>
    static void Open()
    {
        ShopScene.Build();
        EngineLoop.Step();
    }

    /// <summary>
    /// Looked up on every use, so after a scene reload it returns the new shop's manager.
    /// </summary>
    static ShopManager Shop { get { return GameObject.Find("_ShopManager").GetComponent<ShopManager>(); } }

    static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    static string Sprite(string card, string child)
    {
        return MyTools.FindChildObject(Card(card), child).GetComponent<Image>().sprite.name;
    }

    static int Pips(string card)
    {
        // Counts only enabled images whose names start with upgrade_, including those on inactive
        // objects, so Pips is the number of upgrade marks lit.
        return MyTools.FindChildObject(Card(card), "Upgrades_long").GetComponentsInChildren<Image>(true)
            .Count(i => i.name.StartsWith("upgrade_") && i.enabled);
    }

    [Fact]
    public void StartLaysOutTheCardsInOrderAndHomeGoesBackToTheLevels()
    {
        Save.Coins = 1234;
        Open();
        Assert.Empty(EngineLoop.Exceptions);
        Transform[] cards = GameObject.Find("ScrollingContainer").transform.Cast<Transform>().ToArray();
        // Weapons 6, 5 and 4 come in reverse order, and power-ups (-1) and the character (-2)
        // follow the weapons, before the coin packs.
        Assert.Equal(new[] { "VideoAd_0", "Weapon_0", "Weapon_1", "Weapon_2", "Weapon_3", "Weapon_6", "Weapon_5", "Weapon_4",
            "Weapon_-1", "Weapon_-2", "CoinPack_0", "CoinPack_1", "CoinPack_2", "CoinPack_3", "CoinPack_4" }, cards.Select(c => c.name));
        Assert.True(cards[1].localPosition.x < cards[2].localPosition.x);
        Assert.Equal("ROCK", TextOf(Card("Weapon_0"), "ItemName"));
        Assert.Equal("5000", TextOf(Card("Weapon_0"), "BuyButtonText"));
        Assert.Equal(1, Pips("Weapon_0"));
        Assert.Equal("Weapon_0_1", Sprite("Weapon_0", "MainImage"));
        Assert.Equal("Lock", Sprite("Weapon_1", "MainImage"));
        // A locked weapon's buy button is hidden by an alpha of 0.
        Assert.Equal(0, MyTools.FindChildObject(Card("Weapon_1"), "BuyButton").GetComponent<CanvasGroup>().alpha);
        Assert.Equal("CHARACTER", TextOf(Card("Weapon_-2"), "ItemName"));
        Assert.Equal("50000", TextOf(Card("Weapon_-2"), "BuyButtonText"));
        Assert.Equal("Double Coins", TextOf(Card("CoinPack_4"), "ItemName"));
        // The expected price joins a float and a string, so it follows the current culture's
        // decimal format, as the card's text is expected to.
        Assert.Equal(0.99f + " €", TextOf(Card("CoinPack_0"), "BuyButtonText"));
        Assert.Equal("1234", Shown("CoinsText"));
        Assert.Equal("3", Shown("SavesText"));

        Shop.Homescreen();
        RunUntil(() => EngineLoop.LoadedScene == "LevelsScene_v2", 3f);
    }

    [Fact]
    public void UpgradesSpendCoinsUpToTheCapAndOpenOutOfMoneyWhenShort()
    {
        // Weapon levels 1 to 7 cost 5000 times the level; power-ups 1 to 5 cost 25000 times it.
        Save.Coins = 5000 * 21 + 25000 * 10 + 1000;
        Open();
        // From level 1, six weapon buys cost 5000 × (1+2+3+4+5+6) = 105000, and four power-up buys
        // cost 25000 × (1+2+3+4) = 250000, which leaves the extra 1000.
        Buy("Weapon_0");
        Assert.Equal(2, Save.Weapons[0].CurrentWeaponlevel);
        Assert.Equal(2, Pips("Weapon_0"));
        Assert.Equal("10000", TextOf(Card("Weapon_0"), "BuyButtonText"));
        Assert.Equal("Weapon_0_3", Sprite("Weapon_0", "NextUpgrade"));
        // The last tap on each card comes at its cap (7 for weapons, 5 for power-ups) and buys nothing.
        for (int i = 0; i < 6; i++) Buy("Weapon_0");
        for (int i = 0; i < 5; i++) Buy("Weapon_-1");
        Assert.Equal(7, Save.Weapons[0].CurrentWeaponlevel);
        Assert.Equal(5, Save.Powerups.CurrentPowerupLevel);
        Assert.Equal("Maxed Out", TextOf(Card("Weapon_0"), "BuyButtonText"));
        Assert.Equal("Maxed Out", TextOf(Card("Weapon_-1"), "BuyButtonText"));
        Assert.Equal(1000, Save.Coins);
        Assert.Equal("1000", Shown("CoinsText"));
        Assert.Equal(0, PanelState("OutOfMoney"));

        // The character costs 50000, which the 1000 left can't cover: nothing is spent, the level
        // stays 1, and the out-of-money panel opens with its blocking backdrop.
        Buy("Weapon_-2");
        Assert.Equal(1, Save.Character.CurrentCharacterLevel);
        Assert.Equal(1000, Save.Coins);
        Assert.Equal(1, PanelState("OutOfMoney"));
        Assert.True(MyTools.FindChildObject(GameObject.Find("OutOfMoney"), "BlackStuff").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal(4.99f + " €", Shown("Price"));
    }

    [Fact]
    public void AnUpgradeIsStoredWhenTheAppIsPaused()
    {
        Save.Coins = 5000;
        Open();
        Buy("Weapon_0");
        // Going to the background stores the save (TransitionManager's OnApplicationPause).
        EngineLoop.Pause(true);
        // The app is killed in the background and started again: the save comes from the file.
        EngineLoop.Reset();
        // After the reset the save is read back with the upgrade and the spent coins.
        Assert.Equal(2, Save.Weapons[0].CurrentWeaponlevel);
        Assert.Equal(0, Save.Coins);
    }

    [Fact]
    public void CoinPacksAreGrantedOnlyWhenPaidAndDoubleCoinsLeavesTheShop()
    {
        Application.platform = RuntimePlatform.Android;
        Open();
        string pack = StoreManager.Instance.CoinPacksName;
        // An unpaid purchase changes neither coins nor ads.
        Buy("CoinPack_1");
        Assert.Equal(0, Save.Coins);
        Assert.True(Save.AdsEnabled);

        // The product name is the packs' base name with the pack's number on the end.
        Unibiller.PayForTest(pack + 1);
        Buy("CoinPack_1");
        // Granted once: the unpaid tap before it must not be completed by this purchase.
        Assert.Equal(100000, Save.Coins);
        // A paid coin pack also turns ads off.
        Assert.False(Save.AdsEnabled);
        Assert.Equal("100000", Shown("CoinsText"));

        Unibiller.PayForTest(pack + 4);
        Buy("CoinPack_4");
        Assert.Equal(2, Save.Factor);
        // After a step the double-coins card is gone from the strip, while the other packs stay.
        EngineLoop.Step();
        Assert.Null(Card("CoinPack_4"));
        Assert.NotNull(Card("CoinPack_3"));

        // The out-of-money panel sells pack 1 the same way.
        GameObject.Find("OutOfMoney").GetComponent<OutOfMoneyScript>().MakePurchase();
        // The panel's purchase adds another 100000, and the panel's state moves to 2.
        Assert.Equal(200000, Save.Coins);
        Assert.Equal(2, PanelState("OutOfMoney"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    [Fact]
    public void OnIosTheDoubleCoinsCardBuysPack07()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        Open();
        Unibiller.PayForTest(StoreManager.Instance.CoinPacksName + 4);
        Buy("CoinPack_4");
        // On iOS, paying for pack 4 leaves the factor at 1; only pack 7 doubles it.
        Assert.Equal(1, Save.Factor);
        Unibiller.PayForTest(StoreManager.Instance.CoinPacksName + 7);
        Buy("CoinPack_4");
        Assert.Equal(2, Save.Factor);
    }

    [Fact]
    public void AWatchedVideoGives5000CoinsAndShowsTheReward()
    {
        Open();
        Buy("VideoAd_0");
        EngineLoop.Run(1f);
        // This tap comes before the manager has stepped, and it gives nothing.
        Assert.Equal(0, Save.Coins);

        // The ads service that the preloader starts: it fetches a video.
        Assert.NotNull(MyAdMobManager.Instance);
        EngineLoop.Step();
        Buy("VideoAd_0");
        // The feedback object is taken before waiting, since RunUntil polls its activeSelf.
        GameObject feedback = Shop.VideoAdRewardFeedback;
        RunUntil(() => feedback.activeSelf, 1f);
        Assert.Equal(5000, Save.Coins);
        Assert.Equal("5000", Shown("CoinsText"));
        Assert.True(feedback.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("RewardFeedback"));
        // Time runs at full speed again once the video is over, and another video is ready for the
        // next tap.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(HZIncentivizedAd.isAvailable("default"));
    }

    [Fact]
    public void AVideoClosedEarlyGivesNothingAndLeavesNoRewardForTheNext()
    {
        // Registering the scene lets Application.LoadLevel("ShopScene") rebuild it through
        // ShopScene.Build.
        EngineLoop.RegisterScene("ShopScene", ShopScene.Build);
        Open();
        Assert.NotNull(MyAdMobManager.Instance);
        EngineLoop.Step();
        WatchAndCloseEarly();
        Buy("VideoAd_0");
        EngineLoop.Run(1f);
        // Only the watched video pays: 5000 in all, not one reward for each tap.
        Assert.Equal(5000, Save.Coins);

        // Closed early again, then the shop is left and opened again: the next video gives 5000 once.
        WatchAndCloseEarly();
        Application.LoadLevel("ShopScene");
        EngineLoop.Run(0.1f);
        Buy("VideoAd_0");
        EngineLoop.Run(1f);
        // The reload between the early close and the next video doesn't double the reward either:
        // 10000 in all.
        Assert.Equal(10000, Save.Coins);
        Assert.Equal("10000", Shown("CoinsText"));
        Assert.Empty(EngineLoop.Exceptions);
    }

    /// <summary>Taps the video card; the player closes the ad before its end, so it reports no reward.</summary>
    static void WatchAndCloseEarly()
    {
        int coins = Save.Coins;
        Buy("VideoAd_0");
        CloseTheVideoEarly();
        EngineLoop.Run(1f);
        // The early close gives no coins, and a video is still available afterwards.
        Assert.Equal(coins, Save.Coins);
        Assert.True(HZIncentivizedAd.isAvailable("default"));
    }

    [Theory]
    [InlineData(24, "MainGame")]
    [InlineData(25, "MainGameDino")]
    public void PlaySpendsOneEnergyAndLoadsTheLevelsWorld(int level, string scene)
    {
        // 14 energy and 1000 s closed (two points at 480 s each) give the maximum of 15.
        Save.Energy = 14;
        Save.CurrentLevel = level;
        // The last energy time is stored as a round-trip "o" string, 1000 s in the past.
        PlayerPrefs.SetString("save_energy", DateTime.Now.AddSeconds(-1000).ToString("o"));
        Open();
        EngineLoop.Step();
        // 14 plus two points would be 16, but energy is capped at 15.
        Assert.Equal(15, Save.Energy);
        Assert.Equal("15/15", TextOf(GameObject.Find("EnergyBar"), "CurrentEnergy"));

        Shop.PlayGame();
        // Play takes its point at once, before the level's scene has loaded.
        Assert.Equal(14, Save.Energy);
        RunUntil(() => EngineLoop.LoadedScene == scene, 3f);
    }

    [Fact]
    public void WithNoEnergyPlayOpensOutOfEnergyWhereCoinsBuyARefill()
    {
        Save.Energy = 0;
        Open();
        Shop.PlayGame();
        EngineLoop.Run(2f);
        // With no energy, nothing loads and the out-of-energy panel opens with a price of 20000.
        Assert.Equal("", EngineLoop.LoadedScene);
        Assert.Equal(0, Save.Energy);
        Assert.Equal(1, PanelState("OutOfEnergy"));
        Assert.Equal("20000", Shown("BuyPrice"));

        var panel = GameObject.Find("OutOfEnergy").GetComponent<OutOfEnergyScript>();
        Save.Coins = 19999;
        // One coin short, so nothing is spent and the out-of-money panel opens instead.
        panel.MakePurchase();
        Assert.Equal(0, Save.Energy);
        Assert.Equal(19999, Save.Coins);
        Assert.Equal(1, PanelState("OutOfMoney"));

        Save.Coins = 20000;
        panel.MakePurchase();
        EngineLoop.Step();
        // At exactly the price, all 20000 coins go and energy refills to 15.
        Assert.Equal(15, Save.Energy);
        Assert.Equal(0, Save.Coins);
        Assert.Equal("0", Shown("CoinsText"));
        Assert.Equal("15/15", TextOf(GameObject.Find("EnergyBar"), "CurrentEnergy"));
    }

    [Fact]
    public void TimeAwayShortOfAPointCountsTowardTheNextOne()
    {
        // 300 s away, then 300 s more: 600 s in all give one point of 480 s.
        Save.Energy = 10;
        PlayerPrefs.SetString("save_energy", DateTime.Now.AddSeconds(-300).ToString("o"));
        Open();
        Assert.Equal(10, Save.Energy);
        // Open stored its own timestamp; pushing that back another 300 s before the second Open
        // makes 600 s in all, which gives one point.
        DateTime saved = DateTime.Parse(PlayerPrefs.GetString("save_energy"), CultureInfo.InvariantCulture);
        Relaunch();
        PlayerPrefs.SetString("save_energy", saved.AddSeconds(-300).ToString("o"));
        Open();
        Assert.Equal(11, Save.Energy);
    }

    [Fact]
    public void EnergyTimeSavedUnderOneRegionalFormatIsReadUnderAnother()
    {
        // The device culture is kept and put back in finally, so later tests aren't run under the
        // Thai or US culture.
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Saved with the device set to Thai dates (Buddhist years), read after it is set to US ones.
            Save.Energy = 10;
            CultureInfo.CurrentCulture = new CultureInfo("th-TH");
            Open();
            Relaunch();
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Open();
            Assert.Empty(EngineLoop.Exceptions);
            // The date saved under one culture parses under the other without throwing, and with
            // no time gone by the energy stays at 10.
            Assert.Equal(10, Save.Energy);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void TheShopAsksForARatingAfterLevel10AndEvery15thVisitUntilRated()
    {
        Application.platform = RuntimePlatform.Android;
        EngineLoop.RegisterScene("ShopScene", ShopScene.Build);
        try
        {
            // REMIND answers the prompt that the level-10 flag brings up; the flag is used up and
            // the app is not marked rated.
            NativePopup.Answer = AndroidDialogResult.REMIND;
            PlayerPrefs.SetInt("unlocked_level_10", 1);
            Open();
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<AndroidRateUsPopUp>());
            EngineLoop.Step();
            Assert.Equal(0, PlayerPrefs.GetInt("app_rated"));
            Assert.Equal(0, PlayerPrefs.GetInt("unlocked_level_10"));

            NativePopup.Answer = AndroidDialogResult.RATED;
            // The counter starts at 13: the first reload doesn't mark the app rated, the second
            // does, and then resets the counter to 0.
            PlayerPrefs.SetInt("nr_of_levels", 13);
            Application.LoadLevel("ShopScene");
            EngineLoop.Run(0.1f);
            Assert.Equal(0, PlayerPrefs.GetInt("app_rated"));
            Application.LoadLevel("ShopScene");
            EngineLoop.Run(0.1f);
            Assert.Equal(1, PlayerPrefs.GetInt("app_rated"));
            Assert.Equal(0, PlayerPrefs.GetInt("nr_of_levels"));

            // Once the app is rated, the level-20 flag is still used up, but no rate popup is
            // created.
            PlayerPrefs.SetInt("unlocked_level_20", 1);
            Application.LoadLevel("ShopScene");
            EngineLoop.Step();
            EngineLoop.Step();
            Assert.Null(UnityEngine.Object.FindObjectOfType<AndroidRateUsPopUp>());
            Assert.Equal(0, PlayerPrefs.GetInt("unlocked_level_20"));
        }
        finally
        {
            // Answer is static, so it is put back whether or not the test passed.
            NativePopup.Answer = AndroidDialogResult.NO;
        }
    }
}
