// Stand-in for the Android push plug-in's component, which no registry serves: it keeps the
// scheduled reminders in a list and sends none.
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationsAndroid : MonoBehaviour
{
    /// <summary>
    /// The stand-in's own: the reminders scheduled, with their delay in seconds.
    /// </summary>
    public readonly List<(string message, int seconds)> scheduled = new List<(string message, int seconds)>();

    public void scheduleLocalNotification(string message, int seconds)
    {
        scheduled.Add((message, seconds));
    }

    public void clearLocalNotifications()
    {
        scheduled.Clear();
    }
}
