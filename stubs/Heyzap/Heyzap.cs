// Stand-in for the Heyzap ads SDK: a fetched rewarded video becomes available; showing it reports
// its states to the display listener (show, the incentivized result, hide) and uses it up.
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
        AdDisplayListener listener = Ads.listener;
        if (!Ads.fetched.Remove(tag))
        {
            listener?.Invoke("failed", tag);
            return;
        }
        listener?.Invoke("show", tag);
        listener?.Invoke("incentivized_result_complete", tag);
        listener?.Invoke("hide", tag);
    }
}
