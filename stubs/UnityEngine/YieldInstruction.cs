// Stand-in for UnityEngine.YieldInstruction and the waits a coroutine can yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _fSeconds;

		public WaitForSeconds(float seconds)
		{
			_fSeconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool _bDone;

		public bool isDone { get { return _bDone; } }
		/// <summary>
		/// Only 0 or 1 here; Unity also reports in-between values.
		/// </summary>
		public float progress { get { return _bDone ? 1f : 0f; } }
	}
}
