// Stand-in for UnityEngine.Animation and AnimationState: keep play state and speed; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Indexing an unknown name creates a state here, where Unity returns null.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> _dicState = new Dictionary<string, AnimationState>();
		bool _bPlaying;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!_dicState.TryGetValue(name, out s))
				{
					s = new AnimationState(name);
					_dicState[name] = s;
				}
				return s;
			}
		}

		public bool Play()
		{
			_bPlaying = true;
			return true;
		}

		public void Stop() { _bPlaying = false; }
	}

	public sealed class AnimationState
	{
		internal readonly string _strName;

		public float speed = 1f;

		internal AnimationState(string name)
		{
			_strName = name;
		}
	}
}
