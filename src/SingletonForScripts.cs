using UnityEngine;

/// <summary>
/// Scene singleton: unlike SingeltonBase it is not kept across scenes, and it never creates one.
/// </summary>
public class SingletonForScripts<T> : MonoBehaviour where T : Component {

	private static T instance;

	public static T Instance {
		get {
			// The cached one is destroyed with its scene, so the newly loaded scene is searched again.
			if (instance == null) {
				instance = FindObjectOfType (typeof(T)) as T;
			}
			return instance;
		}
	}
}
