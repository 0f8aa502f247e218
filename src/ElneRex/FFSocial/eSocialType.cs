namespace ElneRex.FFSocial
{
	/// <summary>
	/// The social network a player's name, picture and scores come from.
	/// </summary>
	public enum eSocialType
	{
		SOCIAL_NATIVE		// the platform's own service (the agent in cNativeSocial)
	}
}
