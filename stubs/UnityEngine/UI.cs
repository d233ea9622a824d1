// Stand-in for the game engine (UnityEngine): UI state (Text, Image, Button and its click listeners, CanvasGroup, Canvas, GUITexture, GUI draw list).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		float m_FillAmount = 1f;

		// Kept within 0..1, as in the engine.
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	// One click handler set in the scene, as an editor "persistent call": target.method(argument).
	[Serializable]
	public class ClickListener
	{
		public Object target;
		public string method;
		public object argument;
	}

	public class Button : MonoBehaviour
	{
		public SpriteState spriteState;
		public bool interactable = true;
		public List<ClickListener> listeners = new List<ClickListener>();

		public void AddClick(Object target, string method, object argument = null)
		{
			ClickListener listener = new ClickListener();
			listener.target = target;
			listener.method = method;
			listener.argument = argument;
			listeners.Add(listener);
		}

		// Runs the listeners in order; one that throws is logged and the others still run.
		public void Click()
		{
			foreach (ClickListener listener in listeners.ToArray()) {
				if (listener == null || listener.target == null || string.IsNullOrEmpty(listener.method)) {
					continue;
				}
				MethodInfo method = FindMethod(listener.target.GetType(), listener.method, listener.argument != null);
				if (method == null) {
					Debug.LogError("Button " + name + ": no method " + listener.method + " on " + listener.target.GetType().Name);
					continue;
				}
				try {
					ParameterInfo[] parameters = method.GetParameters();
					object[] args = parameters.Length == 1 ? new object[] { Convert(listener.argument, parameters[0].ParameterType) } : null;
					method.Invoke(method.IsStatic ? null : listener.target, args);
				} catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException ?? e);
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
		}

		// By name on the runtime type or its bases, any access; one taking a parameter is preferred when there is an argument.
		static MethodInfo FindMethod(Type type, string name, bool hasArgument)
		{
			MethodInfo fallback = null;
			for (Type t = type; t != null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) {
						continue;
					}
					int count = m.GetParameters().Length;
					if (count > 1) {
						continue;
					}
					if ((count == 1) == hasArgument) {
						return m;
					}
					if (fallback == null) {
						fallback = m;
					}
				}
			}
			return fallback;
		}

		static object Convert(object value, Type type)
		{
			if (value == null) {
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type.IsInstanceOfType(value)) {
				return value;
			}
			if (type.IsEnum) {
				return Enum.ToObject(type, value);
			}
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) {
				return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			return value;
		}
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
		public Camera worldCamera;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public enum ScaleMode
	{
		ScaleToFit = 2
	}

	// Immediate-mode drawing: keeps what the current frame drew.
	public static class GUI
	{
		public static List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();

		public static void DrawTexture(Rect position, Texture image)
		{
			Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
		}

		// Called by the frame loop before OnGUI.
		internal static void BeginFrame()
		{
			Drawn.Clear();
		}
	}
}
