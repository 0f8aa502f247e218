using System;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// Events of the platform's score service.
	/// </summary>
	public static class cGameCenterManager
	{
		/// <summary>
		/// Raised when the friends' scores have arrived (cSocialPlayerManager holds them).
		/// </summary>
		public static Action OnGetScoreSuccess;
	}
}
