/*
 * Draws the result for one cup and day: a title, plus either an empty-state message or the winner
 * and runner-up panels sliding in. Each call ends by hiding the spinner. It also releases the
 * SFame touch lock, at once when there is no record or after the second panel's tween finishes. It
 * records in SFame which record slot is the winner and which is the loser.
 */
using UnityEngine;

public class SeasonTop : MonoBehaviour {

	public T3DynamicFont		_fontDay;

	public GameObject _go1st;
	public GameObject _go2nd;

	public T3DynamicFont		_font1stName;
	public exSprite	_spr1stEmblem;
	
	public T3DynamicFont		_font2ndName;
	public exSprite	_spr2ndEmblem;

	public GameObject _goTrophy;

	public T3DynamicFont		_fontNone;

	public void setContent(int igametype, int iGameLevel, int iday, Defines.STTopRecord stRecord )
	{
		string strCupName = getCupName((Defines.E_GAMESTYPE)igametype, iGameLevel, iday);

		AMisc.SetTextDynamic(_fontDay, strCupName);
		// Stops any tween still running from an earlier call before the panels are reset.
		iTween.Stop(_go1st);
		iTween.Stop(_go2nd);
		if(stRecord == null)
		{
			_goTrophy.SetActive(false);
			_fontNone.gameObject.SetActive(true);
			// The message is text 668 for today or a later day and text 667 for a day already
			// past.
			if(SharedData.stTeamInfo.iDayOfSeason <= iday)
			{
				AMiscGame.SetGameText(_fontNone, 668);
			}
			else
			{
				AMiscGame.SetGameText(_fontNone, 667);
			}
			AMisc.Progress(false);
			SFame._this._bLockTouch = false;
			return;
		}
		_goTrophy.SetActive(true);
		_fontNone.gameObject.SetActive(false);

		// Both panels start at y = -600 and are tweened up to y = -30.
		_go1st.transform.localPosition = new Vector3(_go1st.transform.localPosition.x , -600 ,_go1st.transform.localPosition.z); 
		_go2nd.transform.localPosition = new Vector3(_go2nd.transform.localPosition.x , -600 ,_go2nd.transform.localPosition.z); 

		SFame._this.iwinner = -1;
		SFame._this.iloser = -1;

		int iGoal = stRecord.aiGOAL[0] + stRecord.aiEXTRAGOAL[0];
		int iOpponentGoal = stRecord.aiGOAL[1] + stRecord.aiEXTRAGOAL[1];

		// For any level above 0, slot 0 always wins. At level 0 the higher total of goals plus
		// extra goals wins, and a tie goes to slot 1. For example, 2+0 against 2+1 makes slot 1
		// the winner.
		if(iGameLevel > 0 || iGoal > iOpponentGoal )
		{
			SFame._this.iwinner = 0;
			SFame._this.iloser = 1;
		}
		else
		{
			SFame._this.iwinner = 1;
			SFame._this.iloser = 0;
		}

		AMisc.SetTextDynamic(_font1stName, stRecord.astrTEAMNAME[SFame._this.iwinner]);
		AMisc.SetImageByWeb(_spr1stEmblem.gameObject, "emb" + stRecord.aiEmblem[SFame._this.iwinner], "emblem");
		
		
		AMisc.SetTextDynamic(_font2ndName, stRecord.astrTEAMNAME[SFame._this.iloser]);
		AMisc.SetImageByWeb(_spr2ndEmblem.gameObject, "emb" + stRecord.aiEmblem[SFame._this.iloser], "emblem");

		float fDuration = 0f;
		iTween.MoveTo(_go1st,iTween.Hash("y", -30,"islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time" , 0.4f, "delay", fDuration) );
		// Starts 0.1 seconds after the first panel. Its completion calls OnComplete, which unlocks
		// touch in SFame.
		iTween.MoveTo(_go2nd,iTween.Hash("y", -30,"islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time" , 0.4f, "delay", fDuration + 0.1f, "oncompletetarget", gameObject, "oncomplete", "OnComplete") );

		AMisc.Progress(false);
	}
	
	public void OnComplete()
	{
		SFame._this._bLockTouch = false;
	}

	/// <summary>
	/// Builds the cup or league name, then appends text 265 formatted with the day and finally text
	/// 512. For daily ranking, a level other than 1 to 3 adds no name.
	/// </summary>
	private string getCupName(Defines.E_GAMESTYPE eType, int iGameLevel, int day)
	{
		string	strCupName = string.Empty;
		switch(eType)
		{
		case Defines.E_GAMESTYPE.FREECUP:
			strCupName += AMiscGame.GetGameText(194);
			break;
		case Defines.E_GAMESTYPE.SILVERCUP:
			strCupName += AMiscGame.GetGameText(195);

			break;
		case Defines.E_GAMESTYPE.GOLDCUP:
			strCupName += AMiscGame.GetGameText(196);

			break;
		case Defines.E_GAMESTYPE.CHAMPIONCUP:
			strCupName += AMiscGame.GetGameText(197);

			break;
		case Defines.E_GAMESTYPE.DAILYRANKING:
				switch (iGameLevel)
				{
				case 1:
					strCupName += AMiscGame.GetGameText(5052); //챌린지리그
					break;
				case 2:
					strCupName += AMiscGame.GetGameText(5053); //프로리그 2부
					break;
				case 3:
					strCupName += AMiscGame.GetGameText(5054);  //프로리그 1부
					break;
				}
			break;
		}

		strCupName += string.Format(" " + AMiscGame.GetGameText(265/*%d일전*/), day);
		strCupName += " " + AMiscGame.GetGameText(512);

		return strCupName;
	}
}
