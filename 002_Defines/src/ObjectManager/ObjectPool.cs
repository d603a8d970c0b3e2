using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace ObjectManager
{
	/// <summary>
	/// Keeps the textures it has loaded by file name, so each file is read only once.
	/// </summary>
	public class ObjectPool : ObjectBase
	{
		private Dictionary<string, Texture2D> _dicTexture;

		public ObjectPool(int iCapacity) : base(null)
		{
			_dicTexture = new Dictionary<string, Texture2D>(iCapacity);
		}

		public bool IsKey(string strFileName)
		{
			return _dicTexture.ContainsKey(strFileName);
		}

		public void AsyncLoadTexture(GameObject go, string strPath, string strFileName, TextureFormat eFormat, AsyncObjectCall callback)
		{
			if (!IsKey(strFileName))
			{
				string strFile = Path.Combine(strPath, strFileName);
				if (!File.Exists(strFile))
				{ return; }

				_dicTexture[strFileName] = LoadTexture(strFile, eFormat);
			}
			callback(go, _dicTexture[strFileName]);
		}
	}
}
