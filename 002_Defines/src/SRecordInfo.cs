/*
 * Fetches the club's all-time record and shows it as two text blocks. When the screen finishes
 * tweening in as a child, Request asks the cache service for the record, and
 * ResponseTotalRecordInfo fills the team name, the emblem, one line per competition and one line
 * per title count. The progress indicator opened in Request is closed only by that reply.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Club record screen (SClubInfo tag 5512): all-time record per competition and the titles won
/// (first and second places); the reply comes through LoginNet.ResponseTotalRecordInfo.
/// </summary>
public class SRecordInfo : GameScene
{
	public T3DynamicFont	_dfontTeamName;
	public exSprite			_sprEmblem;
	public T3DynamicFont	_dfontRecord;
	public T3DynamicFont	_dfontRank;

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		if (bChild)
			Request(1);
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		// With no connection nothing is sent and no progress indicator opens, so the fields keep
		// whatever they already held.
		if (!_loginNet._socket.IsConnected())
			return;

		AMisc.Progress(true, true);
		// The screen is registered with LoginNet before the request goes out, so the reply has a
		// scene to reach.
		_loginNet.SetScene(this);
		_loginNet._kProxyCache.RequestTotalRecordInfo(Defines.E_SERVICE.CACHE);
	}

	public void ResponseTotalRecordInfo(List<Defines.STTotalRecordRank> listRank, List<Defines.STTotalRecordInfo> listInfo)
	{
		AMisc.SetTextDynamic(_dfontTeamName, SharedData.strTeamName);
		AMisc.SetImageByWeb(_sprEmblem.gameObject, SharedData.strEmblem, "emblem");

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < listInfo.Count; ++i)
		{
			Defines.STTotalRecordInfo st = listInfo[i];
			// For example, a row with 10 games, 6 wins, 2 draws, 2 losses, rate 60, goals 15,
			// conceded 8 and 20 points gives "<league>  10G 6W 2D 2L  60%  15:8  20P".
			sb.AppendLine(string.Format("{0}  {1}G {2}W {3}D {4}L  {5}%  {6}:{7}  {8}P", AMiscGame.GetLeagueName(st.eGameType, st.iGameLevel),
				st.iTotalGames, st.iTotalWin, st.iTotalDraw, st.iTotalLose, st.iTotalRate, st.iTotalGoal, st.iTotalConc, st.iTotalPoint));
		}
		AMisc.SetTextDynamic(_dfontRecord, sb.ToString());

		// Setting Length to 0 empties the builder so it can be reused for the title lines.
		sb.Length = 0;
		for (int i = 0; i < listRank.Count; ++i)
		{
			Defines.STTotalRecordRank st = listRank[i];
			// The rank row carries its game type as an int, so it is cast to E_GAMESTYPE here; the
			// info rows already carry the enum.
			sb.AppendLine(string.Format("{0}  1st x{1}  2nd x{2}", AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)st.iGameType, st.iGameLevel), st.iRank1Count, st.iRank2Count));
		}
		AMisc.SetTextDynamic(_dfontRank, sb.ToString());

		AMisc.Progress(false, true);
	}
}
