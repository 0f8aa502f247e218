using UnityEngine;
using Notifications;

namespace ElneRex
{
	/// <summary>
	/// Registers the game for local notifications, which makes the system ask the player for
	/// permission, and passes the player's answer (the permission buttons) on. Whether to register
	/// again is up to the rules (the cLocalNotificationManagerRules on the same object).
	/// </summary>
	public class cUserNotificationManager : MonoBehaviour
	{
		// Set once the game has registered, so later requests use the re-request rules.
		const string m_RegisteredKey = "UserNotification_Registered";

		private cLocalNotificationManagerRules m_Rules;

		private static cUserNotificationManager ms_Instance = null;

		public static cUserNotificationManager GetInstance()
		{
			return ms_Instance;
		}

		void Awake()
		{
			ms_Instance = this;
		}

		void OnDestroy()
		{
			ms_Instance = null;
		}

		void Start()
		{
			m_Rules = GetComponent<cLocalNotificationManagerRules>();
			m_Rules.SetupRules();
		}

		/// <summary>
		/// The game's own go-ahead: registers at once, without asking the rules, so the system asks
		/// the player. The results screen does this on its first visit; it is the first ask.
		/// </summary>
		public void SetPermissionGranted()
		{
			Register();
		}

		/// <summary>
		/// Registers again if the rules allow: the first-request rules until the game has
		/// registered, the re-request rules after.
		/// </summary>
		public void RegisterForUserNotification()
		{
			bool bPass;
			if (PlayerPrefs.HasKey(m_RegisteredKey))
			{
				bPass = m_Rules.PassRulesForReRequest();
			}
			else
			{
				bPass = m_Rules.PassRulesForFirstRequest();
			}

			if (bPass)
			{
				Register();
			}
		}

		public void PlayerResponse_AllowNotifications()
		{
			LocalNotifications.SetPermission(true);
		}

		public void PlayerResponse_DenyNotifications()
		{
			LocalNotifications.SetPermission(false);
		}

		// Callers save PlayerPrefs.
		private void Register()
		{
			PlayerPrefs.SetInt(m_RegisteredKey, 1);
			LocalNotifications.RegisterForNotifications();
		}
	}
}
