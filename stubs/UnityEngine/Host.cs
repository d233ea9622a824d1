// Stand-in for the game engine (UnityEngine): Host, the host side that drives the stand-in (object registry, frame loop and lifecycle by reflection, coroutines, invokes, scenes, prefabs, tap and key delivery, the screen for a reader, the log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		const double Epsilon = 1E-5;

		// ---- The log ----

		public static Action<string> Output = Console.WriteLine;
		static readonly List<string> lines = new List<string>();
		static int errors;
		internal static bool QuitRequestedValue;

		public static List<string> Lines
		{
			get { return lines; }
		}

		public static int Errors
		{
			get { return errors; }
		}

		public static bool QuitRequested
		{
			get { return QuitRequestedValue; }
		}

		public static void Print(string line)
		{
			lines.Add(line);
			if (Output != null) {
				Output(line);
			}
		}

		internal static void CountError()
		{
			errors++;
		}

		// "Exception in TYPE.METHOD: ..." counted as an error; the loop goes on.
		internal static void Report(string where, Exception ex)
		{
			while (ex is TargetInvocationException && ex.InnerException != null) {
				ex = ex.InnerException;
			}
			CountError();
			Print("Exception in " + where + ": " + Describe(ex));
		}

		internal static string Describe(Exception ex)
		{
			if (ex == null) {
				return "Null";
			}
			string text = ex.GetType().FullName + ": " + ex.Message;
			StackTrace trace = new StackTrace(ex, true);
			foreach (StackFrame frame in trace.GetFrames()) {
				string file = frame.GetFileName();
				if (file != null) {
					MethodBase m = frame.GetMethod();
					string where = m != null && m.DeclaringType != null ? m.DeclaringType.Name + "." + m.Name + " " : "";
					text += " (at " + where + Path.GetFileName(file) + ":" + frame.GetFileLineNumber() + ")";
					break;
				}
			}
			return text;
		}

		// ---- Objects ----

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static int componentOrder;
		static int assetDepth;
		static bool building;
		static readonly List<Component> pendingAwake = new List<Component>();

		internal static bool MakingAssets
		{
			get { return assetDepth > 0; }
		}

		internal static void Register(GameObject go, Transform t)
		{
			objects.Add(go);
			RegisterComponent(t);
		}

		internal static void RegisterComponent(Component c)
		{
			c.order = componentOrder++;
			components.Add(c);
		}

		// Scene objects that are not removed and not assets, in creation order (safe while objects are added).
		internal static IEnumerable<GameObject> LiveObjects()
		{
			for (int i = 0; i < objects.Count; i++) {
				GameObject go = objects[i];
				if (!go.removed && !go.isAsset) {
					yield return go;
				}
			}
		}

		internal static IEnumerable<Component> LiveComponents()
		{
			for (int i = 0; i < components.Count; i++) {
				Component c = components[i];
				if (!c.removed && !c.gameObjectRef.removed && !c.gameObjectRef.isAsset) {
					yield return c;
				}
			}
		}

		// Components on live scene objects, active or not.
		public static IEnumerable<T> SceneComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in LiveComponents()) {
				if (c is T) {
					found.Add((T)(object)c);
				}
			}
			return found;
		}

		// Objects created inside build are templates: no lifecycle, never found.
		public static GameObject Asset(Func<GameObject> build)
		{
			assetDepth++;
			try {
				return build();
			} finally {
				assetDepth--;
			}
		}

		// AddComponent at run time: Awake at once when the object is active.
		internal static void Added(Component c)
		{
			GameObject go = c.gameObjectRef;
			if (go.isAsset) {
				return;
			}
			if (building) {
				pendingAwake.Add(c);
			} else if (go.activeInHierarchy) {
				Awake(c);
			}
		}

		// After a clone's hierarchy and fields are in place: Awake in hierarchy order.
		internal static void Cloned(GameObject root)
		{
			if (root.isAsset) {
				return;
			}
			List<Component> list = new List<Component>();
			CollectTree(root, list);
			if (building) {
				pendingAwake.AddRange(list);
				return;
			}
			foreach (Component c in list) {
				if (!c.removed && c.gameObjectRef.activeInHierarchy) {
					Awake(c);
				}
			}
		}

		static void CollectTree(GameObject go, List<Component> list)
		{
			list.AddRange(go.ComponentList);
			foreach (Transform child in go.transform.ChildList) {
				CollectTree(child.gameObjectRef, list);
			}
		}

		internal static void Activated(GameObject go)
		{
			if (building || go.isAsset || go.removed) {
				return;
			}
			List<Component> list = new List<Component>();
			CollectTree(go, list);
			foreach (Component c in list) {
				if (!c.awoken && !c.removed && c.gameObjectRef.activeInHierarchy) {
					Awake(c);
				}
			}
		}

		// Coroutines stop when their object goes inactive.
		internal static void Deactivated(GameObject go)
		{
			foreach (Coroutine co in coroutines) {
				if (!co.done && !co.owner.gameObjectRef.activeInHierarchy) {
					co.done = true;
				}
			}
		}

		static void Awake(Component c)
		{
			if (c.awoken) {
				return;
			}
			c.awoken = true;
			MethodInfo m = Methods(c.GetType()).awake;
			if (m != null) {
				Call(c, m, null);
			}
		}

		// ---- Destroy ----

		internal static void MarkDestroyed(Object obj)
		{
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				// Unity also refuses to destroy an asset but logs an error saying so, while this
				// stub skips a template without any message.
				if (go.isAsset) {
					return;
				}
				MarkTree(go);
			} else if (c != null) {
				if (c.gameObjectRef.isAsset) {
					return;
				}
				if (c is Transform) {
					Debug.LogError("Destroying the transform component is not permitted.");
					return;
				}
				c.destroyPending = true;
			} else {
				obj.destroyPending = true;
			}
			destroyQueue.Add(obj);
		}

		static void MarkTree(GameObject go)
		{
			go.destroyPending = true;
			foreach (Component c in go.ComponentList) {
				c.destroyPending = true;
			}
			foreach (Transform child in go.transform.ChildList) {
				MarkTree(child.gameObjectRef);
			}
		}

		static void RemoveTree(GameObject go)
		{
			if (go.transform.parentRef != null) {
				go.transform.parentRef.ChildList.Remove(go.transform);
				go.transform.parentRef = null;
			}
			RemoveTreeInner(go);
		}

		static void RemoveTreeInner(GameObject go)
		{
			go.removed = true;
			go.destroyPending = true;
			foreach (Component c in go.ComponentList) {
				c.removed = true;
				c.destroyPending = true;
			}
			foreach (Transform child in go.transform.ChildList) {
				RemoveTreeInner(child.gameObjectRef);
			}
		}

		// End of frame: what Destroy marked goes now.
		static void RemoveDestroyed()
		{
			while (destroyQueue.Count > 0) {
				List<Object> queue = new List<Object>(destroyQueue);
				destroyQueue.Clear();
				foreach (Object obj in queue) {
					if (obj.removed) {
						continue;
					}
					GameObject go = obj as GameObject;
					Component c = obj as Component;
					if (go != null) {
						RemoveTree(go);
					} else if (c != null) {
						c.gameObjectRef.ComponentList.Remove(c);
						c.removed = true;
					} else {
						obj.removed = true;
					}
				}
			}
			Compact();
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.removed);
			components.RemoveAll(c => c.removed || c.gameObjectRef.removed);
			coroutines.RemoveAll(co => co.done || co.owner.removed);
			invokes.RemoveAll(e => e.cancelled || e.target.removed);
		}

		// ---- Reflection: lifecycle and messages, whatever their access ----

		sealed class LifeMethods
		{
			/// <summary>
			/// Unity also calls OnEnable, OnDisable and OnDestroy, but this lifecycle looks up only
			/// these six.
			/// </summary>
			public MethodInfo awake, start, fixedUpdate, update, lateUpdate, onGUI;
		}

		static readonly Dictionary<Type, LifeMethods> lifeCache = new Dictionary<Type, LifeMethods>();
		static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();

		static LifeMethods Methods(Type type)
		{
			LifeMethods m;
			if (!lifeCache.TryGetValue(type, out m)) {
				m = new LifeMethods();
				m.awake = FindMethod(type, "Awake", 0, 0);
				m.start = FindMethod(type, "Start", 0, 0);
				m.fixedUpdate = FindMethod(type, "FixedUpdate", 0, 0);
				m.update = FindMethod(type, "Update", 0, 0);
				m.lateUpdate = FindMethod(type, "LateUpdate", 0, 0);
				m.onGUI = FindMethod(type, "OnGUI", 0, 0);
				lifeCache[type] = m;
			}
			return m;
		}

		// The most derived instance method of that name taking minParams..maxParams parameters.
		static MethodInfo FindMethod(Type type, string name, int minParams, int maxParams)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				MethodInfo best = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) {
						continue;
					}
					int n = m.GetParameters().Length;
					if (n < minParams || n > maxParams) {
						continue;
					}
					if (best == null || n < best.GetParameters().Length) {
						best = m;
					}
				}
				if (best != null) {
					return best;
				}
			}
			return null;
		}

		// For SendMessage and Invoke: 0 or 1 parameter.
		internal static MethodInfo FindMessageMethod(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + "|" + name;
			MethodInfo m;
			if (!messageCache.TryGetValue(key, out m)) {
				m = FindMethod(type, name, 0, 1);
				messageCache[key] = m;
			}
			return m;
		}

		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try {
				ParameterInfo[] ps = m.GetParameters();
				if (args != null && ps.Length == 1 && args[0] != null && !ps[0].ParameterType.IsInstanceOfType(args[0]) && args[0] is IConvertible) {
					args = new object[] { Convert.ChangeType(args[0], ps[0].ParameterType, CultureInfo.InvariantCulture) };
				}
				m.Invoke(c, args);
			} catch (Exception ex) {
				Report(c.GetType().Name + "." + m.Name, ex);
			}
		}

		// ---- Invoke ----

		sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public MethodInfo method;
			public double due;
			public double rate;
			public bool cancelled;
		}

		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

		internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeatRate)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName, 0, 0);
			if (m == null) {
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			if (target.gameObjectRef.isAsset) {
				return;
			}
			InvokeEntry e = new InvokeEntry();
			e.target = target;
			e.method = m;
			e.due = Time.timeValue + time;
			e.rate = repeatRate < 0f ? -1.0 : Math.Max(repeatRate, 1E-5f);
			// A time of 0 fires at once, as the scripts expect ("the first tick fires at once").
			if (time <= 0f && target.gameObjectRef.activeInHierarchy) {
				// Unity queues even a zero delay and never calls the method from inside Invoke
				// itself, while this stub runs it before Invoke returns; for example,
				// InvokeRepeating with time 0 and rate 1 at time 3 calls the method now and
				// schedules the next call for 4.
				if (e.rate < 0) {
					Call(target, m, null);
					return;
				}
				e.due += e.rate;
				invokes.Add(e);
				Call(target, m, null);
				return;
			}
			invokes.Add(e);
		}

		internal static void CancelInvokes(MonoBehaviour target, string methodName)
		{
			foreach (InvokeEntry e in invokes) {
				if (ReferenceEquals(e.target, target) && (methodName == null || e.method.Name == methodName)) {
					e.cancelled = true;
				}
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// Due invokes in order of their due time; those on inactive objects wait.
		static void RunInvokes()
		{
			List<InvokeEntry> due = new List<InvokeEntry>();
			foreach (InvokeEntry e in invokes) {
				if (!e.cancelled && e.due <= Time.timeValue + Epsilon) {
					due.Add(e);
				}
			}
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (InvokeEntry e in due) {
				if (e.cancelled || e.target.removed || !e.target.gameObjectRef.activeInHierarchy) {
					continue;
				}
				if (e.rate < 0) {
					e.cancelled = true;
				} else {
					e.due += e.rate;
					if (e.due <= Time.timeValue + Epsilon) {
						e.due = Time.timeValue + e.rate;
					}
				}
				Call(e.target, e.method, null);
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		// ---- Coroutines ----

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static long pass;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) {
				Debug.LogError("Coroutine couldn't be started: the routine is null");
				return null;
			}
			if (owner.gameObjectRef.isAsset || !owner.gameObjectRef.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = RoutineName(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// A compiler-made iterator is named "<Method>d__N".
		static string RoutineName(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int open = n.IndexOf('<');
			int close = n.IndexOf('>');
			return open >= 0 && close > open ? n.Substring(open + 1, close - open - 1) : n;
		}

		static void Step(Coroutine co)
		{
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
					return;
				}
			} catch (Exception ex) {
				co.done = true;
				Report(co.owner.GetType().Name + "." + co.methodName, ex);
				return;
			}
			object y = co.routine.Current;
			co.frame = Time.frameCountValue;
			co.pass = pass;
			co.inner = null;
			co.operation = null;
			if (y == null) {
				co.wait = Coroutine.Wait.NextFrame;
			} else if (y is WaitForSeconds) {
				co.wait = Coroutine.Wait.Seconds;
				co.until = Time.timeValue + ((WaitForSeconds)y).seconds;
			} else if (y is WaitForFixedUpdate) {
				co.wait = Coroutine.Wait.FixedUpdate;
			} else if (y is WaitForEndOfFrame) {
				co.wait = Coroutine.Wait.EndOfFrame;
			} else if (y is AsyncOperation) {
				co.wait = Coroutine.Wait.Operation;
				co.operation = (AsyncOperation)y;
			} else if (y is Coroutine) {
				co.wait = Coroutine.Wait.Routine;
				co.inner = (Coroutine)y;
			} else if (y is IEnumerator) {
				co.inner = StartCoroutine(co.owner, (IEnumerator)y);
				co.wait = co.inner != null ? Coroutine.Wait.Routine : Coroutine.Wait.NextFrame;
			} else {
				co.wait = Coroutine.Wait.NextFrame;
			}
		}

		static bool Ready(Coroutine co, Coroutine.Wait phase)
		{
			switch (co.wait) {
			case Coroutine.Wait.FixedUpdate:
			case Coroutine.Wait.EndOfFrame:
				return phase == co.wait && co.pass < pass;
			case Coroutine.Wait.NextFrame:
				return phase == Coroutine.Wait.NextFrame && co.frame < Time.frameCountValue;
			case Coroutine.Wait.Seconds:
				return phase == Coroutine.Wait.NextFrame && co.frame < Time.frameCountValue && Time.timeValue + Epsilon >= co.until;
			case Coroutine.Wait.Operation:
				return phase == Coroutine.Wait.NextFrame && co.frame < Time.frameCountValue && co.operation.isDone;
			case Coroutine.Wait.Routine:
				return phase == Coroutine.Wait.NextFrame && co.frame < Time.frameCountValue && (co.inner == null || co.inner.done);
			}
			return false;
		}

		static void ResumeCoroutines(Coroutine.Wait phase)
		{
			pass++;
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done || co.owner.removed) {
					continue;
				}
				if (!co.owner.gameObjectRef.activeInHierarchy) {
					co.done = true;
					continue;
				}
				if (Ready(co, phase)) {
					Step(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		// ---- The frame loop ----

		static bool Runs(Component c)
		{
			if (c.removed || c.destroyPending || !c.started) {
				return false;
			}
			GameObject go = c.gameObjectRef;
			if (go.isAsset || !go.activeInHierarchy) {
				return false;
			}
			Behaviour b = c as Behaviour;
			return b == null || b.enabled;
		}

		static void RunStarts()
		{
			pass++;
			for (int round = 0; round < 20; round++) {
				bool any = false;
				foreach (Component c in components.ToArray()) {
					if (c.started || !c.awoken || c.removed || c.destroyPending) {
						continue;
					}
					GameObject go = c.gameObjectRef;
					Behaviour b = c as Behaviour;
					if (go.isAsset || !go.activeInHierarchy || b != null && !b.enabled) {
						continue;
					}
					c.started = true;
					any = true;
					MethodInfo m = Methods(c.GetType()).start;
					if (m != null) {
						Call(c, m, null);
					}
				}
				if (!any) {
					break;
				}
			}
		}

		static void CallAll(Func<LifeMethods, MethodInfo> pick)
		{
			pass++;
			foreach (Component c in components.ToArray()) {
				MethodInfo m = pick(Methods(c.GetType()));
				if (m != null && Runs(c)) {
					Call(c, m, null);
				}
			}
		}

		// One frame of 0.02 s (game time scaled by Time.timeScale).
		public static void Frame()
		{
			Time.frameCountValue++;
			// Every frame here lasts exactly 0.02 s of unscaled time, unlike Unity's varying frame
			// time, so deltaTime is 0.02 times the scale, for example 0.01 at a Time.timeScale of
			// 0.5.
			Time.deltaTimeValue = FrameTime * Time.timeScale;
			Time.timeValue += Time.deltaTimeValue;

			// The end of the last frame: a scene it asked for (or a tap since, which belongs to it) loads.
			if (pendingLoad != null) {
				string name = pendingLoad;
				AsyncOperation op = pendingOp;
				pendingLoad = null;
				pendingOp = null;
				LoadSceneNow(name);
				if (op != null) {
					op.done = true;
				}
				RemoveDestroyed();
			}
			RunStarts();
			// Whenever time moves, this stub runs exactly one FixedUpdate and one physics step per
			// frame, whatever the scale; Unity runs them per fixed timestep of game time, so at
			// its default timestep and a scale of 0.5 only every other 0.02 s frame would get one,
			// and at a scale of 2 each frame would get two.
			if (Time.deltaTimeValue > 0f) {
				CallAll(m => m.fixedUpdate);
				ResumeCoroutines(Coroutine.Wait.FixedUpdate);
				pass++;
				try {
					Physics.Step();
				} catch (Exception ex) {
					Report("Physics.Step", ex);
				}
			}
			CallAll(m => m.update);
			ResumeCoroutines(Coroutine.Wait.NextFrame);
			pass++;
			RunInvokes();
			CallAll(m => m.lateUpdate);
			GUI.BeginFrame();
			CallAll(m => m.onGUI);
			ResumeCoroutines(Coroutine.Wait.EndOfFrame);

			RemoveDestroyed();
			Input.Clear();
		}

		// Frames of 0.02 s until that much unscaled time has passed (works while timeScale is 0).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1E-4);
			for (int i = 0; i < frames; i++) {
				Frame();
			}
		}

		// ---- Scenes and prefabs ----

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static string pendingLoad;
		static AsyncOperation pendingOp;
		static string sceneName;

		public static string SceneName
		{
			get { return sceneName; }
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void RegisterPrefab(string path, GameObject asset)
		{
			prefabs[path] = asset;
		}

		internal static Object Prefab(string path)
		{
			GameObject go;
			return path != null && prefabs.TryGetValue(path, out go) && !go.removed ? go : null;
		}

		// Application.LoadLevel and LoadLevelAsync: at the end of the frame, before the next one starts.
		internal static void RequestLoad(string name, AsyncOperation op)
		{
			if (name == null || !scenes.ContainsKey(name)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (pendingOp != null) {
				pendingOp.done = true;
			}
			pendingLoad = name;
			pendingOp = op;
		}

		// Load now: every scene object not kept by DontDestroyOnLoad goes, the builder runs, then Awake.
		public static void LoadScene(string name)
		{
			RemoveDestroyed();
			LoadSceneNow(name);
		}

		static void LoadSceneNow(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in new List<GameObject>(objects)) {
				if (!go.removed && !go.isAsset && go.transform.parentRef == null && !go.dontDestroyOnLoad) {
					RemoveTree(go);
				}
			}
			Compact();
			sceneName = name;
			building = true;
			pendingAwake.Clear();
			try {
				build();
			} catch (Exception ex) {
				Report("scene " + name, ex);
			} finally {
				building = false;
			}
			List<Component> awake = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in awake) {
				if (!c.removed && !c.gameObjectRef.isAsset && c.gameObjectRef.activeInHierarchy) {
					Awake(c);
				}
			}
		}

		// ---- Input from the host ----

		// A key by its KeyCode name ("Escape", "K"), down during the next frame only.
		public static void Key(string keyName)
		{
			KeyCode key;
			if (!Enum.TryParse<KeyCode>(keyName, true, out key)) {
				key = Input.KeyFromName(keyName);
			}
			Input.keysDown.Add(key);
		}

		// Clicks an active UI button of that name, else touches the screen where the object is.
		public static bool Tap(string name)
		{
			// A click comes during a frame, after the Starts of what earlier frames made: it meets only started objects.
			RunStarts();
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in LiveObjects()) {
				if (go.name == name && go.activeInHierarchy) {
					found.Add(go);
				}
			}
			if (found.Count == 0) {
				return false;
			}
			foreach (GameObject go in found) {
				Button button = go.GetComponent<Button>();
				if (button != null && button.enabled && button.interactable && Interactable(go)) {
					try {
						button.Click();
					} catch (Exception ex) {
						Report(name + ".Click", ex);
					}
					return true;
				}
			}
			Camera cam = Camera.main;
			Input.mousePos = cam != null ? cam.WorldToScreenPoint(found[0].transform.position) : new Vector3(0f, 0f, 0f);
			Input.mouseDown = true;
			return true;
		}

		static bool Interactable(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parentRef) {
				foreach (CanvasGroup g in t.gameObjectRef.GetComponents<CanvasGroup>()) {
					if (!g.interactable) {
						return false;
					}
				}
			}
			return true;
		}

		public static GameObject Find(string name)
		{
			return GameObject.Find(name);
		}

		// ---- The screen for a reader ----

		public static string Look()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in LiveObjects()) {
				if (go.transform.parentRef == null) {
					LookAt(go, sb);
				}
			}
			return sb.ToString().TrimEnd('\n');
		}

		static void LookAt(GameObject go, StringBuilder sb)
		{
			if (!go.activeSelf || go.removed) {
				return;
			}
			bool panel = false;
			foreach (CanvasGroup g in go.GetComponents<CanvasGroup>()) {
				if (g.alpha <= 0f) {
					return;
				}
				panel = true;
			}
			if (panel) {
				sb.Append("panel ").Append(go.name).Append('\n');
			}
			foreach (Text text in go.GetComponents<Text>()) {
				if (text.enabled) {
					sb.Append(go.name).Append(": ").Append(text.text).Append('\n');
				}
			}
			foreach (Image image in go.GetComponents<Image>()) {
				if (image.enabled) {
					string sprite = image.sprite != null ? image.sprite.name : "none";
					// A sprite made at run time has no name: its texture and the part of it shown say what it is.
					if (image.sprite != null && string.IsNullOrEmpty(sprite) && image.sprite.texture != null) {
						sprite = image.sprite.texture.name + " " + image.sprite.rect.width.ToString(CultureInfo.InvariantCulture)
							+ "x" + image.sprite.rect.height.ToString(CultureInfo.InvariantCulture);
					}
					sb.Append(go.name).Append(": ").Append(sprite).Append(", ")
						.Append(image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture)).Append('\n');
				}
			}
			// A particle effect is seen while it lives.
			foreach (ParticleSystem particles in go.GetComponents<ParticleSystem>()) {
				if (particles.IsAlive()) {
					sb.Append("effect ").Append(go.name).Append('\n');
				}
			}
			foreach (Transform child in go.transform.ChildList.ToArray()) {
				LookAt(child.gameObjectRef, sb);
			}
		}

		// ---- Reset ----

		// Wipes everything: objects (scene, kept, assets), registries, time, input, log; reads the saved prefs of dataFolder.
		public static void Reset(string dataFolder)
		{
			foreach (GameObject go in objects) {
				go.removed = true;
				go.destroyPending = true;
				foreach (Component c in go.ComponentList) {
					c.removed = true;
					c.destroyPending = true;
				}
			}
			objects.Clear();
			components.Clear();
			destroyQueue.Clear();
			pendingAwake.Clear();
			coroutines.Clear();
			invokes.Clear();
			scenes.Clear();
			prefabs.Clear();
			pendingLoad = null;
			pendingOp = null;
			sceneName = null;
			building = false;
			assetDepth = 0;
			pass = 0;
			Time.Reset();
			Input.Clear();
			Input.mousePos = new Vector3(0f, 0f, 0f);
			lines.Clear();
			errors = 0;
			QuitRequestedValue = false;
			Random.InitState(0);
			Application.dataPathValue = dataFolder ?? "";
			PlayerPrefs.Load(dataFolder);
			GUI.BeginFrame();
		}
	}
}
