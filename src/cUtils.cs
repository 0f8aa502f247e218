/*
 * Static helpers for the share link, wall-clock seconds, time formatting and angle differences.
 * GetTimeSinceFirstRun subtracts the saved first-run time from GetTotalSeconds, so the saved value
 * must come from the same clock base.
 */
using UnityEngine;
using ElneRex;
using ElneRex.SaveData;

public class cUtils : MonoBehaviour
{	
	public static string GetGameURL()
	{
        string ShareURL = "";

        ShareURL = "market://details?id=" + FatApp.GetInstance().GetAndroidPackage();

		return ShareURL;
	}

	public static double GetTotalSeconds()
	{		
		// The fixed reference point and local DateTime.Now define the scale, so results are only
		// comparable with other values from this method.
		System.DateTime Epoch = new System.DateTime(1970, 1, 9);
		System.DateTime CurrentTime = System.DateTime.Now;
		System.TimeSpan CurrentDTS = CurrentTime - Epoch;
		
		double CurrentAbsTime = CurrentDTS.TotalSeconds;
		
		return CurrentAbsTime;
	}

	public static string ConvertSecondsToString(int TimeInSeconds)
	{
		// Hours are not wrapped: 3725 gives 5 seconds, 62 % 60 = 2 minutes and 1 hour, formatted
		// 01:02:05, while 90000 gives 25:00:00.
		int Seconds = TimeInSeconds % 60;
		TimeInSeconds /= 60;
		int Minutes = TimeInSeconds % 60;		
		TimeInSeconds /= 60;
		int Hours = TimeInSeconds;

		return string.Format("{0:00}:{1:00}:{2:00}", Hours, Minutes, Seconds);
	}

	public static double GetTimeSinceFirstRun()
	{
		return cUtils.GetTotalSeconds() - cSaveDataComponent_Player.GetInstance().GetSaveData().GetTimeOfGameFirstRun();
	}

	public static float FindShortestAngleDiff(float angle1, float angle2, bool bDirRel)
	{
		float cw_delta = 0.0f;
		float ccw_delta = 0.0f;

		// C# % keeps the sign, so -30 % 360 is -30, which the checks below turn into 330; both
		// angles end up in [0, 360).
		angle1 = angle1 % 360.0f;
		angle2 = angle2 % 360.0f;

		if(angle1 < 0.0f)
		{
			angle1 = 360.0f + angle1;
		}

		if(angle2 < 0.0f)
		{
			angle2 = 360.0f + angle2;
		}

		// Example: angle1 = 10 and angle2 = 350 take the else branch, giving ccw_delta 340 and
		// cw_delta 20, so the result is 20, or -20 when bDirRel is true.
		if(angle1 > angle2)
		{
			cw_delta = angle1 - angle2;
			ccw_delta = (angle2 + 360.0f) - angle1;
		}
		else
		{	
			ccw_delta = angle2 - angle1;
			cw_delta = (angle1 + 360.0f) - angle2;
		}

		if(bDirRel)
		{
			// A tie goes to the clockwise side, which is returned negated.
			if(cw_delta == Mathf.Min(ccw_delta, cw_delta))
			{
				// clockwise smallest diff
				return -cw_delta;
			}
			else
			{
				// counter clockwise smallest diff
				return ccw_delta;
			}
		}

		return Mathf.Min(ccw_delta, cw_delta);
	}
}
