using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace WebCache
{
	/// <summary>
	/// One image being fetched by address, with the objects waiting for it. Once fetched it is
	/// kept as a file (path/filename), where the waiting objects' callbacks load it from.
	/// </summary>
	public class WebCacheBase
	{
		public string path;
		public string filename;
		public _delegateProcess delegateProcess;

		private WWW _www;
		private List<object> _listUserObject = new List<object>();
		private bool _bSaved;

		public WebCacheBase(string strPath, string strUrl, string strFileName, _delegateProcess process)
		{
			path = strPath;
			filename = strFileName;
			delegateProcess = process;
			_www = new WWW(strUrl);
		}

		public bool isDone
		{
			get { return _www.isDone && (_bSaved || null != _www.error); }
		}

		public string error
		{
			get { return _www.isDone ? _www.error : null; }
		}

		public void AddUserObject(object obj)
		{
			_listUserObject.Add(obj);
		}

		public object[] GetUserObjects()
		{
			return _listUserObject.ToArray();
		}

		/// <summary>Stores the fetched bytes once they have arrived.</summary>
		public void Save()
		{
			if (_bSaved || !_www.isDone || null != _www.error)
			{ return; }

			Directory.CreateDirectory(path);
			File.WriteAllBytes(Path.Combine(path, filename), _www.bytes);
			_bSaved = true;
		}

		public void Dispose()
		{
			_www.Dispose();
		}
	}
}
