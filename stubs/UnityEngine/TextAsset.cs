// Stand-in for UnityEngine.TextAsset: a data file's text and bytes.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] _abyData;

		internal TextAsset(string name, byte[] data)
		{
			this.name = name;
			_abyData = data ?? new byte[0];
		}

		public byte[] bytes { get { return _abyData; } }

		public string text { get { return Decode(_abyData); } }

		internal static string Decode(byte[] data)
		{
			string s = Encoding.UTF8.GetString(data ?? new byte[0]);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}

		public override string ToString() { return text; }
	}
}
