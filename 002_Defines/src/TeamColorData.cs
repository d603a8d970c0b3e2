using System.Collections.Generic;
using Defines;

/// <summary>
/// Ability bonuses of each team colour, from the Lua table TeamColor (row = colour, one column
/// per E_PLAYER_AB_TYPE). A category's bonus is the sum of its four abilities.
/// </summary>
public class TeamColorData
{
	public class STTeamColorDataSheet
	{
		public Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int> _dicEffect = new Dictionary<E_PLAYER_AB_TYPE_CATEGORY, int>();
		public Dictionary<E_PLAYER_AB_TYPE, int> _dicEffectSub = new Dictionary<E_PLAYER_AB_TYPE, int>();
	}

	private Dictionary<int, STTeamColorDataSheet> _dicSheet = new Dictionary<int, STTeamColorDataSheet>();

	public void Load()
	{
		_dicSheet.Clear();
		int iCount = T3Lua.GetInt("TeamColor_count");
		for (int iColor = 0; iColor < iCount; iColor++)
		{
			STTeamColorDataSheet stSheet = new STTeamColorDataSheet();
			for (E_PLAYER_AB_TYPE eType = E_PLAYER_AB_TYPE.OFF_SHOOT; eType < E_PLAYER_AB_TYPE.END; eType++)
			{
				int iValue = T3Lua.GetInt("TeamColor", iColor, (int)eType);
				E_PLAYER_AB_TYPE_CATEGORY eCategory = (E_PLAYER_AB_TYPE_CATEGORY)((int)eType / 4);
				stSheet._dicEffectSub[eType] = iValue;
				stSheet._dicEffect[eCategory] = (stSheet._dicEffect.ContainsKey(eCategory) ? stSheet._dicEffect[eCategory] : 0) + iValue;
			}
			_dicSheet[iColor] = stSheet;
		}
	}

	public STTeamColorDataSheet GetTeamColorDataSheet(int iTeamColor)
	{
		return _dicSheet.ContainsKey(iTeamColor) ? _dicSheet[iTeamColor] : null;
	}
}
