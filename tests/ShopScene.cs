// What the shop scene holds for its scripts, as the editor would have made it: the named objects
// that ShopManager, ShopItem, EnergyManager, TransitionManager and the two panels look up, with the
// inspector fields wired. Built inactive and then activated, so Awake runs as in a loaded scene.
using UnityEngine;
using UnityEngine.UI;

public static class ShopScene
{
    /// <summary>Creates and activates the shop scene; Start runs on the next frame.</summary>
    public static void Build()
    {
        GameObject scene = Editor.InactiveRoot("ShopScene");
        Editor.Transition(scene.transform);

        Child(scene, "ScrollingContainer").AddComponent<RectTransform>();
        Child(scene, "CoinsText").AddComponent<Text>();
        Child(scene, "SavesText").AddComponent<Text>();
        GameObject energyBar = Child(scene, "EnergyBar");
        Child(energyBar, "ActualEnergyBar").AddComponent<Image>();
        Child(energyBar, "CurrentEnergy").AddComponent<Text>();

        OutOfMoney(scene);
        GameObject outOfEnergy = Panel(scene, "OutOfEnergy");
        Child(outOfEnergy, "BuyPrice").AddComponent<Text>();
        outOfEnergy.AddComponent<OutOfEnergyScript>();

        var shop = Child(scene, "_ShopManager").AddComponent<ShopManager>();
        shop.GiftTimerText = Child(scene, "GiftTimerText").AddComponent<Text>();
        shop.VideoAdRewardFeedback = Child(scene, "VideoAdRewardFeedback");
        shop.VideoAdRewardFeedback.AddComponent<Animator>();

        // The energy service is kept across scenes, so it sits on a root object of its own.
        var energy = new GameObject("_EnergyManager");
        energy.SetActive(false);
        energy.AddComponent<EnergyManager>();
        energy.SetActive(true);
        scene.SetActive(true);
    }

    /// <summary>A card of the strip by its name, e.g. Weapon_0, CoinPack_4, VideoAd_0.</summary>
    public static GameObject Card(string name)
    {
        return MyTools.FindChildObject(GameObject.Find("ScrollingContainer"), name);
    }

    /// <summary>Taps a card's buy button, as the player would.</summary>
    public static void Buy(string card)
    {
        MyTools.FindChildObject(Card(card), "BuyButton").GetComponent<Button>().onClick.Invoke();
    }

    public static string TextOf(GameObject parent, string child)
    {
        return MyTools.FindChildObject(parent, child).GetComponent<Text>().text;
    }

    /// <summary>The state that a panel's animator was told to show: 1 open, 2 closed.</summary>
    public static int PanelState(string panel)
    {
        return GameObject.Find(panel).GetComponent<Animator>().GetInteger("CurrentState");
    }

    /// <summary>The panel that offers a coin pack when coins are short.</summary>
    public static void OutOfMoney(GameObject parent)
    {
        GameObject outOfMoney = Panel(parent, "OutOfMoney");
        outOfMoney.AddComponent<OutOfMoneyScript>().Price = Child(outOfMoney, "Price").AddComponent<Text>();
    }

    static GameObject Child(GameObject parent, string name) { return Editor.Obj(name, parent.transform); }

    static GameObject Panel(GameObject parent, string name)
    {
        GameObject panel = Child(parent, name);
        panel.AddComponent<Animator>();
        Child(panel, "BlackStuff").AddComponent<CanvasGroup>();
        return panel;
    }
}
