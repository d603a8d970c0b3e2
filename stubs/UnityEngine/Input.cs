// Stand-in for UnityEngine.Input: touches and keys that the player feeds through Loop.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] _aTouch = new Touch[0];
		internal static readonly HashSet<KeyCode> _setKeyDown = new HashSet<KeyCode>();

		/// <summary>
		/// Setting this has no effect in this stub, unlike Unity.
		/// </summary>
		public static bool multiTouchEnabled { get; set; } = true;

		public static int touchCount { get { return _aTouch.Length; } }

		public static Touch GetTouch(int index) { return _aTouch[index]; }

		public static Touch[] touches { get { return (Touch[])_aTouch.Clone(); } }

		public static bool GetKeyDown(KeyCode key) { return _setKeyDown.Contains(key); }
	}
}
