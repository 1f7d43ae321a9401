// Stands in for VoxelBusters Native Plugins: local notifications, scheduled and cancelled (printed, never delivered).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	[Flags]
	public enum NotificationType { None = 0, Badge = 1, Sound = 2, Alert = 4 }

	public enum eNotificationRepeatInterval { NONE, DAY }

	public class CrossPlatformNotification
	{
		public string AlertBody;
		public DateTime FireDate;
		public eNotificationRepeatInterval RepeatInterval;
		public string SoundName;
		public IDictionary UserInfo;
		public iOSSpecificProperties iOSProperties;
		public AndroidSpecificProperties AndroidProperties;

		public class iOSSpecificProperties
		{
			public bool HasAction;
			public string AlertAction;
			public int BadgeCount;
		}

		public class AndroidSpecificProperties
		{
			public string ContentTitle;
			public string TickerText;
			public string LargeIcon;
		}
	}

	public class NotificationService
	{
		// Scheduled notifications by id; the device keeps them while the program runs.
		static readonly Dictionary<string, CrossPlatformNotification> scheduled = new Dictionary<string, CrossPlatformNotification>();
		static int lastId;

		/// <summary>
		/// Only prints; the plugin registers these types with the operating system instead.
		/// </summary>
		public void RegisterNotificationTypes(NotificationType _notificationTypes)
		{
			Player.Print("notification types: " + _notificationTypes);
		}

		public string ScheduleLocalNotification(CrossPlatformNotification _notification)
		{
			string id = (++lastId).ToString();
			scheduled[id] = _notification;
			Player.Print("notification scheduled " + id + ": " + _notification.AlertBody + " in " + Math.Round((_notification.FireDate - DateTime.Now).TotalSeconds) + " s"
				+ (_notification.RepeatInterval != eNotificationRepeatInterval.NONE ? ", every " + _notification.RepeatInterval.ToString().ToLowerInvariant() : ""));
			return id;
		}

		public void CancelLocalNotification(string _notificationID)
		{
			if (_notificationID != null && scheduled.Remove(_notificationID))
				Player.Print("notification cancelled " + _notificationID);
		}

		public void CancelAllRepeatedNotifications()
		{
			foreach (string id in scheduled.Keys.Where(id => scheduled[id].RepeatInterval != eNotificationRepeatInterval.NONE).ToList())
				CancelLocalNotification(id);
		}
	}
}
