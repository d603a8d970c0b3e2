// The headless player loop: the level table, frames on the simulated clock, and the touches and keys the player feeds.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
	public static class Loop
	{
		struct TouchEvent
		{
			public TouchPhase ePhase;
			public Vector2 vec2Position;
			public GameObject goTarget;
		}

		static readonly Queue<TouchEvent> _queueTouch = new Queue<TouchEvent>();
		static readonly Queue<KeyCode> _queueKey = new Queue<KeyCode>();
		static bool _bTouchHeld;
		static Vector2 _vec2Touch;
		static GameObject _goTouch;

		// Seconds of the simulated clock per frame.
		public static float FrameTime { get { return Time.STEP; } }

		// Real milliseconds Run sleeps after each frame, so sockets and other threads can keep up.
		public static int SleepPerFrameMs { get; set; } = 1;

		// Whether Run paces its frames to the wall clock, as on a phone (the Player); otherwise the clock is simulated.
		public static bool RealTime { get; set; }

		public static bool IsQuit { get { return Scene._bQuit; } }

		public static string LoadedLevel { get { return Scene._strLoadedLevel; } }

		// The object the current touch is on: what Physics.Raycast answers with.
		public static GameObject TouchTarget { get { return Input._aTouch.Length > 0 && Object.IsAlive(_goTouch) ? _goTouch : null; } }

		// The live objects at the top of the scene.
		public static GameObject[] Roots { get { return Scene._listRoot.FindAll(go => !go._bDestroyed).ToArray(); } }

		// An active object by name or "A/B" path, as GameObject.Find, but never a new placeholder.
		public static GameObject FindExisting(string path)
		{
			Transform t = Placeholders.FindPath(null, path, false);
			return (object)t == null ? null : t._gameObject;
		}

		public static void RegisterLevel(string name, Action build) { Scene._dicLevelBuild[name] = build; }

		// Loads a level now: ends the objects of the old one (not DontDestroyOnLoad ones) and builds the new one.
		public static void LoadLevel(string name) { Scene.LoadLevelNow(name, false); }

		public static void Frame()
		{
			Time.Advance();
			NextInput();
			Scene.Frame();
		}

		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / Time.STEP));
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			for (int i = 0; i < n && !Scene._bQuit; i++)
			{
				Frame();
				int iSleepMs = RealTime ? (int)((i + 1) * Time.STEP * 1000 - watch.ElapsedMilliseconds) : SleepPerFrameMs;
				if (iSleepMs > 0) Thread.Sleep(iSleepMs);
			}
		}

		// Screen centre: every camera's ray starts inside the game's touch area.
		public static Vector2 ScreenCentre { get { return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f); } }

		public static void TouchDown(GameObject target) { TouchDown(target, ScreenCentre); }

		public static void TouchDown(GameObject target, Vector2 position)
		{
			_queueTouch.Enqueue(new TouchEvent { ePhase = TouchPhase.Began, vec2Position = position, goTarget = target });
		}

		public static void TouchMove(Vector2 position)
		{
			_queueTouch.Enqueue(new TouchEvent { ePhase = TouchPhase.Moved, vec2Position = position });
		}

		public static void TouchUp()
		{
			_queueTouch.Enqueue(new TouchEvent { ePhase = TouchPhase.Ended });
		}

		// Touch down and up on the target over the next two frames.
		public static void Tap(GameObject target)
		{
			TouchDown(target);
			TouchUp();
		}

		public static void PressKey(KeyCode key) { _queueKey.Enqueue(key); }

		// One queued touch event and the queued keys reach Input each frame.
		static void NextInput()
		{
			Input._setKeyDown.Clear();
			while (_queueKey.Count > 0) Input._setKeyDown.Add(_queueKey.Dequeue());
			if (_queueTouch.Count > 0)
			{
				TouchEvent e = _queueTouch.Dequeue();
				if (e.ePhase == TouchPhase.Began) _goTouch = e.goTarget;
				Vector2 vec2Delta = e.ePhase == TouchPhase.Moved ? e.vec2Position - _vec2Touch : Vector2.zero;
				if (e.ePhase != TouchPhase.Ended) _vec2Touch = e.vec2Position;
				_bTouchHeld = e.ePhase != TouchPhase.Ended;
				Input._aTouch = new[] { new Touch { fingerId = 0, phase = e.ePhase, position = _vec2Touch, deltaPosition = vec2Delta, tapCount = 1 } };
			}
			else if (_bTouchHeld)
			{
				Input._aTouch = new[] { new Touch { fingerId = 0, phase = TouchPhase.Stationary, position = _vec2Touch, tapCount = 1 } };
			}
			else
			{
				Input._aTouch = new Touch[0];
				_goTouch = null;
			}
		}

		// Ends every object, forgets the levels, assets and input, and sets the clock back to zero.
		public static void Reset()
		{
			Scene.Reset();
			Camera.Clear();
			Resources.Clear();
			PlayerPrefs.Clear();
			Time.Reset();
			RealTime = false;
			_queueTouch.Clear();
			_queueKey.Clear();
			_bTouchHeld = false;
			_goTouch = null;
			Input._aTouch = new Touch[0];
			Input._setKeyDown.Clear();
		}
	}
}
