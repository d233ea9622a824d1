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

		/// <summary>
		/// Only the tag strings are compared, so a tag that is not defined in the project just
		/// gives false here, where Unity reports an error.
		/// </summary>
		public bool CompareTag(string tag)
		{
			return gameObjectRef.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return gameObjectRef.GetComponent<T>();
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

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
