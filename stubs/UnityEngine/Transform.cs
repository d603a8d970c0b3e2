// Stand-in for UnityEngine.Transform: the hierarchy, and local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _listChild = new List<Transform>();
		internal Vector3 _vec3LocalPosition = Vector3.zero;
		internal Quaternion _qLocalRotation = Quaternion.identity;
		internal Vector3 _vec3LocalScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Transform p = Object.IsAlive(value) ? value : null;
				if (ReferenceEquals(p, _parent)) return;
				for (Transform t = p; (object)t != null; t = t._parent)
				{
					if (ReferenceEquals(t, this)) return;
				}
				Vector3 vec3Pos = position;
				Quaternion qRot = rotation;
				Vector3 vec3Scale = lossyScale;
				if ((object)_parent != null) _parent._listChild.Remove(this);
				else Scene._listRoot.Remove(_gameObject);
				_parent = p;
				if ((object)p != null) p._listChild.Add(this);
				else if (!_gameObject._bDestroyed) Scene._listRoot.Add(_gameObject);
				position = vec3Pos;
				rotation = qRot;
				_vec3LocalScale = (object)p == null ? vec3Scale : Divide(vec3Scale, p.lossyScale);
				Scene.RefreshTree(_gameObject);
			}
		}

		internal Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t._parent != null) t = t._parent;
				return t;
			}
		}

		public int childCount { get { return _listChild.Count; } }

		public Transform GetChild(int index) { return _listChild[index]; }

		public Transform Find(string name) { return Placeholders.FindPath(this, name); }

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return _listChild.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return _vec3LocalPosition; } set { _vec3LocalPosition = value; } }
		public Quaternion localRotation { get { return _qLocalRotation; } set { _qLocalRotation = value; } }
		public Vector3 localScale { get { return _vec3LocalScale; } set { _vec3LocalScale = value; } }

		public Vector3 position
		{
			get { return (object)_parent == null ? _vec3LocalPosition : _parent.TransformPoint(_vec3LocalPosition); }
			set { _vec3LocalPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)_parent == null ? _qLocalRotation : _parent.rotation * _qLocalRotation; }
			set { _qLocalRotation = (object)_parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Multiplies the parent scales axis by axis and ignores rotation, while Unity's public
		/// lossyScale takes rotated parents into account, so the two differ under a rotated,
		/// unevenly scaled parent.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return (object)_parent == null ? _vec3LocalScale : Multiply(_parent.lossyScale, _vec3LocalScale); }
		}

		internal Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 v = _vec3LocalPosition + _qLocalRotation * Multiply(_vec3LocalScale, position);
			return (object)_parent == null ? v : _parent.TransformPoint(v);
		}

		/// <summary>
		/// This is internal here but public in Unity, as are root, forward and lossyScale.
		/// </summary>
		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			if ((object)_parent != null) position = _parent.InverseTransformPoint(position);
			return Divide(Quaternion.Inverse(_qLocalRotation) * (position - _vec3LocalPosition), _vec3LocalScale);
		}

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 eulerAngles) { _qLocalRotation = _qLocalRotation * Quaternion.Euler(eulerAngles); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 v = worldPosition - position;
			if (v.sqrMagnitude > 1E-10f) rotation = Quaternion.LookRotation(v, worldUp);
		}

		static Vector3 Multiply(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
