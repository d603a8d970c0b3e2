// The stand-in's rules for assets that are not here: placeholder objects, editor-wired fields, class lookup.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Where Unity would give null for an object, asset or editor field that is not here, this
	/// class can build placeholder objects instead. Find paths grow placeholder children, and an
	/// asset made by name carries the MonoBehaviour class of that name when one exists. Null
	/// serialized fields of placeholder and level objects get new children, and prefab and level
	/// files then set values the way the editor would.
	/// </summary>
	internal static class Placeholders
	{
		const int MAX_FILL_DEPTH = 4;
		const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static Dictionary<string, Type> _dicType;
		static int _iAssemblies;

		//---------------------------------------------------------------- classes
		static Dictionary<string, Type> Types()
		{
			Assembly[] a = AppDomain.CurrentDomain.GetAssemblies();
			if (_dicType != null && a.Length == _iAssemblies) return _dicType;
			Dictionary<string, Type> dic = new Dictionary<string, Type>();
			foreach (Assembly asm in a)
			{
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				catch (Exception)
				{
					continue;
				}
				foreach (Type t in types)
				{
					try
					{
						if (t == null || t.IsAbstract || t.ContainsGenericParameters || !typeof(Component).IsAssignableFrom(t)) continue;
					}
					catch (Exception)
					{
						continue;
					}
					if (!dic.ContainsKey(t.Name)) dic[t.Name] = t;
				}
			}
			_iAssemblies = a.Length;
			_dicType = dic;
			return dic;
		}

		internal static Type ComponentType(string strName)
		{
			Type t;
			return strName != null && Types().TryGetValue(strName, out t) ? t : null;
		}

		internal static Type MonoBehaviourType(string strName)
		{
			Type t = ComponentType(strName);
			return t != null && t.IsSubclassOf(typeof(MonoBehaviour)) ? t : null;
		}

		internal static bool CanAdd(Type t)
		{
			return t != null && t.IsSubclassOf(typeof(Component)) && !t.IsAbstract && !t.ContainsGenericParameters
				&& t != typeof(Transform) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		//---------------------------------------------------------------- fields
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) return false;
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(false))
			{
				if (a.GetType().Name == "SerializeField") return true;
			}
			return false;
		}

		static bool IsHidden(FieldInfo f)
		{
			foreach (object a in f.GetCustomAttributes(false))
			{
				if (a.GetType().Name == "HideInInspector") return true;
			}
			return false;
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType)
			{
				return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
			if (t.IsValueType) return true;
			return t != typeof(object) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
		}

		// The fields the editor would save: all of the engine's own state, the serialized fields of the game's.
		static IEnumerable<FieldInfo> CopiedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
			{
				bool bEngine = t.Assembly == typeof(Component).Assembly;
				foreach (FieldInfo f in t.GetFields(FIELDS))
				{
					if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
					if (bEngine || (IsSerialized(f) && IsSerializableType(f.FieldType))) yield return f;
				}
			}
		}

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> dicMap)
		{
			foreach (FieldInfo f in CopiedFields(src.GetType()))
			{
				f.SetValue(dst, CopyValue(f.GetValue(src), dicMap));
			}
		}

		/// <summary>
		/// Objects found in dicMap are swapped for their clones, and arrays and lists are rebuilt;
		/// any other reference, such as a [Serializable] class instance, is passed on as the same
		/// object, unlike Unity's Instantiate, which gives the clone its own copy.
		/// </summary>
		static object CopyValue(object value, Dictionary<Object, Object> dicMap)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return dicMap.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array a = value as Array;
			if (a != null && a.Rank == 1)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), dicMap), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object v in (IList)value) list.Add(CopyValue(v, dicMap));
				return list;
			}
			return value;
		}

		// A component on a placeholder or level object gets its null editor fields wired to new placeholder children.
		internal static void FillFields(Component c)
		{
			GameObject go = c._gameObject;
			// Each placeholder child sits one fill depth below its parent, and filling stops at
			// depth 4, so fields whose classes refer to each other cannot keep making children.
			if (!(go._bPlaceholder || go._bLevel) || go._iFillDepth >= MAX_FILL_DEPTH) return;
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(FIELDS))
				{
					if (!IsSerialized(f) || IsHidden(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray)
					{
						if (ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(c, Activator.CreateInstance(ft));
					}
					else if (ft == typeof(GameObject))
					{
						f.SetValue(c, Child(go, f.Name));
					}
					else if (ft == typeof(Transform))
					{
						f.SetValue(c, Child(go, f.Name)._transform);
					}
					else if (CanAdd(ft) && !ft.IsAssignableFrom(c.GetType()))
					{
						f.SetValue(c, Child(go, f.Name).AddComponent(ft));
					}
				}
			}
		}

		static GameObject Child(GameObject goParent, string strName)
		{
			GameObject go = new GameObject(strName, false);
			go._bPlaceholder = true;
			go._iFillDepth = goParent._iFillDepth + 1;
			Scene._listRoot.Remove(go);
			go._transform._parent = goParent._transform;
			goParent._transform._listChild.Add(go._transform);
			return go;
		}

		internal static GameObject MakeAsset(string strName)
		{
			GameObject go = new GameObject(strName, true);
			go._bPlaceholder = true;
			Type t = MonoBehaviourType(strName);
			if (t != null) go.AddComponent(t);
			return go;
		}

		// A prefab file (<path>.prefab under Resources) holds what the editor set on a prefab, one line an object:
		// "child/path<TAB>Component<TAB>field=value<TAB>...", with "." for the prefab's root. A field holding
		// objects takes the path of an object (a list or array: paths split by ','), the component of its type there.
		// "-Component" in place of a component: the object has none (the prefab's own class that the code adds itself);
		// "-" alone: the object is not there (a field the editor left empty reads null).
		internal static GameObject MakePrefab(string strName, string strFile)
		{
			GameObject go = MakeAsset(strName);
			Apply(go, strFile);
			return go;
		}

		// A level's file (Level/<name>.prefab under Resources) holds what the editor set on the level's object of that name.
		internal static void ApplyLevel(GameObject go)
		{
			string strFile = Resources.FindFile(Resources.Root, "Level/" + go.name, typeof(GameObject));
			if (strFile != null) Apply(go, strFile);
		}

		static void Apply(GameObject go, string strFile)
		{
			foreach (string strLine in File.ReadAllLines(strFile))
			{
				string[] a = strLine.Split('\t');
				if (a[0].Length == 0 || a[0].StartsWith("#")) continue;
				Transform t = Path(go._transform, a[0]);
				if (a.Length < 2) continue;
				if (a[1].StartsWith("-"))
				{
					if (a[1] == "-") Scene.DestroyGameObject(t._gameObject);
					else t._gameObject._listComponent.RemoveAll(k => k.GetType().Name == a[1].Substring(1));
					continue;
				}
				Type type = ComponentType(a[1]);
				Component c = t._gameObject.GetComponent(type);
				for (int i = 2; i < a.Length; i++)
				{
					int k = a[i].IndexOf('=');
					FieldInfo f = type.GetField(a[i].Substring(0, k), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					f.SetValue(c, Value(go._transform, f.FieldType, a[i].Substring(k + 1)));
				}
			}
		}

		static Transform Path(Transform t, string strPath)
		{
			if (strPath == ".") return t;
			foreach (string strPart in strPath.Split('/'))
				t = ChildNamed(t, strPart) ?? Child(t._gameObject, strPart)._transform;
			return t;
		}

		static object Value(Transform tRoot, Type ft, string v)
		{
			Type te = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
			if (te != null)
			{
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(te));
				foreach (string p in v.Split(',')) list.Add(Value(tRoot, te, p));
				if (!ft.IsArray) return list;
				Array arr = Array.CreateInstance(te, list.Count);
				list.CopyTo(arr, 0);
				return arr;
			}
			if (ft == typeof(GameObject)) return Path(tRoot, v)._gameObject;
			if (typeof(Component).IsAssignableFrom(ft)) return Path(tRoot, v)._gameObject.GetComponent(ft);
			// Another asset (a texture): its Resources path.
			if (typeof(Object).IsAssignableFrom(ft)) return Resources.Load(v, ft);
			// "{}": a [Serializable] class field, which the editor saves as a default instance.
			if (v == "{}") return Activator.CreateInstance(ft);
			return ft.IsEnum ? Enum.Parse(ft, v) : Convert.ChangeType(v, ft, CultureInfo.InvariantCulture);
		}

		//---------------------------------------------------------------- find
		static Transform ChildNamed(Transform t, string strName)
		{
			foreach (Transform c in t._listChild)
			{
				if (!c._bDestroyed && c._gameObject.name == strName) return c;
			}
			return null;
		}

		// How far the path goes through existing objects from t: returns the deepest one and the parts used.
		static Transform Walk(Transform t, string[] astrPart, int iFrom, out int iUsed)
		{
			iUsed = iFrom;
			while (iUsed < astrPart.Length)
			{
				Transform c = ChildNamed(t, astrPart[iUsed]);
				if ((object)c == null) break;
				t = c;
				iUsed++;
			}
			return t;
		}

		static bool MayMake(Transform tFrom, string[] astrPart, bool bNeedActive)
		{
			if ((object)tFrom != null && !(tFrom._gameObject._bPlaceholder || tFrom._gameObject._bLevel)) return false;
			if ((object)tFrom != null && bNeedActive && !tFrom._gameObject.activeInHierarchy) return false;
			string strLast = astrPart[astrPart.Length - 1];
			return MonoBehaviourType(strLast) == null && !Scene._dicLevelBuild.ContainsKey(strLast);
		}

		static Transform Make(Transform tFrom, string[] astrPart, int iFrom)
		{
			Transform t = tFrom;
			for (int i = iFrom; i < astrPart.Length; i++)
			{
				GameObject go;
				if ((object)t == null)
				{
					go = new GameObject(astrPart[i], false);
					go._bPlaceholder = true;
				}
				else
				{
					go = Child(t._gameObject, astrPart[i]);
				}
				t = go._transform;
			}
			return t;
		}

		// GameObject.Find (from null: active objects anywhere, path parts below them) and Transform.Find.
		internal static Transform FindPath(Transform from, string strPath) { return FindPath(from, strPath, true); }

		/// <summary>
		/// Where Unity's Find gives null, with bMake this builds the unmatched rest of the path as
		/// placeholders below the deepest match. It does so only from a placeholder or level object
		/// or from the top of the scene, and only from active objects when searching the whole
		/// scene. It never does so when the last part names a MonoBehaviour class or a registered
		/// level, which still gives null as in Unity.
		/// </summary>
		internal static Transform FindPath(Transform from, string strPath, bool bMake)
		{
			if (strPath == null) return null;
			bool bRootOnly = (object)from == null && strPath.StartsWith("/");
			string[] astrPart = strPath.Trim('/').Split('/');
			if (strPath.Trim('/').Length == 0) return (object)from == null ? null : from;
			int iUsed;
			if ((object)from != null)
			{
				Transform t = Walk(from, astrPart, 0, out iUsed);
				if (iUsed == astrPart.Length) return t;
				return bMake && MayMake(t, astrPart, false) ? Make(t, astrPart, iUsed) : null;
			}

			Transform tBest = null;
			int iBest = 0;
			foreach (GameObject go in Scene.All())
			{
				if (go.name != astrPart[0] || (bRootOnly && (object)go._transform._parent != null)) continue;
				Transform t = Walk(go._transform, astrPart, 1, out iUsed);
				if (iUsed == astrPart.Length && t._gameObject.activeInHierarchy) return t;
				if (iUsed > iBest)
				{
					tBest = t;
					iBest = iUsed;
				}
			}
			if (!bMake || iBest == astrPart.Length) return null;
			if (iBest == 0) return MayMake(null, astrPart, true) ? Make(null, astrPart, 0) : null;
			return MayMake(tBest, astrPart, true) ? Make(tBest, astrPart, iBest) : null;
		}
	}
}
