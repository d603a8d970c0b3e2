// Stand-in for UnityEngine.RaycastHit; Physics.Raycast fills it.
namespace UnityEngine
{
	public struct RaycastHit
	{
		Collider _collider;
		Transform _transform;

		public Vector3 point { get; set; }
		public float distance { get; set; }

		public Collider collider
		{
			get { return _collider; }
			set { _collider = value; }
		}

		// The hit collider's transform, as in Unity, unless Physics set one.
		public Transform transform
		{
			get { return (_transform == null && _collider != null) ? _collider.transform : _transform; }
			set { _transform = value; }
		}
	}
}
