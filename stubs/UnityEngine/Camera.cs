// Stand-in for the game engine (UnityEngine): Camera, a pinhole through its transform (60 degrees vertical field of view).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// The first enabled camera on an active scene object tagged "MainCamera", or null.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Host.SceneComponents<Camera>()) {
					if (camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera") {
						return camera;
					}
				}
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		float TanHalf()
		{
			return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		// A ray from the camera's position through the screen point (pixels, origin bottom-left).
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			float t = TanHalf();
			Vector3 local = new Vector3(nx * t * aspect, ny * t, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		// The screen point (pixels, origin bottom-left) of a world point; z is its depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float t = TanHalf();
			float depth = local.z;
			if (Math.Abs(depth) < 1E-6f) {
				depth = depth < 0f ? -1E-6f : 1E-6f;
			}
			float nx = local.x / (depth * t * aspect);
			float ny = local.y / (depth * t);
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, local.z);
		}
	}
}
