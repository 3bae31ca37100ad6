// The tests' shared setup: one world at a time, an empty world and save for each test.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string PrefsFile = Path.GetTempFileName();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        EngineLoop.Reset();
        UnityEngine.Random.InitState(1);
    }

    public virtual void Dispose()
    {
        EngineLoop.Reset();
        File.Delete(PrefsFile);
    }

    protected static PersistentObject Save { get { return DataStorage.Instance.persistentObject; } }

    /// <summary>Steps frames until the condition holds, failing after the given seconds.</summary>
    protected static void RunUntil(Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; !condition(); t += 1f / 60f)
        {
            Assert.True(t < seconds, "timed out");
            EngineLoop.Step();
        }
    }
}
