/*
 * Shows one round of a cup bracket. PreStart keeps the parameter array from SFACup. After the
 * tween-in, OnTweenInComplete unpacks it and calls ResponseCupRound, which feeds the matches to a
 * list adapter and updates the round label, that round's rewards and the eight round buttons.
 * Touching a round button asks the cache service for that round's matches, while the ranking and
 * best-eleven buttons open their own scenes and move the bottom buttons. The nested
 * EfficientAdapter lays out two matches per row and pulses the border of the player's own match.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SRound : GameScene
{
	public static SRound		_this = null;

	public static		void		DeDestroy()
	{
		_this = null;
	}

	private enum E_CupResult	// 라운드 마지막에 나타나는 결과
	{
		DRAW,	// 비김
		TOP,	// 이김
		BOTTOM,	// 졌음
	}

	/// <summary>
	/// Indexed by round number: 1 is "final" and 8 is "256r". Each name is also a child path under
	/// SRound/L, and the button loop reads indices 1 to 8.
	/// </summary>
	private static		string[]		ROUND_NAME = 
	{
		string.Empty,
		"final", 
		"4r", 
		"8r", 
		"16r", 
		"32r", 
		"64r",
		"128r",
		"256r",
	};

	public static		Color		_colorWhite = Color.white;
	public static		Color		_colorYellow = new Color ( 246/255f, 246/255f, 0/255f, 255/255f );

	private	Defines.STCupInfo			_stCup = null;
	private List<Defines.STCupRoundInfo>		_listRound = null;

	private EfficientAdapter			_adapter = null;

	private bool						_bInRound = false;

	public Defines.STLeagueMatch		_stLeagueMatch;

	/// <summary>
	/// The round currently shown. It starts at the cup's iLGTOSPECINDEX and changes when a round
	/// button is touched.
	/// </summary>
	private	int						_iRoundLast = 0;
	private int						_iGameType = 0;
	
	/// <summary>
	/// The checked round button. ResponseCupRound sets it, and round touches are ignored until it
	/// is set.
	/// </summary>
	private T3BaseButton			_buttonRound = null;

	public List<T3DynamicFont>		_listRankFont;
	public T3DynamicFont			_dfontReward;

	public T3SpriteButton			_btnPlayerRank;
	public T3DynamicFont			_dfontPlayerRankFont;

	public T3SpriteButton			_btnBest11;
	public T3DynamicFont			_dfontBest11Font;


	public override void Awake()
	{
		base.Awake ();

		_this = this;

		// Rank labels take consecutive game texts starting at 177, one per font in list order.
		for ( int i = 0; i < _listRankFont.Count; ++i )
		{
			AMiscGame.SetGameText ( _listRankFont[i], 177 + i );
		}

		AMiscGame.SetGameText ( _dfontReward, 463 );
	}

	public override void Start()
	{
		base.Start ();

		AMiscGame.SetGameText ( _dfontPlayerRankFont, 518 );
		AMiscGame.SetGameText ( _dfontBest11Font, 519 );

		// The disqual label starts visible. ResponseCupRound hides it when iDisqualifiedRound is
		// not negative.
		AMisc.SetVisible ( "disqual", true );

		TweenIn ( transform.parent.gameObject );
	}


	protected override void PreStart(object[] aoParam)
	{
		// A null array leaves _aoParam and _stCup as they were.
		if ( null == aoParam )
			return;

		_aoParam = aoParam;

		_stCup = (Defines.STCupInfo)_aoParam[0];
	}


	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete ( bChild );

		if ( false == bChild )
			return;

		// FA cups raise the bottom buttons. System cups and any other type lower them.
		switch ( (Defines.E_CUP_TYPE)(byte)_aoParam[6] )
		{
			case Defines.E_CUP_TYPE.FA:
				BottomMenu ( true );
				break;

			case Defines.E_CUP_TYPE.SYSTEM:
				BottomMenu ( false );
				break;

			default:
				BottomMenu ( false );
				break;
		}

		_iRoundLast = _stCup.iLGTOSPECINDEX;
		// These positions follow the array built in SFACup.ResponseCupRound.
		int iCupId = (int)_aoParam[1];
		_iGameType = (int)_aoParam[2];
		int iDisqualifiedRound = (int)_aoParam[3];
		int iRound = (int)_aoParam[4];
		List<Defines.STCupRoundInfo > list = (List<Defines.STCupRoundInfo >)_aoParam[5];
		ResponseCupRound ( iDisqualifiedRound, iCupId, _iGameType, iRound, list );
	}

	public override void Update()
	{
		base.Update ();

		// Drives the adapter's border pulse every frame.
		if ( null != _adapter )
			_adapter.Update ();
	}

	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch ( button.iTag )
		{
			// Tags 11011 to 11018 map to rounds 1 to 8, so 11013 is round 3 ("8r"). The previous
			// button is unchecked first, and a request goes out only when the round actually
			// changes.
			case 11011:
			case 11012:
			case 11013:
			case 11014:
			case 11015:
			case 11016:
			case 11017:
			case 11018:
			{
				if ( null != _buttonRound )
				{
					_buttonRound.SetChecked ( false );

					_buttonRound = button;
					_buttonRound.SetChecked( true );

					int iRound = button.iTag - 11010;
					if ( _iRoundLast != iRound )
					{
						_iRoundLast = iRound;
						_loginNet._kProxyCache.RequestCupRoundInfo2 ( Defines.E_SERVICE.CACHE, _stCup.iGAMESID, (int)_stCup.eGAMESTYPE, iRound );
					}
				}
			}
			break;

			case 11002:	// ◀
			case 11003: // ▶
			break;
			
			case 10301:		// 순위
			{
				// If an MP2L object exists, the menu goes back a scene first. The ranking scene
				// then opens under a progress indicator that BottomMenu closes.
				GameObject		goMP2L = GameObject.Find ( "MP2L" );
				if ( null != goMP2L )
				{
					SMainMenu._this.BackScene(true, false);
				}
			
				if ( null == _stCup )
					break;

			    AMisc.Progress ( true, false, 2 );
				SPlayerRank.InstantiatePrefab ( gameObject, (int)_stCup.eGAMESTYPE, _stCup.iGAMESID );

				BottomMenu ( false );
			}
			break;
			
			case 10302:		// 베스트11
			{
				// Follows the same sequence as the ranking button, but opens SBest11 with the
				// second lineup.
				GameObject			goMP2L = GameObject.Find ( "MP2L" );
				if ( null != goMP2L )
				{
					SMainMenu._this.BackScene(true, false);
				}


				if ( null == _stCup )
					break;

			    AMisc.Progress ( true, false, 2 );
				SBest11.InstantiatePrefab ( gameObject, Defines.E_LINEUP.SECOND, (int)_stCup.eGAMESTYPE, _stCup.iGAMESID );

				BottomMenu ( false );
			}
			break;

			case 8000:		// Help
			{
				// Raises the bottom buttons, unless BottomMenu returns early.
				BottomMenu ( true );
			}
			break;


			default:
				break;
		}
	}
	
	public void ResponseCupRound(int iDisqualifiedRound, int iGamesId, int iGamesType, int iRound, List<Defines.STCupRoundInfo > listRound)
	{
		// _listRound is the caller's list itself, not a copy, so clearing it below also empties
		// listRound.
		_listRound = listRound;
		// The adapter and its scroll view are built on the first call and reused for later rounds.
		if ( null == _adapter )
		{
			_adapter = new EfficientAdapter ();
		
			T3ListViewShuttleVertical			view = GameObject.Find ( name + "/R/List" ).GetComponent <T3ListViewShuttleVertical>();
			view.SetAdapter ( _adapter);

			_adapter.SetScrollView ( view );
		}

		// For the final, a finished result (RESULT, UNEARNEDWIN or RESULT_EXTRA) opens the
		// CupFinal overlay with the first match. The list is then emptied so no rows show behind
		// the overlay; any other state of the final shows as a normal list.
		if ( 1 == iRound )
		{
			Defines.STCupRoundInfo		stData = _listRound[0];
			switch ( (Defines.E_RESULT)stData.iGAMESTATE )
			{
				case Defines.E_RESULT.RESULT:
				case Defines.E_RESULT.UNEARNEDWIN:
				case Defines.E_RESULT.RESULT_EXTRA:
				{
					GameObject			goCupFinal = (GameObject)Instantiate(Resources.Load("Prefab/Cup/CupFinal"));
					T3BaseObject.SetParent( goCupFinal, gameObject );
					goCupFinal.GetComponent<CupFinal>().SetPreStartParams(new object[] { listRound[0], (Defines.E_RESULT)stData.iGAMESTATE, _iGameType });
					
					_listRound.Clear ();
				} break;
			}
		}
		else
		{
			// Any other round removes a CupFinal overlay left over from an earlier view.
			GameObject g = GameObject.Find("CupFinal");
			if(g != null) GameObject.DestroyImmediate(g);
		}		
			
		// SetData turns off both highlight borders before the list redraws.
		_adapter.SetData ( ref _listRound );
		_adapter.notifyDataSetChanged ( true );

		// A team knocked out (the round comes negative) shows "disqual" and that round as the
		// label; otherwise the label is hidden and the viewed round is shown.
		if ( 0 > iDisqualifiedRound )
		{
			AMisc.SetVisible ( "disqual", true );
			AMisc.SetTextDynamic ( "SRound/R/Bottom/fontR1", SCup.GetRoundName ( iDisqualifiedRound ) );
		}
		else
		{
			AMisc.SetVisible ( "disqual", false );
			AMisc.SetTextDynamic ( "SRound/R/Bottom/fontR1", SCup.GetRoundName ( _iRoundLast ) );
		}

		int		iFund = 0;
		int		iDPoint = 0;
		int		iGoldenBall = 0;
		int		iRPoint = 0;

		// Rewards exist only for rounds 1 to 8 and are read at index round minus one, so round 3
		// reads element 2. Later rounds show 0.
		if ( 8 >= _iRoundLast )
		{
			iFund = _stCup.aiRankFund[_iRoundLast-1];
			iDPoint = _stCup.aiRankDPoint[_iRoundLast-1];
			iGoldenBall = _stCup.aiRankGoldenBall[_iRoundLast-1];
		}

		// A golden-ball reward replaces the fund: its count goes into the same label and the ball
		// image is shown.
		if ( 0 < iGoldenBall )
		{
			AMisc.SetVisible ( "imgGoldenBall", true );
			AMisc.SetTextDynamic ( "img2FP/font", iGoldenBall.ToString() );
		}
		else
		{
			AMisc.SetVisible ( "imgGoldenBall", false );
			AMisc.SetTextDynamic ( "img2FP/font", iFund.ToString() );
		}
		AMisc.SetTextDynamic ( "img3DP/font", iDPoint.ToString() );
		AMisc.SetTextDynamic ( "img4RP/font", iRPoint.ToString() );

		int		iLGTOSPECINDEX = _stCup.iLGTOSPECINDEX;
		// Buttons from iLGTOSPECINDEX up to iLGTOSPECCOUNT are enabled; for example, 3 and 5
		// enable 8r, 16r and 32r. The button for the shown round becomes _buttonRound and is
		// checked.
		for ( int i = 1; i < 9; ++i )
		{
			string		str = string.Format ( "SRound/L/{0}", ROUND_NAME[i] );

			T3SpriteButton		btn = GameObject.Find ( str + "/btn" ).GetComponent <T3SpriteButton>();

			if ( i >= iLGTOSPECINDEX && i <= _stCup.iLGTOSPECCOUNT )
			{
				btn.SetEnable ( true );
				if ( i == _iRoundLast )
				{
					_buttonRound = btn;
					btn.SetChecked ( true );
				}
			}
			else
			{
				btn.SetEnable ( false );
			}
		}
	}

	public void BottomMenu ( bool bUp )
	{
		// Raised buttons sit at y -292 and lowered ones at -360.
		float yPos = -292;
		if ( true == bUp )
		{
			// Raising is skipped while Help is open together with the best-eleven or the ranking
			// scene. That early return also leaves the progress indicator open.
			if ( null != Help._this )
			{
				if ( null != SBest11._this )
					return;

				if ( null != SPlayerRank._this )
					return;
			}
		}
		else
		{
			yPos = -360;
		}

		if ( null != _btnBest11 )
			_btnBest11.transform.localPosition = new Vector3( _btnBest11.transform.localPosition.x, yPos, _btnBest11.transform.localPosition.z );

		if ( null != _btnPlayerRank )
			_btnPlayerRank.transform.localPosition = new Vector3( _btnPlayerRank.transform.localPosition.x, yPos, _btnPlayerRank.transform.localPosition.z );

		TweenOutComplete ();
	}

	/// <summary>
	/// Closes the progress indicator that the ranking and best-eleven touches open with the same
	/// third argument, 2.
	/// </summary>
	private void TweenOutComplete ()
	{
		AMisc.Progress ( false, false, 2 );
	}


	/// <summary>
	/// Feeds the round list to a vertical shuttle list view, two matches per row (left and right).
	/// It reports 7 shuttles, each 125 wide, that seek one step at a time.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STCupRoundInfo>		_listData;

		Texture2D		_texTrans = null;
		exSprite		_exMyBorderL = null;
		exSprite		_exMyBorderR = null;

		public EfficientAdapter()
		{
			_texTrans = (Texture2D)Resources.Load ( "Images/Common/transparence" );
			// Both border sprites must already exist in the scene when the adapter is created.
			_exMyBorderL = UnityEngine.GameObject.Find ( "MyBorderL" ).GetComponent <exSprite>();
			_exMyBorderR = UnityEngine.GameObject.Find ( "MyBorderR" ).GetComponent <exSprite>();
		}

		public void			OnDestroy()
		{
			_listData.Clear ();
		}

		public void			Update()
		{
			// The left border is checked first, so at most one enabled border pulses.
			exSprite				exMyTeam = null;

			if ( null != _exMyBorderL && _exMyBorderL.enabled )
			{
				exMyTeam = _exMyBorderL;
			}
			else if ( null != _exMyBorderR && _exMyBorderR.enabled )
			{
				exMyTeam = _exMyBorderR;
			}

			if ( null != exMyTeam )
			{
				// Green runs from 120/255 to 253/255 and blue from 0 to 82/255 as |sin| of real
				// time goes from 0 to 1. At 0.5 the colour is about (1, 0.73, 0.16).
				float	fGap = Mathf.Abs ( Mathf.Sin ( Time.realtimeSinceStartup ) );
				float	fOld = 255 - 122;
				float	fResultR = fOld * fGap;
				float	fResultG = 82 * fGap;
				exMyTeam.color = new Color ( 1f, ( 120 + fResultR ) / 255f, fResultG / 255f );
				exMyTeam.Commit ();
			}
		}

		public void SetData ( ref List<Defines.STCupRoundInfo> listData )
		{
			// Keeps a reference to the list, then moves both borders back under the SRound root
			// and turns them off, so no reused cell keeps an old highlight. SetCell hands the
			// borders to CellRound.setting again.
			_listData = listData;

			// 불이 들어오는 블럭은 나의 팀에 갔다 붙인다.
			T3BaseObject.SetParent ( _exMyBorderL.gameObject, SRound._this.gameObject );
			_exMyBorderL.enabled = false;

			T3BaseObject.SetParent ( _exMyBorderR.gameObject, SRound._this.gameObject );
			_exMyBorderR.enabled = false;
		}

		public override int getCount()
		{
			// The row count is the match count halved and rounded up, so 5 matches give 2 + 1 = 3
			// rows and 0 matches give none.
			return _listData.Count / 2 + ( _listData.Count % 2 == 0 ? 0 : 1 );
		}

		public override int getShuttleCount ()
		{
			return 7;
		}

		public override int getShuttleSeekJump ()
		{
			return 1;
		}

		public override int	getShuttleWidth()
		{
			return 125;
		}

		public override void Complete ()
		{
			AMisc.Progress ( false, true, -1 );
		}

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The CellRound prefab is loaded only into an empty goProto and then reused for each
			// clone.
			if ( null == goProto )
				goProto = (GameObject)Resources.Load ( "prefab/Cup/CellRound" );

			GameObject clone = Instantiate(goProto) as GameObject;

			// Each clone is named Cell plus its shuttle index.
			clone.name = "Cell" + iShuttleIdx;

			return clone;
		}

		#region Getter

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// 좌측
			Defines.STCupRoundInfo	stDataL = _listData[iPosition*2];
			SetCell ( spriteParent.name, "L", stDataL );

			// 우측
			int		iR	= iPosition * 2 + 1;
			if ( iR < _listData.Count )
			{
				Defines.STCupRoundInfo		stDataR = _listData[iR];
				spriteParent.transform.Find ( "R" ).gameObject.SetActive ( true );
				SetCell ( spriteParent.name, "R", stDataR );
			}
			else
			{
				// An odd last match hides the right cell; a full row shows it again.
				spriteParent.transform.Find ( "R" ).gameObject.SetActive ( false );
			}

			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// 좌측
			Defines.STCupRoundInfo		stDataL = _listData[iPosition*2];
			// When a row holding the player's team scrolls out, the border for that side turns off
			// so Update stops pulsing it.
			if ( stDataL.aiTEAMID[0] == SharedData.stTeamInfo.iTeamID || stDataL.aiTEAMID[1] == SharedData.stTeamInfo.iTeamID )
			{
				_exMyBorderL.enabled = false;
			}

			// 우측
			int		iR	= iPosition * 2 + 1;
			if ( iR < _listData.Count )
			{
				Defines.STCupRoundInfo		stDataR = _listData[iR];
				if ( stDataR.aiTEAMID[0] == SharedData.stTeamInfo.iTeamID || stDataR.aiTEAMID[1] == SharedData.stTeamInfo.iTeamID )
				{
					_exMyBorderR.enabled = false;
				}
			}

			yield return null;
		}

		private void	SetCell(string	strCell, string strHor, Defines.STCupRoundInfo stData )
		{
			// Finds the half by the path strCell/L or strCell/R, so the cell must have children
			// with those names.
			GameObject	goCell  = GameObject.Find ( string.Format ( "{0}/{1}", strCell, strHor ) );
			CellRound	cell = goCell.GetComponent <CellRound>();
			cell.setting ( strCell, strHor, stData, _texTrans, _exMyBorderL, _exMyBorderR );
		}
		#endregion
	}
}
