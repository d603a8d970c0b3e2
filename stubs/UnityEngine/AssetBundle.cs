// Stand-in for UnityEngine.AssetBundle: a bundle is a folder of files, or, when not here, blank art.
using System;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly string _strFolder;

		internal AssetBundle(string strFolder)
		{
			_strFolder = strFolder;
		}

		public Object Load(string name) { return Load(name, null); }

		public Object Load(string name, Type type)
		{
			string strFile = _strFolder == null ? null : Resources.FindFile(_strFolder, name, type);
			if (strFile != null) return Resources.LoadFile(strFile, type);
			return Resources.Blank(type == null || type == typeof(Object) ? typeof(Texture2D) : type, name);
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
