/*
 * Declares a callback that takes a WebCacheBase and returns a bool.
 */
using UnityEngine;

namespace WebCache
{
	public delegate bool _delegateProcess(WebCacheBase cacheBase);

}
