// Stand-in for UnityEngine.Time: a simulated clock that advances a fixed step each frame.
namespace UnityEngine
{
	public static class Time
	{
		internal const float STEP = 1f / 30f;

		internal static double _dTime;
		internal static double _dRealTime;
		internal static float _fDelta = STEP;
		internal static int _iFrame;

		public static float deltaTime { get { return _fDelta; } }
		public static float time { get { return (float)_dTime; } }
		public static float realtimeSinceStartup { get { return (float)_dRealTime; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance()
		{
			_iFrame++;
			_dRealTime += 1.0 / 30.0;
			_fDelta = STEP * timeScale;
			_dTime += timeScale / 30.0;
		}

		// Whether the clock has reached a moment, allowing for rounding.
		internal static bool Reached(double dTime) { return _dTime + 1E-06 >= dTime; }

		internal static void Reset()
		{
			_dTime = 0.0;
			_dRealTime = 0.0;
			_fDelta = STEP;
			_iFrame = 0;
			timeScale = 1f;
		}
	}
}
