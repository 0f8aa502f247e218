using UnityEngine;

namespace ElneRex
{
	/// <summary>
	/// Prompts the player for a rating when its rules (the cRateMeRules on the same object) allow,
	/// once each start, and never again once a rating has been given. It keeps, in PlayerPrefs,
	/// when it last asked, in which version, and whether the player rated.
	/// </summary>
	public class cRateMeManager : MonoBehaviour
	{
		const string m_TimeLastAskedKey = "RateMe_TimeLastAsked";
		const string m_VersionLastAskedKey = "RateMe_VersionLastAsked";
		const string m_RatingGivenKey = "RateMe_RatingGiven";

		public string m_RequestTitle = "Enjoying the game?";
		public string m_RequestMessage = "Please take a moment to rate it.";

		private cRateMeRules m_Rules;

		private static cRateMeManager ms_Instance = null;

		public static cRateMeManager GetInstance()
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
			m_Rules = GetComponent<cRateMeRules>();
			m_Rules.SetupRules();
			PlayerPrefs.Save();

			if (HasRatingBeenGiven())
			{
				return;
			}

			bool bAsk;
			if (!PlayerPrefs.HasKey(m_TimeLastAskedKey))
			{
				bAsk = m_Rules.PassRulesForFirstRequest();
			}
			else if (PlayerPrefs.GetInt(m_VersionLastAskedKey) != GetVersionHash())
			{
				m_Rules.OnVersionUpgraded();
				bAsk = m_Rules.PassRulesForNewVersionRequest();
			}
			else
			{
				bAsk = m_Rules.PassRulesForReRequest();
			}

			if (bAsk)
			{
				PlayerPrefs.SetInt(m_TimeLastAskedKey, GetTimeNow());
				PlayerPrefs.SetInt(m_VersionLastAskedKey, GetVersionHash());
				PlayerPrefs.Save();
				FatApp.GetInstance().ShowRateMeRequest(m_RequestTitle, m_RequestMessage);
			}
		}

		/// <summary>
		/// The player chose to rate: opens the game's store page and remembers it.
		/// </summary>
		public void PlayerResponse_DoRateMe()
		{
			PlayerPrefs.SetInt(m_RatingGivenKey, 1);
			PlayerPrefs.Save();
			Application.OpenURL(cUtils.GetGameURL());
		}

		public bool HasRatingBeenGiven()
		{
			return PlayerPrefs.GetInt(m_RatingGivenKey) == 1;
		}

		/// <summary>
		/// Whole seconds since the last prompt. Never asked counts from 1970, so it is always
		/// longer than any wait between requests.
		/// </summary>
		public int GetTimeSinceLastAsked()
		{
			return GetTimeNow() - PlayerPrefs.GetInt(m_TimeLastAskedKey);
		}

		// Seconds since the Unix epoch in UTC, as the rules keep them.
		private int GetTimeNow()
		{
			System.DateTime EpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			return (int)(System.DateTime.UtcNow - EpochStart).TotalSeconds;
		}

		// The bundle version as a number PlayerPrefs can keep; the same in every run, unlike
		// string.GetHashCode.
		private int GetVersionHash()
		{
			int Hash = 0;
			foreach (char C in FatApp.GetInstance().GetBundleVersion())
			{
				Hash = unchecked(Hash * 31 + C);
			}
			return Hash;
		}
	}
}
