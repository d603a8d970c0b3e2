using System.Collections.Generic;
using UnityEngine;

namespace WebCache
{
	/// <summary>
	/// Fetches images by address through WWW, one fetch per file name however many objects wait
	/// for it. Each frame an entry's callback is asked to handle it; the entry is dropped once the
	/// callback has handled it or the fetch has failed.
	/// </summary>
	public class WebCacheManager
	{
		private List<WebCacheBase> _listCache = new List<WebCacheBase>();

		public void AddWebCache(string strPath, string strUrl, string strFileName, _delegateProcess process, GameObject goUser)
		{
			WebCacheBase cacheBase = _listCache.Find(item => item.filename == strFileName);
			if (null == cacheBase)
			{
				cacheBase = new WebCacheBase(strPath, strUrl, strFileName, process);
				_listCache.Add(cacheBase);
			}
			cacheBase.AddUserObject(goUser);
		}

		public void Update(MonoBehaviour owner)
		{
			foreach (WebCacheBase cacheBase in _listCache.ToArray())
			{
				cacheBase.Save();
				bool bHandled = cacheBase.delegateProcess(cacheBase);
				if (bHandled || (cacheBase.isDone && null != cacheBase.error))
				{
					cacheBase.Dispose();
					_listCache.Remove(cacheBase);
				}
			}
		}
	}
}
