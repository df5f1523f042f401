// Stand-in for Unity's engine (UnityEngine): the frame loop, scene loading and the host's hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every Step advances Time.time by exactly this, and Time.deltaTime always returns it,
		/// whatever the wall clock does; in Unity both follow the real frame durations.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		// Every trace line goes here: "[kind] text".
		public static Action<string> Output = Console.WriteLine;

		// The build list: index = build index, the action builds the scene's objects in code.
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();

		public static string ResourcesPath = FindResources();
		public static string PrefsPath = Environment.GetEnvironmentVariable("GAMES_PREFS") ?? Path.Combine(Path.GetTempPath(), "games-playerprefs.txt");

		public static bool QuitRequested { get; internal set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static bool building;
		static int pendingLevel = -1;
		internal static int frame;
		internal static float time;
		internal static int loadedLevel = -1;

		public static void Trace(string kind, string text)
		{
			Output("[" + kind + "] " + text);
		}

		static string FindResources()
		{
			string fromEnvironment = Environment.GetEnvironmentVariable("GAMES_RESOURCES");
			if (fromEnvironment != null)
				return fromEnvironment;
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "Resources")))
						return Path.Combine(dir.FullName, "Resources");
			return "Resources";
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
				DestroyNow(go);
			objects.Clear();
			toDestroy.Clear();
			coroutines.Clear();
			pendingAwake.Clear();
			pendingLevel = -1;
			loadedLevel = -1;
			frame = 0;
			time = 0;
			QuitRequested = false;
			Input.Clear();
		}

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < Scenes.Count; i++)
				if (string.Equals(Scenes[i].Key, name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		internal static void RequestLoad(int index, string asked)
		{
			if (index < 0 || index >= Scenes.Count)
				Trace("error", "Level '" + asked + "' couldn't be loaded because it is not in the build list");
			else
				pendingLevel = index;
		}

		public static void LoadScene(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
				RequestLoad(index, name);
			else
				LoadScene(index);
		}

		public static void LoadScene(int index)
		{
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.dontDestroyOnLoad)
					DestroyNow(go);
			objects.RemoveAll(go => go.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			loadedLevel = index;
			KeyValuePair<string, Action> scene = Scenes[index];
			Trace("load", scene.Key);
			if (scene.Value == null)
			{
				Trace("error", "the scene '" + scene.Key + "' is not built in the Player");
				return;
			}
			building = true;
			try
			{
				scene.Value();
			}
			finally
			{
				building = false;
			}
			MonoBehaviour[] awaking = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in awaking)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy)
					Awake(mb);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken)
				return;
			// Unlike Unity, where AddComponent runs Awake at once, behaviours added while a
			// scene's builder runs are awoken only after it returns. Fields the builder sets after
			// AddComponent are therefore already in place in Awake.
			if (building)
			{
				if (!pendingAwake.Contains(mb))
					pendingAwake.Add(mb);
				return;
			}
			mb.awoken = true;
			Invoke(mb, "Awake", null);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
					Awake(mb);
			foreach (Transform child in go.transform)
				AwakeTree(child.gameObject);
		}

		internal static void StopCoroutinesIn(GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (IsSelfOrBelow(c.owner.transform, go.transform))
					c.done = true;
		}

		static bool IsSelfOrBelow(Transform t, Transform ancestor)
		{
			for (Transform p = t; p != null; p = p.parent)
				if (p == ancestor)
					return true;
			return false;
		}

		// One frame: a pending level load, then Start, Update, coroutines, LateUpdate and the frame's destroys.
		public static void Step()
		{
			if (pendingLevel >= 0)
				LoadScene(pendingLevel);
			frame++;
			time += FrameTime;
			Input.NextFrame();

			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb)
						behaviours.Add(mb);
					else if (!c.destroyed)
						c.Tick();
				}
			}
			foreach (MonoBehaviour mb in behaviours)
				if (Runs(mb) && !mb.started)
				{
					mb.started = true;
					MethodInfo start = FindMethod(mb.GetType(), "Start", null);
					if (start != null && typeof(IEnumerator).IsAssignableFrom(start.ReturnType))
					{
						IEnumerator routine = (IEnumerator)Call(mb, start, null);
						if (routine != null)
							StartCoroutine(mb, routine, null);
					}
					else if (start != null)
						Call(mb, start, null);
				}
			foreach (MonoBehaviour mb in behaviours)
				if (Runs(mb) && mb.started)
					Invoke(mb, "Update", null);
			RunCoroutines();
			foreach (MonoBehaviour mb in behaviours)
				if (Runs(mb) && mb.started)
					Invoke(mb, "LateUpdate", null);

			Object[] destroying = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in destroying)
			{
				if (o is GameObject go)
				{
					DestroyNow(go);
					objects.Remove(go);
				}
				else if (o is Component c)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else if (o != null)
					o.destroyed = true;
			}
			objects.RemoveAll(go => go.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		static bool Runs(MonoBehaviour mb)
		{
			return mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Step();
		}

		/// <summary>
		/// Destroyed behaviours are only flagged; unlike Unity, no OnDestroy or OnDisable message
		/// is sent to them.
		/// </summary>
		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			go.transform.Detach();
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		// ----- coroutines -----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.lastFrame = frame;
			c.waitingFor = null;
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e, c.owner, c.methodName ?? "coroutine");
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			c.waitingFor = current;
			if (current is WaitForSeconds wait)
				c.waitUntil = time + wait.seconds;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.waitingFor)
			{
				case WaitForSeconds _:
					return time >= c.waitUntil - 0.0001f;
				case Coroutine other:
					return other.done;
				case WWW www:
					return www.isDone;
				default:
					return c.lastFrame < frame;
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || c.lastFrame == frame)
					continue;
				if (Ready(c))
					Advance(c);
			}
		}

		// ----- calling the scripts' methods -----

		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			int wanted = value == null ? 0 : 1;
			var key = (type, name, wanted);
			if (methodCache.TryGetValue(key, out MethodInfo found))
				return found;
			MethodInfo withArgument = null, withoutArgument = null;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name)
						continue;
					int count = m.GetParameters().Length;
					if (count == 1 && withArgument == null && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
						withArgument = m;
					else if (count == 0 && withoutArgument == null)
						withoutArgument = m;
				}
			found = value != null ? withArgument ?? withoutArgument : withoutArgument ?? withArgument;
			methodCache[key] = found;
			return found;
		}

		internal static object Call(MonoBehaviour mb, MethodInfo method, object value)
		{
			try
			{
				int count = method.GetParameters().Length;
				object[] args = count == 0 ? null : new[] { value };
				return method.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, mb, method.Name);
			}
			catch (Exception e)
			{
				Report(e, mb, method.Name);
			}
			return null;
		}

		// Calls a method by name (public or private, none or one argument); a coroutine method is started.
		internal static bool Invoke(MonoBehaviour mb, string name, object value)
		{
			MethodInfo method = FindMethod(mb.GetType(), name, value);
			if (method == null)
				return false;
			object result = Call(mb, method, value);
			if (result is IEnumerator routine)
				StartCoroutine(mb, routine, null);
			return true;
		}

		static void Report(Exception e, MonoBehaviour mb, string where)
		{
			Trace("error", e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + where + " on " + mb.gameObject.name + ")");
		}

		// ----- input from the host -----

		public static void SetPointer(Vector2 screenPosition, bool down)
		{
			Input.hostPosition = screenPosition;
			Input.hostDown = down;
		}

		public static void PressKey(KeyCode key)
		{
			Input.hostKeys.Add(key);
		}
	}

	public static class Application
	{
		/// <summary>
		/// Writable in this stub, so the host can turn the network on; in Unity this property is
		/// read-only and reflects the device.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevel < 0 ? "" : Engine.Scenes[Engine.loadedLevel].Key; } }

		/// <summary>
		/// Only traced: the step stays 1/60 s whatever is set, and there is no getter as Unity has.
		/// </summary>
		public static int targetFrameRate
		{
			set
			{
				Engine.Trace("device", "targetFrameRate " + value);
			}
		}

		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index, index.ToString());
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(Engine.SceneIndex(name), name);
		}

		/// <summary>
		/// Loads exactly as LoadLevel does, on the next Step, and returns nothing, whereas Unity's
		/// LoadLevelAsync loads in the background and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(string name)
		{
			LoadLevel(name);
		}

		/// <summary>
		/// Only traces the URL; unlike Unity, nothing is opened.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.Trace("url", url);
		}

		/// <summary>
		/// Only traces and raises QuitRequested, which stops Run and the host's read loop; unlike
		/// Unity, the process is not ended here.
		/// </summary>
		public static void Quit()
		{
			Engine.Trace("quit", "Application.Quit");
			Engine.QuitRequested = true;
		}
	}

	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Trace("log", message == null ? "Null" : message.ToString());
		}
	}

	public static class Input
	{
		internal static Vector2 hostPosition;
		internal static bool hostDown;
		internal static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool wasDown, isDown;
		static Vector2 lastPosition;
		static Touch[] currentTouches = new Touch[0];

		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition { get { return hostPosition; } }
		public static Touch[] touches { get { return (Touch[])currentTouches.Clone(); } }
		public static int touchCount { get { return currentTouches.Length; } }

		internal static void Clear()
		{
			hostDown = wasDown = isDown = false;
			hostKeys.Clear();
			keysDown.Clear();
			currentTouches = new Touch[0];
		}

		internal static void NextFrame()
		{
			wasDown = isDown;
			isDown = hostDown;
			keysDown.Clear();
			keysDown.UnionWith(hostKeys);
			hostKeys.Clear();
			if (!isDown && !wasDown)
				currentTouches = new Touch[0];
			else
			{
				Touch touch = new Touch();
				touch.position = hostPosition;
				touch.deltaPosition = wasDown ? hostPosition - lastPosition : Vector2.zero;
				if (isDown && !wasDown)
					touch.phase = TouchPhase.Began;
				else if (!isDown)
					touch.phase = TouchPhase.Ended;
				else
					touch.phase = touch.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
				// The pointer also yields one touch whose phase follows the button, with a single
				// Ended frame after release; in Unity a desktop mouse gives no touches.
				currentTouches = new[] { touch };
			}
			lastPosition = hostPosition;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && isDown && !wasDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && isDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !isDown && wasDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}
}
