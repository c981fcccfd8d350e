// Stand-in for the device's local notifications: logs what is scheduled and cancelled; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

public class UM_NotificationController
{
    public static readonly UM_NotificationController instance = new UM_NotificationController();

    private readonly HashSet<int> scheduled = new HashSet<int>();
    private int lastId;

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        scheduled.Add(++lastId);
        Debug.Log("Notification " + lastId + " in " + seconds + " s: " + title + " - " + message);
        return lastId;
    }

    public void CancelLocalNotification(int id)
    {
        if (scheduled.Remove(id))
        {
            Debug.Log("Notification " + id + " cancelled");
        }
    }
}
