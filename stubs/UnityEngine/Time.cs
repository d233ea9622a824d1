// Stand-in for the game engine (UnityEngine): Time, the game clock that the host advances by 0.02 s a frame (scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		// Kept in double so that long runs do not drift; read as float, as the engine gives them.
		internal static double timeValue;
		internal static float deltaTimeValue;
		internal static int frameCountValue;
		static float timeScaleValue = 1f;

		public static float time
		{
			get { return (float)timeValue; }
		}

		public static float deltaTime
		{
			get { return deltaTimeValue; }
		}

		public static float timeScale
		{
			get { return timeScaleValue; }
			set { timeScaleValue = value < 0f ? 0f : value; }
		}

		public static float fixedDeltaTime = 0.02f;

		internal static void Reset()
		{
			timeValue = 0;
			deltaTimeValue = 0f;
			frameCountValue = 0;
			timeScaleValue = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
