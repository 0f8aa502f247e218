// Stand-in for the maker's device bridge (app versions, package id, screen recorder, screenshots,
// the OS share sheet and rating prompt). Versions come from the game assembly's attributes; the
// share sheet and rating prompt only print.
using System;
using System.Reflection;
using UnityEngine;

namespace ElneRex
{
	public class FatApp
	{
		/// <summary>
		/// Setting: the store package id that share links point at.
		/// </summary>
		public string m_AndroidPackage = "com.example.temple";

		//////// SINGLETON

		private static FatApp ms_Instance = null;

		public static FatApp GetInstance()
		{
			if (ms_Instance == null)
			{
				ms_Instance = new FatApp();
			}
			return ms_Instance;
		}

		/// <summary>
		/// The player-facing version: the assembly version as major.minor.build ("1.0.0").
		/// </summary>
		public string GetBundleVersion()
		{
			return typeof(FatApp).Assembly.GetName().Version.ToString(3);
		}

		/// <summary>
		/// The build number: the assembly's file version ("1.0.0.0").
		/// </summary>
		public string GetP4Version()
		{
			return typeof(FatApp).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version;
		}

		public string GetAndroidPackage()
		{
			return m_AndroidPackage;
		}

		// A screen recorder only under the setting GAME_SCREEN_RECORDER=1.
		public bool IsReplayKitAvailable()
		{
			return Environment.GetEnvironmentVariable("GAME_SCREEN_RECORDER") == "1";
		}

		/// <summary>
		/// A blank texture of the screen's size: nothing is rendered.
		/// </summary>
		public Texture2D TakeScreenshot()
		{
			return new Texture2D(Screen.width, Screen.height);
		}

		public void ShowShareSheet(string Text, Texture2D Image, string Url)
		{
			Console.WriteLine("[share sheet] " + Text + " " + Url);
		}

		public void ShowRateMeRequest(string Title, string Message)
		{
			Console.WriteLine("[rate me] " + Title + ": " + Message);
		}
	}
}
