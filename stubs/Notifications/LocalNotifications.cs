// Stand-in for the operating system's local notifications, as cUserNotificationManager uses them.
// Registering asks the player for permission until the player has answered; the permission is
// what the player answered, kept with the app's data as the system would keep it. Nothing is
// scheduled or delivered.
using System;
using UnityEngine;

namespace Notifications
{
	public static class LocalNotifications
	{
		// 1 allowed, 0 denied, missing until the player answers.
		const string m_PermissionKey = "os_notification_permission";

		public static void RegisterForNotifications()
		{
			if (!PlayerPrefs.HasKey(m_PermissionKey))
			{
				Console.WriteLine("[notification permission] Allow this game to send you notifications? (Allow / Don't Allow)");
			}
			else
			{
				Console.WriteLine("[notifications] registered, " + (IsPermissionGranted() ? "allowed" : "not allowed"));
			}
		}

		/// <summary>
		/// The player's answer to the permission request.
		/// </summary>
		public static void SetPermission(bool bGranted)
		{
			PlayerPrefs.SetInt(m_PermissionKey, bGranted ? 1 : 0);
			PlayerPrefs.Save();
		}

		public static bool IsPermissionGranted()
		{
			return PlayerPrefs.GetInt(m_PermissionKey) == 1;
		}
	}
}
