// Plain stand-in for the Android local notifications plugin (LocalNotification), not the real
// library.
using UnityEngine;

/// <summary>
/// Schedules nothing: each call prints what it would schedule or clear. delay is in seconds; the
/// last flag (the game always passes false) is ignored.
/// </summary>
public class LocalNotification
{
	public enum NotificationExecuteMode
	{
		Inexact
	}

	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode, bool flag)
	{
		Debug.Log("[notification] " + id + " in " + delay + " s: " + message);
	}

	public static void ClearNotifications()
	{
		Debug.Log("[notification] cleared");
	}
}
