using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Small helpers for putting the scene together in code, as a scene file would hold it.
	/// Art is blank placeholders: nodes, boxes, plain materials, silent clips.
	/// </summary>
	public static class Make
	{
		/// <summary>
		/// A node under a parent (or at the root), with a local position.
		/// </summary>
		public static GameObject Node(string Name, GameObject Parent, float X = 0, float Y = 0, float Z = 0)
		{
			GameObject Go = new GameObject(Name);
			if (Parent != null)
			{
				Go.transform.SetParent(Parent.transform, false);
			}
			Go.transform.localPosition = new Vector3(X, Y, Z);
			return Go;
		}

		/// <summary>
		/// A node with a RectTransform of the given size, for UI.
		/// </summary>
		public static GameObject UINode(string Name, GameObject Parent, float Width = 100, float Height = 100, float X = 0, float Y = 0)
		{
			GameObject Go = Node(Name, Parent, X, Y);
			RectTransform Rect = Go.AddComponent<RectTransform>();
			Rect.sizeDelta = new Vector2(Width, Height);
			return Go;
		}

		/// <summary>
		/// A UI text node.
		/// </summary>
		public static TextMeshProUGUI Text(string Name, GameObject Parent, string Value = "")
		{
			TextMeshProUGUI Label = UINode(Name, Parent, 300, 60).AddComponent<TextMeshProUGUI>();
			Label.text = Value;
			return Label;
		}

		/// <summary>
		/// A button node: a Button and the component whose method the click calls, on a node
		/// named after that method (the host's press finds buttons by it).
		/// </summary>
		public static T Button<T>(string Method, GameObject Parent) where T : Component
		{
			GameObject Go = UINode(Method, Parent, 200, 80);
			Go.AddComponent<Image>();
			Go.AddComponent<UnityEngine.UI.Button>();
			return Go.AddComponent<T>();
		}

		/// <summary>
		/// A root prefab: kept out of the scene until the game instantiates it.
		/// </summary>
		public static GameObject Prefab(string Name, bool bRect = false)
		{
			GameObject Go = GameObject.CreatePrefab(Name);
			if (bRect)
			{
				Go.AddComponent<RectTransform>();
			}
			return Go;
		}

		/// <summary>
		/// A curve through (time, value) pairs, straight between them.
		/// </summary>
		public static AnimationCurve Curve(params float[] TimeValues)
		{
			Keyframe[] Keys = new Keyframe[TimeValues.Length / 2];
			for (int i = 0; i < Keys.Length; ++i)
			{
				Keys[i] = new Keyframe(TimeValues[i * 2], TimeValues[i * 2 + 1]);
			}
			for (int i = 0; i < Keys.Length; ++i)
			{
				// Each key's tangents follow the straight lines to its neighbours.
				if (i > 0)
				{
					Keys[i].inTangent = (Keys[i].value - Keys[i - 1].value) / (Keys[i].time - Keys[i - 1].time);
				}
				if (i < Keys.Length - 1)
				{
					Keys[i].outTangent = (Keys[i + 1].value - Keys[i].value) / (Keys[i + 1].time - Keys[i].time);
				}
			}
			return new AnimationCurve(Keys);
		}

		/// <summary>
		/// A box collider on a node.
		/// </summary>
		public static BoxCollider Box(GameObject Go, float SizeX, float SizeY, float SizeZ, bool bTrigger = true)
		{
			BoxCollider Box = Go.AddComponent<BoxCollider>();
			Box.size = new Vector3(SizeX, SizeY, SizeZ);
			Box.isTrigger = bTrigger;
			return Box;
		}

		/// <summary>
		/// A blank material, optionally declaring a float property the game sets.
		/// </summary>
		public static Material Material(string Name, string FloatProperty = null)
		{
			Material Blank = new Material(Shader.Find("Mobile/Diffuse"));
			Blank.name = Name;
			if (FloatProperty != null)
			{
				Blank.SetFloat(FloatProperty, 0);
			}
			return Blank;
		}

		/// <summary>
		/// A mesh renderer with blank materials.
		/// </summary>
		public static MeshRenderer Renderer(GameObject Go, int Materials = 1)
		{
			MeshRenderer Renderer = Go.AddComponent<MeshRenderer>();
			Material[] Blank = new Material[Materials];
			for (int i = 0; i < Materials; ++i)
			{
				Blank[i] = Material(Go.name + i);
			}
			Renderer.materials = Blank;
			return Renderer;
		}
	}
}
