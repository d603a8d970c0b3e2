/*
 * Shows the final of a cup: both teams' emblems, names, regular and extra-time scores, and a
 * winner panel with a league title. PreStart expects three parameters in order: the round record,
 * the result state as a byte, and the game type as an int. Awake registers the round scene's
 * instance with the login network object.
 */
using UnityEngine;

public class CupFinal : GameScene {

	public CupFinal() {
	}

	public override void Awake() {
		base.Awake();

		_loginNet.SetScene(SRound._this);
	}

	protected override void PreStart( object[] aoParam ) {
		Defines.STCupRoundInfo stData   = (Defines.STCupRoundInfo)aoParam[0];
		Defines.E_RESULT       eResult  = (Defines.E_RESULT)(byte)aoParam[1];
		int                    iGameType= (int)aoParam[2];
		
		// 모두 기본색
		name = "CupFinal";
		Color clrDefaultL	= Color.white;
		Color clrDefaultR	= Color.white;
		Color clrScore		= new Color(1,246.0f/255.0f,0,1);
		
		// 엠블렘
		AMisc.SetImageByWeb( GameObject.Find("CupFinal/L/emb"),"emb" + stData.aiEmblem[0], "emblem" );
		AMisc.SetImageByWeb( GameObject.Find("CupFinal/R/emb"),"emb" + stData.aiEmblem[1], "emblem" );
		
		// 이름
		AMisc.SetTextDynamic(GameObject.Find("CupFinal/L/font"), stData.astrTEAMNAME[0]);
		AMisc.SetTextDynamic(GameObject.Find("CupFinal/R/font"), stData.astrTEAMNAME[1]);
		
		// 이름,득점 박스 && 득점
		bool bGoal = false;
		bool bEXGoal = false;
		switch( eResult )
		{
		case Defines.E_RESULT.NONE:				break;
		case Defines.E_RESULT.PLAY:				break;
		case Defines.E_RESULT.READY:			break;
		case Defines.E_RESULT.RESULT:			bGoal = true;							break;
		case Defines.E_RESULT.UNEARNEDWIN:		break;
		case Defines.E_RESULT.RESULT_EXTRA:		bGoal = true; bEXGoal = true;			break;
		}
		
		// Both team buttons carry the round record for touch handlers.
		T3BaseButton btnL = GameObject.Find("CupFinal/L").GetComponent<T3BaseButton>();
		btnL._obj = stData;
		T3BaseButton btnR = GameObject.Find("CupFinal/R").GetComponent<T3BaseButton>();
		btnR._obj = stData;
		
		// bResult becomes true when the left team wins on regular goals or on extra goals. A
		// right-side win or a tie leaves it false.
		bool bResult = false;
		if( bGoal )
		{
			Color clrL = clrDefaultL;
			Color clrR = clrDefaultR;
			if(		stData.aiGOAL[0] > stData.aiGOAL[1] )	{clrL=clrScore;	bResult=true;} 
			else if(stData.aiGOAL[0] < stData.aiGOAL[1] )	{clrR=clrScore;}
			AMisc.SetTextDynamic("CupFinal/L/fontScore", stData.aiGOAL[0].ToString(), clrL );
			AMisc.SetTextDynamic("CupFinal/R/fontScore", stData.aiGOAL[1].ToString(), clrR );
		}
		if( bEXGoal )
		{
			Color clrL = clrDefaultL;
			Color clrR = clrDefaultR;
			if( stData.aiEXTRAGOAL[0] > stData.aiEXTRAGOAL[1] )		{clrL=clrScore;	bResult=true;}
			else if(stData.aiEXTRAGOAL[0] < stData.aiEXTRAGOAL[1])	{clrR=clrScore;}
			AMisc.SetTextDynamic("CupFinal/L/fontExScore", stData.aiEXTRAGOAL[0].ToString(), clrL );
			AMisc.SetTextDynamic("CupFinal/R/fontExScore", stData.aiEXTRAGOAL[1].ToString(), clrR );
		}
		
		// The winner index defaults to the left team and flips to the right only for a finished
		// match the left did not win. Regular 1-1 with extra 3-4 gives 1, a 2-2 RESULT without
		// extra time also gives 1, and unfinished states keep 0.
		int nIDX = 0;
		if( bGoal )
		{
			if(bResult==false)nIDX=1;
		}
		
		AMisc.SetImageByWeb(  GameObject.Find("CupFinal/Team/emb"), "emb" + stData.aiEmblem[nIDX], "emblem" );
		AMisc.SetTextDynamic( "CupFinal/Team/font",stData.astrTEAMNAME[nIDX].ToString());

        string str = string.Format("{0} {1}",AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)iGameType),StringData.GetStringFromGameText(T3Lua.GetString("WINNER")));
		AMisc.SetTextDynamic( "CupFinal/font", str );
	}
}
