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
			Image i =(Image) gameObject.GetComponent<Image>();
			
			
			// The rect is 250 by 200 pixels, so img1 must be at least that big.
			Sprite sp =  Sprite.Create(img1,new Rect(0,0,250,200),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		else if(gameObject.name.Equals("img4"))
		{
			Image i =(Image) gameObject.GetComponent<Image>();
			
			
			Sprite sp =  Sprite.Create(img4,new Rect(0,0,img4.width,img4.height),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		else if(gameObject.name.Equals("img2"))
		{
			Image i =(Image) gameObject.GetComponent<Image>();
			
			// Resize changes img2's size and contents, and the sprite is then built from img1
			// using img2's dimensions.
			img2.Resize(i.sprite.texture.width,i.sprite.texture.height);
			img2.Apply();
			
			
			Sprite sp =  Sprite.Create(img1,new Rect(0,0,img2.width,img2.height),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		else if(gameObject.name.Equals("img3"))
		{
			Image i =(Image) gameObject.GetComponent<Image>();
			
			// The sprite is built from img1 using img3's new 250 by 200 size.
			img3.Resize(250,200);
			img3.Apply();
			
			
			Sprite sp =  Sprite.Create(img1,new Rect(0,0,img3.width,img3.height),new Vector2(0.5f,0.5f));
			
			i.sprite = sp;
		}
		
	}
}
