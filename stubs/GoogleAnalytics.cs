// Stand-in for the Google Analytics plug-in: writes each hit to the log instead of sending it.
using UnityEngine;

namespace GoogleAnalytics;

public static class Client
{
    public static void SendEventHit(string category, string action, string label, long value) =>
        Debug.Log("Analytics hit " + category + "/" + action + ": " + label + " (" + value + ")");
}
