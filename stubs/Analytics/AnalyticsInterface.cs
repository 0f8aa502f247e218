// Stand-in for the analytics plug-in (Flurry and Countly behind one component): each event is
// written, with its parameters, as one line to standard error, and kept for tests.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AnalyticsInterface : MonoBehaviour
{
	/// <summary>
	/// Every line written, in order (test hook; never cleared by the stand-in).
	/// </summary>
	public static readonly List<string> ms_Lines = new List<string>();

	/// <summary>
	/// Both services.
	/// </summary>
	public void LogEvent(string EventName, params string[] Args)
	{
		Write("LogEvent", EventName, null, Args);
	}

	public void LogEventBegin(string EventName, params string[] Args)
	{
		Write("LogEventBegin", EventName, null, Args);
	}

	public void LogEventEnd(string EventName, params string[] Args)
	{
		Write("LogEventEnd", EventName, null, Args);
	}

	public void LogEventFlurry(string EventName, params string[] Args)
	{
		Write("LogEventFlurry", EventName, null, Args);
	}

	public void LogEventFlurryBegin(string EventName, params string[] Args)
	{
		Write("LogEventFlurryBegin", EventName, null, Args);
	}

	public void LogEventFlurryEnd(string EventName, params string[] Args)
	{
		Write("LogEventFlurryEnd", EventName, null, Args);
	}

	public void LogEventCountly(string EventName, int Count, double Sum, params string[] Args)
	{
		Write("LogEventCountly", EventName, " (count " + Count + ", sum " + Sum.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")", Args);
	}

	/// <summary>
	/// "[analytics] Call Event[ (count C, sum S)] | Key=Value | Key=Value ...": the arguments are
	/// read as alternating key and value.
	/// </summary>
	private static void Write(string Call, string EventName, string Totals, string[] Args)
	{
		StringBuilder Line = new StringBuilder("[analytics] ");
		Line.Append(Call).Append(' ').Append(EventName).Append(Totals);
		for (int i = 0; i < Args.Length; ++i)
		{
			Line.Append(i % 2 == 0 ? " | " : "=").Append(Args[i]);
		}
		string Text = Line.ToString();
		ms_Lines.Add(Text);
		Console.Error.WriteLine(Text);
	}
}
