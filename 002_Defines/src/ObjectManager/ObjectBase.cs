using System.IO;
using UnityEngine;

namespace ObjectManager
{
	/// <summary>
	/// Loads an image file into a texture and hands it to the waiting object's callback.
	/// </summary>
	public class ObjectBase
	{
		protected ObjectPool _pool;

		public ObjectBase(ObjectPool pool)
		{
			_pool = pool;
		}

		public void AsyncLoadTexture(GameObject go, string strFile, TextureFormat eFormat, AsyncObjectCall callback)
		{
			if (!File.Exists(strFile))
			{ return; }

			callback(go, LoadTexture(strFile, eFormat));
		}

		protected static Texture2D LoadTexture(string strFile, TextureFormat eFormat)
		{
			Texture2D tex = new Texture2D(2, 2, eFormat, false);
			tex.LoadImage(File.ReadAllBytes(strFile));
			tex.name = Path.GetFileNameWithoutExtension(strFile);
			return tex;
		}
	}
}
