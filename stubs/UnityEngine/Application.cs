// Stand-in for the game engine (UnityEngine): Application (scene loading at the end of the frame, quit, URLs, data folder).
namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;
		internal static string dataPathValue = "";

		public static string dataPath
		{
			get { return dataPathValue; }
		}

		public static void LoadLevel(string name)
		{
			Host.RequestLoad(name, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			Host.RequestLoad(name, op);
			return op;
		}

		public static void Quit()
		{
			Host.QuitRequestedValue = true;
		}

		public static void OpenURL(string url)
		{
			Host.Print("url: " + url);
		}
	}
}
