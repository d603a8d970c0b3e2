/*
 * Fills a pre-match cup screen from four positional parameters (round info, cup info, cup total
 * round, field round): both teams' emblems and names, a round label, and three reward figures read
 * from the cup info's rank arrays.
 */
using UnityEngine;

public class CupMatch : GameScene
{
	Defines.STCupRoundInfo _stRound;
	Defines.STCupInfo		 _stCupInfo;
	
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
		
		name = "CupMatch";

        AMisc.SetImageByWeb(GameObject.Find("CupMatch/L/emb"), string.Format("emb{0}", _stRound.aiEmblem[0]), "emblem");
        AMisc.SetImageByWeb(GameObject.Find("CupMatch/R/emb"), string.Format("emb{0}", _stRound.aiEmblem[1]), "emblem");
		AMisc.SetTextDynamic("CupMatch/L/font", _stRound.astrTEAMNAME[0]);
		AMisc.SetTextDynamic("CupMatch/R/font", _stRound.astrTEAMNAME[1]);
        
        AMisc.SetTextDynamic("CupMatch/Bottom/dfontReward", AMiscGame.GetGameText(561));

		// A negative field round supplies the round label; zero or above falls back to the cup
		// total round.
		if (0 > iFieldRound)
		{
			AMisc.SetTextDynamic("CupMatch/Bottom/fontR1", SCup.GetRoundName(iFieldRound));
		}
		else
		{
			AMisc.SetTextDynamic("CupMatch/Bottom/fontR1", SCup.GetRoundName(iCupTotalRound));
		}

		int FP = 0;
		int DP = 0;
		int Ball = 0;
		// Rewards are looked up only for a total round of 7 or less, otherwise all three show 0;
		// round 1 reads index 0 and any other round reads its own index, e.g. round 3 reads index
		// 3.
		if (7 >= iCupTotalRound)
		{
			int iIdx = 0;
			switch (iCupTotalRound)
			{
				case 1:	
					iIdx = 0;
					break;
				default:
					iIdx = iCupTotalRound;
					break;
			} // switch (iCupTotalRound)
			
			FP = _stCupInfo.aiRankFund[iIdx];
			DP = _stCupInfo.aiRankDPoint[iIdx];
			Ball = _stCupInfo.aiRankGoldenBall[iIdx];
		} // if (7 >= iCupTotalRound)
		
		AMisc.SetTextDynamic("CupMatch/Bottom/font2", FP.ToString());
		AMisc.SetTextDynamic("CupMatch/Bottom/font3", DP.ToString());
		AMisc.SetTextDynamic("CupMatch/Bottom/font4", Ball.ToString());
	}
}
