// Stand-in for UnityEngine.WWW: reads file:// addresses; any other address fails as a network error would.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string _strUrl;
		readonly byte[] _abyData = new byte[0];
		readonly string _strError;
		readonly bool _bBundle;
		readonly string _strFolder;
		AssetBundle _bundle;
		readonly int _iFrameStarted = Time._iFrame;

		public WWW(string url)
		{
			_strUrl = url ?? "";
			if (!_strUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				_strError = "Could not resolve host: " + Host(_strUrl);
				return;
			}
			string strPath = Uri.UnescapeDataString(_strUrl.Substring(7));
			string strDrive = strPath.TrimStart('/');
			if (strDrive.Length > 1 && strDrive[1] == ':') strPath = strDrive;
			_bBundle = strPath.EndsWith(".unity3d", StringComparison.OrdinalIgnoreCase);
			if (File.Exists(strPath)) _abyData = File.ReadAllBytes(strPath);
			else if (_bBundle && Directory.Exists(strPath)) _strFolder = strPath;
			else if (!_bBundle) _strError = "Couldn't open file " + strPath;
		}

		static string Host(string strUrl)
		{
			int i = strUrl.IndexOf("://", StringComparison.Ordinal);
			string s = i < 0 ? strUrl : strUrl.Substring(i + 3);
			int j = s.IndexOfAny(new[] { '/', ':' });
			return j < 0 ? s : s.Substring(0, j);
		}

		// As in Unity, a download is never done in the frame that starts it.
		public bool isDone { get { return Time._iFrame > _iFrameStarted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return _strError; } }
		public byte[] bytes { get { return _abyData; } }
		public string text { get { return TextAsset.Decode(_abyData); } }

		// A bundle that is not here (or not readable here) hands out blank art, as missing art does.
		public AssetBundle assetBundle
		{
			get
			{
				if (_bBundle && (object)_bundle == null) _bundle = new AssetBundle(_strFolder);
				return _bundle;
			}
		}

		public void Dispose() { }
	}
}
