// Stand-in for ex2D's exAtlas: a blank atlas that holds the sprite names the code asks it for.
using System.Collections.Generic;

namespace ex2D
{
	public class exAtlas
	{
		public string name = "";
		List<string> _listName = new List<string>();

		public int GetIndexByName(string strName)
		{
			int iIndex = _listName.IndexOf(strName);
			if (iIndex < 0)
			{
				_listName.Add(strName);
				iIndex = _listName.Count - 1;
			}
			return iIndex;
		}

		public string GetNameByIndex(int iIndex)
		{
			return 0 <= iIndex && iIndex < _listName.Count ? _listName[iIndex] : null;
		}
	}
}
