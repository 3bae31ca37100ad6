// Stand-in for the Google Analytics client of Stan's Assets: its hits are written to standard output.
using UnityEngine;

public class GoogleAnalyticsClient
{
    public void StartSession() { Debug.Log("Analytics session started"); }

    public void SendScreenHit(string screenName) { Debug.Log("Analytics screen hit " + screenName); }

    public void SendEventHit(string category, string action, string label, int value)
    {
        Debug.Log("Analytics event hit " + category + " / " + action + " / " + label + " / " + value);
    }

    /// <summary>
    /// Shipping and tax are dropped here; the real client sends them with the hit.
    /// </summary>
    public void SendTransactionHit(string transactionId, string affiliation, string currency, float revenue, float shipping, float tax)
    {
        Debug.Log("Analytics transaction hit " + transactionId + " / " + affiliation + " / " + currency + " / " + revenue);
    }
}

public static class GoogleAnalytics
{
    public static GoogleAnalyticsClient Client { get; } = new GoogleAnalyticsClient();
}
