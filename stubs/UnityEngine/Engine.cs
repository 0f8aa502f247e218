// Stand-in for the game engine's player loop. The start program (host/) and the tests build a
// scene, then call Engine.Frame once a frame. Scripts get their messages by reflection on their
// own class and its bases, private or not: Awake once when first active, OnEnable/OnDisable on
// each change, Start before the first Update, then each frame trigger contacts, UI events, Update,
// coroutines, LateUpdate, end-of-frame coroutines and pending destroys; OnDestroy last.
// An exception in a message is logged and the frame goes on, as in the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private class Messages
		{
			public MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, OnDestroy, OnTriggerEnter, OnTriggerStay;
		}

		private static readonly Dictionary<Type, Messages> ms_Messages = new Dictionary<Type, Messages>();

		private static List<GameObject> ms_GameObjects = new List<GameObject>();
		private static List<MonoBehaviour> ms_Unstarted = new List<MonoBehaviour>();
		private static List<MonoBehaviour> ms_Updaters = new List<MonoBehaviour>();
		private static List<MonoBehaviour> ms_LateUpdaters = new List<MonoBehaviour>();
		private static List<Behaviour> ms_Tickers = new List<Behaviour>();
		private static List<Collider> ms_Colliders = new List<Collider>();
		private static List<Coroutine> ms_Coroutines = new List<Coroutine>();
		private static List<Object> ms_PendingDestroy = new List<Object>();
		private static HashSet<KeyValuePair<Collider, Collider>> ms_Contacts = new HashSet<KeyValuePair<Collider, Collider>>();
		private static bool ms_bEndOfFrame;

		/// <summary>
		/// Exceptions thrown by scripts, in order; the engine logs them and carries on.
		/// </summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static int FrameCount { get; private set; }

		/// <summary>
		/// Runs one frame of deltaTime seconds. UIEvents, if given, is what the event system sends
		/// to the UI this frame (a button's click), before the scripts' updates read the input.
		/// </summary>
		public static void Frame(float DeltaTime, Action UIEvents = null)
		{
			++FrameCount;
			// Taken as given here, while Unity caps Time.deltaTime at Time.maximumDeltaTime; this
			// loop also has no fixed-step FixedUpdate phase.
			Time.deltaTime = DeltaTime;
			Time.time += DeltaTime;
			Input.BeginFrame();

			foreach (MonoBehaviour Script in ms_Unstarted.ToArray())
			{
				if (Script.m_bDestroyed)
				{
					ms_Unstarted.Remove(Script);
				}
				else if (Script.m_bEnabledState && !Script.m_bStarted)
				{
					Script.m_bStarted = true;
					ms_Unstarted.Remove(Script);
					Send(Script, GetMessages(Script.GetType()).Start);
				}
			}

			// Unlike Unity, contacts need no Rigidbody, are tested once a frame by overlap of the
			// colliders' bounds rather than in the physics step, and OnTriggerExit is never sent.
			RunTriggers();

			try
			{
				if (UIEvents != null)
				{
					UIEvents();
				}
			}
			catch (TargetInvocationException E)
			{
				LogError(E.InnerException);
			}

			foreach (MonoBehaviour Script in ms_Updaters.ToArray())
			{
				if (Script.m_bStarted && Script.m_bEnabledState && !Script.m_bDestroyed)
				{
					Send(Script, GetMessages(Script.GetType()).Update);
				}
			}

			RunCoroutines(false);

			foreach (Behaviour Ticker in ms_Tickers.ToArray())
			{
				if (Ticker.m_bEnabledState && !Ticker.m_bDestroyed)
				{
					Ticker.EngineTick(DeltaTime);
				}
			}

			foreach (MonoBehaviour Script in ms_LateUpdaters.ToArray())
			{
				if (Script.m_bStarted && Script.m_bEnabledState && !Script.m_bDestroyed)
				{
					Send(Script, GetMessages(Script.GetType()).LateUpdate);
				}
			}

			ms_bEndOfFrame = true;
			RunCoroutines(true);
			ms_bEndOfFrame = false;

			while (ms_PendingDestroy.Count > 0)
			{
				Object Target = ms_PendingDestroy[0];
				ms_PendingDestroy.RemoveAt(0);
				DestroyNow(Target);
			}

			Input.EndFrame();
		}

		/// <summary>
		/// Destroys every object (each script gets OnDisable and OnDestroy) and forgets the scene,
		/// the registered resources, the loaded preferences and the clock, so that a new scene can
		/// be built in the same process.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject Go in ms_GameObjects.ToArray())
			{
				if (!Go.m_bDestroyed && Go.transform.parent == null)
				{
					DestroyNow(Go);
				}
			}
			ms_GameObjects.Clear();
			ms_Unstarted.Clear();
			ms_Updaters.Clear();
			ms_LateUpdaters.Clear();
			ms_Tickers.Clear();
			ms_Colliders.Clear();
			ms_Coroutines.Clear();
			ms_PendingDestroy.Clear();
			ms_Contacts.Clear();
			Errors.Clear();
			FrameCount = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.Clear();
			Resources.Clear();
			Physics.Clear();
			PlayerPrefs.Unload();
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			return ms_GameObjects.ToArray();
		}

		//////////////////////////////////////////////////////////////////////////
		// Registration and activation

		internal static void RegisterGameObject(GameObject Go)
		{
			ms_GameObjects.Add(Go);
		}

		internal static void OnComponentAdded(Component C)
		{
			Register(C);
			SyncComponent(C);
		}

		private static void Register(Component C)
		{
			if (C is MonoBehaviour)
			{
				MonoBehaviour Script = (MonoBehaviour)C;
				Messages M = GetMessages(C.GetType());
				ms_Unstarted.Add(Script);
				if (M.Update != null)
				{
					ms_Updaters.Add(Script);
				}
				if (M.LateUpdate != null)
				{
					ms_LateUpdaters.Add(Script);
				}
			}
			else if (C is Animator || C is Animation || C is AudioSource)
			{
				ms_Tickers.Add((Behaviour)C);
			}
			if (C is Collider)
			{
				ms_Colliders.Add((Collider)C);
			}
		}

		/// <summary>
		/// Brings every component under an object in line with its active state, after SetActive,
		/// a new parent or a new copy. bWasActive short-cuts a change that leaves it inactive.
		/// </summary>
		internal static void OnHierarchyActivityChanged(GameObject Go, bool bWasActive)
		{
			if (bWasActive || Go.activeInHierarchy)
			{
				SyncHierarchy(Go);
			}
		}

		// Registers the components of a new copy, which were made without AddComponent.
		internal static void RegisterHierarchy(GameObject Go)
		{
			foreach (Component C in Go.m_Components)
			{
				if (!(C is Transform))
				{
					Register(C);
				}
			}
			for (int i = 0; i < Go.transform.childCount; ++i)
			{
				RegisterHierarchy(Go.transform.GetChild(i).gameObject);
			}
		}

		private static void SyncHierarchy(GameObject Go)
		{
			if (Go.m_bDestroyed)
			{
				return;
			}
			foreach (Component C in Go.m_Components.ToArray())
			{
				SyncComponent(C);
			}
			foreach (Transform Child in Go.transform)
			{
				if (Child.gameObject.transform.parent == Go.transform)
				{
					SyncHierarchy(Child.gameObject);
				}
			}
		}

		internal static void OnBehaviourEnabledChanged(Behaviour B)
		{
			if (B.m_GameObject != null)
			{
				SyncComponent(B);
			}
		}

		private static void SyncComponent(Component C)
		{
			GameObject Go = C.m_GameObject;
			if (C.m_bDestroyed || Go == null || !Go.activeInHierarchy && !C.m_bAwoken && !(C is Behaviour && ((Behaviour)C).m_bEnabledState))
			{
				return;
			}
			if (Go.activeInHierarchy && !C.m_bAwoken)
			{
				C.m_bAwoken = true;
				C.EngineAwake();
				if (C is MonoBehaviour)
				{
					Send((MonoBehaviour)C, GetMessages(C.GetType()).Awake);
				}
			}
			Behaviour B = C as Behaviour;
			if (B == null || B.m_bDestroyed)
			{
				return;
			}
			bool bShouldBeEnabled = B.enabled && Go.activeInHierarchy;
			if (bShouldBeEnabled && !B.m_bEnabledState)
			{
				B.m_bEnabledState = true;
				B.EngineEnable();
				if (B is MonoBehaviour)
				{
					Send((MonoBehaviour)B, GetMessages(B.GetType()).OnEnable);
				}
			}
			else if (!bShouldBeEnabled && B.m_bEnabledState)
			{
				B.m_bEnabledState = false;
				B.EngineDisable();
				if (B is MonoBehaviour)
				{
					Send((MonoBehaviour)B, GetMessages(B.GetType()).OnDisable);
				}
			}
			if (!Go.activeInHierarchy && B is MonoBehaviour)
			{
				// Coroutines stop when their object is switched off.
				ms_Coroutines.RemoveAll(R => R.m_Owner == B);
			}
		}

		//////////////////////////////////////////////////////////////////////////
		// Destruction

		internal static void DestroyLater(Object Target)
		{
			if (Target != null && !ms_PendingDestroy.Contains(Target))
			{
				ms_PendingDestroy.Add(Target);
			}
		}

		internal static void DestroyNow(Object Target)
		{
			if (ReferenceEquals(Target, null) || Target.m_bDestroyed)
			{
				return;
			}
			if (Target is GameObject)
			{
				GameObject Go = (GameObject)Target;
				bool bWasActive = Go.activeInHierarchy;
				List<GameObject> Hierarchy = new List<GameObject>();
				CollectHierarchy(Go, Hierarchy);
				if (bWasActive)
				{
					Go.m_ActiveSelf = false;
					SyncHierarchy(Go);
				}
				foreach (GameObject Member in Hierarchy)
				{
					foreach (Component C in Member.m_Components.ToArray())
					{
						DestroyComponent(C);
					}
				}
				foreach (GameObject Member in Hierarchy)
				{
					Member.m_bDestroyed = true;
					ms_GameObjects.Remove(Member);
				}
				Go.transform.AttachTo(null);
			}
			else if (Target is Component && !(Target is Transform))
			{
				Component C = (Component)Target;
				if (C is Behaviour && ((Behaviour)C).m_bEnabledState)
				{
					((Behaviour)C).enabled = false;
				}
				DestroyComponent(C);
				C.m_GameObject.m_Components.Remove(C);
			}
			else
			{
				Target.m_bDestroyed = true;
			}
		}

		private static void CollectHierarchy(GameObject Go, List<GameObject> Hierarchy)
		{
			Hierarchy.Add(Go);
			for (int i = 0; i < Go.transform.childCount; ++i)
			{
				CollectHierarchy(Go.transform.GetChild(i).gameObject, Hierarchy);
			}
		}

		private static void DestroyComponent(Component C)
		{
			if (C.m_bDestroyed)
			{
				return;
			}
			if (C.m_bAwoken)
			{
				C.EngineDestroy();
				if (C is MonoBehaviour)
				{
					Send((MonoBehaviour)C, GetMessages(C.GetType()).OnDestroy);
				}
			}
			C.m_bDestroyed = true;
			if (C is MonoBehaviour)
			{
				ms_Unstarted.Remove((MonoBehaviour)C);
				ms_Updaters.Remove((MonoBehaviour)C);
				ms_LateUpdaters.Remove((MonoBehaviour)C);
				ms_Coroutines.RemoveAll(R => R.m_Owner == C);
			}
			else if (C is Behaviour)
			{
				ms_Tickers.Remove((Behaviour)C);
			}
			if (C is Collider)
			{
				ms_Colliders.Remove((Collider)C);
			}
		}

		//////////////////////////////////////////////////////////////////////////
		// Coroutines

		internal static void StartCoroutine(Coroutine Routine)
		{
			ms_Coroutines.Add(Routine);
			Step(Routine);
		}

		private static void Step(Coroutine Routine)
		{
			bool bMore;
			try
			{
				bMore = Routine.m_Routine.MoveNext();
			}
			catch (Exception E)
			{
				LogError(E);
				bMore = false;
			}
			if (!bMore)
			{
				Routine.m_bDone = true;
				ms_Coroutines.Remove(Routine);
				return;
			}
			Routine.m_Waiting = Routine.m_Routine.Current;
			Routine.m_YieldFrame = ms_bEndOfFrame ? FrameCount + 1 : FrameCount;
			if (Routine.m_Waiting is WaitForSeconds)
			{
				Routine.m_WakeTime = Time.time + ((WaitForSeconds)Routine.m_Waiting).m_Seconds;
			}
		}

		private static void RunCoroutines(bool bEndOfFrame)
		{
			foreach (Coroutine Routine in ms_Coroutines.ToArray())
			{
				if (Routine.m_bDone || !ms_Coroutines.Contains(Routine))
				{
					continue;
				}
				bool bWantsEndOfFrame = Routine.m_Waiting is WaitForEndOfFrame;
				if (bWantsEndOfFrame != bEndOfFrame)
				{
					continue;
				}
				bool bReady;
				if (bEndOfFrame)
				{
					bReady = Routine.m_YieldFrame <= FrameCount;
				}
				else if (Routine.m_Waiting is WaitForSeconds)
				{
					bReady = Time.time >= Routine.m_WakeTime;
				}
				else
				{
					bReady = Routine.m_YieldFrame < FrameCount;
				}
				if (bReady)
				{
					Step(Routine);
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////
		// Trigger contacts

		private static void RunTriggers()
		{
			HashSet<KeyValuePair<Collider, Collider>> Contacts = new HashSet<KeyValuePair<Collider, Collider>>();
			List<Collider> Active = ms_Colliders.FindAll(C => !C.m_bDestroyed && C.gameObject.activeInHierarchy);
			foreach (Collider Listener in Active)
			{
				if (!HasTriggerListener(Listener.gameObject))
				{
					continue;
				}
				Bounds ListenerBounds = Listener.bounds;
				foreach (Collider Other in Active)
				{
					if (Other.gameObject == Listener.gameObject || !(Listener.isTrigger || Other.isTrigger)
						|| Physics.GetIgnoreLayerCollision(Listener.gameObject.layer, Other.gameObject.layer))
					{
						continue;
					}
					if (!ListenerBounds.Intersects(Other.bounds))
					{
						continue;
					}
					KeyValuePair<Collider, Collider> Pair = new KeyValuePair<Collider, Collider>(Listener, Other);
					Contacts.Add(Pair);
					bool bStay = ms_Contacts.Contains(Pair);
					foreach (Component C in Listener.gameObject.m_Components.ToArray())
					{
						if (C is MonoBehaviour && C.m_bAwoken && !C.m_bDestroyed && Listener.gameObject.activeInHierarchy && !Other.m_bDestroyed)
						{
							Messages M = GetMessages(C.GetType());
							Send((MonoBehaviour)C, bStay ? M.OnTriggerStay : M.OnTriggerEnter, Other);
						}
					}
				}
			}
			ms_Contacts = Contacts;
		}

		private static bool HasTriggerListener(GameObject Go)
		{
			foreach (Component C in Go.m_Components)
			{
				if (C is MonoBehaviour)
				{
					Messages M = GetMessages(C.GetType());
					if (M.OnTriggerEnter != null || M.OnTriggerStay != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		//////////////////////////////////////////////////////////////////////////
		// Messages

		private static Messages GetMessages(Type T)
		{
			Messages M;
			if (!ms_Messages.TryGetValue(T, out M))
			{
				M = new Messages();
				M.Awake = Find(T, "Awake", 0);
				M.OnEnable = Find(T, "OnEnable", 0);
				M.OnDisable = Find(T, "OnDisable", 0);
				M.Start = Find(T, "Start", 0);
				M.Update = Find(T, "Update", 0);
				M.LateUpdate = Find(T, "LateUpdate", 0);
				M.OnDestroy = Find(T, "OnDestroy", 0);
				M.OnTriggerEnter = Find(T, "OnTriggerEnter", 1);
				M.OnTriggerStay = Find(T, "OnTriggerStay", 1);
				ms_Messages[T] = M;
			}
			return M;
		}

		// The most derived method of that name, on the class or a base class up to MonoBehaviour.
		private static MethodInfo Find(Type T, string Name, int Parameters)
		{
			for (Type Current = T; Current != null && Current != typeof(MonoBehaviour); Current = Current.BaseType)
			{
				foreach (MethodInfo Method in Current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Method.Name == Name && Method.GetParameters().Length == Parameters)
					{
						return Method;
					}
				}
			}
			return null;
		}

		private static void Send(MonoBehaviour Script, MethodInfo Method, params object[] Arguments)
		{
			if (Method == null)
			{
				return;
			}
			try
			{
				// A message that returns IEnumerator, such as a coroutine Start, is invoked and
				// its enumerator dropped, so its body never runs; Unity would start it as a
				// coroutine.
				Method.Invoke(Script, Arguments.Length == 0 ? null : Arguments);
			}
			catch (TargetInvocationException E)
			{
				LogError(E.InnerException);
			}
		}

		internal static void LogError(Exception E)
		{
			Errors.Add(E);
			Console.Error.WriteLine(E.GetType().Name + ": " + E.Message + "\n" + E.StackTrace);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		private static Vector3 ms_MousePosition;
		private static bool ms_bPendingDown;
		private static bool ms_bPendingUp;
		private static bool ms_bDown;
		private static bool ms_bUp;

		public static Vector3 mousePosition
		{
			get { return ms_MousePosition; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is ever reported in this stub; Unity also reports buttons 1 and 2.
			return button == 0 && ms_bDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && ms_bUp;
		}

		/// <summary>
		/// Host side: the touch position from now on, and a press and/or a release that the next
		/// frame reports.
		/// </summary>
		public static void Feed(Vector3 Position, bool bPress, bool bRelease)
		{
			ms_MousePosition = Position;
			ms_bPendingDown |= bPress;
			ms_bPendingUp |= bRelease;
		}

		internal static void BeginFrame()
		{
			ms_bDown = ms_bPendingDown;
			ms_bUp = ms_bPendingUp;
			ms_bPendingDown = false;
			ms_bPendingUp = false;
		}

		internal static void EndFrame()
		{
			ms_bDown = false;
			ms_bUp = false;
		}

		internal static void Clear()
		{
			ms_MousePosition = Vector3.zero;
			ms_bPendingDown = ms_bPendingUp = ms_bDown = ms_bUp = false;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These stay fixed until SetResolution sets them, and SetResolution ignores fullscreen; in
		/// Unity they follow the real window size.
		/// </summary>
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Only stored; unlike Unity, setting it does not pace the frames that Engine.Frame runs.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// The folder named by GAME_DATA_DIR, else save/ in the working folder; made if missing.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				// Unity instead gives a per-application folder chosen by the platform; here the
				// result depends on the environment and the working folder.
				string Folder = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(Folder))
				{
					Folder = "save";
				}
				Folder = System.IO.Path.GetFullPath(Folder);
				System.IO.Directory.CreateDirectory(Folder);
				return Folder;
			}
		}

		public static void OpenURL(string url)
		{
			// Only prints the link, where Unity hands it to the system to open.
			Console.WriteLine("[open link] " + url);
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild
		{
			// Always false here; in Unity it is true in the editor and in development builds.
			get { return false; }
		}

		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
