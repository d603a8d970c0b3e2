/*
 * Fills a cup result screen from the same four positional parameters as the pre-match screen. It
 * compares regular goals, then extra goals on a tie, to choose WIN, LOSE or DRAW and to highlight
 * the higher score. It shows a disqualified or neutral sprite and a round label chosen by the sign
 * of the field round. It then reads the fund and point rewards at an index that, in round 1,
 * depends on the result.
 */
using UnityEngine;

public class CupResult : GameScene
{
	Defines.STCupRoundInfo _stRound;
	Defines.STCupInfo		 _stCupInfo;

	public T3DynamicFont _fontFP;
	public T3DynamicFont _fontDP;
	public T3DynamicFont _fontRound1;
	public exSprite			 _sprDisqual;
	
	public override void OnTweenInComplete( bool bChild )
	{
		AMisc.Progress(false, true);
	}

	protected override void PreStart( object[] aoParam )
	{
		_stRound = (Defines.STCupRoundInfo)aoParam[0];
		_stCupInfo = (Defines.STCupInfo)aoParam[1];
		int iCupTotalRound = (int)aoParam[2];
		int iFieldRound = (int)aoParam[3];
		
		name = "CupResult";

        AMisc.SetImageByWeb(GameObject.Find("CupResult/L/emb"), string.Format("emb{0}", _stRound.aiEmblem[0]), "emblem");
        AMisc.SetImageByWeb(GameObject.Find("CupResult/R/emb"), string.Format("emb{0}", _stRound.aiEmblem[1]), "emblem");
		
        AMisc.SetTextDynamic("CupResult/L/font", _stRound.astrTEAMNAME[0]);
        AMisc.SetTextDynamic("CupResult/R/font", _stRound.astrTEAMNAME[1]);
        AMisc.SetTextDynamic("CupResult/R/font", _stRound.astrTEAMNAME[1]);
        
        AMisc.SetTextDynamic("CupResult/dfontReward", AMiscGame.GetGameText(561));

		// Only the left team's name is checked, so when it is not the player's team the result
		// below is worded from the right team's side.
		bool bMyTeam = false;
		if (_stRound.astrTEAMNAME[0].CompareTo(SharedData.stTeamInfo.strTeamName) == 0)	
		{
			bMyTeam = true;
		}
		
		Defines.E_MATCH_RESULT eResult = Defines.E_MATCH_RESULT.DRAW;
		// Index 0 colours every score by default; index 1 marks the higher score in regular or
		// extra goals.
		Color[] echeckColor = {
			new Color(191, 191, 191),
			new Color(255, 246, 0)
		};
		string strHome = string.Empty;
		string strAway = string.Empty;
		string strExtraHome = string.Empty;
		string strExtraAway = string.Empty;
		Color eColorHome = echeckColor[0];
		Color eColorAway = echeckColor[0];
		Color eColorEXHome = echeckColor[0];
		Color eColorEXAway = echeckColor[0];
		if (_stRound.aiGOAL[0] > _stRound.aiGOAL[1])
		{
			if (bMyTeam)
			{
				eResult = Defines.E_MATCH_RESULT.WIN;
			}
			else
			{
				eResult = Defines.E_MATCH_RESULT.LOSE;
			}
			strHome = _stRound.aiGOAL[0].ToString();
			strAway = _stRound.aiGOAL[1].ToString();
			strExtraHome = string.Empty;
			strExtraAway = string.Empty;
			eColorHome = echeckColor[1];
		}
		else if (_stRound.aiGOAL[0] < _stRound.aiGOAL[1])
		{
			if (bMyTeam)
			{
				eResult = Defines.E_MATCH_RESULT.LOSE;
			}
			else
			{
				eResult = Defines.E_MATCH_RESULT.WIN;
			}
			strHome = _stRound.aiGOAL[0].ToString();
			strAway = _stRound.aiGOAL[1].ToString();
			strExtraHome = string.Empty;
			strExtraAway = string.Empty;
			eColorAway = echeckColor[1];
		}
		else // if (_stRound.aiGOAL[0] == _stRound.aiGOAL[1]) 동점
		{
			// When either team ID is 0, a tie leaves all four score strings empty and the result
			// DRAW; equal extra goals also keep DRAW with no highlight.
			if((_stRound.aiTEAMID[0] != 0) && (_stRound.aiTEAMID[1] != 0))	// BUY와의 경기는 승부차기 하지 않는다.
			{
				{
					strHome = _stRound.aiGOAL[0].ToString();
					strAway = _stRound.aiGOAL[1].ToString();
					strExtraHome = _stRound.aiEXTRAGOAL[0].ToString();
					strExtraAway = _stRound.aiEXTRAGOAL[1].ToString();	
					
					if (_stRound.aiEXTRAGOAL[0] > _stRound.aiEXTRAGOAL[1])	// 승부차기 승
					{
						if (bMyTeam)
						{
							eResult = Defines.E_MATCH_RESULT.WIN;
						}
						else
						{
							eResult = Defines.E_MATCH_RESULT.LOSE;
						}
						eColorEXHome = echeckColor[1];
					}
					else if (_stRound.aiEXTRAGOAL[0] < _stRound.aiEXTRAGOAL[1])	// 승부차기 패
					{
						if (bMyTeam)
						{
							eResult = Defines.E_MATCH_RESULT.LOSE;
						}
						else
						{
							eResult = Defines.E_MATCH_RESULT.WIN;
						}
						eColorEXAway = echeckColor[1];
					}
				}
			}
		}

		AMisc.SetTextDynamic("CupResult/L/fontGoal", strHome, eColorHome);
		AMisc.SetTextDynamic("CupResult/R/fontGoal", strAway, eColorAway);
		AMisc.SetTextDynamic("CupResult/L/fontEXGoal", strExtraHome, eColorEXHome);
		AMisc.SetTextDynamic("CupResult/R/fontEXGoal", strExtraAway, eColorEXAway);

		// A negative field round shows the disqualified sprite whose name ends in the lowercased
		// language code; otherwise the neutral sprite is set, so the sprite never keeps an earlier
		// image.
		if (0 > iFieldRound)
		{
			string strSprite = "disqualified_" + SharedData.GetMSDNLanguage(SharedData.GetCurrLanguage()).ToLower();
			AMisc.SetImage(_sprDisqual, strSprite);
			
			AMisc.SetTextDynamic(_fontRound1, SCup.GetRoundName(iFieldRound));
		}
		else
		{
			AMisc.SetImage(_sprDisqual, "trans_Cup");
			
			AMisc.SetTextDynamic(_fontRound1, SCup.GetRoundName(iCupTotalRound));
		}
		
		int FP = 0;
		int DP = 0;
		int BallNum = 0;
		if( 7 >= iCupTotalRound )
		{
			int iIdx = 0;
			// In round 1 a WIN reads index 0 and LOSE or DRAW reads index 1; other rounds up to 7
			// read their own index, and higher rounds show 0 for both rewards.
			switch (iCupTotalRound)
			{
				case 1:	
					if (Defines.E_MATCH_RESULT.WIN == eResult)
					{
						iIdx = 0;
					}
					else
					{
						iIdx = 1;
					}
					break;
				default:
					iIdx = iCupTotalRound;
					break;
			} // switch (iCupTotalRound)
			
			FP = _stCupInfo.aiRankFund[iIdx];
			DP = _stCupInfo.aiRankDPoint[iIdx];
		} // if (7 >= iCupTotalRound)
		
		// Only fund and point are shown here; the golden ball array is not read on this screen.
		AMisc.SetTextDynamic(_fontFP, FP.ToString());
		AMisc.SetTextDynamic(_fontDP, DP.ToString());
	}
}
