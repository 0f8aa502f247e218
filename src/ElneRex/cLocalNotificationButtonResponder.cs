/*
 * Forwards an accept or decline response about notifications to the notification manager instance;
 * each handler does nothing when that instance is null.
 */
namespace ElneRex
{
	public class cLocalNotificationButtonResponder : UnityEngine.MonoBehaviour
	{
		public cLocalNotificationButtonResponder()
		{

		}

		public void DoAcceptNotifications()
		{
			// A null instance means the response is dropped, not kept for later.
			if( cUserNotificationManager.GetInstance() != null )
			{
				cUserNotificationManager.GetInstance().PlayerResponse_AllowNotifications();
			}
		}

		public void DontAcceptNotifications()
		{
			if( cUserNotificationManager.GetInstance() != null )
			{
				cUserNotificationManager.GetInstance().PlayerResponse_DenyNotifications();
			}
		}
	}
}
