// Stand-in for UnityEngine.Ray.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 _vec3Origin;
		Vector3 _vec3Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			_vec3Origin = origin;
			_vec3Direction = direction.normalized;
		}

		public Vector3 origin { get { return _vec3Origin; } set { _vec3Origin = value; } }
		public Vector3 direction { get { return _vec3Direction; } set { _vec3Direction = value.normalized; } }

		public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", _vec3Origin, _vec3Direction); }
	}
}
