// Stand-in for the game engine (UnityEngine): Debug, which prints one line per message and counts errors and exceptions.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			Host.Print(Text(message));
		}

		public static void LogError(object message)
		{
			Host.CountError();
			Host.Print("Error: " + Text(message));
		}

		public static void LogException(Exception exception)
		{
			Host.CountError();
			Host.Print("Exception: " + Host.Describe(exception));
		}
	}
}
