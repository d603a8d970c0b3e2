/*
 * Shows a side-by-side stat comparison of two squad players in a panel that slides in and out with
 * iTween. Start must run first, because it loads the six category labels into _strCategory, which
 * MoveIn reads later. MoveIn stores both players, tweens the panel to local y 193, writes the five
 * row labels and then fills each player's five bars through ComparisonBar. MoveOut tweens the
 * panel to y 450, and MoveOutTweenEnd hides _goComparison once that tween completes.
 */
using UnityEngine;
using System.Collections.Generic;

public class SquadPlayerComparison : PopupScene
{
	public GameObject		_goSquadPlayerComparison;
	public T3DynamicFont	_dfontComparisonTitle;
	public List<T3DynamicFont>	_listCategory;
	public T3DynamicFont	_dfontPlayer1Name;
	public List<exSprite>	_listPlayer1Bar;
	public List<exSprite>	_listPlayer1BarEx;
	public List<T3DynamicFont>	_listPlayer1Stat;
	public T3DynamicFont	_dfontPlayer2Name;
	public List<exSprite>	_listPlayer2Bar;
	public List<exSprite>	_listPlayer2BarEx;
	public List<T3DynamicFont>	_listPlayer2Stat;
	SquadPlayer		_scrSquadPlayer1;
	SquadPlayer		_scrSquadPlayer2;

	public GameObject		_goComparison;

	/// <summary>
	/// Six labels filled in Start; entries 0 to 3 head the first four rows, and entry 4 or 5 heads
	/// the fifth depending on player 1's best position.
	/// </summary>
	string[]	_strCategory;


	public void	MoveIn(SquadPlayer scrSquadPlayer1, SquadPlayer scrSquadPlayer2)
	{
		_goComparison.SetActive(true);

		_scrSquadPlayer1	= scrSquadPlayer1;
		_scrSquadPlayer2	= scrSquadPlayer2;

		iTween.MoveTo(_goSquadPlayerComparison, iTween.Hash("y", 193.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME));

		ComparisonCategory();

		Comparison();
	}

	public void	MoveOut()
	{
		// The panel stays active while it slides; iTween calls MoveOutTweenEnd by name on this
		// object once the tween finishes.
		iTween.MoveTo(_goSquadPlayerComparison, iTween.Hash("y", 450.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME, "oncompletetarget", this.gameObject, "oncomplete", "MoveOutTweenEnd"));
	}

	void	MoveOutTweenEnd()
	{
		_goComparison.SetActive(false);
	}
	

	public override void Start ()
	{
		base.Awake();

		_strCategory	= new string[6];
		// The ids passed to T3Lua.GetString run from 1 to 6, so _strCategory[i] holds the label
		// for id i + 1.
		for (int i = 0; i < 6; i++)
		{
			_strCategory[i]	= StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", i + 1));
		}

		AMiscGame.SetGameText(_dfontComparisonTitle, 1005);
	}
	

	void	ComparisonCategory()
	{
		for (int i = 0; i < 4; i++)
		{
			AMisc.SetTextDynamic(_listCategory[i], _strCategory[i]);
		}

		// Only player 1's best position picks the fifth label, so player 2's position never
		// changes it.
		if (_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
			AMisc.SetTextDynamic(_listCategory[4], _strCategory[4]);
		else
			AMisc.SetTextDynamic(_listCategory[4], _strCategory[5]);
	}	


	void	Comparison()
	{
		AMisc.SetTextDynamic(_dfontPlayer1Name, _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.GetPlayerName());

		// GetAbCategory must return at least six entries, since the fifth row reads index 1 or
		// index 5.
		int[] iCategory1	= _scrSquadPlayer1._stSquadFieldPlayer._stPlayer.GetAbCategory();

		AMisc.SetTextDynamic(_dfontPlayer2Name, _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.GetPlayerName());

		int[] iCategory2		= _scrSquadPlayer2._stSquadFieldPlayer._stPlayer.GetAbCategory();

		// Rows 0 to 3 take category indices 0, 3, 2 and 4 in that order. Each player's row is
		// drawn against the other player's value, so the arguments are swapped for player 2.
		ComparisonBar(iCategory1[0], iCategory2[0], _listPlayer1Bar[0], _listPlayer1BarEx[0], _listPlayer1Stat[0]);
		ComparisonBar(iCategory1[3], iCategory2[3], _listPlayer1Bar[1], _listPlayer1BarEx[1], _listPlayer1Stat[1]);
		ComparisonBar(iCategory1[2], iCategory2[2], _listPlayer1Bar[2], _listPlayer1BarEx[2], _listPlayer1Stat[2]);
		ComparisonBar(iCategory1[4], iCategory2[4], _listPlayer1Bar[3], _listPlayer1BarEx[3], _listPlayer1Stat[3]);
		
		ComparisonBar(iCategory2[0], iCategory1[0], _listPlayer2Bar[0], _listPlayer2BarEx[0], _listPlayer2Stat[0]);
		ComparisonBar(iCategory2[3], iCategory1[3], _listPlayer2Bar[1], _listPlayer2BarEx[1], _listPlayer2Stat[1]);
		ComparisonBar(iCategory2[2], iCategory1[2], _listPlayer2Bar[2], _listPlayer2BarEx[2], _listPlayer2Stat[2]);
		ComparisonBar(iCategory2[4], iCategory1[4], _listPlayer2Bar[3], _listPlayer2BarEx[3], _listPlayer2Stat[3]);

		// Matches the label choice in ComparisonCategory: outfield players compare index 1 in the
		// fifth row, and goalkeepers compare index 5.
		if (_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
		{
			ComparisonBar(iCategory1[1], iCategory2[1], _listPlayer1Bar[4], _listPlayer1BarEx[4], _listPlayer1Stat[4]);
			ComparisonBar(iCategory2[1], iCategory1[1], _listPlayer2Bar[4], _listPlayer2BarEx[4], _listPlayer2Stat[4]);
		}
		else
		{
			ComparisonBar(iCategory1[5], iCategory2[5], _listPlayer1Bar[4], _listPlayer1BarEx[4], _listPlayer1Stat[4]);
			ComparisonBar(iCategory2[5], iCategory1[5], _listPlayer2Bar[4], _listPlayer2BarEx[4], _listPlayer2Stat[4]);
		}
	}


	/// <summary>
	/// Draws one player's row, where the first value is the one shown and the second is the
	/// opponent's. Both clip widths use value * 100 / 80, so a value of 60 gives 75 and a value of
	/// 80 gives 100.
	/// </summary>
	void	ComparisonBar(int iValue1, int iValue2, exSprite sprBar, exSprite sprBarEx, T3DynamicFont dfont)
	{
		// When this player trails, the text is black, the main bar shows its own value and the
		// extra bar is clipped to width 0.
		if (iValue1 < iValue2)
		{
			dfont._Color	= Color.black;
			dfont.Commit();

			AMisc.SetClip(sprBar, new Vector2(68, 14), new Vector2(iValue1 * 100.0f / 80.0f, 100), false);
			AMisc.SetClip(sprBarEx, new Vector2(68, 14), new Vector2(0, 100), false);
			AMisc.SetTextDynamic(dfont, iValue1.ToString());
		}
		else
		{
			// When this player leads or ties, the text is red, the main bar is clipped to the
			// opponent's value and the extra bar to its own. With equal values, both bars get the
			// same width.
			dfont._Color	= Color.red;
			dfont.Commit();

			AMisc.SetClip(sprBar, new Vector2(68, 14), new Vector2(iValue2 * 100.0f / 80.0f, 100), false);
			AMisc.SetClip(sprBarEx, new Vector2(68, 14), new Vector2(iValue1 * 100.0f / 80.0f, 100), false);
			AMisc.SetTextDynamic(dfont, iValue1.ToString());
		}
	}
}
