// Stand-in for the game engine (UnityEngine): GameObject, a named, tagged, activatable holder of components, with the static finders.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		string tagValue = "Untagged";
		internal bool activeSelfValue = true;
		[NonSerialized] internal readonly List<Component> ComponentList = new List<Component>();
		[NonSerialized] Transform transformValue;
		// A template (prefab): no lifecycle, never found.
		[NonSerialized] internal bool isAsset;
		[NonSerialized] internal bool dontDestroyOnLoad;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Host.MakingAssets;
			transformValue = new Transform();
			transformValue.gameObjectRef = this;
			ComponentList.Add(transformValue);
			Host.Register(this, transformValue);
		}

		public Transform transform
		{
			get { return transformValue; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return tagValue; }
			// Any string is accepted here, while Unity throws when the tag is not defined in the
			// project.
			set { tagValue = value; }
		}

		public bool CompareTag(string tag)
		{
			return tagValue == tag;
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transformValue; t != null; t = t.parentRef) {
					if (!t.gameObjectRef.activeSelfValue) {
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) {
				return;
			}
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			bool isActive = activeInHierarchy;
			// On activation only Awake of components not yet awoken runs, and on deactivation only
			// coroutines stop; Unity also calls OnEnable and OnDisable, which this SetActive does
			// not call.
			if (!wasActive && isActive) {
				Host.Activated(this);
			} else if (wasActive && !isActive) {
				Host.Deactivated(this);
			}
		}

		// ---- Components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract) {
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (componentType == typeof(Transform)) {
				return transformValue;
			}
			Component c = AttachComponent(componentType);
			Host.Added(c);
			return c;
		}

		// Makes and attaches the component, no lifecycle.
		internal Component AttachComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObjectRef = this;
			ComponentList.Add(c);
			Host.RegisterComponent(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in ComponentList) {
				if (!c.removed && c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in ComponentList) {
				if (!c.removed && c is T) {
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		// Itself first, then its children depth first; inactive objects are skipped unless asked.
		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) {
				return default(T);
			}
			T here = GetComponent<T>();
			if (here != null) {
				return here;
			}
			foreach (Transform child in transformValue.ChildList) {
				T found = child.gameObjectRef.GetComponentInChildren<T>(includeInactive);
				if (found != null) {
					return found;
				}
			}
			return default(T);
		}

		// ---- Messages ----

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false, true);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true, true);
		}

		// For the physics messages: every MonoBehaviour, enabled or not; no error when none has it.
		internal void SendMessageAll(string methodName, object arg)
		{
			Send(methodName, arg, arg != null, false);
		}

		void Send(string methodName, object value, bool hasValue, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in ComponentList.ToArray()) {
				if (c.removed || !(c is MonoBehaviour)) {
					continue;
				}
				MethodInfo m = Host.FindMessageMethod(c.GetType(), methodName);
				if (m == null) {
					continue;
				}
				received = true;
				object[] args = m.GetParameters().Length == 1 ? new object[] { hasValue ? value : null } : null;
				Host.Call(c, m, args);
			}
			if (!received && requireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ---- Finders: active scene objects ----

		public static GameObject Find(string name)
		{
			if (name == null) {
				return null;
			}
			if (name.Contains("/")) {
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Host.LiveObjects()) {
					if (go.name != first || go.transform.parentRef != null && name.StartsWith("/")) {
						continue;
					}
					GameObject hit = slash < 0 ? go : FindPath(go.transform, path.Substring(slash + 1));
					if (hit != null && hit.activeInHierarchy) {
						return hit;
					}
				}
				return null;
			}
			foreach (GameObject go in Host.LiveObjects()) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		static GameObject FindPath(Transform from, string path)
		{
			Transform t = from.Find(path);
			return t != null ? t.gameObject : null;
		}

		/// <summary>
		/// A tag that no object carries just gives null here, while Unity throws for a tag that is
		/// not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Host.LiveObjects()) {
				if (go.tagValue == tag && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		/// <summary>
		/// Likewise an unknown tag gives an empty array here, where Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.LiveObjects()) {
				if (go.tagValue == tag && go.activeInHierarchy) {
					found.Add(go);
				}
			}
			return found.ToArray();
		}
	}
}
