// Stand-in for the game engine (UnityEngine): Animator, parameters kept by name and the layers and states the scene declares.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		// Triggers set and not yet reset.
		public Dictionary<string, bool> triggers = new Dictionary<string, bool>();
		// Layer names, in order (index 0 is the base layer), and state names, as the scene declares them.
		public List<string> layers = new List<string>();
		public List<string> states = new List<string>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public void SetFloat(string name, float value) { floats[name] = value; }

		public float GetFloat(string name)
		{
			float value;
			return floats.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetTrigger(string name) { triggers[name] = true; }

		// A stable hash of the name (CRC-32, as an int).
		public static int StringToHash(string name)
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name ?? "");
			return unchecked((int)Crc32.Of(bytes));
		}

		public int GetLayerIndex(string layerName)
		{
			return layers.IndexOf(layerName);
		}

		// True when a declared state name hashes to stateID (the layer must exist).
		public bool HasState(int layerIndex, int stateID)
		{
			if (layerIndex < 0 || (layers.Count > 0 && layerIndex >= layers.Count)) {
				return false;
			}
			foreach (string state in states) {
				if (StringToHash(state) == stateID) {
					return true;
				}
			}
			return false;
		}
	}
}
