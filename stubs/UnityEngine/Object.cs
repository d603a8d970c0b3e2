// Stand-in for UnityEngine.Object: Unity's null rules, Instantiate, Destroy, DontDestroyOnLoad.
using System;

namespace UnityEngine
{
	public class Object
	{
		string _strName = "";
		internal bool _bDestroyed;

		public virtual string name { get { return _strName; } set { _strName = value; } }

		internal static bool IsAlive(Object o)
		{
			return (object)o != null && !o._bDestroyed;
		}

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null) return !IsAlive(b);
			if ((object)b == null) return !IsAlive(a);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return !IsAlive(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o._bDestroyed = false;
			o.name = name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original)
		{
			return Scene.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Scene.Instantiate(original, true, position, rotation);
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (IsAlive(obj)) Scene.QueueDestroy(obj, t);
		}

		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		public static void DestroyImmediate(Object obj)
		{
			if (IsAlive(obj)) Scene.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if (IsAlive(go)) go.transform.root.gameObject._bDontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Scene.FindObjectOfType(type);
		}
	}
}
