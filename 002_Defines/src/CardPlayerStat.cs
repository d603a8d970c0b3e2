/*
 * Fills a player card's stat panel: name, nation flag, position icon, category and detail ability
 * text, and two hexagon graphs. Each SetPlayerStat overload copies the player's 24 base, bonus and
 * buff values into three dictionaries and adds equipment set and team-color bonuses to the bonus
 * one. It then passes all three to SetStat, to SetStatGK or SetStatDef, and to SetGraph, which sum
 * groups of four abilities and format them with GetStatValue or GetGraphValue. Labels come from
 * game text that InitStatString parses once, and it must run before anything reads the label
 * dictionaries. Between calls for the same player, the component keeps the last base values, so a
 * changed value is briefly highlighted by SetStatEffect.
 */
using UnityEngine;
using Defines;
using System.Collections.Generic;

/// <summary>
/// Public widget fields are assigned on the Unity component. The stat lists are indexed by the
/// integer value of the ability or category enum, so their order must follow the enum order.
/// </summary>
public class CardPlayerStat : MonoBehaviour {
	public exSprite		_sprCountry;
	public exSprite		_sprPosition;
	public T3DynamicFont	_dfontPlayerName;
	public exSprite		_sprEffect;

	/// <summary>
	/// Indexed by the int value of E_PLAYER_AB_TYPE_CATEGORY. If a list is shorter than an index,
	/// that category is simply not drawn.
	/// </summary>
	public List<T3DynamicFont>	_listCategoryKey;
	public List<T3DynamicFont>	_listCategoryValue;

	/// <summary>
	/// Indexed by the int value of E_PLAYER_AB_TYPE. Goalkeeper detail values reuse the DEF_ slots,
	/// so no separate GK slots are read.
	/// </summary>
	public List<T3DynamicFont>	_listStatKey;
	public List<T3DynamicFont>	_listStatValue;

	/// <summary>
	/// _hexGraph draws the base category sums and _hexGraphPlus draws the sums with bonus and buff
	/// added. Both use the order Off, Tec, GK, Def, Men, Phy.
	/// </summary>
	public HexGraph		_hexGraph;
	public HexGraph		_hexGraphPlus;
	/// <summary>
	/// SetGraph writes Off to slot 0, Def to 1, Phy to 2, Tec to 3, Men to 4 and GK to 5, so this
	/// list needs at least six entries.
	/// </summary>
	public List<T3DynamicFont>	_listGraph;

	/// <summary>
	/// Snapshot of the last shown base values, keyed 0 to 23, for the player in
	/// _ui64EffectPlayerID. When it is null or empty there is nothing to compare against, so no
	/// highlight is chosen.
	/// </summary>
	public Dictionary<int, int> _dicStat;

	/// <summary>
	/// -1 means no highlight. Any other value is the first ability index whose base value changed
	/// since the previous call for the same player.
	/// </summary>
	int						_iEffectIndex			=-1;
	ulong					_ui64EffectPlayerID		=0;

	// 스탯 텍스트.
	Dictionary<E_PLAYER_AB_TYPE_CATEGORY, string>	_dicStatStringMain	=null;
	/// <summary>
	/// InitStatString builds both label maps together. They stay null until the first SetPlayerStat
	/// call.
	/// </summary>
	Dictionary<E_PLAYER_AB_TYPE, string>			_dicStatStringSub	=null;

	// 선수 스탯 출력.
	public void SetPlayerStat(STPlayer stPlayer, E_LINEUP eLineup) {
		// Hide any highlight left from a previous call before redrawing.
		if(null!=_sprEffect)	_sprEffect.gameObject.SetActive(false);

		// A different player invalidates the snapshot, so switching cards never flashes a
		// highlight for values that belonged to someone else.
		if(_ui64EffectPlayerID!=stPlayer.ui64PlayerID) {
			_ui64EffectPlayerID	=stPlayer.ui64PlayerID;
			_dicStat			=null;
		}
		// A player ID of 0 always drops the snapshot, so such a card is never compared or
		// highlighted, even on repeated calls.
		if(stPlayer.ui64PlayerID==0)	_dicStat	=null;

		AMisc.SetTextDynamic(_dfontPlayerName, stPlayer.GetPlayerName());

		//	국적.
		if(100001==stPlayer.iLicenseNumber || 100002==stPlayer.iLicenseNumber)		// 유니폼/엠블럼.
			AMisc.SetImage(_sprCountry, AMiscGame._texTrans);
		else {
			// Only the listed nation IDs have a flag image, and any other ID shows the transparent
			// texture. The ID is zero-padded to two digits, so 6 becomes nation_06 and 1001 stays
			// 1001.
			int		iItemNation		=(int)stPlayer.ePlayerNationID;
			switch(iItemNation) {
			case 1: case 2: case 3: case 4: case 5:		// 아시아(아프리카)
			case 6:						// 유럽
			case 9: case 10: case 11:			// 아메리카
			case 1001: case 1002:				// 오세아니아
				AMisc.SetImage(_sprCountry.gameObject, string.Format("Images/ClubInfo/clubinfo_nation_{0:00}", iItemNation));
				break;
			default:
				AMisc.SetImage(_sprCountry, AMiscGame._texTrans);
				break;
			}
		}

		// 포지션.
		AMisc.SetImage(_sprPosition, string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()));

		// 장비강화(강화, 각인), 강화(1~10),강화버프(11~14)의 수치 합계를 구해온다.
		Dictionary<E_PLAYER_AB_TYPE, int>	dicStat			=new Dictionary<E_PLAYER_AB_TYPE, int>();
		// Each of these loops assumes the player's value arrays have at least 24 entries, and
		// casts the index straight to E_PLAYER_AB_TYPE.
		for(int i=0; i<24; ++i) {
			dicStat[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValues[i];
		}

		// dicStatPlus starts from the enchant values and collects every later bonus. It becomes
		// the red (+n) part of the display.
		Dictionary<E_PLAYER_AB_TYPE, int>	dicStatPlus		=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStatPlus[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValuesEnchant[i];
		}

		// Buff values stay in their own dictionary because whether they are shown depends on the
		// season check.
		Dictionary<E_PLAYER_AB_TYPE, int>	dicStatBuff		=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStatBuff[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValuesBuff[i];
		}

		// 장비 세트 효과.
		for(int i=0; i<4; ++i) {
			// aiEvaluation is read as four triples, and only the second and third entry of each
			// are used: the ability type and the amount. For i=2 the code reads indices 7 and 8,
			// and adds aiEvaluation[8] to the ability named by aiEvaluation[7] only when that
			// amount is positive. Indices up to 11 are read, so the array needs 12 entries.
			int iSetIndex=i*3;
			if(0<stPlayer.aiEvaluation[iSetIndex+2]) {
				dicStatPlus[(E_PLAYER_AB_TYPE)stPlayer.aiEvaluation[iSetIndex+1]]+=stPlayer.aiEvaluation[iSetIndex+2];
			}
		}
		//----------------------------------------------------------------

		// 팀컬러 선수 능력치
		switch(eLineup) {
		case E_LINEUP.FIRST :
			// A formation index of 100 skips the team-color bonus. FIRST and SECOND read their
			// per-lineup arrays directly, THIRD asks GetAbValueTeamColor, and any other lineup
			// adds nothing.
			if(stPlayer.GetTeamFormationIdx(eLineup)!=100) {
				for(int i=0; i<24; ++i) {
					dicStatPlus[(E_PLAYER_AB_TYPE)i]+=stPlayer.aiAbValuesFirstTeamColor[i];
				}
			}
			break;
		case E_LINEUP.SECOND :
			if(stPlayer.GetTeamFormationIdx(eLineup)!=100) {
				for(int i=0; i<24; ++i) {
					dicStatPlus[(E_PLAYER_AB_TYPE)i]+=stPlayer.aiAbValuesSecondTeamColor[i];
				}
			}
			break;
		case E_LINEUP.THIRD :
			if(stPlayer.GetTeamFormationIdx(eLineup)!=100) {
				for(int i=0; i<24; ++i) {
					dicStatPlus[(E_PLAYER_AB_TYPE)i]+=stPlayer.GetAbValueTeamColor(eLineup)[i];
				}
			}
			break;
		default :
			break;
		}

		// Labels must exist before SetStat and SetGraph look them up. SetGraph indexes
		// _dicStatStringMain directly and would throw if this had not run.
		InitStatString();

		// 시즌버프(0) 현재 시즌 표시.
		int	iPlayerSeaonId	=stPlayer.iBuffSeasonID;
		int	iTeamSeaonId	=SharedData.stTeamInfo.iSeasonID;
		// Worked example: a player buff season of 5 and a team season of 5 give 1, which passes
		// the greater-than-zero test in GetStatValue. A player season of 4 gives 0, which hides
		// the buff while the season check is on. This overload always passes true for the check.
		int iBuffSeason		=iPlayerSeaonId-iTeamSeaonId+1;
		SetStat(dicStat, dicStatPlus, dicStatBuff, true, iBuffSeason);

		// Goalkeepers have their GK values drawn into the defence slots, and every other player
		// gets their own defence values, so both paths write the same widgets.
		if (stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK) {
			SetStatGK(dicStat, dicStatPlus, dicStatBuff, true, iBuffSeason);
		}
		else {
			SetStatDef(dicStat, dicStatPlus, dicStatBuff, true, iBuffSeason);
		}

		SetGraph(dicStat, dicStatPlus, dicStatBuff, true, iBuffSeason);

		// This must run before the snapshot is overwritten below. It compares the previous base
		// values with the new ones and keeps the first index that differs; for example, an old 60
		// and a new 61 at index 5 sets 5. Only base values count, so bonus or buff changes never
		// trigger the highlight.
		if(null!=_dicStat && 0<_dicStat.Count) {
			_iEffectIndex=-1;
			for(int i=0; i<24; ++i) {
				if(_dicStat[i]!=stPlayer.aiAbValues[i]) {
					_iEffectIndex	=i;
					break;
				}
			}
		}

		// Refresh the snapshot so the next call for the same player compares against what is shown
		// now.
		if(null==_dicStat)	_dicStat	=new Dictionary<int, int>();
		for(int i=0; i<24; ++i) {
			_dicStat[i]	=stPlayer.aiAbValues[i];
		}

		// The highlight is shown only after the snapshot update, because SetStatEffect reads just
		// _iEffectIndex.
		if(_iEffectIndex!=-1) {
			SetStatEffect();
		}
	}

	/// <summary>
	/// 옵션 플래그 추가
	/// </summary>
	/// <param name="stPlayer"></param>
	/// <param name="eLineup"></param>
	/// <param name="bBuffSeasonCheck">현재 시즌일 때만 시즌 버프를 표시할지 여부</param>
	public void SetPlayerStat(STPlayer stPlayer, E_LINEUP eLineup, bool bBuffSeasonCheck) {
		// Same flow as the first overload, but the caller chooses whether buffs depend on the
		// current season. A player ID of 0 does not clear the snapshot here.
		if(null!=_sprEffect)	_sprEffect.gameObject.SetActive(false);

		if(_ui64EffectPlayerID!=stPlayer.ui64PlayerID) {
			_ui64EffectPlayerID	=stPlayer.ui64PlayerID;
			_dicStat			=null;
		}

		AMisc.SetTextDynamic(_dfontPlayerName, stPlayer.GetPlayerName());

		//	국적.
		if (100001==stPlayer.iLicenseNumber || 100002==stPlayer.iLicenseNumber )		// 유니폼/엠블럼.
			AMisc.SetImage(_sprCountry, AMiscGame._texTrans);
		else {
			int		iItemNation		=(int)stPlayer.ePlayerNationID;
			switch(iItemNation) {
			case 1: case 2: case 3: case 4: case 5:		// 아시아(아프리카)
			case 6:						// 유럽
			case 9: case 10: case 11:			// 아메리카
			case 1001: case 1002:				// 오세아니아
				AMisc.SetImage(_sprCountry.gameObject, string.Format("Images/ClubInfo/clubinfo_nation_{0:00}", iItemNation));
				break;
			default:
				AMisc.SetImage(_sprCountry, AMiscGame._texTrans);
				break;
			}
		}

		// 포지션.
		AMisc.SetImage(_sprPosition, string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()));

		Dictionary<E_PLAYER_AB_TYPE, int>	dicStat			=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStat[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValues[i];
		}

		// 장비강화(강화, 각인),강화(1~10),강화버프(11~14)
		Dictionary<E_PLAYER_AB_TYPE, int>	dicStatPlus		=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStatPlus[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValuesEnchant[i];
		}

		Dictionary<E_PLAYER_AB_TYPE, int>	dicStatBuff		=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStatBuff[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValuesBuff[i];
		}

		// 장비 세트 효과.
		for(int i=0; i<4; ++i) {
			int iSetIndex=i*3;
			if(0<stPlayer.aiEvaluation[iSetIndex+2]) {
				dicStatPlus[(E_PLAYER_AB_TYPE)stPlayer.aiEvaluation[iSetIndex+1]]+=stPlayer.aiEvaluation[iSetIndex+2];
			}
		}

		//----------------------------------------------------------------
		if(eLineup != E_LINEUP.NONE) {		// 팀컬러 능력치 계산
			// 팀컬러 선수 능력치
			if(stPlayer.GetTeamFormationIdx(eLineup)!=100) {		// 팀 포메이션일때만 팀컬러 능력치 표시
				// Any lineup other than NONE takes its team-color values from GetAbValueTeamColor,
				// unless the formation index is 100.
				int[] aTeamColor = stPlayer.GetAbValueTeamColor (eLineup);
				for (int i = 0; i < 24; ++i) {
					dicStatPlus [(E_PLAYER_AB_TYPE)i] += aTeamColor [i];
				}
			}
		}

		InitStatString();

		// 시즌버프(0) 현재 시즌 표시.
		int	iPlayerSeaonId	=stPlayer.iBuffSeasonID;
		int iTeamSeaonId	=SharedData.stTeamInfo.iSeasonID;
		int iBuffSeason		=iPlayerSeaonId-iTeamSeaonId+1;

		// bBuffSeasonCheck is passed on unchanged, so false shows any positive buff whatever
		// iBuffSeason is.
		SetStat(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);

		if (stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK) {
			SetStatGK(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);
		}
		else {
			SetStatDef(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);
		}

		SetGraph(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);

		if(null!=_dicStat && 0<_dicStat.Count) {
			_iEffectIndex=-1;
			for(int i=0; i<24; ++i) {
				if(_dicStat[i]!=stPlayer.aiAbValues[i]) {
					_iEffectIndex	=i;
					break;
				}
			}
		}

		if(null==_dicStat)	_dicStat	=new Dictionary<int, int>();
		for(int i=0; i<24; ++i) {
			_dicStat[i]	=stPlayer.aiAbValues[i];	// 그대로 출력함
		}

		if(_iEffectIndex!=-1) {
			SetStatEffect();
		}
	}

	/// <summary>
	/// This variant is driven by a team-color ID instead of a lineup, and the bonus comes from that
	/// ID's team-color data sheet. Like the second overload, it does not clear the snapshot for
	/// player ID 0.
	/// </summary>
	public void SetPlayerStat(STPlayer stPlayer, int iTeamColor1, bool bBuffSeasonCheck) {
		if(null!=_sprEffect)	_sprEffect.gameObject.SetActive(false);

		if(_ui64EffectPlayerID!=stPlayer.ui64PlayerID) {
			_ui64EffectPlayerID	=stPlayer.ui64PlayerID;
			_dicStat			=null;
		}

		AMisc.SetTextDynamic(_dfontPlayerName, stPlayer.GetPlayerName());

		//	국적.
		if(100001==stPlayer.iLicenseNumber || 100002==stPlayer.iLicenseNumber)		// 유니폼/엠블럼.
			AMisc.SetImage(_sprCountry, AMiscGame._texTrans);
		else {
			int		iItemNation		=(int)stPlayer.ePlayerNationID;
			switch(iItemNation) {
			case 1: case 2: case 3: case 4: case 5:		// 아시아(아프리카)
			case 6:						// 유럽
			case 9: case 10: case 11:			// 아메리카
			case 1001: case 1002:				// 오세아니아
				AMisc.SetImage(_sprCountry.gameObject, string.Format("Images/ClubInfo/clubinfo_nation_{0:00}", iItemNation));
				break;
			default:
				AMisc.SetImage(_sprCountry, AMiscGame._texTrans);
				break;
			}
		}

		// 포지션.
		AMisc.SetImage(_sprPosition, string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()));

		Dictionary<E_PLAYER_AB_TYPE, int>	dicStat			=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStat[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValues[i];
		}

		// 장비강화(강화, 각인),강화(1~10),강화버프(11~14)
		Dictionary<E_PLAYER_AB_TYPE, int>	dicStatPlus		=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStatPlus[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValuesEnchant[i];
		}

		Dictionary<E_PLAYER_AB_TYPE, int>	dicStatBuff		=new Dictionary<E_PLAYER_AB_TYPE, int>();
		for(int i=0; i<24; ++i) {
			dicStatBuff[(E_PLAYER_AB_TYPE)i]	=stPlayer.aiAbValuesBuff[i];
		}

		// 장비 세트 효과.
		for(int i=0; i<4; ++i) {
			int iSetIndex=i*3;
			if(0<stPlayer.aiEvaluation[iSetIndex+2]) {
				dicStatPlus[(E_PLAYER_AB_TYPE)stPlayer.aiEvaluation[iSetIndex+1]]+=stPlayer.aiEvaluation[iSetIndex+2];
			}
		}

		//----------------------------------------------------------------
		if(3!=iTeamColor1) {
			TeamColorData.STTeamColorDataSheet	stTeamColorData	=OcfVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iTeamColor1);
			if(null!=stTeamColorData) {
				for(int i=0; i<24; ++i) {
					dicStatPlus[(E_PLAYER_AB_TYPE)i]+=stTeamColorData._dicEffectSub[(E_PLAYER_AB_TYPE)i];
				}
			}
		}

		// Whenever HomeFriends._this is non-null, the second-team-color array is added on top of
		// the sheet bonus, so both can apply to the same stat.
		if(null!=HomeFriends._this) {
			for(int i=0; i<24; ++i) {
				dicStatPlus[(E_PLAYER_AB_TYPE)i]+=stPlayer.aiAbValuesSecondTeamColor[i];
			}
		}

		InitStatString();

		// 시즌버프(0) 현재 시즌 표시.
		int	iPlayerSeaonId	=stPlayer.iBuffSeasonID;
		int iTeamSeaonId	=SharedData.stTeamInfo.iSeasonID;
		int iBuffSeason		=iPlayerSeaonId-iTeamSeaonId+1;
		SetStat(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);

		if (stPlayer.eBestPosAbType == E_PLAYER_POS_AB.GK) {
			SetStatGK(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);
		}
		else {
			SetStatDef(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);
		}

		SetGraph(dicStat, dicStatPlus, dicStatBuff, bBuffSeasonCheck, iBuffSeason);

		if(null!=_dicStat && 0<_dicStat.Count) {
			_iEffectIndex=-1;
			for(int i=0; i<24; ++i) {
				if(_dicStat[i]!=stPlayer.aiAbValues[i]) {
					_iEffectIndex	=i;
					break;
				}
			}
		}

		if(null==_dicStat)	_dicStat	=new Dictionary<int, int>();
		for(int i=0; i<24; ++i) {
			_dicStat[i]	=stPlayer.aiAbValues[i];	// 그대로 출력함
		}

		if(_iEffectIndex!=-1) {
			SetStatEffect();
		}
	}

	/// <summary>
	/// Shows or hides both graphs together. The dictionary overload of SetGraph turns them back on
	/// every time it runs.
	/// </summary>
	public void SetGraph(bool bActive) {
		_hexGraph.gameObject.SetActive(bActive);
		_hexGraphPlus.gameObject.SetActive(bActive);
	}

	//================================================================================
	// 스탯 출력.
	//================================================================================
	void SetStat(Dictionary<E_PLAYER_AB_TYPE, int> dicStat, Dictionary<E_PLAYER_AB_TYPE, int> dicStatPlus, Dictionary<E_PLAYER_AB_TYPE, int> dicStatBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		//	// 공격.
		SetStat(
			E_PLAYER_AB_TYPE_CATEGORY.OFF,
			E_PLAYER_AB_TYPE_CATEGORY.OFF,
			dicStat[E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStat[E_PLAYER_AB_TYPE.OFF_PASS]+dicStat[E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStat[E_PLAYER_AB_TYPE.OFF_FINISH],
			dicStatPlus[E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStatPlus[E_PLAYER_AB_TYPE.OFF_PASS]+dicStatPlus[E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStatPlus[E_PLAYER_AB_TYPE.OFF_FINISH],
			dicStatBuff[E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStatBuff[E_PLAYER_AB_TYPE.OFF_PASS]+dicStatBuff[E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStatBuff[E_PLAYER_AB_TYPE.OFF_FINISH],
			bBuffSeasonCheck,
			iBuffSeason
		);
		// 공격 상세.
		for(int i=(int)E_PLAYER_AB_TYPE.OFF_SHOOT; i<=(int)E_PLAYER_AB_TYPE.OFF_FINISH; ++i) {
			// The category row above sums the same four abilities that this loop draws one by one;
			// for example, 70+65+80+75 gives 290. The loop relies on the four detail enum values
			// being consecutive from the first named to the last named.
			SetStat((E_PLAYER_AB_TYPE)i, (E_PLAYER_AB_TYPE)i, dicStat[(E_PLAYER_AB_TYPE)i], dicStatPlus[(E_PLAYER_AB_TYPE)i], dicStatBuff[(E_PLAYER_AB_TYPE)i], bBuffSeasonCheck, iBuffSeason);
		}

		// 체력.
		SetStat(
			E_PLAYER_AB_TYPE_CATEGORY.PHY,
			E_PLAYER_AB_TYPE_CATEGORY.PHY,
			dicStat[E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStat[E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStat[E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStat[E_PLAYER_AB_TYPE.PHY_STRENGTH],
			dicStatPlus[E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStatPlus[E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStatPlus[E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStatPlus[E_PLAYER_AB_TYPE.PHY_STRENGTH],
			dicStatBuff[E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStatBuff[E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStatBuff[E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStatBuff[E_PLAYER_AB_TYPE.PHY_STRENGTH],
			bBuffSeasonCheck,
			iBuffSeason
		);
		// 체력 상세.
		for(int i=(int)E_PLAYER_AB_TYPE.PHY_VELOCITY; i<=(int)E_PLAYER_AB_TYPE.PHY_STRENGTH; ++i) {
			SetStat((E_PLAYER_AB_TYPE)i, (E_PLAYER_AB_TYPE)i, dicStat[(E_PLAYER_AB_TYPE)i], dicStatPlus[(E_PLAYER_AB_TYPE)i], dicStatBuff[(E_PLAYER_AB_TYPE)i], bBuffSeasonCheck, iBuffSeason);
		}

		// 기술.
		SetStat(
			E_PLAYER_AB_TYPE_CATEGORY.TEC,
			E_PLAYER_AB_TYPE_CATEGORY.TEC,
			dicStat[E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStat[E_PLAYER_AB_TYPE.TEC_HEADING]+dicStat[E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStat[E_PLAYER_AB_TYPE.TEC_CROSS],
			dicStatPlus[E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStatPlus[E_PLAYER_AB_TYPE.TEC_HEADING]+dicStatPlus[E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStatPlus[E_PLAYER_AB_TYPE.TEC_CROSS],
			dicStatBuff[E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStatBuff[E_PLAYER_AB_TYPE.TEC_HEADING]+dicStatBuff[E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStatBuff[E_PLAYER_AB_TYPE.TEC_CROSS],
			bBuffSeasonCheck,
			iBuffSeason
		);
		// 기술 상세.
		for(int i=(int)E_PLAYER_AB_TYPE.TEC_DRIBBLE; i<=(int)E_PLAYER_AB_TYPE.TEC_CROSS; ++i) {
			SetStat((E_PLAYER_AB_TYPE)i, (E_PLAYER_AB_TYPE)i, dicStat[(E_PLAYER_AB_TYPE)i], dicStatPlus[(E_PLAYER_AB_TYPE)i], dicStatBuff[(E_PLAYER_AB_TYPE)i], bBuffSeasonCheck, iBuffSeason);
		}

		// 정신력.
		SetStat(
			E_PLAYER_AB_TYPE_CATEGORY.MEN,
			E_PLAYER_AB_TYPE_CATEGORY.MEN,
			dicStat[E_PLAYER_AB_TYPE.MEN_DECISION]+dicStat[E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStat[E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStat[E_PLAYER_AB_TYPE.MEN_LEADERSHIP],
			dicStatPlus[E_PLAYER_AB_TYPE.MEN_DECISION]+dicStatPlus[E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStatPlus[E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStatPlus[E_PLAYER_AB_TYPE.MEN_LEADERSHIP],
			dicStatBuff[E_PLAYER_AB_TYPE.MEN_DECISION]+dicStatBuff[E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStatBuff[E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStatBuff[E_PLAYER_AB_TYPE.MEN_LEADERSHIP],
			bBuffSeasonCheck,
			iBuffSeason
		);
		// 정신력 상세.
		for(int i=(int)E_PLAYER_AB_TYPE.MEN_DECISION; i<=(int)E_PLAYER_AB_TYPE.MEN_LEADERSHIP; ++i) {
			// Defence is not drawn here. SetStatDef or SetStatGK fills it next, depending on the
			// player's best position.
			SetStat((E_PLAYER_AB_TYPE)i, (E_PLAYER_AB_TYPE)i, dicStat[(E_PLAYER_AB_TYPE)i], dicStatPlus[(E_PLAYER_AB_TYPE)i], dicStatBuff[(E_PLAYER_AB_TYPE)i], bBuffSeasonCheck, iBuffSeason);
		}
	}

	/// <summary>
	/// Draws the defence category and its four detail rows from the player's own defence values.
	/// </summary>
	void SetStatDef(Dictionary<E_PLAYER_AB_TYPE, int> dicStat, Dictionary<E_PLAYER_AB_TYPE, int> dicStatPlus, Dictionary<E_PLAYER_AB_TYPE, int> dicStatBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		// 수비.
		SetStat(
			E_PLAYER_AB_TYPE_CATEGORY.DEF,
			E_PLAYER_AB_TYPE_CATEGORY.DEF,
			dicStat[E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStat[E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStat[E_PLAYER_AB_TYPE.DEF_MARKING]+dicStat[E_PLAYER_AB_TYPE.DEF_CONCENTRATION],
			dicStatPlus[E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStatPlus[E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStatPlus[E_PLAYER_AB_TYPE.DEF_MARKING]+dicStatPlus[E_PLAYER_AB_TYPE.DEF_CONCENTRATION],
			dicStatBuff[E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStatBuff[E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStatBuff[E_PLAYER_AB_TYPE.DEF_MARKING]+dicStatBuff[E_PLAYER_AB_TYPE.DEF_CONCENTRATION],
			bBuffSeasonCheck,
			iBuffSeason
		);
		// 수비 상세.
		for(int i=(int)E_PLAYER_AB_TYPE.DEF_TACKLE; i<=(int)E_PLAYER_AB_TYPE.DEF_CONCENTRATION; ++i) {
			SetStat((E_PLAYER_AB_TYPE)i, (E_PLAYER_AB_TYPE)i, dicStat[(E_PLAYER_AB_TYPE)i], dicStatPlus[(E_PLAYER_AB_TYPE)i], dicStatBuff[(E_PLAYER_AB_TYPE)i], bBuffSeasonCheck, iBuffSeason);
		}
	}

	/// <summary>
	/// Draws goalkeeping into the defence widgets. The category slot stays DEF but takes the GK
	/// label, and each GK ability goes into the DEF detail slot at the same position, so
	/// GK_HANDLING lands in the DEF_TACKLE slot with its own label.
	/// </summary>
	void SetStatGK(Dictionary<E_PLAYER_AB_TYPE, int> dicStat, Dictionary<E_PLAYER_AB_TYPE, int> dicStatPlus, Dictionary<E_PLAYER_AB_TYPE, int> dicStatBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		// 수비 > GK
		SetStat(
			E_PLAYER_AB_TYPE_CATEGORY.DEF,
			E_PLAYER_AB_TYPE_CATEGORY.GK,
			dicStat[E_PLAYER_AB_TYPE.GK_HANDLING]+dicStat[E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStat[E_PLAYER_AB_TYPE.GK_REFLEX]+dicStat[E_PLAYER_AB_TYPE.GK_GOALKICK],
			dicStatPlus[E_PLAYER_AB_TYPE.GK_HANDLING]+dicStatPlus[E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStatPlus[E_PLAYER_AB_TYPE.GK_REFLEX]+dicStatPlus[E_PLAYER_AB_TYPE.GK_GOALKICK],
			dicStatBuff[E_PLAYER_AB_TYPE.GK_HANDLING]+dicStatBuff[E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStatBuff[E_PLAYER_AB_TYPE.GK_REFLEX]+dicStatBuff[E_PLAYER_AB_TYPE.GK_GOALKICK],
			bBuffSeasonCheck,
			iBuffSeason
		);
		// 수비 > GK > 상세.
		SetStat(E_PLAYER_AB_TYPE.DEF_TACKLE, E_PLAYER_AB_TYPE.GK_HANDLING, dicStat[E_PLAYER_AB_TYPE.GK_HANDLING], dicStatPlus[E_PLAYER_AB_TYPE.GK_HANDLING], dicStatBuff[E_PLAYER_AB_TYPE.GK_HANDLING], bBuffSeasonCheck, iBuffSeason);
		SetStat(E_PLAYER_AB_TYPE.DEF_POSITIONING, E_PLAYER_AB_TYPE.GK_COMMUNICATION, dicStat[E_PLAYER_AB_TYPE.GK_COMMUNICATION], dicStatPlus[E_PLAYER_AB_TYPE.GK_COMMUNICATION], dicStatBuff[E_PLAYER_AB_TYPE.GK_COMMUNICATION], bBuffSeasonCheck, iBuffSeason);
		SetStat(E_PLAYER_AB_TYPE.DEF_MARKING, E_PLAYER_AB_TYPE.GK_REFLEX, dicStat[E_PLAYER_AB_TYPE.GK_REFLEX], dicStatPlus[E_PLAYER_AB_TYPE.GK_REFLEX], dicStatBuff[E_PLAYER_AB_TYPE.GK_REFLEX], bBuffSeasonCheck, iBuffSeason);
		SetStat(E_PLAYER_AB_TYPE.DEF_CONCENTRATION, E_PLAYER_AB_TYPE.GK_GOALKICK, dicStat[E_PLAYER_AB_TYPE.GK_GOALKICK], dicStatPlus[E_PLAYER_AB_TYPE.GK_GOALKICK], dicStatBuff[E_PLAYER_AB_TYPE.GK_GOALKICK], bBuffSeasonCheck, iBuffSeason);
	}

	// 카테고리 능력치.
	void SetStat(E_PLAYER_AB_TYPE_CATEGORY eIndex, E_PLAYER_AB_TYPE_CATEGORY eString, int iVaule, int iValuePlus, int iValueBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		// eIndex picks the widget slot and eString picks the label, which lets SetStatGK show GK
		// text in defence slots. A slot missing from a list is skipped silently, and a missing
		// label leaves the earlier text in place.
		string	strValue	=GetStatValue(iVaule, iValuePlus, iValueBuff, bBuffSeasonCheck, iBuffSeason);

		int		iOffset		=(int)eIndex;
		if(_listCategoryKey.Count>iOffset) {
			if(_dicStatStringMain.ContainsKey(eString))
				AMisc.SetTextDynamic(_listCategoryKey[iOffset], _dicStatStringMain[eString]);
		}
		if(_listCategoryValue.Count>iOffset)	AMisc.SetTextDynamic(_listCategoryValue[iOffset], strValue);
	}

	/// <summary>
	/// Detail counterpart of the category overload. It uses _listStatKey, _listStatValue and
	/// _dicStatStringSub with the same skip rules.
	/// </summary>
	void SetStat(E_PLAYER_AB_TYPE eIndex, E_PLAYER_AB_TYPE eString, int iVaule, int iValuePlus, int iValueBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		string	strValue	=GetStatValue(iVaule, iValuePlus, iValueBuff, bBuffSeasonCheck, iBuffSeason);

		int		iOffset		=(int)eIndex;
		if(_listStatKey.Count>iOffset) {
			if(_dicStatStringSub.ContainsKey(eString))
				AMisc.SetTextDynamic(_listStatKey[iOffset], _dicStatStringSub[eString]);
		}
		if(_listStatValue.Count>iOffset)	AMisc.SetTextDynamic(_listStatValue[iOffset], strValue);
	}

	// 그래프.
	void SetGraph(Dictionary<E_PLAYER_AB_TYPE, int> dicStat, Dictionary<E_PLAYER_AB_TYPE, int> dicStatPlus, Dictionary<E_PLAYER_AB_TYPE, int> dicStatBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		// These category sums are computed again, separately from SetStat. A change to which
		// abilities form a category has to be made in both places.
		int	iCat_Off	=dicStat[E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStat[E_PLAYER_AB_TYPE.OFF_PASS]+dicStat[E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStat[E_PLAYER_AB_TYPE.OFF_FINISH];
		int	iCat_OffPlus	=dicStatPlus[E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStatPlus[E_PLAYER_AB_TYPE.OFF_PASS]+dicStatPlus[E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStatPlus[E_PLAYER_AB_TYPE.OFF_FINISH];
		int	iCat_OffBuff	=dicStatBuff[E_PLAYER_AB_TYPE.OFF_SHOOT]+dicStatBuff[E_PLAYER_AB_TYPE.OFF_PASS]+dicStatBuff[E_PLAYER_AB_TYPE.OFF_OFFTHEBALL]+dicStatBuff[E_PLAYER_AB_TYPE.OFF_FINISH];
		int	iCat_Phy	=dicStat[E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStat[E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStat[E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStat[E_PLAYER_AB_TYPE.PHY_STRENGTH];
		int	iCat_PhyPlus	=dicStatPlus[E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStatPlus[E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStatPlus[E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStatPlus[E_PLAYER_AB_TYPE.PHY_STRENGTH];
		int	iCat_PhyBuff	=dicStatBuff[E_PLAYER_AB_TYPE.PHY_VELOCITY]+dicStatBuff[E_PLAYER_AB_TYPE.PHY_AGILITY]+dicStatBuff[E_PLAYER_AB_TYPE.PHY_STAMINA]+dicStatBuff[E_PLAYER_AB_TYPE.PHY_STRENGTH];
		int	iCat_Tec	=dicStat[E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStat[E_PLAYER_AB_TYPE.TEC_HEADING]+dicStat[E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStat[E_PLAYER_AB_TYPE.TEC_CROSS];
		int	iCat_TecPlus	=dicStatPlus[E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStatPlus[E_PLAYER_AB_TYPE.TEC_HEADING]+dicStatPlus[E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStatPlus[E_PLAYER_AB_TYPE.TEC_CROSS];
		int	iCat_TecBuff	=dicStatBuff[E_PLAYER_AB_TYPE.TEC_DRIBBLE]+dicStatBuff[E_PLAYER_AB_TYPE.TEC_HEADING]+dicStatBuff[E_PLAYER_AB_TYPE.TEC_TECHNIQUE]+dicStatBuff[E_PLAYER_AB_TYPE.TEC_CROSS];
		int	iCat_Men	=dicStat[E_PLAYER_AB_TYPE.MEN_DECISION]+dicStat[E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStat[E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStat[E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
		int	iCat_MenPlus	=dicStatPlus[E_PLAYER_AB_TYPE.MEN_DECISION]+dicStatPlus[E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStatPlus[E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStatPlus[E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
		int	iCat_MenBuff	=dicStatBuff[E_PLAYER_AB_TYPE.MEN_DECISION]+dicStatBuff[E_PLAYER_AB_TYPE.MEN_ANTICIPATION]+dicStatBuff[E_PLAYER_AB_TYPE.MEN_DETERMINATION]+dicStatBuff[E_PLAYER_AB_TYPE.MEN_LEADERSHIP];
		int	iCat_Def	=dicStat[E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStat[E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStat[E_PLAYER_AB_TYPE.DEF_MARKING]+dicStat[E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
		int	iCat_DefPlus	=dicStatPlus[E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStatPlus[E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStatPlus[E_PLAYER_AB_TYPE.DEF_MARKING]+dicStatPlus[E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
		int	iCat_DefBuff	=dicStatBuff[E_PLAYER_AB_TYPE.DEF_TACKLE]+dicStatBuff[E_PLAYER_AB_TYPE.DEF_POSITIONING]+dicStatBuff[E_PLAYER_AB_TYPE.DEF_MARKING]+dicStatBuff[E_PLAYER_AB_TYPE.DEF_CONCENTRATION];
		int	iCat_GK	=dicStat[E_PLAYER_AB_TYPE.GK_HANDLING]+dicStat[E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStat[E_PLAYER_AB_TYPE.GK_REFLEX]+dicStat[E_PLAYER_AB_TYPE.GK_GOALKICK];
		int	iCat_GKPlus	=dicStatPlus[E_PLAYER_AB_TYPE.GK_HANDLING]+dicStatPlus[E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStatPlus[E_PLAYER_AB_TYPE.GK_REFLEX]+dicStatPlus[E_PLAYER_AB_TYPE.GK_GOALKICK];
		int	iCat_GKBuff	=dicStatBuff[E_PLAYER_AB_TYPE.GK_HANDLING]+dicStatBuff[E_PLAYER_AB_TYPE.GK_COMMUNICATION]+dicStatBuff[E_PLAYER_AB_TYPE.GK_REFLEX]+dicStatBuff[E_PLAYER_AB_TYPE.GK_GOALKICK];


		// Both arrays use the same order, Off, Tec, GK, Def, Men, Phy, so each position in
		// _hexGraph matches the same position in _hexGraphPlus.
		int[]	aiOriginValues	={ iCat_Off, iCat_Tec, iCat_GK, iCat_Def, iCat_Men, iCat_Phy };

		_hexGraph.gameObject.SetActive(true);
		_hexGraph.Init();
		_hexGraph.Set(aiOriginValues);

		// _hexGraphPlus always includes bonus and buff, even when the season check hides the buff
		// in the text labels.
		int[]	aiValues	={ iCat_Off+iCat_OffPlus+iCat_OffBuff, iCat_Tec+iCat_TecPlus+iCat_TecBuff, iCat_GK+iCat_GKPlus+iCat_GKBuff, iCat_Def+iCat_DefPlus+iCat_DefBuff, iCat_Men+iCat_MenPlus+iCat_MenBuff, iCat_Phy+iCat_PhyPlus+iCat_PhyBuff };

		_hexGraphPlus.gameObject.SetActive(true);
		_hexGraphPlus.Init();
		_hexGraphPlus.Set(aiValues);

		// 텍스트.
		AMisc.SetTextDynamic(_listGraph[0], string.Format("{0}\n{1}", _dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], GetGraphValue(iCat_Off, iCat_OffPlus, iCat_OffBuff, bBuffSeasonCheck, iBuffSeason)));
		// Each label is the category name and, on a second line, GetGraphValue's text. The slot
		// indexes differ from the hex array order.
		AMisc.SetTextDynamic(_listGraph[3], string.Format("{0}\n{1}", _dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], GetGraphValue(iCat_Tec, iCat_TecPlus, iCat_TecBuff, bBuffSeasonCheck, iBuffSeason)));
		AMisc.SetTextDynamic(_listGraph[5], string.Format("{0}\n{1}", _dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], GetGraphValue(iCat_GK, iCat_GKPlus, iCat_GKBuff, bBuffSeasonCheck, iBuffSeason)));
		AMisc.SetTextDynamic(_listGraph[1], string.Format("{0}\n{1}", _dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF], GetGraphValue(iCat_Def, iCat_DefPlus, iCat_DefBuff, bBuffSeasonCheck, iBuffSeason)));
		AMisc.SetTextDynamic(_listGraph[4], string.Format("{0}\n{1}", _dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], GetGraphValue(iCat_Men, iCat_MenPlus, iCat_MenBuff, bBuffSeasonCheck, iBuffSeason)));
		AMisc.SetTextDynamic(_listGraph[2], string.Format("{0}\n{1}", _dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY], GetGraphValue(iCat_Phy, iCat_PhyPlus, iCat_PhyBuff, bBuffSeasonCheck, iBuffSeason)));
	}

	// 스탯 문자.
	void InitStatString() {
		// The maps are built once per component. A non-null Main map also means Sub is ready,
		// because both are assigned together.
		if(null==_dicStatStringMain) {
			_dicStatStringMain	=new Dictionary<E_PLAYER_AB_TYPE_CATEGORY, string>();
			_dicStatStringSub	=new Dictionary<E_PLAYER_AB_TYPE, string>();

			// 공격.
			string[]				strNames;
			// Each game text is split on '(' and ')'. For "A(B)" the parts are A, B and an empty
			// string, so part 0 becomes the category label (taken only from the first text of each
			// group) and part 1 the ability label. A text without '(' would leave no part 1, and
			// the index would throw.
			strNames = AMiscGame.GetGameText(5017).Split (new char[2] {'(', ')'});
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = strNames[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_SHOOT] = strNames[1];
			strNames = AMiscGame.GetGameText(5018).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_PASS] = strNames[1];
			strNames = AMiscGame.GetGameText(5019).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL] = strNames[1];
			strNames = AMiscGame.GetGameText(5020).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.OFF_FINISH] = strNames[1];
			// 체력.
			strNames = AMiscGame.GetGameText(5025).Split (new char[2] {'(', ')'});
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = strNames[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY] = strNames[1];
			strNames = AMiscGame.GetGameText(5026).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_AGILITY] = strNames[1];
			strNames = AMiscGame.GetGameText(5027).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_STAMINA] = strNames[1];
			strNames = AMiscGame.GetGameText(5028).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH] = strNames[1];
			// 기술.
			strNames = AMiscGame.GetGameText(5022).Split (new char[2] {'(', ')'});
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = strNames[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE] = strNames[1];
			strNames = AMiscGame.GetGameText(5024).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_HEADING] = strNames[1];
			strNames = AMiscGame.GetGameText(5021).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE] = strNames[1];
			strNames = AMiscGame.GetGameText(5023).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.TEC_CROSS] = strNames[1];
			// 정신력.
			strNames = AMiscGame.GetGameText(5029).Split (new char[2] {'(', ')'});
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = strNames[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_DECISION] = strNames[1];
			strNames = AMiscGame.GetGameText(5030).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION] = strNames[1];
			strNames = AMiscGame.GetGameText(5031).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION] = strNames[1];
			strNames = AMiscGame.GetGameText(5032).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP] = strNames[1];
			// 수비.
			strNames = AMiscGame.GetGameText(5035).Split (new char[2] {'(', ')'});
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = strNames[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_TACKLE] = strNames[1];
			strNames = AMiscGame.GetGameText(5034).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING] = strNames[1];
			strNames = AMiscGame.GetGameText(5033).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_MARKING] = strNames[1];
			strNames = AMiscGame.GetGameText(5036).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION] = strNames[1];

			// GK labels are loaded for every player, because SetGraph always shows the GK
			// category.
			strNames = AMiscGame.GetGameText(5037).Split (new char[2] {'(', ')'});
			_dicStatStringMain[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = strNames[0];
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_HANDLING] = strNames[1];
			strNames = AMiscGame.GetGameText(5039).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION] = strNames[1];
			strNames = AMiscGame.GetGameText(5038).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_REFLEX] = strNames[1];
			strNames = AMiscGame.GetGameText(5040).Split (new char[2] {'(', ')'});
			_dicStatStringSub[Defines.E_PLAYER_AB_TYPE.GK_GOALKICK] = strNames[1];
		}
	}

	// 스탯 강조.
	public void SetStatEffect() {
		// Indexes of 20 and above are shifted down by 16 before the value widget is picked, so 21
		// becomes 5. Indexes below 20 are used as they are.
		int	iEffectIndex	=_iEffectIndex;
		if(20<=iEffectIndex)	iEffectIndex-=16;

		// If the index has no widget, the highlight is ended at once instead of shown.
		if(0<=iEffectIndex && iEffectIndex<_listStatValue.Count) {
			_sprEffect.gameObject.SetActive(true);
			// The sprite is placed at the value text's x and y, one unit lower on z.
			_sprEffect.gameObject.transform.position	=new Vector3(_listStatValue[iEffectIndex].gameObject.transform.position.x, _listStatValue[iEffectIndex].gameObject.transform.position.y, _listStatValue[iEffectIndex].gameObject.transform.position.z-1.0f);

			// Cancelling first restarts the one-second timer, so a new change extends the
			// highlight instead of being hidden early by the earlier call.
			CancelInvoke("SetStatEffectEnd");
			Invoke("SetStatEffectEnd", 1.0f);
		}
		else {
			SetStatEffectEnd();
		}
	}

	// 스탯 강조 끝.
	void SetStatEffectEnd() {
		// This runs from Invoke or directly. Clearing the index stops a later SetPlayerStat with
		// no snapshot from showing the highlight again with a stale index.
		_sprEffect.gameObject.SetActive(false);
		_iEffectIndex					=-1;
	}

	//================================================================================
	// 유틸.
	//================================================================================
	string GetStatValue(int iValue, int iValuePlus, int iValueBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		// Builds the base value, then a red (+bonus) when the bonus is positive, then a blue
		// (+buff). With 60, 5 and 3, the check on and iBuffSeason 1, the result is
		// 60<c:ff0000>(+5)</c><c:0000FF>(+3)</c>; with iBuffSeason 0 the blue part is dropped. A
		// zero or negative bonus or buff is never shown.
		string	strValue	=iValue.ToString();
		if(0<iValuePlus)
			strValue	+="<c:ff0000>(+"+iValuePlus.ToString()+")</c>";

		// 선수 정보 현재 시즌에 대해 바꿔 달라는 요구가 있었다고 함.
		if(bBuffSeasonCheck) {
			// With the check on, the buff needs both a positive season offset and a positive
			// amount. With the check off, it needs only a positive amount.
			if(0 < iBuffSeason && 0 < iValueBuff)
				strValue	+="<c:0000FF>(+"+iValueBuff.ToString()+")</c>";
		}
		// 원래는 이랬다고 하는데...
		else if(0<iValueBuff) {
			strValue	+="<c:0000FF>(+"+iValueBuff.ToString()+")</c>";
		}
		//---------------------------------------

		return strValue;
	}

	string GetGraphValue(int iValue, int iValuePlus, int iValueBuff, bool bBuffSeasonCheck, int iBuffSeason) {
		// Graph labels merge the buff into the bonus as one red amount. 60, 5 and 3 with the buff
		// allowed give 60<c:ff0000>(+8)</c>, and with the buff blocked they give
		// 60<c:ff0000>(+5)</c>.
		string	strValue	=iValue.ToString();

		int		iValuePlus1	=iValuePlus;

		// 선수 정보 현재 시즌에 대해 바꿔 달라는 요구가 있었다고 함.
		if(bBuffSeasonCheck) {
			if(0 < iBuffSeason && 0 < iValueBuff)
				iValuePlus1	+= iValueBuff;
		}
		// 원래는 이랬다고 하는데...
		else if(0<iValueBuff) {
			iValuePlus1	+= iValueBuff;
		}
		//---------------------------------------

		if(0<iValuePlus1)
			strValue	+="<c:ff0000>(+"+iValuePlus1.ToString()+")</c>";

		return strValue;
	}
}
