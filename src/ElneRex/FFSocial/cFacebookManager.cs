using System;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// Events of the Facebook service.
	/// </summary>
	public static class cFacebookManager
	{
		/// <summary>
		/// Raised when a story has been shared.
		/// </summary>
		public static Action OnShareStorySuccess;

		/// <summary>
		/// Raised on the first Facebook login ever on this device.
		/// </summary>
		public static Action OnFBFirstEverLoginSuccess;
	}
}
