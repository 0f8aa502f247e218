// Stand-in for the game engine's rendering side. Nothing is drawn: renderers, materials, textures,
// cameras, lights, canvases, particle systems and text meshes hold what is set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> ms_Shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader Found;
			// Unity returns null for a shader name it does not know; this stub makes and caches a
			// new shader for any name.
			if (!ms_Shaders.TryGetValue(name, out Found))
			{
				Found = new Shader();
				Found.name = name;
				ms_Shaders[name] = Found;
			}
			return Found;
		}
	}

	public class Material : Object
	{
		private Shader m_Shader;
		private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			name = source.name;
			foreach (KeyValuePair<string, object> Property in source.m_Properties)
			{
				m_Properties[Property.Key] = Property.Value;
			}
		}

		public Shader shader
		{
			get { return m_Shader; }
			set { m_Shader = value; }
		}

		public Texture mainTexture
		{
			get { object Value; return m_Properties.TryGetValue("_MainTex", out Value) ? (Texture)Value : null; }
		}

		public bool HasProperty(string name)
		{
			// Unity answers from the shader's declared properties; here only names already set
			// through SetColor, SetFloat or SetTexture count.
			return m_Properties.ContainsKey(name);
		}

		public void SetColor(string name, Color value)
		{
			m_Properties[name] = value;
		}

		public void SetFloat(string name, float value)
		{
			m_Properties[name] = value;
		}

		public void SetTexture(string name, Texture value)
		{
			m_Properties[name] = value;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		[SerializeField] private Material[] m_Materials = new Material[0];
		private bool m_bInstanced;

		// The engine gives each renderer its own copies of its materials the first time they are
		// asked for through material or materials. A material assigned to material is shared
		// until material is read again.
		private void Instance()
		{
			if (!m_bInstanced)
			{
				m_bInstanced = true;
				for (int i = 0; i < m_Materials.Length; ++i)
				{
					if (m_Materials[i] != null)
					{
						m_Materials[i] = new Material(m_Materials[i]);
					}
				}
			}
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { SetFirst(value); }
		}

		public Material material
		{
			get
			{
				Instance();
				return sharedMaterial;
			}
			set
			{
				m_bInstanced = false;
				SetFirst(value);
			}
		}

		public Material[] materials
		{
			get
			{
				Instance();
				return (Material[])m_Materials.Clone();
			}
			set
			{
				m_bInstanced = true;
				m_Materials = (Material[])value.Clone();
			}
		}

		private void SetFirst(Material Value)
		{
			if (m_Materials.Length == 0)
			{
				m_Materials = new Material[1];
			}
			m_Materials[0] = Value;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5.0f;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		// Half the height of the view in world units; the view looks down the camera's z axis.
		public float orthographicSize = 5.0f;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 Local = transform.InverseTransformPoint(position);
			float Aspect = (Screen.width * rect.width) / (Screen.height * rect.height);
			// The projection is always orthographic, with the vertical span 2 × orthographicSize;
			// a Unity camera projects with perspective unless it is set to orthographic.
			float X = Screen.width * (rect.x + rect.width * (0.5f + Local.x / (2 * orthographicSize * Aspect)));
			float Y = Screen.height * (rect.y + rect.height * (0.5f + Local.y / (2 * orthographicSize)));
			return new Vector3(X, Y, Local.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public float intensity = 1.0f;
		public float range = 10.0f;
	}

	public class Canvas : Behaviour
	{
		public float scaleFactor = 1.0f;
		public Camera worldCamera;
	}

	public enum ParticleSystemSimulationSpace
	{
		Local,
		World
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float size { get; set; }
		}

		public int maxParticles = 100;
		public ParticleSystemSimulationSpace simulationSpace = ParticleSystemSimulationSpace.Local;
		private bool m_bPlaying;

		public bool isPlaying
		{
			get { return m_bPlaying; }
		}

		public void Play()
		{
			m_bPlaying = true;
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		// Nothing is simulated, so there are no live particles to hand out or take back.
		public int GetParticles(Particle[] particles)
		{
			return 0;
		}

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public struct LayerMask
	{
		private static readonly string[] ms_Layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Physics", "3DUI", "ParticleCopies" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(ms_Layers, layerName);
		}
	}
}
