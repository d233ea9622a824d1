using UnityEngine;

/// <summary>
/// Nothing in this class calls hidehud.
/// </summary>
public class HideHud : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	private void hidehud(){
		// Requires an object tagged Hud in the scene.
		GameObject.FindWithTag ("Hud").gameObject.SetActive (false);
	}
}
