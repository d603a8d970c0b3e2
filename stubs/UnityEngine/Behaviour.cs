// Stand-in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool _bEnabled = true;

		public bool enabled
		{
			get { return _bEnabled; }
			set
			{
				if (_bEnabled == value) return;
				_bEnabled = value;
				Scene.Refresh(this);
			}
		}
	}
}
