using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bench places (formation slots 11..17) shown while a substitute is selected; they carry
/// index -1, so a tap on one only clears the selection.
/// </summary>
public class SquadFieldMoveSub : SquadFieldMove
{
	protected override int GetCellCount()		{ return vsmMatchFormation.FMT_MAX_NUM_SUBST; }
	protected override int GetCellIndex(int i)	{ return -1; }

	// Same places as SquadFieldUtil's bench: slot 11 at column 2 row 2, the others three wide.
	protected override Vector3 GetCellPosition(int i)
	{
		int iX = 0 == i ? 2 : (i - 1) % 3;
		int iY = 0 == i ? 2 : (i - 1) / 3;
		return new Vector3(295f + 93f * iX, -50f - 95f * iY, -5f);
	}

	protected override bool IsTarget(SquadFieldMoveBtn scrBtn, SquadField.STSquadFieldPlayer stSelect, List<SquadField.STSquadFieldPlayer> listPlayerField)
	{
		if (stSelect._iTeamFormatIdx < 11)
			return false;
		int i = _listMoveBtn.IndexOf(scrBtn);
		return null == listPlayerField.Find(row => row._iTeamFormatIdx == 11 + i);
	}
}
