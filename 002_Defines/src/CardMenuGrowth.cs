/*
 * Runs the card growth menu, which has a stat tab, a position tab and an evaluation tab for the
 * player in _stPlayer. The stat tab fills five CardMenuGrowthStat rows from GetAbCategory. The
 * position tab fills the position grid with values and lineup badges. It also prices an upgrade
 * for the selected position, whose index lives on SCard._this so it is shared with that scene.
 * Response redraws whichever tab _iSelectType names.
 */
using System.Collections.Generic;
using UnityEngine;
using Defines;

public class CardMenuGrowth : CardMenu
{
	public List<CardMenuGrowthStat>		_listCardMenuGrowthStat;
	public List<CardMenuGrowthPosition>	_listCardMenuGrowthPosition;

	public T3BaseButton		_btnCardMenuGrowthPositionUse;
	public T3DynamicFont	_dfontCardMenuGrowthPositionDP;
	public exSprite			_sprCardMenuGrowthPositionIcon;
	public exSprite			_sprCardMenuGrowthPositionSelect;

	public List<T3DynamicFont>	_listUpgradeFont;


	CardMenuEvaluation	_scrCardMenuEvaluation;

	string[]			_strStatus;
	Color				_ColorM = new Color(0.5f, 0.5f, 0.5f, 1.0f);
	Color				_ColorP = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	/// <summary>
	/// Row i of the stat list shows aiStatus[_aiAbType[i]]. For keepers, row 4 is replaced by
	/// category 5.
	/// </summary>
	int[] _aiAbType = { 0 /* 속도 */, 3 /* 슈팅 */, 2 /* 패스 */, 4 /* 드리블 */, 1 /* 수비 */};

	static int[] aiAbPosIndex = {
			2,	0,	0,	0,	1,
			5,	3,	3,	3,	4,
			8,	6,	6,	6,	7,
			11,	9,	9,	9,	10,
			14,	12,	12,	12,	13,
			-1,	-1,	15
		};

	public override void MoveIn(Defines.STPlayer stPlayer)
	{
		base.MoveIn(stPlayer);

		AMiscGame.SetGameText(_dfontTab1, 397);
		AMiscGame.SetGameText(_dfontTab2, 398);
		AMiscGame.SetGameText(_dfontTab3, 5000);
		for (int i = 0; i < _listUpgradeFont.Count; i++)
		{
			AMiscGame.SetGameText(_listUpgradeFont[i], 384);
		}
		SetStatus();
	}

	public override void MoveOut()
	{
		base.MoveOut();
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;

		switch (iTag)
		{
		// Both tabs redraw stats and reset the position selection through SetPosition(true).
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_STAT:
			ChangeTab(1);
			SetStatus();
			SetPosition(true);
			SetEvaluation(false);
			SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
			{
				string str = StringData.GetStringFromGameText(5082/*LANG*/);
				BaseScene.Toast(str, 3.0f);
			}
			break;
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION:
			ChangeTab(2);
			SetStatus();
			SetPosition(true);
			SetEvaluation(false);
			SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
			break;

		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_EVALUATION:
			{
				string str = "Comming Soon";
				BaseScene.Toast(str, 3.0f);
			}
			break;

		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_GK:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_01:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_02:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_03:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_04:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_05:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_06:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_07:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_08:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_09:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_10:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_11:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_12:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_13:
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_14:
			// Field players may pick positions 1 to 14 only, and keepers only 15. The index is the
			// tag's offset from SELECT_00.
			if (Defines.E_PLAYER_POS_AB.GK != _stPlayer.eBestPosAbType)
			{
				SelectPosition(button.iTag - (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_00);
			}
			break;
		case (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_15:
			if (Defines.E_PLAYER_POS_AB.GK == _stPlayer.eBestPosAbType)
			{
				SelectPosition(button.iTag - (int)SceneEx.UiButtonEvent.CARD_MENU_GROWTH_POSITION_SELECT_00);
			}
			break;
		}
	}

	void SelectPosition(int iSelect)
	{
		SCard._this._iCardMenuGrowthPositionSelect = iSelect;
		_sprCardMenuGrowthPositionSelect.transform.position = _listCardMenuGrowthPosition[SCard._this._iCardMenuGrowthPositionSelect].transform.position;

		int iAbPosValue = 0;
		// Each value is cut to an int before it is added to the total.
		for (int i = 0; i < _stPlayer.afPosAbValues.Length; i++)
		{
			iAbPosValue += (int)_stPlayer.afPosAbValues[i];
		}

		// An upgrade is offered only when the selected value is under 100 and the total is under
		// 700. The price comes from the Lua row whose number is the current value, column 1.
		if ((100 > _stPlayer.afPosAbValues[SCard._this._iCardMenuGrowthPositionSelect]) && (700 > iAbPosValue))
		{
			int iPrice = T3Lua.GetInt("PlayerGrowth_Pos_idx", (int)_stPlayer.afPosAbValues[SCard._this._iCardMenuGrowthPositionSelect], 1);

			_btnCardMenuGrowthPositionUse.SetCollide(true);
			_btnCardMenuGrowthPositionUse.SetImage("Images/Card/card_powerup_bt_n", "Images/Card/card_powerup_bt_p", string.Empty);

			AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, string.Format("-{0}", iPrice.ToString("n0")), _ColorP);
			_sprCardMenuGrowthPositionIcon.color = _ColorP;
			_sprCardMenuGrowthPositionIcon.Commit();
		}
		else
		{
			_btnCardMenuGrowthPositionUse.SetCollide(false);
			_btnCardMenuGrowthPositionUse.SetImage("Images/Card/card_lang_growth_stat_ok_m", "Images/Card/card_lang_growth_stat_ok_m", string.Empty);
			AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, "0", _ColorM);

			_sprCardMenuGrowthPositionIcon.color = _ColorM;
			_sprCardMenuGrowthPositionIcon.Commit();
		}
	}

	public override void Response()
	{
		// Refreshes the open tab without resetting the position selection: 1 for stats, 2 for
		// position, 3 for evaluation.
		switch (_iSelectType)
		{
		case 1: 
			SetStatus();
			break;
		case 2: 
			SetPosition(false);
			break;
		case 3: 
			SetEvaluation(false);
			break;
		}
	}

	public override void Awake ()
	{
		base.Awake();

		_strStatus = new string[6];
		// Six labels come from CARD_FRONT entries 1 to 6. Label 5 is used for the keeper row.
		for (int i = 0; i < 6; i++)
		{
			_strStatus[i] = StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", (i + 1)));
		}

		_scrCardMenuEvaluation = _goPenel3.GetComponent<CardMenuEvaluation>();
	}

	void SetStatus()
	{
		int[] aiStatus = _stPlayer.GetAbCategory();

		// At the maximum cost level every row is drawn with SetValueOff, which turns its upgrade
		// button off.
		if (_stPlayer.iMaxCostLevel <= _stPlayer.iCostLevel)
		{
			int i = 0;
			for (; i < 4; i++)
			{
				_listCardMenuGrowthStat[i].SetValueOff(_strStatus[i], aiStatus[_aiAbType[i]]);
			}

			// After the loop i is 4, so this fills the fifth row: either category _aiAbType[4] or,
			// for keepers, category 5.
			if (Defines.E_PLAYER_POS_AB.GK != _stPlayer.eBestPosAbType)
			{
				_listCardMenuGrowthStat[i].SetValueOff(_strStatus[i], aiStatus[_aiAbType[i]]);
			}
			else
			{
				_listCardMenuGrowthStat[i].SetValueOff(_strStatus[5], aiStatus[5/*GK*/]);
			}
		}
		else
		{
			int i = 0;

			for (; i < 4; i++)
			{
				_listCardMenuGrowthStat[i].SetValue(_strStatus[i], aiStatus[_aiAbType[i]]);
			}

			if (Defines.E_PLAYER_POS_AB.GK != _stPlayer.eBestPosAbType)
			{
				_listCardMenuGrowthStat[i].SetValue(_strStatus[i], aiStatus[_aiAbType[i]]);
			}
			else
			{
				_listCardMenuGrowthStat[i].SetValue(_strStatus[5], aiStatus[5/*GK*/]);
			}
		}
	}


	void SetPosition(bool bInit)
	{
		List<int> aiLineupInfo = new List<int>();

		// A formation index under 11 means the player holds a slot in that lineup. The slot is
		// turned into a grid position through aiAbPosIndex. Otherwise -1 is stored, which matches
		// no cell.
		for (Defines.E_LINEUP eLup = Defines.E_LINEUP.FIRST; eLup < Defines.E_LINEUP.MAX; eLup++)
		{
			if (11 > _stPlayer.GetTeamFormationIdx(eLup))
			{
				vsmMatchFormation.FmtFormation stFmt = SharedData.stTeamInfo.GetFmtFormation(eLup);
				int iIdx = ((int)stFmt.loc_normal[_stPlayer.GetTeamFormationIdx(eLup)].line * 5) + (int)stFmt.loc_normal[_stPlayer.GetTeamFormationIdx(eLup)].seq;

				aiLineupInfo.Add(aiAbPosIndex[iIdx]);
			}
			else
			{
				aiLineupInfo.Add(-1);
			}
		}

		Color clr = _stPlayer.GetPosAbColor();
		for (int i = 0; i < _listCardMenuGrowthPosition.Count; i++)
		{
			// Reads entries 0 to 2, so the E_LINEUP range must give at least three lineups.
			_listCardMenuGrowthPosition[i].SetValue(i, _stPlayer.afPosAbValues[i], clr, aiLineupInfo[0], aiLineupInfo[1], aiLineupInfo[2]);
		}

		// On init the selection resets to 15 for keepers and 0 for everyone else, and the marker
		// takes the position color.
		if (bInit)
		{
			if (Defines.E_PLAYER_POS_AB.GK == _stPlayer.eBestPosAbType)
			{
				SCard._this._iCardMenuGrowthPositionSelect = 15;
			}
			else
			{
				SCard._this._iCardMenuGrowthPositionSelect = 0;
			}

			_sprCardMenuGrowthPositionSelect.color = clr;
			_sprCardMenuGrowthPositionSelect.Commit();
			_sprCardMenuGrowthPositionSelect.transform.position = _listCardMenuGrowthPosition[SCard._this._iCardMenuGrowthPositionSelect].transform.position;
		}

		int iAbPosValue = 0;
		for (int i = 0; i < _stPlayer.afPosAbValues.Length; i++)
		{
			iAbPosValue += (int)_stPlayer.afPosAbValues[i];
		}

		// Uses the same price and enable rule as SelectPosition.
		if ((100 > _stPlayer.afPosAbValues[SCard._this._iCardMenuGrowthPositionSelect]) && (700 > iAbPosValue))
		{
			int iPrice = T3Lua.GetInt("PlayerGrowth_Pos_idx", (int)_stPlayer.afPosAbValues[SCard._this._iCardMenuGrowthPositionSelect], 1);

			_btnCardMenuGrowthPositionUse.SetCollide(true);
			_btnCardMenuGrowthPositionUse.SetImage("Images/Card/card_powerup_bt_n", "Images/Card/card_powerup_bt_p", string.Empty);

			AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, string.Format("-{0}", iPrice.ToString("n0")), _ColorP);
			_sprCardMenuGrowthPositionIcon.color = _ColorP;
			_sprCardMenuGrowthPositionIcon.Commit();
		}
		else
		{
			_btnCardMenuGrowthPositionUse.SetCollide(false);
			_btnCardMenuGrowthPositionUse.SetImage("Images/Card/card_lang_growth_stat_ok_m", "Images/Card/card_lang_growth_stat_ok_m", string.Empty);
			AMisc.SetTextDynamic(_dfontCardMenuGrowthPositionDP, "0", _ColorM);

			_sprCardMenuGrowthPositionIcon.color = _ColorM;
			_sprCardMenuGrowthPositionIcon.Commit();
		}
	}

	void SetEvaluation(bool bInit)
	{
		_scrCardMenuEvaluation.SetEvaluation(bInit, _stPlayer);
	}
}
