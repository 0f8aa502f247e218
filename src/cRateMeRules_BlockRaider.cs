/*
 * Decides when the rate-me prompt may appear from two PlayerPrefs values: the first-play time in
 * Unix seconds and a session count. SetupRules stores the first-play time once and adds one
 * session per call. First and new-version requests pass only after more than
 * m_DontShowBeforePlaySessions sessions and more than m_DontShowBefore seconds since first play.
 * Re-requests need at least m_TimeBetwenRequests seconds since the manager last asked.
 */
using System;
using UnityEngine;
using ElneRex;

public class cRateMeRules_BlockRaider : cRateMeRules 
{
	public const String m_TimeFirstPlayedKey = "RateMe_FirstPlayedTime";
	public const String m_SessionsStartedKey = "RateMe_SessionsStarted";

	[Tooltip( "The time between rate me requests in seconds. 86400 is 24 hours" )]
	public int m_TimeBetwenRequests = 86400;
	[Tooltip("Don't show the Rate Me popup before this time has passed since the first playing of the game." )]
	public int m_DontShowBefore = 600;
	[Tooltip("Don't show the Rate Me popup before this number of sessions" )]
	public int m_DontShowBeforePlaySessions = 2;
	public int m_DontShowUntilPassedLevel = 5;

	override public void SetupRules()
	{
		if (!PlayerPrefs.HasKey (m_TimeFirstPlayedKey)) 
		{
			DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			// Whole seconds since the Unix epoch, truncated to a 32-bit int, the same form
			// PassRulesForFirstRequest compares against.
			Int32 TODUTC = (Int32)(DateTime.UtcNow - epochStart).TotalSeconds;
			PlayerPrefs.SetInt (m_TimeFirstPlayedKey, TODUTC);
		}			
		
		if (!PlayerPrefs.HasKey (m_SessionsStartedKey)) 
		{
			PlayerPrefs.SetInt (m_SessionsStartedKey, 1);
		} else 
		{
			int sessions = PlayerPrefs.GetInt (m_SessionsStartedKey);
			sessions++;
			PlayerPrefs.SetInt (m_SessionsStartedKey, sessions);
		}
	}

	override public void OnVersionUpgraded()
	{
	}

	override public bool PassRulesForFirstRequest()
	{
		// The comparison is strict, so the default of 2 lets the prompt through from the third
		// session onward.
		if (PlayerPrefs.GetInt (m_SessionsStartedKey) > m_DontShowBeforePlaySessions) 
		{
			DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
			Int32 TODUTC = (Int32)(DateTime.UtcNow - epochStart).TotalSeconds;

			int firstSeen = PlayerPrefs.GetInt (m_TimeFirstPlayedKey);

			if ((TODUTC - firstSeen) > m_DontShowBefore) 
			{
				return true;
			}
		}
		return false;
	}

	override public bool PassRulesForNewVersionRequest()
	{
		return (PassRulesForFirstRequest());
	}

	override public bool PassRulesForReRequest()
	{
		int TimeSinceLastRequest = cRateMeManager.GetInstance().GetTimeSinceLastAsked();

		if (TimeSinceLastRequest < m_TimeBetwenRequests) 
			return false;

		return true;
	}
}
