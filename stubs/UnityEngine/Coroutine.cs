// Stand-in for the game engine (UnityEngine): coroutine handles and the things a coroutine can wait for.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone
		{
			get { return done; }
		}
	}

	// A running coroutine; the host resumes it when what it waits for has come.
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			NextFrame,
			Seconds,
			FixedUpdate,
			EndOfFrame,
			Operation,
			Routine
		}

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal Wait wait;
		internal double until;
		internal AsyncOperation operation;
		internal Coroutine inner;
		// When it last yielded: frame number and the number of the host's pass.
		internal int frame;
		internal long pass;

		internal Coroutine()
		{
		}
	}
}
