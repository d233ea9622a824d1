// The start (the host's part): the scene "Showcase", holding the sibling pieces (wolf picker, images, FPS, screenshot; the cat has its own scene).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void RegisterShowcase()
	{
		Host.RegisterPrefab("Effects/WolfSelectionSmokeEffect", Host.Asset(() => {
			GameObject smoke = Build.Obj("WolfSelectionSmokeEffect");
			smoke.AddComponent<ParticleSystem>();
			smoke.AddComponent<DestroyParticles>();
			return smoke;
		}));

		Host.RegisterScene("Showcase", () => {
			// Raised above the wolves and looking down, so the front wolf never hides one in the row behind it.
			GameObject cam = Build.Obj("Main Camera", null, "MainCamera", 0, 6, 12);
			cam.AddComponent<Camera>();
			cam.transform.LookAt(new Vector3(0, 0, 2));
			SoundManagerObject();

			// The picker: the chosen wolf stands at camViewPos; a replaced one walks to camPos.z - 5, respawns off to the side and walks back.
			WolfSelectionScript picker = Build.Obj("WolfPicker").AddComponent<WolfSelectionScript>();
			picker.camPos = Build.Obj("CamPos", null, null, 0, 6, 12);
			picker.camViewPos = Build.Obj("CamViewPos", null, null, 0, 0, 5);
			picker.WolfPositions = new GameObject[3];
			picker.RespawnPositions = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				picker.WolfPositions[i] = Build.Obj("WolfPosition" + (i + 1), null, null, 4 * i - 4, 0, 0);
				picker.RespawnPositions[i] = Build.Obj("RespawnPosition" + (i + 1), null, null, i == 0 ? -14 : 14, 0, -4 * i);
			}
			for (int i = 0; i < 3; i++) {
				GameObject wolf = Build.Obj("Wolf_" + (i + 1), null, "Player", 4 * i - 4, 0, 0);
				Build.Box(wolf, 1.5f, false);
				wolf.AddComponent<Animator>();
			}

			// tempScript builds each image's sprite from these textures; img1 must hold a 250 x 200 rect.
			Texture2D[] textures = { Build.Tex("img1", 256, 256), Build.Tex("img2", 128, 128), Build.Tex("img3", 128, 128), Build.Tex("img4", 64, 64) };
			for (int i = 1; i <= 4; i++) {
				// img2 resizes its texture to its Image's current sprite.
				Image image = Build.Picture("img" + i, null, i == 2 ? "frame" : null);
				tempScript images = image.gameObject.AddComponent<tempScript>();
				images.img1 = textures[0];
				images.img2 = textures[1];
				images.img3 = textures[2];
				images.img4 = textures[3];
			}
			Build.Label("FPS", null).gameObject.AddComponent<CSharpFPS>();
			Build.Obj("ScreenShot").AddComponent<ScreenShot>();
		});
	}
}
