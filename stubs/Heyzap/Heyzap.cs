// Stand-in for the Heyzap ads SDK: a fetched rewarded video becomes available; showing it uses it up
// and, as the SDK's native callbacks would, reports its states to the display listener on the
// frames that follow (show, the incentivized result, hide; failed when none was fetched).
using System.Collections.Generic;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 0;

    public static void start(string publisherId, int options) { UnityEngine.Debug.Log("Heyzap started"); }
}

public static class HZIncentivizedAd
{
    public delegate void AdDisplayListener(string state, string tag);

    class State
    {
        public readonly HashSet<string> fetched = new HashSet<string>();
        public AdDisplayListener listener;
    }

    static State Ads { get { return UnityEngine.PerWorld<State>.Value; } }

    public static void fetch(string tag) { Ads.fetched.Add(tag); }

    public static bool isAvailable(string tag) { return Ads.fetched.Contains(tag); }

    public static void setDisplayListener(AdDisplayListener listener) { Ads.listener = listener; }

    public static void show(string tag)
    {
        var ad = new UnityEngine.GameObject("HZIncentivizedAd");
        UnityEngine.Object.DontDestroyOnLoad(ad);
        HZAdOnScreen screen = ad.AddComponent<HZAdOnScreen>();
        screen.adTag = tag;
        if (Ads.fetched.Remove(tag)) screen.states.AddRange(new[] { "show", "incentivized_result_complete", "hide" });
        else screen.states.Add("failed");
    }

    internal static void Report(string state, string tag) { Ads.listener?.Invoke(state, tag); }
}

/// <summary>The ad on screen: each frame it reports its next state, then it closes.</summary>
internal class HZAdOnScreen : UnityEngine.MonoBehaviour
{
    internal string adTag;
    internal readonly List<string> states = new List<string>();

    void Update()
    {
        string state = states[0];
        states.RemoveAt(0);
        if (states.Count == 0) Destroy(gameObject);
        HZIncentivizedAd.Report(state, adTag);
    }
}
