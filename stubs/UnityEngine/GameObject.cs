// Stand-in for UnityEngine.GameObject: name, tag, active state, components, SendMessage and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Lookups differ from Unity where placeholder objects or inactive objects are involved.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal Transform _transform;
		internal readonly List<Component> _listComponent = new List<Component>();
		internal bool _bActiveSelf = true;
		internal bool _bAsset;
		internal bool _bPlaceholder;
		internal bool _bLevel;
		internal bool _bDontDestroy;
		internal bool _bDestroying;
		internal int _iFillDepth;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool bAsset)
		{
			this.name = name;
			_bAsset = bAsset;
			GameObject goPrev = Component._goConstructing;
			Component._goConstructing = this;
			_transform = new Transform();
			Component._goConstructing = goPrev;
			_transform._gameObject = this;
			_listComponent.Add(_transform);
			Scene.OnCreated(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _bActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (_bDestroyed || !_bActiveSelf) return false;
				Transform p = _transform._parent;
				return (object)p == null ? !_bAsset : p._gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_bActiveSelf == value) return;
			_bActiveSelf = value;
			Scene.RefreshTree(this);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			Type t = Placeholders.ComponentType(className);
			if (t == null)
			{
				Debug.LogError("AddComponent: class '" + className + "' not found");
				return null;
			}
			return AddComponent(t);
		}

		public Component AddComponent(Type componentType)
		{
			if (_bDestroyed || componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				Debug.LogError("AddComponent: cannot add " + componentType + " to " + name);
				return null;
			}
			Component c = Attach(componentType);
			Placeholders.FillFields(c);
			Scene.Refresh(c);
			return c;
		}

		internal Component Attach(Type t)
		{
			GameObject goPrev = Component._goConstructing;
			Component._goConstructing = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(t, true);
			}
			finally
			{
				Component._goConstructing = goPrev;
			}
			c._gameObject = this;
			_listComponent.Add(c);
			return c;
		}

		internal Component Find(Type t)
		{
			foreach (Component c in _listComponent)
			{
				if (!c._bDestroyed && t.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			Component c = Find(type);
			// On a placeholder object, a missing component that Placeholders.CanAdd accepts is
			// added and returned, where Unity returns null.
			if ((object)c == null && _bPlaceholder && Placeholders.CanAdd(type)) c = AddComponent(type);
			return c;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in _listComponent)
			{
				if (!c._bDestroyed && c.GetType().Name == type) return c;
			}
			Type t = _bPlaceholder ? Placeholders.ComponentType(type) : null;
			return t != null ? GetComponent(t) : null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _listComponent)
			{
				if (!c._bDestroyed && c is T) list.Add((T)(object)c);
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInChildren(Type type)
		{
			List<Component> list = new List<Component>();
			Collect(type, false, list, true);
			if (list.Count > 0) return list[0];
			// A placeholder object adds the component when the search finds none, where Unity
			// returns null.
			return _bPlaceholder && Placeholders.CanAdd(type) ? AddComponent(type) : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(typeof(T), includeInactive, list, false);
			T[] a = new T[list.Count];
			for (int i = 0; i < a.Length; i++) a[i] = (T)(object)list[i];
			return a;
		}

		internal void Collect(Type type, bool includeInactive, List<Component> list, bool bFirst)
		{
			// Only activeSelf is tested, so an active object under an inactive parent is still
			// searched; Unity skips objects not active in the hierarchy.
			if (_bDestroyed || (!includeInactive && !_bActiveSelf)) return;
			foreach (Component c in _listComponent)
			{
				if (!c._bDestroyed && type.IsInstanceOfType(c))
				{
					list.Add(c);
					if (bFirst) return;
				}
			}
			foreach (Transform t in _transform._listChild.ToArray())
			{
				t._gameObject.Collect(type, includeInactive, list, bFirst);
				if (bFirst && list.Count > 0) return;
			}
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects are searched too, whereas Unity's GetComponentInParent skips them.
			for (Transform t = _transform; (object)t != null; t = t._parent)
			{
				Component c = t._gameObject.Find(typeof(T));
				if ((object)c != null) return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { Scene.SendMessage(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { Scene.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			Transform t = Placeholders.FindPath(null, name);
			return (object)t == null ? null : t._gameObject;
		}
	}
}
