using UnityEngine;

/// <summary>
/// Once Start sets fadeOut, each Update lowers alpha through FadeOut and applies the color.
/// </summary>
public class fadeOutText : MonoBehaviour {
	private bool fadeIn, fadeOut;
	private float minAlpha;
	private float maxAlpha = 1.0f;
	private float fadeSpeed = 0.01f;
	
	private Color color;
	
	void Awake(){
		// Renderer.material gives this object its own material instance.
		color = GetComponent<Renderer>().material.color;
		
	}
	
	// Use this for initialization
	void Start () {
		fadeOut = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (fadeOut) {
			FadeOut();
		}
		GetComponent<Renderer>().material.color = color;
	}
	
	void FadeOut(){
		// Each call drops alpha by 0.01, so 100 calls take it from 1 to 0.
		color.a -= fadeSpeed;
	}
}
