// Stand-in for UnityEngine.Texture and Texture2D: size and file bytes; a missing image is a blank one.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		internal byte[] _abyData = new byte[0];

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		// PNG size from the IHDR chunk; other data keeps the size it had.
		public bool LoadImage(byte[] data)
		{
			_abyData = data ?? new byte[0];
			if (_abyData.Length >= 24 && _abyData[1] == (byte)'P' && _abyData[2] == (byte)'N' && _abyData[3] == (byte)'G')
			{
				width = (_abyData[16] << 24) | (_abyData[17] << 16) | (_abyData[18] << 8) | _abyData[19];
				height = (_abyData[20] << 24) | (_abyData[21] << 16) | (_abyData[22] << 8) | _abyData[23];
				return true;
			}
			return false;
		}
	}
}
