/*
 * Counts events by type in PlayerPrefs ints keyed by "Event_" plus the enum name, such as
 * "Event_APP_SESSION". logEvent reads the count and stores it plus one, and each Initialize call
 * counts one session.
 */
using Welrinor;
using UnityEngine;

public class LocalAnalytics : WelrinorSingleton<LocalAnalytics>
{
    private const string EventPPKeyPrefix = "Event_";

    public enum ProfilerEventType
    {
        APP_SESSION, ITEMS_PURCHASED
    }

    public class ProfilerEvent
    {
        public int value;
    }

    public ProfilerEvent getEvent(ProfilerEventType type)
    {
        // Returns a fresh object on each call, so changing its value stores nothing.
        return new ProfilerEvent { value = PlayerPrefs.GetInt(EventPPKeyPrefix + type, 0) };
    }

    public void logEvent(ProfilerEventType type)
    {
        PlayerPrefs.SetInt(EventPPKeyPrefix + type, getEvent(type).value + 1);
    }

    public void Initialize()
    {
        logEvent(ProfilerEventType.APP_SESSION);
    }

    public int GetAppSessionCount()
    {
        return getEvent(ProfilerEventType.APP_SESSION).value;
    }
}
