// Stand-in for the game engine (UnityEngine): input the host delivers for one frame (keys, one touch) and the fixed screen size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Key codes with the engine's values.
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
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

		// A key is held only during the frame it was delivered.
		public static bool GetKey(KeyCode key)
		{
			return GetKeyDown(key);
		}

		public static bool GetKey(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}

		public static bool GetKeyUp(string name)
		{
			KeyFromName(name);
			return false;
		}

		public static bool anyKeyDown
		{
			get { return keysDown.Count > 0 || mouseDown; }
		}

		public static bool anyKey
		{
			get { return anyKeyDown; }
		}

		// Only button 0 (the touch) is ever down.
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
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

		public static float dpi
		{
			get { return 96f; }
		}

		public static int sleepTimeout { get; set; }
	}
}
