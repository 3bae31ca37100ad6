// The gameplay tests' shared setup: level 1 with Carls coming, the player's health changes, and no
// script exception left at the end.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public abstract class LevelTest : GameTest
{
    protected readonly List<int> JoeHealthChanges = new List<int>();

    protected LevelTest() { EventHub.OnJoeAffectHealth += Record; }

    void Record(int change) { JoeHealthChanges.Add(change); }

    /// <summary>Level 1 with its shooting tutorial done and the given weapon (ROCK by default),
    /// built inactive: Root.SetActive(true) loads it.</summary>
    protected static MainGameScene Level1(Weapon weapon = null)
    {
        var scene = MainGameScene.Build(0, new List<EnemyScript> { MainGameScene.Monster(typeof(CarlEnemy)) }, weapon ?? MainGameScene.Rock());
        PlayerPrefs.SetInt("tutorial_done", 1);
        return scene;
    }

    /// <summary>The first live monster, once it has walked past the given x.</summary>
    protected static EnemyScript NextMonster(MainGameScene scene, float x = 3f)
    {
        RunUntil(() => scene.LiveMonsters().Count > 0 && scene.LiveMonsters()[0].transform.position.x < x);
        return scene.LiveMonsters()[0];
    }

    public override void Dispose()
    {
        EventHub.OnJoeAffectHealth -= Record;
        Assert.Empty(EngineLoop.Exceptions);
        base.Dispose();
    }
}
