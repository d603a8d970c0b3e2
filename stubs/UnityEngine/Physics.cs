// Stand-in for UnityEngine.Physics: a ray hits the object the current touch is on (see Loop.TouchDown).
namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			GameObject go = Loop.TouchTarget;
			if ((object)go == null || !go.activeInHierarchy) return false;
			Collider col = (Collider)go.Find(typeof(Collider));
			if ((object)col != null && !col.enabled) return false;
			hitInfo.collider = col;
			hitInfo.transform = go.transform;
			hitInfo.point = go.transform.position;
			hitInfo.distance = Vector3.Distance(ray.origin, hitInfo.point);
			return true;
		}
	}
}
