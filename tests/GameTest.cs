// The tests' shared setup: one world at a time, an empty world and save for each test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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

    /// <summary>The app is closed, the save kept, and started again on it.</summary>
    protected static void Relaunch()
    {
        DataStorage.Instance.saveProgress(true);
        EngineLoop.Reset();
    }

    /// <summary>The player closes the video that shows before its end: the ads SDK then reports it incomplete.</summary>
    protected static void CloseTheVideoEarly()
    {
        MonoBehaviour ad = GameObject.Find("HZIncentivizedAd").GetComponent<MonoBehaviour>();
        var states = (List<string>)ad.GetType().GetField("states", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ad);
        states[states.IndexOf("incentivized_result_complete")] = "incentivized_result_incomplete";
    }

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
