// The start (the host's part): the scene "Cat", holding the cat on its own (camera, sound manager, the cat).
using UnityEngine;

public static partial class Scenes
{
	static void RegisterCat()
	{
		Host.RegisterScene("Cat", () => {
			GameObject cam = Build.Obj("Main Camera", null, "MainCamera", 0, 3, 8);
			cam.AddComponent<Camera>();
			cam.transform.LookAt(new Vector3(0, 0, 0));
			SoundManagerObject();

			// CatRotateScript meows on a tap on any Player-tagged object; here that is the cat alone.
			GameObject cat = Build.Obj("Cat", null, "Player", 0, 0, 0);
			cat.transform.rotation = Quaternion.Euler(0, 150, 0);
			Build.Box(cat, 1f, false);
			cat.AddComponent<CatRotateScript>();
		});
	}
}
