// The battle tests' shared setup: beside the level tests' own, the waves that were cleared.
using System.Collections.Generic;

public abstract class BattleTest : LevelTest
{
    protected readonly List<int> ClearedWaves = new List<int>();
    void Cleared(int wave) { ClearedWaves.Add(wave); }

    protected BattleTest() { God.OnWaveCleared += Cleared; }

    public override void Dispose()
    {
        God.OnWaveCleared -= Cleared;
        base.Dispose();
    }
}
