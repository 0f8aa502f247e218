using System.Collections.Generic;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// The platform's own social service (leaderboards and achievements), as cNativeSocial.Agent.
	/// </summary>
	public interface iNativeSocialAgent
	{
		/// <summary>
		/// The platform's name: "GameCenter" or "GooglePlay".
		/// </summary>
		string SocialName { get; }

		bool IsLoggedIn();

		void ShowLeaderboard();

		void ShowAchievements();

		/// <summary>
		/// Reports progress, in percent, keyed by the platform's achievement id.
		/// </summary>
		void SubmitAchievements(Dictionary<string, double> achievements, bool showDialogue);

		/// <summary>
		/// Posts a score to a leaderboard.
		/// </summary>
		void SubmitScore(int Score, string Leaderboard);
	}
}
