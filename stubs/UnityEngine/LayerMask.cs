// Stand-in for UnityEngine.LayerMask: Unity's built-in layers, and the project's own layers numbered
// from 8 in the order they are first named.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> _listLayer = new List<string> {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", ""
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			lock (_listLayer)
			{
				int i = _listLayer.IndexOf(layerName);
				if (i < 0 && _listLayer.Count < 32)
				{
					_listLayer.Add(layerName);
					i = _listLayer.Count - 1;
				}
				return i;
			}
		}
	}
}
