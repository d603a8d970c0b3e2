/*
 * Fills one row of a ranking list from an SRank.STRankTable record and keeps that record. The row
 * background alternates by index, and then one of three layouts is applied: a ranked entry, the
 * player's own unranked entry with dashes, or an empty row. SetSelectType stores the highlight
 * type back into the record and swaps the highlight sprite.
 */
using UnityEngine;

public class RankList : MonoBehaviour
{
	public exSprite _sprListBG;
	public exSprite _sprSelect;		// 리스트 위 or 아래 선택시
	public T3DynamicFont _dfontRank;
	public exSprite _sprEmblem;
	public T3DynamicFont _dfontTeamName;
	public T3DynamicFont _dfontPoint;
	public T3DynamicFont _dfontWin;
	public T3DynamicFont _dfontDraw;
	public T3DynamicFont _dfontLose;
	public T3DynamicFont _dfontRate;
	public GameObject _goPoint;

	public SRank.STRankTable _stRankTable;

	public void SetRankList(SRank.STRankTable stRankTable, bool Me)
	{
		_stRankTable = stRankTable;

		// Even indices use bg1 and odd ones bg2, so consecutive rows alternate; for example, index
		// 4 gives bg1 and index 5 gives bg2.
		if(0 == _stRankTable._iIndex % 2)
		{
			AMisc.SetImage(_sprListBG, "Images/Rank/rank_list_bg1");
		}
		else
		{
			AMisc.SetImage(_sprListBG, "Images/Rank/rank_list_bg2");
		}

		//받아온 데이터가 있으면 넣어준다
		if(0 < stRankTable._iRank)
		{
			// A positive rank means the row holds received data; zero or below falls through to
			// the own-team layout or the empty layout.
			AMisc.SetTextDynamic(_dfontRank, _stRankTable._iRank.ToString());

			_sprEmblem.gameObject.SetActive(true);

			// The asset name is "emb" followed by the number, so emblem 3 loads "emb3" from the
			// "emblem" group.
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}",
				_stRankTable._iEmblem),
				"emblem");

			AMisc.SetTextDynamic(_dfontTeamName, _stRankTable._strTeamName);
			// The "n0" format adds group separators and no decimals, so 12345 shows as "12,345"
			// under a comma-grouping culture.
			AMisc.SetTextDynamic(_dfontPoint, _stRankTable._iPoint.ToString("n0"));

			AMisc.SetTextDynamic(_dfontWin, _stRankTable._iWin.ToString());
			AMisc.SetTextDynamic(_dfontDraw, _stRankTable._iDraw.ToString());
			AMisc.SetTextDynamic(_dfontLose, _stRankTable._iLose.ToString());
			// The rate is printed as stored with a percent sign, so 52.5 becomes "52.5%".
			AMisc.SetTextDynamic(_dfontRate, string.Format("{0}%", _stRankTable._fRate));

			SetSelectType(_stRankTable._iSelectType);

			_goPoint.SetActive(true);
		}
		else if(true == Me)
		{
			AMisc.SetTextDynamic(_dfontRank, "-");

			_sprEmblem.gameObject.SetActive(true);

			string strTeamName = string.Empty;
			int iEmblem = -1;

			// If the record has no team name, the local team's name and emblem from SharedData
			// fill the row instead.
			if(_stRankTable._strTeamName.Length < 1)
			{
				strTeamName = SharedData.stTeamInfo.strTeamName;
				iEmblem = SharedData.stTeamInfo.iEmblem;
			}
			else
			{
				strTeamName = _stRankTable._strTeamName;
				iEmblem = _stRankTable._iEmblem;
			}
			
			AMisc.SetTextDynamic(_dfontTeamName, strTeamName);

			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}",
				iEmblem),
				"emblem");

			AMisc.SetTextDynamic(_dfontPoint, "-");

			AMisc.SetTextDynamic(_dfontWin, "-");
			AMisc.SetTextDynamic(_dfontDraw, "-");
			AMisc.SetTextDynamic(_dfontLose, "-");
			AMisc.SetTextDynamic(_dfontRate, "-");

			// This branch leaves _goPoint as it was.
			SetSelectType(_stRankTable._iSelectType);
		}
		else
		{
			AMisc.SetTextDynamic(_dfontRank, string.Empty);

			_sprEmblem.gameObject.SetActive(false);

			AMisc.SetTextDynamic(_dfontTeamName, string.Empty);
			AMisc.SetTextDynamic(_dfontPoint, string.Empty);

			AMisc.SetTextDynamic(_dfontWin, string.Empty);
			AMisc.SetTextDynamic(_dfontDraw, string.Empty);
			AMisc.SetTextDynamic(_dfontLose, string.Empty);
			AMisc.SetTextDynamic(_dfontRate, string.Empty);

			// Type 0 clears the highlight on a blank row, whatever type the record held.
			SetSelectType(0);

			_goPoint.SetActive(false);
		}
	}

	public void SetSelectType(int iSelectType)
	{
		_stRankTable._iSelectType = iSelectType;

		switch(_stRankTable._iSelectType)
		{
			case 1:
				AMisc.SetImage(_sprSelect, "Images/Rank/rank_list_select1");
				break;

			case 2:
				AMisc.SetImage(_sprSelect, "Images/Rank/rank_list_select2");
				break;

			default:
				// Any type other than 1 or 2 gets the transparent texture, which hides the
				// highlight.
				AMisc.SetImage(_sprSelect, AMiscGame._texTrans);
				break;
		}
	}
}
