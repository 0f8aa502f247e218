using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The start: builds the scene, runs frames at 30 a second of game time and takes a player's
	/// commands from standard input, echoing each.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] Args)
		{
			Session Game = Session.Start(Console.Out);
			string Line;
			while ((Line = Console.ReadLine()) != null && Game.Execute(Line))
			{
			}
			Game.Quit();
		}
	}

	/// <summary>
	/// One run of the game: what a player does to it (wait, tap, swipe, press a button) and what
	/// the player sees (show).
	/// </summary>
	public class Session
	{
		public const float FrameTime = 1.0f / 30.0f;

		private readonly TextWriter m_Out;

		private Session(TextWriter Out)
		{
			m_Out = Out;
		}

		/// <summary>
		/// Builds the scene and runs it past the splash screen.
		/// </summary>
		public static Session Start(TextWriter Out)
		{
			Engine.Clear();
			Scene.Build();
			Session Game = new Session(Out);
			Game.Wait(2.0f);
			return Game;
		}

		/// <summary>
		/// Ends the run as the program's end would: preferences are written, the scene goes.
		/// </summary>
		public void Quit()
		{
			PlayerPrefs.Save();
			Engine.Clear();
		}

		public bool Execute(string Line)
		{
			string[] Words = Line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (Words.Length == 0)
			{
				return true;
			}
			m_Out.WriteLine("> " + Line.Trim());
			switch (Words[0])
			{
				case "quit":
					return false;
				case "wait":
					float Seconds;
					if (Words.Length > 1 && float.TryParse(Words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out Seconds))
					{
						Wait(Seconds);
					}
					else
					{
						m_Out.WriteLine("usage: wait S");
					}
					break;
				case "tap":
					Tap();
					break;
				case "swipe":
					if (Words.Length < 2 || !Swipe(Words[1]))
					{
						m_Out.WriteLine("usage: swipe left|right|up|down");
					}
					break;
				case "press":
					int Argument;
					if (Words.Length == 2)
					{
						m_Out.WriteLine(Press(Words[1]));
					}
					else if (Words.Length == 3 && int.TryParse(Words[2], out Argument))
					{
						m_Out.WriteLine(Press(Words[1], Argument));
					}
					else
					{
						m_Out.WriteLine("usage: press Class.Method [N]");
					}
					break;
				case "show":
					m_Out.Write(Show());
					break;
				default:
					m_Out.WriteLine("commands: wait S, tap, swipe left|right|up|down, press Class.Method [N], show, quit");
					break;
			}
			return true;
		}

		public void Wait(float Seconds)
		{
			for (float Time = 0; Time < Seconds - FrameTime / 2; Time += FrameTime)
			{
				Engine.Frame(FrameTime);
			}
		}

		private static Vector3 Centre
		{
			get { return new Vector3(Screen.width / 2, Screen.height / 2, 0); }
		}

		/// <summary>
		/// A touch at the screen's centre, released on the next frame.
		/// </summary>
		public void Tap()
		{
			Input.Feed(Centre, true, false);
			Engine.Frame(FrameTime);
			Input.Feed(Centre, false, true);
			Engine.Frame(FrameTime);
		}

		/// <summary>
		/// A touch that moves a quarter of the screen one way, then lets go.
		/// </summary>
		public bool Swipe(string Direction)
		{
			Vector3 Move;
			switch (Direction)
			{
				case "left": Move = new Vector3(-Screen.width / 4, 0, 0); break;
				case "right": Move = new Vector3(Screen.width / 4, 0, 0); break;
				case "up": Move = new Vector3(0, Screen.height / 4, 0); break;
				case "down": Move = new Vector3(0, -Screen.height / 4, 0); break;
				default: return false;
			}
			Input.Feed(Centre, true, false);
			Engine.Frame(FrameTime);
			Input.Feed(Centre + Move, false, false);
			Engine.Frame(FrameTime);
			Input.Feed(Centre + Move, false, true);
			Engine.Frame(FrameTime);
			return true;
		}

		/// <summary>
		/// Presses a button as a finger does: a touch on one frame, then the release frame, on
		/// which the click calls the public method on the active component of that class (the
		/// button named after the method; a script on no button answers for any of its methods)
		/// before the game's scripts read the touch.
		/// </summary>
		public string Press(string Target, int? Argument = null)
		{
			int Dot = Target.IndexOf('.');
			if (Dot < 0)
			{
				return "usage: press Class.Method [N]";
			}
			string ClassName = Target.Substring(0, Dot);
			string MethodName = Target.Substring(Dot + 1);

			// A script on a button answers only for that button's method.
			MonoBehaviour Found = null;
			foreach (MonoBehaviour Script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (Script.GetType().Name == ClassName && (Script.gameObject.name == MethodName || Found == null && Script.GetComponent<Button>() == null))
				{
					Found = Script;
				}
			}
			MethodInfo Method = Found == null ? null : Found.GetType().GetMethod(MethodName, BindingFlags.Public | BindingFlags.Instance);
			if (Method == null)
			{
				return "no active " + Target;
			}
			Button Clicked = Found.GetComponent<Button>();
			if (Clicked != null && (!Clicked.enabled || !Clicked.interactable))
			{
				return Target + " is not enabled";
			}
			object[] Arguments = Method.GetParameters().Length == 1 ? new object[] { Argument ?? 0 } : null;
			Input.Feed(Centre, true, false);
			Engine.Frame(FrameTime);
			Input.Feed(Centre, false, true);
			Engine.Frame(FrameTime, () => Method.Invoke(Found, Arguments));
			return "pressed " + Target;
		}

		/// <summary>
		/// What the player sees: the state, the screen with its texts and buttons, any popup, the
		/// player's position, friends' markers along the track and the saved coins.
		/// </summary>
		public string Show()
		{
			StringWriter Text = new StringWriter();
			Text.WriteLine("state: " + cGame.GetInstance().GetState());
			foreach (cScreen Screen in UnityEngine.Object.FindObjectsOfType<cScreen>())
			{
				WriteTexts(Text, "screen", Screen.gameObject);
			}
			foreach (cPopup Popup in UnityEngine.Object.FindObjectsOfType<cPopup>())
			{
				WriteTexts(Text, "popup", Popup.gameObject);
			}
			Vector3 Position = cPlayerController.GetInstance().transform.position;
			Text.WriteLine("player: " + cPlayerController.GetInstance().GetPlayer().m_PlayerName + " at " + Position);
			foreach (cFriendScore Marker in UnityEngine.Object.FindObjectsOfType<cFriendScore>())
			{
				Text.WriteLine("friend: " + Marker.m_NameText.text + " at z " + Marker.transform.position.z.ToString("F1"));
			}
			Text.WriteLine("saved coins: " + cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins());
			return Text.ToString();
		}

		private static void WriteTexts(TextWriter Text, string Kind, GameObject Root)
		{
			Text.WriteLine(Kind + ": " + Root.name.Replace("(Clone)", ""));
			foreach (TextMeshProUGUI Label in Root.GetComponentsInChildren<TextMeshProUGUI>())
			{
				if (!string.IsNullOrEmpty(Label.text))
				{
					Text.WriteLine("  " + Label.gameObject.name + ": " + Label.text);
				}
			}
			List<string> Buttons = new List<string>();
			foreach (Button Shown in Root.GetComponentsInChildren<Button>())
			{
				if (Shown.enabled && Shown.interactable && !Buttons.Contains(Shown.gameObject.name))
				{
					Buttons.Add(Shown.gameObject.name);
				}
			}
			Text.WriteLine("  buttons: " + string.Join(", ", Buttons));
		}
	}
}
