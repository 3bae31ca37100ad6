// Stand-in for the OneSignal push notification SDK: Init keeps the app's handler; no push arrives.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    class State { public NotificationReceived handler; }

    /// <summary>The handler that the last Init gave.</summary>
    public static NotificationReceived Handler { get { return UnityEngine.PerWorld<State>.Value.handler; } }

    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate, bool autoRegister)
    {
        UnityEngine.PerWorld<State>.Value.handler = inNotificationDelegate;
        UnityEngine.Debug.Log("OneSignal initialised for " + appId);
    }
}
