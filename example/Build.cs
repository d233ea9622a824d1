// The start's helpers for laying out scenes in code, as the editor would.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lays out scene objects in code with the settings an editor would give them. Obj is the base: it
/// creates a named object, applies tag and parent, then places it, and Panel, Label, Picture and
/// Btn each add their UI component to a fresh Obj. Box, Sphere, Body and Source add a component to
/// an object the caller already has, while Tex, Sprite and Clip make placeholder assets.
/// </summary>
static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (tag != null) {
			go.tag = tag;
		}
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		// Set after parenting and in world space, so x, y, z are world coordinates rather than
		// offsets from the parent; left out, they put the object at the origin.
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// A UI panel: a CanvasGroup that the screen reader lists while its alpha is above 0.
	public static CanvasGroup Panel(string name, GameObject parent = null, string tag = null, float alpha = 1f)
	{
		CanvasGroup group = Obj(name, parent, tag).AddComponent<CanvasGroup>();
		group.alpha = alpha;
		// Hidden and tappable go together: alpha 0 gives a panel that ignores taps, any higher
		// alpha one that takes them.
		group.interactable = alpha > 0;
		group.blocksRaycasts = alpha > 0;
		return group;
	}

	public static Text Label(string name, GameObject parent, string text = "", string tag = null)
	{
		Text label = Obj(name, parent, tag).AddComponent<Text>();
		label.text = text;
		return label;
	}

	public static Image Picture(string name, GameObject parent, string sprite = null, string tag = null)
	{
		Image image = Obj(name, parent, tag).AddComponent<Image>();
		if (sprite != null) {
			image.sprite = Sprite(sprite);
		}
		return image;
	}

	// A button wired to target.method(argument), as an editor click entry.
	public static Button Btn(string name, GameObject parent, Object target, string method, object argument = null, string tag = null)
	{
		GameObject go = Obj(name, parent, tag);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		// With a null target no click entry is added, leaving the caller to wire one.
		if (target != null) {
			button.AddClick(target, method, argument);
		}
		return button;
	}

	public static BoxCollider Box(GameObject go, float size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		// The size is the cube's edge on every axis, so 4 gives a 4 by 4 by 4 box.
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return box;
	}

	public static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	public static Rigidbody Body(GameObject go, bool kinematic)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = kinematic;
		return body;
	}

	// Placeholders carry names and nothing else.
	public static Texture2D Tex(string name, int width = 256, int height = 256)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	public static Sprite Sprite(string name)
	{
		// The rect covers the whole 256 by 256 texture that Tex makes by default, pivoted at its
		// centre.
		Sprite sprite = UnityEngine.Sprite.Create(Tex(name), new Rect(0, 0, 256, 256), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	public static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	public static AudioSource Source(GameObject go, AudioClip clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		return source;
	}
}
