using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static MainGameScene;

/// <summary>The second world's generated levels and its dinosaurs, and the first world's shooters
/// and divers.</summary>
public class DinoTests : GameTest
{
    readonly List<int> _joe = new List<int>();
    void Joe(int change) { _joe.Add(change); }

    public DinoTests() { EventHub.OnJoeAffectHealth += Joe; }

    public override void Dispose()
    {
        EventHub.OnJoeAffectHealth -= Joe;
        Assert.Empty(EngineLoop.Exceptions);
        base.Dispose();
    }

    static MainGameScene Level(int level, List<EnemyScript> monsters, bool dinos = true)
    {
        MainGameScene scene = Build(level, monsters, Rock()).WithBosses(null, dinos);
        scene.Joe.MaxHealth = 100000;
        return scene;
    }

    [Fact]
    public void AGeneratedLevelSendsItsFirstDinosaursAndIsWonByShootingThemDown()
    {
        MainGameScene scene = Level(25, Dinosaurs());
        scene.Root.SetActive(true);
        var seen = new HashSet<string>();
        while (EngineLoop.LoadedScene == "")
        {
            Assert.True(Time.time < 150f, "the level goes on");
            List<EnemyScript> live = scene.Standing().OrderBy(m => m.transform.position.x).ToList();
            seen.UnionWith(live.Select(m => m.GetType().Name));
            if (live.Count == 0 || live[0].transform.position.x > 5f) { EngineLoop.Step(); continue; }
            scene.Shoot(live[0].transform, 0.3f);
            EngineLoop.Run(0.3f);
        }
        Assert.Equal("LevelsScene_v2", EngineLoop.LoadedScene);
        Assert.Equal(new[] { "Fatosaurus", "Spikeosaurus" }, seen.OrderBy(n => n));
        Assert.Contains(-10, _joe);
        Assert.Equal(3, Save.Levels[25].StarsCount);
        Assert.False(Save.Levels[26].Locked);
    }
}
