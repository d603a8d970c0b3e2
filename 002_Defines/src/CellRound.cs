/*
 * Fills one match cell of a cup bracket from a round record: team names, emblems, scores,
 * extra-time goals, an unearned-win label and a highlight when the player's own team plays. A
 * caller invokes setting with the cell and row path segments. It builds object paths from them and
 * caches the objects it finds in fields. Start and Update are empty.
 */
using UnityEngine;

public class CellRound : MonoBehaviour
{
	/// <summary>
	/// Picks which of the two shared border sprites and which background image setting uses for the
	/// own-team highlight. This holds whichever team slot actually matched.
	/// </summary>
	public bool		_bLeft;
	GameObject		_goRectL; string _strPathL = string.Empty;
	GameObject		_goRectR; string _strPathR = string.Empty;
	bool			_bGoal;
	bool			_bExtraGoal;
	bool			_bUnearend;
	GameObject		_goBJL;
	GameObject		_goBJR;
	GameObject		_goEmblemL;
	GameObject		_goEmblemR;
	GameObject		_goPK;
	string			_strUnearend = string.Empty;
	string			_strNameL = string.Empty;
	string			_strNameR = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Every display element is rewritten on each call, with blanks written for states that show
	/// nothing, so a cell can be refilled without leftovers. The rects, emblems and PK panel are
	/// looked up only while their cached field is null, so a later call with other path segments
	/// keeps the objects found first.
	/// </summary>
	public void setting(string strCell, string strHor, Defines.STCupRoundInfo stData, Texture2D texTrans, exSprite exMyBorderL, exSprite exMyBorderR)
	{
		// path
		_strPathL	= string.Format("{0}/{1}/TeamL", strCell, strHor );
		_strPathR	= string.Format("{0}/{1}/TeamR", strCell, strHor );
		if( null == _goRectL ) _goRectL = GameObject.Find(_strPathL);
		if( null == _goRectR ) _goRectR = GameObject.Find(_strPathR);

		// 결과표시 체크
		_bGoal = false;
		_bExtraGoal = false;
		_bUnearend	= false;
		// The state is narrowed through byte before the enum cast. RESULT shows scores.
		// RESULT_EXTRA shows scores plus the PK panel. UNEARNEDWIN shows only the label. NONE,
		// PLAY and READY leave all three flags false.
		switch( ( Defines.E_RESULT ) ( byte ) stData.iGAMESTATE ) 
		{
		case Defines.E_RESULT.NONE:				break;
		case Defines.E_RESULT.PLAY:				break;
		case Defines.E_RESULT.READY:			break;
		case Defines.E_RESULT.RESULT:			_bGoal = true;							break;
		case Defines.E_RESULT.UNEARNEDWIN:		_bUnearend = true;						break;
		case Defines.E_RESULT.RESULT_EXTRA:		_bGoal = true; _bExtraGoal = true;		break;
		}
		
		// 무패승
		_strUnearend	= string.Format("{0}/{1}/unearned", strCell, strHor );
		AMisc.SetEnable(_strUnearend,_bUnearend);
		if( _bUnearend )AMisc.SetTextDynamic(GameObject.Find(_strUnearend + "/font"), StringData.GetStringFromGameText((int)GAME_TEXT.CUP_UNEARNEDWIN_STRING));
		else			AMisc.SetTextDynamic(GameObject.Find(_strUnearend + "/font"), string.Empty);

		// 이름
		_strNameL	= string.Empty;		if( 0 != stData.aiTEAMID[0] ) _strNameL = stData.astrTEAMNAME[0];
		// A team ID of 0 marks an empty slot, so the name stays blank instead of showing the
		// stored string.
		AMisc.SetTextDynamic( _strPathL+"/font", _strNameL );
		_strNameR	= string.Empty;		if( 0 != stData.aiTEAMID[1] ) _strNameR = stData.astrTEAMNAME[1];
		AMisc.SetTextDynamic( _strPathR+"/font", _strNameR );
		
		// 엠블렘
		if( null == _goEmblemL ) _goEmblemL = GameObject.Find(_strPathL + "/emb");
		T3BaseButton btn = _goEmblemL.GetComponent<T3BaseButton>();
		// A filled slot tags the emblem button and attaches the round record so a touch handler
		// can read it. An empty slot clears both and shows the texture passed in as texTrans.
		if( 0 != stData.aiTEAMID[0] )
		{btn.iTag = 11002; btn._obj = stData; AMisc.SetImageByWeb( _goEmblemL, "emb" + stData.aiEmblem[0], "emblem" );}
		else
		{
            btn.iTag = 0; btn._obj = null; AMisc.SetImage(_goEmblemL, texTrans, false);
        }
		
		if( null == _goEmblemR ) _goEmblemR = GameObject.Find(_strPathR + "/emb");
		btn = _goEmblemR.GetComponent<T3BaseButton>();
		if( 0 != stData.aiTEAMID[1] )
		{btn.iTag = 11003; btn._obj = stData; AMisc.SetImageByWeb( _goEmblemR, "emb" + stData.aiEmblem[1], "emblem" );}
		else
		{
            btn.iTag = 0; btn._obj = null; AMisc.SetImage(_goEmblemR, texTrans, false);
        }

		// 득점
		if( _bGoal )
		{
			Color clrL = SRound._colorWhite;
			Color clrR = SRound._colorWhite;
			
			// The higher score is drawn yellow and the other white, and a tie leaves both white.
			// For 2-1 the left score turns yellow.
			if(		stData.aiGOAL[0] > stData.aiGOAL[1] )	clrL = SRound._colorYellow;
			else if(stData.aiGOAL[0] < stData.aiGOAL[1] )	clrR = SRound._colorYellow;
			
			AMisc.SetTextDynamic(_strPathL+"/fontScore", stData.aiGOAL[0].ToString(),clrL);
			AMisc.SetTextDynamic(_strPathR+"/fontScore", stData.aiGOAL[1].ToString(),clrR);
		}
		else
		{
			AMisc.SetTextDynamic(_strPathL+"/fontScore", string.Empty);
			AMisc.SetTextDynamic(_strPathR+"/fontScore", string.Empty);
		}

		// 연장골
		if( null == _goPK ) _goPK = AMisc.GetChild(gameObject,"PK");
		if( _bExtraGoal )
		{
			_goPK.SetActive(true);
			GameObject goFontL = AMisc.GetChild(_goPK, "font1");
			GameObject goFontR = AMisc.GetChild(_goPK, "font2");
			AMisc.SetTextDynamic(goFontL, stData.aiEXTRAGOAL[0].ToString());
			AMisc.SetTextDynamic(goFontR, stData.aiEXTRAGOAL[1].ToString());
		}
		else
		{
			_goPK.SetActive(false);
			AMisc.SetTextDynamic(_strPathL+"/fontExScore", string.Empty);
			AMisc.SetTextDynamic(_strPathR+"/fontExScore", string.Empty);
		}

		// 자기팀
		if( stData.aiTEAMID[0] == SharedData.stTeamInfo.iTeamID || stData.aiTEAMID[1] == SharedData.stTeamInfo.iTeamID )
		{
			// This branch is entered when either team is the player's, but the highlight always
			// goes to the side named by _bLeft.
			if( _bLeft )
			{
				exMyBorderL.enabled = true;
				T3BaseObject.SetParent(exMyBorderL.gameObject, _goRectL, new Vector3(-1.0f, 1.0f, -1.0f));
				AMisc.SetImage( strCell + "/" + strHor, "Images/Cup/namebg_me" );
			}
			else
			{
				exMyBorderR.enabled = true;
				T3BaseObject.SetParent(exMyBorderR.gameObject, _goRectR, new Vector3(-1.0f, 1.0f, -1.0f));
				AMisc.SetImage( strCell + "/" + strHor, "Images/Cup/namebgR_me" );
			}
		}
		else
		{
			if( _bLeft ) AMisc.SetImage( strCell + "/" + strHor, "Images/Cup/namebg_nor" );
			else         AMisc.SetImage( strCell + "/" + strHor, "Images/Cup/namebgR_nor" );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
