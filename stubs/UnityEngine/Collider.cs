// Stand-in for UnityEngine.Collider and SphereCollider: what a touch can hit, switched by enabled.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;

		// A unit box around the object, scaled as the object is.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class SphereCollider : Collider
	{
	}
}
