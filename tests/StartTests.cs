/*
 * Boots the game from the preloader scene and checks how the save is seeded on a first start, kept
 * in PlayerPrefs and reloaded on a later start. It also checks that a stored save of the wrong
 * type is refused.
 */
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartSeedsTheSaveAndASecondStartLoadsIt()
    {
        Program.BuildPreloaderScene();
        RunUntil(() => EngineLoop.LoadedScene == "TitleScene", 10f);
        // The preloader reaches the title no sooner than four seconds of game time.
        Assert.True(Time.time >= 4f);
        Assert.False(Save.Weapons[0].Locked);
        for (int i = 1; i < 7; i++) Assert.True(Save.Weapons[i].Locked);
        Assert.False(Save.Levels[0].Locked);
        Assert.True(Save.Levels[1].Locked);
        Assert.Equal("Double Coins", Save.ShopItems[4].ItemName);
        Assert.Equal("Low", Save.Monsters[4].Health);
        Assert.Contains(CustomDataTypes.SAVE_TAG, File.ReadAllText(PrefsFile));

        // A second run of the app, on the stored save: the changed coins come back.
        Save.Coins = 1234;
        // The coins are changed in memory and then read right after the rebuild, before the title
        // loads, so the stored save is loaded while the preloader scene is built.
        Relaunch();
        Program.BuildPreloaderScene();
        Assert.Equal(1234, Save.Coins);
        RunUntil(() => EngineLoop.LoadedScene == "TitleScene", 10f);
    }

    [Fact]
    public void AStoredSaveOfAnotherTypeIsRefusedAsABadSave()
    {
        PlayerPrefs.SetInt("first_time", 1);
        MySerializer.Save(CustomDataTypes.SAVE_TAG, new cVector<int>(3));
        Program.BuildPreloaderScene();
        // Both loads, DataStorage's and the preloader's, refuse it before building it.
        Assert.Equal(2, EngineLoop.Exceptions.Count);
        Assert.All(EngineLoop.Exceptions, e => Assert.IsType<SerializationException>(e));
    }
}
