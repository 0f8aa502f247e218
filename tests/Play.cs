using System;
using System.Collections.Generic;
using System.IO;
using ElneRex.FFSocial;
using Host;
using Soomla.Store;
using UnityEngine;
using Xunit;

// The engine and the game keep their state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// The game as `dotnet run --project host` starts it, in a data folder of its own and with the
	/// given environment settings, recording what the stand-ins print.
	/// </summary>
	public sealed class Play : IDisposable
	{
		public Session Game;
		public readonly string DataDir;

		private readonly Dictionary<string, string> m_Settings;
		private readonly TextWriter m_Console;
		private readonly StringWriter m_Printed = new StringWriter();

		public Play(params string[] Settings)
		{
			DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			m_Settings = new Dictionary<string, string> { { "GAME_DATA_DIR", DataDir } };
			for (int i = 0; i + 1 < Settings.Length; i += 2)
			{
				m_Settings[Settings[i]] = Settings[i + 1];
			}
			m_Console = Console.Out;
			Console.SetOut(m_Printed);
			Start();
		}

		/// <summary>
		/// Quits and starts the program again on the same data folder.
		/// </summary>
		public void Restart()
		{
			Game.Quit();
			Start();
		}

		private void Start()
		{
			foreach (KeyValuePair<string, string> Setting in m_Settings)
			{
				Environment.SetEnvironmentVariable(Setting.Key, Setting.Value);
			}
			// What a new process would start with.
			cGameCenterManager.OnGetScoreSuccess = null;
			cNativeSocialManager.OnFirstEverAuthenticatedSuccess = null;
			AnalyticsInterface.ms_Lines.Clear();
			SoomlaStore.TestMarketPurchasesPay = false;
			cShareScreen.ms_NextState = eGameState.STATE_CHARACTER_SELECT;
			cPlayerManager.SetLastPurchaseID(-1);
			UnityEngine.Random.InitState(7);
			Game = Session.Start(new StringWriter());
		}

		public void Dispose()
		{
			// A script that threw is logged by the engine, which goes on; no test should see one.
			string Errors = string.Join("\n", Engine.Errors);
			Game.Quit();
			SoomlaStore.TestMarketPurchasesPay = false;
			foreach (string Setting in m_Settings.Keys)
			{
				Environment.SetEnvironmentVariable(Setting, null);
			}
			Console.SetOut(m_Console);
			if (Directory.Exists(DataDir))
			{
				Directory.Delete(DataDir, true);
			}
			Assert.Equal("", Errors);
		}

		/// <summary>
		/// Everything the stand-ins printed so far.
		/// </summary>
		public string Printed
		{
			get { return m_Printed.ToString(); }
		}

		/// <summary>
		/// How many times the stand-ins printed the text.
		/// </summary>
		public int Count(string Wanted)
		{
			return Printed.Split(Wanted).Length - 1;
		}

		/// <summary>
		/// Whether a button the player can press is on screen.
		/// </summary>
		public static bool Shown(string Button)
		{
			foreach (UnityEngine.UI.Button Found in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Button>())
			{
				if (Found.gameObject.name == Button && Found.interactable)
				{
					return true;
				}
			}
			return false;
		}

		public eGameState State
		{
			get { return cGame.GetInstance().GetState(); }
		}

		public Vector3 Position
		{
			get { return cPlayerController.GetInstance().transform.position; }
		}

		public cSaveDataComponent_Player.cSaveDataPlayer Save
		{
			get { return cSaveDataComponent_Player.GetInstance().GetSaveData(); }
		}

		/// <summary>
		/// Taps the given number of times, letting each hop land.
		/// </summary>
		public void Hop(int Count)
		{
			for (int i = 0; i < Count; ++i)
			{
				Game.Tap();
				Game.Wait(0.3f);
			}
		}

		public string Press(string Target, int? Argument = null)
		{
			string Answer = Game.Press(Target, Argument);
			Assert.StartsWith("pressed", Answer);
			return Answer;
		}

		/// <summary>
		/// Waits until the state is reached, for at most the given seconds.
		/// </summary>
		public void WaitFor(eGameState Wanted, float Seconds = 10)
		{
			for (float Time = 0; Time < Seconds && State != Wanted; Time += 0.1f)
			{
				Game.Wait(0.1f);
			}
			Assert.Equal(Wanted, State);
		}

		/// <summary>
		/// Runs into the camera's reach and waits for the results screen.
		/// </summary>
		public void DieAndSeeResults()
		{
			if (State == eGameState.STATE_MAIN_MENU)
			{
				Hop(1);
			}
			WaitFor(eGameState.STATE_DEAD, 20);
			Game.Wait(1.5f);
		}

		/// <summary>
		/// The text of an active label, found by its object's name.
		/// </summary>
		public string Text(string Name)
		{
			foreach (TMPro.TextMeshProUGUI Label in UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshProUGUI>())
			{
				if (Label.gameObject.name == Name)
				{
					return Label.text;
				}
			}
			return null;
		}
	}
}
