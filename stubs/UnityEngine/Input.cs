// Stand-in for the game engine (UnityEngine): input the host delivers for one frame (keys, one touch) and the fixed screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Key codes with the engine's values.
	public enum KeyCode
	{
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		K = 107,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	// True only during the frame in which the host delivered the key or the touch.
	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;
		internal static Vector3 mousePos;

		static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
		{
			{ "escape", KeyCode.Escape },
			{ "space", KeyCode.Space },
			{ "return", KeyCode.Return },
			{ "enter", KeyCode.Return },
			{ "backspace", KeyCode.Backspace },
			{ "tab", KeyCode.Tab },
			{ "delete", KeyCode.Delete },
			{ "pause", KeyCode.Pause },
			{ "menu", KeyCode.Menu },
			{ "up", KeyCode.UpArrow },
			{ "down", KeyCode.DownArrow },
			{ "left", KeyCode.LeftArrow },
			{ "right", KeyCode.RightArrow },
			{ "left shift", KeyCode.LeftShift },
			{ "right shift", KeyCode.RightShift },
			{ "left ctrl", KeyCode.LeftControl },
			{ "right ctrl", KeyCode.RightControl },
			{ "mouse 0", KeyCode.Mouse0 },
			{ "mouse 1", KeyCode.Mouse1 },
			{ "mouse 2", KeyCode.Mouse2 }
		};

		// The engine's key names: "a".."z", "0".."9", "escape", "space", ...; an unknown name throws.
		internal static KeyCode KeyFromName(string name)
		{
			string n = name == null ? "" : name.ToLowerInvariant();
			if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') {
				return (KeyCode)n[0];
			}
			if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') {
				return (KeyCode)n[0];
			}
			KeyCode key;
			if (names.TryGetValue(n, out key)) {
				return key;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKeyDown(KeyCode key)
		{
			if (key == KeyCode.Mouse0) {
				return mouseDown;
			}
			return keysDown.Contains(key);
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		// Only button 0 (the touch) is ever down.
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static Vector3 mousePosition
		{
			get { return mousePos; }
		}

		// End of frame: nothing is down any more (the pointer stays where it was).
		internal static void Clear()
		{
			keysDown.Clear();
			mouseDown = false;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}
}
