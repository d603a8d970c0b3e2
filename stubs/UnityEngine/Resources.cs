// Stand-in for UnityEngine.Resources: loads from the Resources folder of the output; a missing asset is a placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> _dicCache = new Dictionary<string, Object>();

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			string strKey = path.Trim('/').ToLowerInvariant() + "|" + (systemTypeInstance == null ? "" : systemTypeInstance.FullName);
			Object o;
			if (_dicCache.TryGetValue(strKey, out o) && Object.IsAlive(o)) return o;
			string strFile = FindFile(Root, path.Trim('/'), systemTypeInstance);
			// A path with no matching file gives a blank placeholder asset here, where Unity's
			// Resources.Load returns null; the placeholder is cached like a real load.
			o = strFile != null ? LoadFile(strFile, systemTypeInstance) : Missing(path, systemTypeInstance);
			if ((object)o != null) _dicCache[strKey] = o;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Frees nothing and returns an operation that is already done, where Unity unloads
			// unreferenced assets over time.
			return new AsyncOperation { _bDone = true };
		}

		internal static void Clear()
		{
			_dicCache.Clear();
		}

		// The file of a path without extension, matched without regard to case.
		internal static string FindFile(string strRoot, string strPath, Type type)
		{
			string strDir = strRoot;
			string[] astrPart = strPath.Split('/');
			for (int i = 0; i < astrPart.Length - 1; i++)
			{
				strDir = SubFolder(strDir, astrPart[i]);
				if (strDir == null) return null;
			}
			string strLast = astrPart[astrPart.Length - 1];
			if (!Directory.Exists(strDir)) return null;
			string strWant = type == null || type == typeof(Object) ? null
				: type.IsAssignableFrom(typeof(Texture2D)) ? "image" : type == typeof(TextAsset) ? "text" : type == typeof(GameObject) ? "prefab" : "none";
			string[] astrFile = Directory.GetFiles(strDir);
			Array.Sort(astrFile, StringComparer.Ordinal);
			foreach (string f in astrFile)
			{
				string strName = Path.GetFileName(f);
				if (!string.Equals(Path.GetFileNameWithoutExtension(strName), strLast, StringComparison.OrdinalIgnoreCase)
					&& !string.Equals(strName, strLast, StringComparison.OrdinalIgnoreCase)) continue;
				string strKind = Kind(f);
				if (strKind != null && (strWant == null || strWant == strKind)) return f;
			}
			return null;
		}

		static string SubFolder(string strDir, string strName)
		{
			if (!Directory.Exists(strDir)) return null;
			foreach (string d in Directory.GetDirectories(strDir))
			{
				if (string.Equals(Path.GetFileName(d), strName, StringComparison.OrdinalIgnoreCase)) return d;
			}
			return null;
		}

		static string Kind(string strFile)
		{
			// Only these extensions are loadable; any other file under Resources is never found by
			// this stub.
			switch (Path.GetExtension(strFile).ToLowerInvariant())
			{
				case ".png":
				case ".jpg":
					return "image";
				case ".prefab":
					return "prefab";
				case ".txt":
				case ".lua":
				case ".bytes":
				case ".json":
				case ".xml":
				case ".csv":
					return "text";
			}
			return null;
		}

		internal static Object LoadFile(string strFile, Type type)
		{
			string strName = Path.GetFileNameWithoutExtension(strFile);
			// A prefab file is not parsed here; it is passed to Placeholders.MakePrefab instead of
			// giving the prefab's saved objects.
			if (Kind(strFile) == "prefab") return Placeholders.MakePrefab(strName, strFile);
			byte[] data = File.ReadAllBytes(strFile);
			if (Kind(strFile) == "image")
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.name = strName;
				tex.LoadImage(data);
				return tex;
			}
			return new TextAsset(strName, data);
		}

		// A blank asset of the kind the path or type asks for; prefabs become placeholder objects.
		internal static Object Missing(string strPath, Type type)
		{
			string strName = strPath.Trim('/');
			strName = strName.Substring(strName.LastIndexOf('/') + 1);
			string strTop = strPath.Trim('/').Split('/')[0].ToLowerInvariant();
			if (type == null || type == typeof(Object))
			{
				if (strTop == "images" || strTop == "textures") type = typeof(Texture2D);
				else if (strTop == "font" || strTop == "fonts") type = typeof(Font);
				else type = typeof(GameObject);
			}
			Object o = Blank(type, strName);
			if ((object)o == null) Debug.LogWarning("Resources.Load: no asset '" + strPath + "'");
			return o;
		}

		internal static Object Blank(Type type, string strName)
		{
			Object o;
			if (type == typeof(GameObject)) return Placeholders.MakeAsset(strName);
			else if (type.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(2, 2);
			else if (type == typeof(Font)) o = new Font();
			else if (type == typeof(Material)) o = new Material((Shader)null);
			else return null;
			o.name = strName;
			return o;
		}
	}
}
