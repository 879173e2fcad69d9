// Stand-in for Android Native's AndroidNotificationManager: prints local notifications and keeps the scheduled ones.
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    public readonly List<(string title, string message, int seconds)> scheduled = new List<(string title, string message, int seconds)>();

    public void CancelAllLocalNotifications()
    {
        Debug.Log("AndroidNotificationManager.CancelAllLocalNotifications");
        scheduled.Clear();
    }

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        // Unlike Android Native, which posts a notification to the device, this stub only prints
        // the call and keeps it in scheduled.
        Debug.Log("AndroidNotificationManager.ScheduleLocalNotification " + title + ": " + message + " in " + seconds + " s");
        scheduled.Add((title, message, seconds));
        return scheduled.Count;
    }
}
