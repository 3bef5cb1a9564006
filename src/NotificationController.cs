/*
 * Schedules local notifications for the free gift and the daily challenge when the app is paused
 * or Quit is called, and clears all of them when the app starts or resumes. The daily reminder and
 * early-morning gifts go through RetentionNotification, which fires on a set clock hour. A gift
 * that becomes ready between 9:00 and midnight is sent for the moment it becomes ready.
 */
using System;
using UnityEngine;

public class NotificationController : MonoBehaviourSingleton<NotificationController>
{

	private DateTime _dateTimeLastFreeGift;
	private DateTime _notifySendTime;

	/// <summary>
	/// Each notification type has its own id: daily 1 and gift 2.
	/// </summary>
	private int _notifyIdForDaily = 1;
	private int _notifyIdForGift = 2;

	private string _title = "ZOMBIE DASH";
	private string _messageForGift = "Yo! Your free gift is waiting!";
	private string _messageForDaily = "Daily Challenge is waiting!";

	private Color32 _color = new Color32(0, 0, 0, 255);

	private string _bigIcon = "notify_icon_big";

    void Start()
    {
        AppEnterNotifications();
    }

	private void SetGiftNotify()
	{
		// A first component of 0 or less means no gift time is stored, so nothing is scheduled.
		if (DataController.Instance.GetFreeGiftTime(0) > 0)
		{
			// Components 0 to 5 are passed in order to DateTime's year, month, day, hour, minute
			// and second.
			_notifySendTime = new DateTime(
				DataController.Instance.GetFreeGiftTime(0),
				DataController.Instance.GetFreeGiftTime(1),
				DataController.Instance.GetFreeGiftTime(2),
				DataController.Instance.GetFreeGiftTime(3),
				DataController.Instance.GetFreeGiftTime(4),
				DataController.Instance.GetFreeGiftTime(5)
			);

			// The gift ready time is the stored time plus the gift interval plus one minute.
			_notifySendTime += new TimeSpan(0, GiftController.Instance.FreeGiftTimeBetweenInMinutes + 1, 0);

			// A ready time before 9:00 is moved to the next 11:00 after it.
			if (_notifySendTime.Hour > 23 || _notifySendTime.Hour < 9)
			{
				RetentionNotification(11, NOTIFICATION_TYPE.GIFT, _notifySendTime);
			}
			else
			{
				long seconds = (long)(_notifySendTime - System.DateTime.Now).TotalSeconds;

				// A ready time that has already passed sends nothing.
				if (seconds > 0)
				{
					LocalNotification.SendNotification(_notifyIdForGift, seconds, _title, _messageForGift, _color, true, true, true, _bigIcon, LocalNotification.NotificationExecuteMode.Inexact,false);
				}
			}
		}
	}

	private void SetDailyNotify()
	{
		// The daily reminder goes out at the next 13:00.
		RetentionNotification(13, NOTIFICATION_TYPE.DAILY);
	}

	private void AppEnterNotifications()
	{
		LocalNotification.ClearNotifications();
	}

	private void AppExitNotifications()
	{
		SetGiftNotify();
		SetDailyNotify();
	}

	void OnApplicationPause(bool isPaused)
	{
		// Unity passes true when the app goes to the background and false when it returns.
		if (isPaused)
		{
			AppExitNotifications();
		}
		else
		{
			AppEnterNotifications();
		}
	}
    public void Quit()
    {
        AppExitNotifications();
    }

	public void RetentionNotification(int hour, NOTIFICATION_TYPE notificationType, DateTime? after = null)
	{
        DateTime now = System.DateTime.Now;
        // Finds the next time the clock reads hour:00 after the given time, or after now when none
        // is given or it has passed. Example: hour 13 at 14:30 gives tomorrow 13:00, so t is
        // 81000 s. At 12:59 it gives today 13:00.
        DateTime from = after > now ? after.Value : now;
        DateTime date = from.Date.AddHours(hour).AddDays(from.Hour >= hour ? 1 : 0);
        long t = (long)(date - now).TotalSeconds;
		if (notificationType == NOTIFICATION_TYPE.GIFT)
        {
            LocalNotification.SendNotification(_notifyIdForGift, t, _title, _messageForGift, _color, true, true, true, _bigIcon, LocalNotification.NotificationExecuteMode.Inexact,false);
         }
		else if (notificationType == NOTIFICATION_TYPE.DAILY)
        {
            LocalNotification.SendNotification(_notifyIdForDaily, t, _title, _messageForDaily, _color, true, true, true, _bigIcon, LocalNotification.NotificationExecuteMode.Inexact, false);
		}
	}
	
    static void SetIOSNotification(string ID, int seconds, string title, string message, string bigPictureURL, bool shallUseBigImage)
    {
    }
}
