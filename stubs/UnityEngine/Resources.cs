// Stand-in for the game engine (UnityEngine): Resources, which answers with the prefab templates the host registered.
namespace UnityEngine
{
	public static class Resources
	{
		// The template registered under path, or null as the engine answers for a missing one.
		public static Object Load(string path)
		{
			return Host.Prefab(path);
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.done = true;
			return op;
		}
	}
}
