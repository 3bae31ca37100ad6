// The battle tests' shared setup: what the player's health and the waves went through, and no
// script exception by the end.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public abstract class BattleTest : GameTest
{
    protected readonly List<int> JoeHealth = new List<int>(), ClearedWaves = new List<int>();
    void Joe(int change) { JoeHealth.Add(change); }
    void Cleared(int wave) { ClearedWaves.Add(wave); }

    protected BattleTest()
    {
        EventHub.OnJoeAffectHealth += Joe;
        God.OnWaveCleared += Cleared;
    }

    public override void Dispose()
    {
        EventHub.OnJoeAffectHealth -= Joe;
        God.OnWaveCleared -= Cleared;
        Assert.Empty(EngineLoop.Exceptions);
        base.Dispose();
    }
}
