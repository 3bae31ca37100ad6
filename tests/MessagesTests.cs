/*
 * Checks what the level's message manager puts in the notifications row. A monster's info button
 * opens a card under the Canvas that pauses the game and darkens the screen until OK is tapped;
 * afterwards the row empties and its first place is free again. A picked-up nickel adds coins to
 * the save and shows the amount at the spot where it was tapped.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessagesTests : LevelTest
{
    static string Text(GameObject card, string child) { return MyTools.FindChildObject(card, child).GetComponent<Text>().text; }

    [Fact]
    public void Level1PopsUpCarlsCardThatStopsTimeUntilItIsClosed()
    {
        MainGameScene scene = MainGameScene.Level(0, "tutorial_done");
        scene.Root.SetActive(true);
        // Up to 8 s for both the first notification and a monster on the field, since the next
        // steps read both.
        RunUntil(() => scene.Notifications.childCount > 0 && scene.LiveMonsters().Count > 0, 8f);
        Transform button = scene.Notifications.GetChild(0);
        Assert.Equal("Info_0", button.name);
        Assert.Equal(1, button.GetComponent<Animator>().GetInteger("CurrentState"));

        button.GetComponent<Button>().onClick.Invoke();
        GameObject card = GameObject.Find("MonsterInfo(Clone)");
        Assert.Same(GameObject.Find("Canvas").transform, card.transform.parent);
        SerializableMonsterInfo carl = Save.Monsters[0];
        Assert.Equal(new[] { "Large", "Slow", "High", carl.Description },
            new[] { Text(card, "HealthText"), Text(card, "SpeedText"), Text(card, "AttackText"), Text(card, "DescriptionText") });
        Assert.Equal("Monster_0", MyTools.FindChildObject(card, "MonsterImage").GetComponent<Image>().sprite.name);
        Assert.True(scene.Gui.IsPaused && scene.BlackBack.GetBool("Darkness"));
        Assert.Equal(2, button.GetComponent<Animator>().GetInteger("CurrentState"));
        // The monster's position is taken while the card is open; 2 s later it hasn't moved, so
        // the pause stops the monsters as well as the GUI.
        Transform monster = scene.LiveMonsters()[0].transform;
        Vector3 at = monster.position;
        EngineLoop.Run(2f);
        Assert.Equal(at, monster.position);
        Assert.NotNull(GameObject.Find("MonsterInfo(Clone)"));

        MyTools.FindChildObject(card, "OkButton").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.Gui.IsPaused || scene.BlackBack.GetBool("Darkness"));
        // Given 1.1 s, the card closes and the row empties, and the monster has walked again.
        EngineLoop.Run(1.1f);
        Assert.Null(GameObject.Find("MonsterInfo(Clone)"));
        Assert.Equal(0, scene.Notifications.childCount);
        Assert.NotEqual(at, monster.position);
        // The row is empty again: the next notification takes its first place.
        var messages = Object.FindObjectOfType<MessagesManager>();
        messages.SpawnMonsterInfoNotification(1);
        Assert.Equal(messages.SpawningNotificationsPoint.transform.position, scene.Notifications.GetChild(0).position);
    }

    [Fact]
    public void ACollectedNickelShowsItsCoinsWhereItWasPicked()
    {
        MainGameScene scene = MainGameScene.Level(17);
        // Save.Factor is set before the scene starts, and the bounty of 150 is checked with this
        // factor in place.
        Save.Factor = 3;
        scene.Root.SetActive(true);
        RunUntil(() => Object.FindObjectOfType<PowerUpNickle>() != null, 10f);
        PowerUpNickle nickel = Object.FindObjectOfType<PowerUpNickle>();
        // Off the crystal that threw it.
        EngineLoop.Run(1f);
        int coins = Save.Coins;
        scene.Tap(nickel.transform);
        // Tapping the nickel puts it back in the pool straight away.
        Assert.False(nickel.gameObject.activeSelf);
        Assert.Equal(150, Save.Coins - coins);
        RectTransform bounty = scene.Notifications.GetChild(0).GetComponent<RectTransform>();
        Assert.Equal("150", bounty.GetComponentInChildren<Text>().text);
        // The bounty's anchored position is the nickel's world position converted to UI space.
        Assert.Equal(MyTools.ConvertToUISpace(nickel.transform.position), bounty.anchoredPosition);
    }
}
