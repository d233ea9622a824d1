using UnityEngine;
using System.Collections;
using System.IO;

public class ScreenShot : MonoBehaviour {

	private int count = 0;

	void Update()
	{
		
		// Debug key: K saves a PNG of the current screen.
		if(Input.GetKeyDown("k"))
		{
			StartCoroutine(ScreenshotEncode()) ;
			
		}
	}

	/// <summary>
	/// The coroutine must wait for the end of the frame so ReadPixels reads a fully drawn frame.
	/// </summary>
	IEnumerator ScreenshotEncode() {
		// wait for graphics to render
		yield return new WaitForEndOfFrame();
		
		// create a texture to pass to encoding
		Texture2D texture = new Texture2D(Screen.width, Screen.height,  TextureFormat.RGB24, false);
		
		// put buffer into texture
		texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
		texture.Apply();
		// split the process up--ReadPixels() and the GetPixels() call inside of the encoder are both pretty heavy
	
		yield return 0;

		byte[] bytes = texture.EncodeToPNG();
		// Written in the data folder; count restarts at 0 each run, so a new session reuses earlier
		// file names.
		System.IO.File.WriteAllBytes(Path.Combine(Application.dataPath, "testscreen-" + count + ".png"), bytes);
		count++;
		// Frees the texture, which would otherwise stay in memory.
		Destroy(texture);
	}
}
