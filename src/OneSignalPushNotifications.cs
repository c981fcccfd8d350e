/*
 * Sets push notification logging to errors only and registers HandleNotification as the callback
 * for incoming notifications.
 */
using System.Collections.Generic;
using UnityEngine;
using Welrinor;

public class OneSignalPushNotifications : WelrinorSingleton<OneSignalPushNotifications>
{

    public void Initialize()
    {
        OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.ERROR, OneSignal.LOG_LEVEL.ERROR);
        OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
    }

    void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        if (additionalData != null)
        {
        }
    }
}
