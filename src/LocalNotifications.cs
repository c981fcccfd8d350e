/*
 * Each Initialize cancels the reminder whose id the previous call saved, then schedules a new one
 * 86400 seconds ahead and saves its id. On the first run the saved id defaults to 0.
 */
using Welrinor;
using UnityEngine;

/// <summary>
/// Keeps one reminder pending, 24 hours after the latest launch.
/// </summary>
public class LocalNotifications : WelrinorSingleton<LocalNotifications>
{
    private const string ReminderPPKey = "ReminderId";
    private const int REMINDER_SECONDS = 24 * 60 * 60;

    public void Initialize()
    {
        UM_NotificationController.instance.CancelLocalNotification(PlayerPrefs.GetInt(ReminderPPKey, 0));
        int id = UM_NotificationController.instance.ScheduleLocalNotification("Slots", "Your reels are waiting!", REMINDER_SECONDS);
        PlayerPrefs.SetInt(ReminderPPKey, id);
    }
}
