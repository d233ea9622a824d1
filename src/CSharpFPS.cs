using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate over each interval, scaled by Time.timeScale.
/// </summary>
public class CSharpFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum = 0f; // FPS accumulated over the interval
	private float frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private Text fps;

	// Use this for initialization
	void Start()

	{
		fps = GetComponent<Text>();
		// Without a Text component the counter turns itself off; Update would throw on fps.text.
		if (!fps)
		{
			print("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		// Caps the game at 60 frames per second as a side effect of this counter.
		Application.targetFrameRate = 60;
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Sums per-frame rates; with 0.5 s intervals at 30 fps, 15 frames add 450, averaging 30.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			// display two fractional digits (f2 format)
			fps.text = "FPS = " + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
