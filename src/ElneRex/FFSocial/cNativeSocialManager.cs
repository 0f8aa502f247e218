using System;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// Events of the platform's own social service (the agent in cNativeSocial).
	/// </summary>
	public static class cNativeSocialManager
	{
		/// <summary>
		/// Raised on the first sign-in ever on this device.
		/// </summary>
		public static Action OnFirstEverAuthenticatedSuccess;
	}
}
