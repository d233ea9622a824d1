// Stand-in for the game engine (UnityEngine): Component, Behaviour (enabled) and MonoBehaviour (Invoke, coroutines, print).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectRef;
		// Lifecycle bookkeeping, kept by the host.
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal int order;

		public GameObject gameObject
		{
			get { return gameObjectRef; }
		}

		public Transform transform
		{
			get { return gameObjectRef != null ? gameObjectRef.transform : null; }
		}

		public string tag
		{
			get { return gameObjectRef.tag; }
			set { gameObjectRef.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return gameObjectRef.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return gameObjectRef.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObjectRef.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return gameObjectRef.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObjectRef.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObjectRef.GetComponentsInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObjectRef.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObjectRef.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set { enabledValue = value; }
		}

		public bool isActiveAndEnabled
		{
			get { return enabledValue && gameObjectRef != null && gameObjectRef.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Host.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Host.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Host.CancelInvokes(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return Host.IsInvoking(this, methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
