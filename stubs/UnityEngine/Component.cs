// Stand-in for UnityEngine.Component: a part of a GameObject, with the lookups that go through it.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal static GameObject _goConstructing;

		[NonSerialized] internal GameObject _gameObject;

		public Component()
		{
			_gameObject = _goConstructing;
		}

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return (object)_gameObject == null ? null : _gameObject._transform; } }

		public override string name
		{
			get { return (object)_gameObject == null ? base.name : _gameObject.name; }
			set { if ((object)_gameObject == null) base.name = value; else _gameObject.name = value; }
		}

		public Animation animation { get { return _gameObject.animation; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public Camera camera { get { return _gameObject.camera; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Rigidbody rigidbody { get { return _gameObject.rigidbody; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
	}
}
