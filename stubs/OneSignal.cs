// Stand-in for the OneSignal push plug-in: logs the registration; no push ever arrives.
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
    public enum LOG_LEVEL { ERROR }

    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    public static void SetLogLevel(LOG_LEVEL logLevel, LOG_LEVEL visualLevel)
    {
    }

    public static void Init(string appId, string googleProjectNumber, NotificationReceived handler) =>
        Debug.Log("Push notifications registered for " + appId);
}
