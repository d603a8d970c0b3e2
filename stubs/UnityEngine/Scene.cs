// The stand-in's scene: live objects, lifecycle messages, Instantiate, Destroy, Invoke and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		class InvokeEntry
		{
			public MonoBehaviour mb;
			public string strMethod;
			public double dTime;
			public bool bCancelled;
		}

		class DestroyEntry
		{
			public Object obj;
			public double dTime;
		}

		class LevelRequest
		{
			public string strName;
			public bool bAdditive;
			public AsyncOperation op;
		}

		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static readonly List<GameObject> _listRoot = new List<GameObject>();
		static readonly List<MonoBehaviour> _listBehaviour = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> _listStart = new List<MonoBehaviour>();
		static readonly List<DestroyEntry> _listDestroy = new List<DestroyEntry>();
		static readonly List<InvokeEntry> _listInvoke = new List<InvokeEntry>();
		static readonly List<LevelRequest> _listLevel = new List<LevelRequest>();
		static readonly Dictionary<(Type, string, int), MethodInfo> _dicMethod = new Dictionary<(Type, string, int), MethodInfo>();

		internal static readonly Dictionary<string, Action> _dicLevelBuild = new Dictionary<string, Action>();
		internal static string _strLoadedLevel = "";
		internal static bool _bBuilding;
		static readonly List<GameObject> _listBuilt = new List<GameObject>();
		internal static bool _bInEndOfFrame;
		internal static bool _bQuit;
		static bool _bQuitSent;

		internal static void OnCreated(GameObject go)
		{
			if (go._bAsset) return;
			_listRoot.Add(go);
			if (_bBuilding)
			{
				go._bLevel = true;
				_listBuilt.Add(go);
			}
		}

		//---------------------------------------------------------------- messages
		internal static MethodInfo FindMethod(Type type, string strName, int iArgs)
		{
			(Type, string, int) key = (type, strName, iArgs);
			MethodInfo mi;
			if (_dicMethod.TryGetValue(key, out mi)) return mi;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(FLAGS))
				{
					if (m.Name == strName && m.GetParameters().Length == iArgs && !m.ContainsGenericParameters)
					{
						mi = m;
						break;
					}
				}
				if (mi != null) break;
			}
			_dicMethod[key] = mi;
			return mi;
		}

		static object Invoke(MethodInfo mi, object target, object[] args)
		{
			try
			{
				return mi.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// Calls a message with no argument; returns what it returned, or null when there is none.
		internal static object Call(MonoBehaviour mb, string strName)
		{
			MethodInfo mi = FindMethod(mb.GetType(), strName, 0);
			return mi == null ? null : Invoke(mi, mb, null);
		}

		internal static object CallMethod(MonoBehaviour mb, string strName, object value, bool bHasValue)
		{
			MethodInfo mi = bHasValue ? FindMethod(mb.GetType(), strName, 1) : null;
			if (mi != null) return Invoke(mi, mb, new object[] { value });
			mi = FindMethod(mb.GetType(), strName, 0);
			if (mi != null) return Invoke(mi, mb, null);
			mi = bHasValue ? null : FindMethod(mb.GetType(), strName, 1);
			if (mi != null) return Invoke(mi, mb, new object[] { null });
			return null;
		}

		internal static void SendMessage(GameObject go, string strName, object value, bool bHasValue)
		{
			if (!go.activeInHierarchy) return;
			bool bFound = false;
			foreach (Component c in go._listComponent.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (!Object.IsAlive(mb)) continue;
				Type t = mb.GetType();
				if (FindMethod(t, strName, bHasValue ? 1 : 0) == null && FindMethod(t, strName, bHasValue ? 0 : 1) == null) continue;
				bFound = true;
				CallMethod(mb, strName, value, bHasValue);
			}
			if (!bFound) Debug.LogError("SendMessage " + strName + " has no receiver!");
		}

		//---------------------------------------------------------------- lifecycle
		internal static void Refresh(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (!Object.IsAlive(mb) || _bBuilding) return;
			GameObject go = mb._gameObject;
			if (!go.activeInHierarchy)
			{
				if (mb._bEnabledCalled)
				{
					mb._bEnabledCalled = false;
					Call(mb, "OnDisable");
				}
				Coroutine.Stop(mb);
				return;
			}
			if (!mb._bAwoken)
			{
				mb._bAwoken = true;
				_listBehaviour.Add(mb);
				Call(mb, "Awake");
				if (!Object.IsAlive(mb) || !go.activeInHierarchy) return;
			}
			if (mb._bEnabled && !mb._bEnabledCalled)
			{
				mb._bEnabledCalled = true;
				Call(mb, "OnEnable");
				if (!mb._bStarted && !mb._bStartQueued)
				{
					mb._bStartQueued = true;
					_listStart.Add(mb);
				}
			}
			else if (!mb._bEnabled && mb._bEnabledCalled)
			{
				mb._bEnabledCalled = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			if (go._bDestroyed || _bBuilding) return;
			foreach (Component c in go._listComponent.ToArray()) Refresh(c);
			foreach (Transform t in go._transform._listChild.ToArray()) RefreshTree(t._gameObject);
		}

		static void RunStarts()
		{
			for (int iPass = 0; iPass < 100 && _listStart.Count > 0; iPass++)
			{
				MonoBehaviour[] a = _listStart.ToArray();
				_listStart.Clear();
				foreach (MonoBehaviour mb in a)
				{
					mb._bStartQueued = false;
					if (!Object.IsAlive(mb) || !mb._bEnabledCalled || mb._bStarted) continue;
					mb._bStarted = true;
					IEnumerator e = Call(mb, "Start") as IEnumerator;
					if (e != null) mb.StartCoroutine(e);
				}
			}
		}

		static void RunMessage(string strName)
		{
			foreach (MonoBehaviour mb in _listBehaviour.ToArray())
			{
				if (Object.IsAlive(mb) && mb._bEnabledCalled && mb._bStarted) Call(mb, strName);
			}
		}

		//---------------------------------------------------------------- frame
		internal static void Frame()
		{
			Coroutine.Resume(false, true);
			RunStarts();
			// FixedUpdate runs exactly once per frame here, where Unity runs it on its own fixed
			// timestep, zero or more times per frame.
			RunMessage("FixedUpdate");
			RunMessage("Update");
			RunInvokes();
			Coroutine.Resume(false, false);
			RunMessage("LateUpdate");
			RunDestroys();
			_bInEndOfFrame = true;
			try
			{
				Coroutine.Resume(true, false);
			}
			finally
			{
				_bInEndOfFrame = false;
			}
			RunDestroys();
			RunLevelRequests();
			_listBehaviour.RemoveAll(mb => !Object.IsAlive(mb));
			if (_bQuit && !_bQuitSent)
			{
				_bQuitSent = true;
				foreach (MonoBehaviour mb in _listBehaviour.ToArray())
				{
					if (Object.IsAlive(mb)) Call(mb, "OnApplicationQuit");
				}
			}
		}

		//---------------------------------------------------------------- invoke
		internal static void AddInvoke(MonoBehaviour mb, string strMethod, float fTime)
		{
			_listInvoke.Add(new InvokeEntry { mb = mb, strMethod = strMethod, dTime = Time._dTime + fTime });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string strMethod)
		{
			foreach (InvokeEntry e in _listInvoke)
			{
				if (ReferenceEquals(e.mb, mb) && e.strMethod == strMethod) e.bCancelled = true;
			}
			_listInvoke.RemoveAll(e => e.bCancelled);
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in _listInvoke.ToArray())
			{
				if (e.bCancelled) continue;
				if (!Object.IsAlive(e.mb))
				{
					e.bCancelled = true;
					continue;
				}
				if (!Time.Reached(e.dTime)) continue;
				e.bCancelled = true;
				if (FindMethod(e.mb.GetType(), e.strMethod, 0) == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.strMethod + " couldn't be called.");
					e.bCancelled = true;
					continue;
				}
				Call(e.mb, e.strMethod);
			}
			_listInvoke.RemoveAll(e => e.bCancelled);
		}

		//---------------------------------------------------------------- destroy
		internal static void QueueDestroy(Object obj, float fDelay)
		{
			_listDestroy.Add(new DestroyEntry { obj = obj, dTime = Time._dTime + fDelay });
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry e in _listDestroy.ToArray())
			{
				if (!Time.Reached(e.dTime)) continue;
				_listDestroy.Remove(e);
				if (Object.IsAlive(e.obj)) DestroyNow(e.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject)
			{
				DestroyGameObject((GameObject)obj);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				EndComponent(c);
				c._gameObject._listComponent.Remove(c);
				c._bDestroyed = true;
			}
			else
			{
				obj._bDestroyed = true;
			}
		}

		static void EndComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (!Object.IsAlive(mb)) return;
			if (mb._bEnabledCalled)
			{
				mb._bEnabledCalled = false;
				Call(mb, "OnDisable");
			}
			if (mb._bAwoken) Call(mb, "OnDestroy");
			Coroutine.Stop(mb);
			CancelInvoke(mb, null);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go._bDestroyed || go._bDestroying) return;
			go._bDestroying = true;
			foreach (Component c in go._listComponent.ToArray()) EndComponent(c);
			foreach (Transform t in go._transform._listChild.ToArray()) DestroyGameObject(t._gameObject);
			Transform p = go._transform._parent;
			if ((object)p != null) p._listChild.Remove(go._transform);
			else _listRoot.Remove(go);
			go._transform._parent = null;
			go._bDestroyed = true;
			foreach (Component c in go._listComponent) c._bDestroyed = true;
		}

		//---------------------------------------------------------------- find
		internal static IEnumerable<GameObject> All()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in _listRoot.ToArray()) AddTree(go, list);
			return list;
		}

		static void AddTree(GameObject go, List<GameObject> list)
		{
			if (go._bDestroyed) return;
			list.Add(go);
			foreach (Transform t in go._transform._listChild) AddTree(t._gameObject, list);
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in All())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				Component c = go.Find(type);
				if ((object)c != null) return c;
			}
			return null;
		}

		//---------------------------------------------------------------- instantiate
		internal static Object Instantiate(Object original, bool bPlace, Vector3 position, Quaternion rotation)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject goSrc = original as GameObject;
			if ((object)goSrc == null && original is Component) goSrc = ((Component)original).gameObject;
			if ((object)goSrc == null) return original.CloneAsset();

			Dictionary<Object, Object> dicMap = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> listSrc = new List<Component>();
			GameObject goNew = CloneTree(goSrc, null, dicMap, listSrc);
			foreach (Component c in listSrc) Placeholders.CopyFields(c, (Component)dicMap[c], dicMap);
			goNew.name = goSrc.name + "(Clone)";
			Transform tSrc = goSrc._transform, tNew = goNew._transform;
			tNew._vec3LocalScale = tSrc._vec3LocalScale;
			tNew.position = bPlace ? position : tSrc.position;
			tNew.rotation = bPlace ? rotation : tSrc.rotation;
			RefreshTree(goNew);
			Object result;
			dicMap.TryGetValue(original, out result);
			return result;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> dicMap, List<Component> listSrc)
		{
			GameObject go = new GameObject(src.name, false);
			go._bActiveSelf = src._bActiveSelf;
			go._bPlaceholder = src._bPlaceholder;
			go._bLevel = go._bLevel || src._bLevel;
			go._iFillDepth = src._iFillDepth;
			go.tag = src.tag;
			go.layer = src.layer;
			Transform t = go._transform, ts = src._transform;
			t._vec3LocalPosition = ts._vec3LocalPosition;
			t._qLocalRotation = ts._qLocalRotation;
			t._vec3LocalScale = ts._vec3LocalScale;
			if ((object)parent != null)
			{
				_listRoot.Remove(go);
				t._parent = parent;
				parent._listChild.Add(t);
			}
			dicMap[src] = go;
			dicMap[ts] = t;
			foreach (Component c in src._listComponent)
			{
				if (c._bDestroyed || c is Transform) continue;
				dicMap[c] = go.Attach(c.GetType());
				listSrc.Add(c);
			}
			foreach (Transform child in ts._listChild) CloneTree(child._gameObject, t, dicMap, listSrc);
			return go;
		}

		//---------------------------------------------------------------- levels
		internal static AsyncOperation RequestLevel(string strName, bool bAdditive)
		{
			LevelRequest r = new LevelRequest { strName = strName, bAdditive = bAdditive, op = new AsyncOperation() };
			_listLevel.Add(r);
			return r.op;
		}

		static void RunLevelRequests()
		{
			while (_listLevel.Count > 0)
			{
				LevelRequest r = _listLevel[0];
				_listLevel.RemoveAt(0);
				LoadLevelNow(r.strName, r.bAdditive);
				r.op._bDone = true;
			}
		}

		internal static void LoadLevelNow(string strName, bool bAdditive)
		{
			Action build;
			if (strName == null || !_dicLevelBuild.TryGetValue(strName, out build))
			{
				Debug.LogError("Level '" + strName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!bAdditive)
			{
				foreach (GameObject go in _listRoot.ToArray())
				{
					if (!go._bDontDestroy) DestroyGameObject(go);
				}
				_strLoadedLevel = strName;
			}
			_bBuilding = true;
			_listBuilt.Clear();
			try
			{
				// A level is built by the code registered under its name in _dicLevelBuild, not
				// read from a scene file as in Unity.
				build();
				foreach (GameObject go in _listBuilt.ToArray())
					if (go.name == strName) Placeholders.ApplyLevel(go);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				_bBuilding = false;
			}
			foreach (GameObject go in _listRoot.ToArray()) RefreshTree(go);
		}

		internal static void Reset()
		{
			foreach (GameObject go in _listRoot.ToArray()) DestroyGameObject(go);
			_listRoot.Clear();
			_listBehaviour.Clear();
			_listStart.Clear();
			_listDestroy.Clear();
			_listInvoke.Clear();
			_listLevel.Clear();
			_dicLevelBuild.Clear();
			_strLoadedLevel = "";
			_bBuilding = false;
			_bQuit = false;
			_bQuitSent = false;
			Coroutine.Clear();
		}
	}
}
