// Stand-in for the game engine's resources and player preferences. Resources.Load gives the
// objects the start program registers (prefabs, placeholder clips and textures), else a text
// asset from the Resources/ files shipped next to the binaries, else null. PlayerPrefs keep
// their values in a file under Application.persistentDataPath, written on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private readonly string m_Text;

		public TextAsset(string text)
		{
			m_Text = text;
		}

		public string text
		{
			get { return m_Text; }
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone
		{
			// Always true in this stub, unlike Unity, where the operation reports false until its
			// work completes on a later frame.
			get { return true; }
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;

		public Object asset
		{
			get { return m_Asset; }
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> ms_Registered = new Dictionary<string, Object>();
		private static readonly string[] ms_TextExtensions = { ".xml", ".txt", ".json", ".csv" };

		/// <summary>
		/// Host side: the object that Load gives for a path.
		/// </summary>
		public static void Register(string Path, Object Asset)
		{
			ms_Registered[Path] = Asset;
		}

		internal static void Clear()
		{
			ms_Registered.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object Found;
			if (ms_Registered.TryGetValue(path, out Found))
			{
				return systemTypeInstance.IsInstanceOfType(Found) ? Found : null;
			}
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			foreach (string Extension in ms_TextExtensions)
			{
				string File = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + Extension);
				if (System.IO.File.Exists(File))
				{
					TextAsset Asset = new TextAsset(System.IO.File.ReadAllText(File));
					Asset.name = System.IO.Path.GetFileName(path);
					return Asset;
				}
			}
			return null;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			ResourceRequest Request = new ResourceRequest();
			// This stub loads the asset at once, so the request is complete when returned; Unity
			// loads in the background and fills asset later.
			Request.m_Asset = Load(path);
			return Request;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			// Nothing is held in memory for assets here.
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// This stub frees nothing; Unity unloads the assets no longer referenced.
			return new AsyncOperation();
		}
	}

	public static class PlayerPrefs
	{
		private const string FileName = "playerprefs.txt";
		private static Dictionary<string, object> ms_Values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (ms_Values == null)
				{
					ms_Values = new Dictionary<string, object>();
					string File = Path.Combine(Application.persistentDataPath, FileName);
					if (System.IO.File.Exists(File))
					{
						foreach (string Line in System.IO.File.ReadAllLines(File))
						{
							string[] Parts = Line.Split('\t');
							if (Parts.Length != 3)
							{
								continue;
							}
							string Key = Uri.UnescapeDataString(Parts[1]);
							if (Parts[0] == "int")
							{
								ms_Values[Key] = int.Parse(Parts[2], CultureInfo.InvariantCulture);
							}
							else if (Parts[0] == "float")
							{
								ms_Values[Key] = float.Parse(Parts[2], CultureInfo.InvariantCulture);
							}
						}
					}
				}
				return ms_Values;
			}
		}

		// Forgets the values not yet saved, as the end of the program would.
		internal static void Unload()
		{
			ms_Values = null;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			object Value;
			return Values.TryGetValue(key, out Value) && Value is int ? (int)Value : 0;
		}

		public static float GetFloat(string key)
		{
			object Value;
			return Values.TryGetValue(key, out Value) && Value is float ? (float)Value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			List<string> Lines = new List<string>();
			foreach (KeyValuePair<string, object> Pair in Values)
			{
				string Kind = Pair.Value is int ? "int" : "float";
				Lines.Add(Kind + "\t" + Uri.EscapeDataString(Pair.Key) + "\t" + ((IFormattable)Pair.Value).ToString(null, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, FileName), Lines);
		}
	}
}
