/*
 * Fills the score board's texts and emblem images. SetDefault sets both teams, their emblems and
 * the league line, and hides the added-time notice; SetScore, SetTime and SetAddTime then each
 * update one field as the match runs.
 */
using UnityEngine;

/// <summary>
/// Match score board: team names and emblems, score, match clock and the added-time notice.
/// </summary>
public class ScoreBoard : MonoBehaviour
{
	public T3Button			_btnEmblemL;
	public T3Button			_btnEmblemR;
	public T3DynamicFont	_dfontTeamL;
	public T3DynamicFont	_dfontTeamR;
	public T3DynamicFont	_dfontScore;
	public T3DynamicFont	_dfontTime;
	public T3DynamicFont	_dfontAddTime;
	public T3DynamicFont	_dfontLeague;

	public void SetDefault(SMatch.MatchInfo stMatchInfo, int iEmblemL, int iEmblemR, string strTeamL, string strTeamR)
	{
		AMisc.SetImageByWeb(_btnEmblemL.gameObject, string.Format("emb{0}", iEmblemL), "emblem");
		AMisc.SetImageByWeb(_btnEmblemR.gameObject, string.Format("emb{0}", iEmblemR), "emblem");
		AMisc.SetTextDynamic(_dfontTeamL, strTeamL);
		AMisc.SetTextDynamic(_dfontTeamR, strTeamR);
		// With no match info the league line is left blank.
		AMisc.SetTextDynamic(_dfontLeague, null == stMatchInfo ? string.Empty : AMiscGame.GetLeagueName(stMatchInfo.eGamesType, stMatchInfo.iGamesLevel));
		SetAddTime(false, 0);
	}

	public void SetScore(int iScoreL, int iScoreR)
	{
		AMisc.SetTextDynamic(_dfontScore, string.Format("{0} : {1}", iScoreL, iScoreR));
	}

	public void SetTime(int iMin, int iSec)
	{
		// Both parts are padded to two digits, so 5 minutes 7 seconds shows as 05:07.
		AMisc.SetTextDynamic(_dfontTime, string.Format("{0:00}:{1:00}", iMin, iSec));
	}

	public void SetAddTime(bool bShow, int iAddTime)
	{
		// The notice is hidden or shown first, and the text is only written when it is shown.
		_dfontAddTime.gameObject.SetActive(bShow);
		if (bShow)
			AMisc.SetTextDynamic(_dfontAddTime, string.Format("+{0}", iAddTime));
	}
}
