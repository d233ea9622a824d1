using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks a texture setup by the object's name; names outside img1 to img4 do nothing.
/// </summary>
public class tempScript : MonoBehaviour {
	public Texture2D img1;
	public Texture2D img2;
	public Texture2D img3;
	public Texture2D img4;

	void Start () {
		if(gameObject.name.Equals("img1"))
		{
			Image i = gameObject.GetComponent<Image>();
			
			
			// The rect is 250 by 200 pixels, so img1 must be at least that big.
			Sprite sp =  Sprite.Create(img1,new Rect(0,0,250,200),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		else if(gameObject.name.Equals("img4"))
		{
			Image i = gameObject.GetComponent<Image>();
			
			
			Sprite sp =  Sprite.Create(img4,new Rect(0,0,img4.width,img4.height),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		else if(gameObject.name.Equals("img2"))
		{
			Image i = gameObject.GetComponent<Image>();
			
			// Resize gives img2 the size of the Image's current sprite before its sprite is built.
			img2.Resize(i.sprite.texture.width,i.sprite.texture.height);
			img2.Apply();
			
			
			Sprite sp =  Sprite.Create(img2,new Rect(0,0,img2.width,img2.height),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		else if(gameObject.name.Equals("img3"))
		{
			Image i = gameObject.GetComponent<Image>();
			
			// The sprite is built from img3 at its new 250 by 200 size.
			img3.Resize(250,200);
			img3.Apply();
			
			
			Sprite sp =  Sprite.Create(img3,new Rect(0,0,img3.width,img3.height),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		
	}
}
