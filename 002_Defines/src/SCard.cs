/*
 * Drives the player-card screen: a sorted, scrolling roster of the team's players on one side and
 * a large card for the selected player on the other, with up to four card menus that slide in over
 * the roster. The nested EfficientAdapter feeds SharedData.stTeamInfo.listPlayer into the shuttle
 * list view, and when the list finishes laying out it calls back into AdapterComplete, which picks
 * or refreshes the selected player and fills the card. Two card objects take turns: SwapCard
 * tweens the current one out and the other one in, so the rotation controller and the "in" card
 * change on every player change. Touch tags open menus, show confirmation popups or send numbered
 * requests through Request, and the matching Response methods write the server's values into
 * SharedData and the selected player, play a card effect and notify the open menu.
 * _stSelectPlayer, _scrCardMenu and _iCardMenuIndex are the shared state most methods read, and
 * much of the code assumes a player is already selected.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 
using System.Text;

using OcfVMInterface; 

public class SCard : GameScene
{
	/// <summary>
	/// Static handle to the live scene, set in Awake and cleared in OnDestroy and DeDestroy; the
	/// adapter reaches the scene through it to report that the list has finished.
	/// </summary>
	public static SCard _this;
	public Camera _cameraCard;
	public Camera _cameraCardBack;
	public T3BaseButton _btnSelectPlayer;  //선수 선택
	/// <summary>
	/// The player whose card is shown. Its bSelected flag is kept in step with the checked state of
	/// its list cell, and most touch handlers and responses use it without a null check.
	/// </summary>
	public Defines.STPlayer _stSelectPlayer; 
	
	public T3DynamicFont _dfontPlayer;
	public T3DynamicFont _dfontPlayerCount;
	public T3DynamicFont _dfontPlayerMax;
	public T3DynamicFont _dfontFP;  //pp
	public T3DynamicFont _dfontDP;  //dp
	public T3DynamicFont _dfontGB;
	
	public GameObject _goPlayer;
	public GameObject _goGB;
	public GameObject _goCardBottomMenu;
	public GameObject _goCard;  //Card 전체
	public GameObject _goCardBottom;  //버튼 있는 부분
	public GameObject _goList;
	public GameObject _goSortBar;
	/// <summary>
	/// The card menu currently open, or null when none is. CardMenu and tag 8904 use its null state
	/// to decide between opening, closing and switching menus.
	/// </summary>
	CardMenu				_scrCardMenu;  //카드 메뉴
	public List<CardMenu>	_listCardMenu;
	/// <summary>
	/// Runs parallel to _listCardMenu with one flag per menu, built in Start; each menu's game
	/// object is activated the first time that menu is opened, not at start.
	/// </summary>
	List<bool>				_listCardMenuInit;
	public List<T3BaseButton>	_listCardMenuButtom;
	public List<T3DynamicFont> _listCardMenuFont;
	/// <summary>
	/// Public and only read in this class; its value is sent as the position byte of the
	/// positioning-growth request from tag 5841.
	/// </summary>
	public int				_iCardMenuGrowthPositionSelect;
	
	public MemberSorts	_scrMemberSorts;
	public GameObject 	_goScroll;
	public T3ListViewShuttleVertical	_listView;
	public EfficientAdapter			_adapter;
	/// <summary>
	/// Local position of the scroll bar captured in Start; SetScrollBar puts the bar back here
	/// before laying it out again.
	/// </summary>
	public Vector3						_vecScroll;
	
	/// <summary>
	/// Toggled by every swap that runs; true means _goCard1 is the incoming card and _goCard2 the
	/// outgoing one.
	/// </summary>
	bool				_bCardSelect1;	
	public GameObject	_goCard1;
	public GameObject	_goCard2;
	GameObject			_goCardIn;
	GameObject			_goCardOut;
	public CardPlayerRotation _scrCardPlayerRotation;
	
	/// <summary>
	/// True from the start of a card swap until SwapCardTweenEnd2; while set, SwapCard does nothing
	/// and tag 2000 does not change the selection.
	/// </summary>
	bool				_bCardTween;
	bool				_bCardRotation;
	/// <summary>
	/// When false, SetList drops the current selection before sorting; ResponseReleasePlayer sets
	/// it true so the player it has just chosen survives the re-sort.
	/// </summary>
	public bool			_bSortInit;
	private T3Popup		_popup;
	/// <summary>
	/// Set only by tag 5941; the item-use responses show a "used" popup when it is set and then
	/// clear it.
	/// </summary>
	private bool		_bUsePop;
	
	/// <summary>
	/// Per-category effect values for the team colour, built by SetTeamColorEffect and passed to
	/// the card only for players in the first lineup.
	/// </summary>
	Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicTeamColorEffect;
	TeamColorData		_scrTeamColorData;
	GameObject			_goEffect;
	CardEffectBase		_scrEffect;
	
	/// <summary>
	/// Chooses how ResponseReleasePlayer handles a release: 0 re-selects a neighbouring player and
	/// rebuilds the list, 1 just removes the player and lets the open menu respond.
	/// </summary>
	int					iReleaseType; //0 대기 1 일괄
	/// <summary>
	/// CardEffectUpgrade opens the event shop only when this is true; every response that starts an
	/// effect sets it false first.
	/// </summary>
	bool				_bEventPopup;
	/// <summary>
	/// -1 when no menu is open, 0 to 2 for menus opened with tags 8901 to 8903, and 3 for the menu
	/// opened with tag 8904.
	/// </summary>
	int 				_iCardMenuIndex = -1;
	/// <summary>
	/// Unscaled list size read in Start; SetScrollBar multiplies these by the parent scale, so
	/// repeated calls do not compound the scale.
	/// </summary>
	float	_fListWidth = 1f, _fListHeight = 1f;
	
	/// <summary>
	/// The numeric values are the request states passed to Request; the literal numbers used with
	/// Request in this class match them, for example 3 for the stat growth request and 6 for the
	/// second power-up.
	/// </summary>
	enum E_REQUEST_TYPE {
		E_REQUEST_RELEASEPLAYER = 1,     //방출
		E_REQUEST_UPGRADEPOS,	//포지셔닝 성장
		E_REQUEST_UPGRADESTAT,	//스탯 성장
		E_REQUEST_POWERUP,		//파워업
		E_REQUEST_USEITEM,		//연습경기
		E_REQUEST_POWERUP2,		//파워업2
		E_REQUEST_BILLINGCHECK,		
		E_REQUEST_BILLINGCHARGE,		
	}
	
	
	
	/// <summary>
	/// Static reset of the shared instance, hiding the base DeDestroy.
	/// </summary>
	public 	    	new static 		void 	DeDestroy()
	{
		_this 		= null;
	}
	
	/// <summary>
	/// Unregisters the two card cameras that Awake registered; the root object is looked up by name
	/// and skipped when absent.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		GameObject goSRoot = GameObject.Find("SRoot");
		if( null != goSRoot )
		{
			goSRoot.GetComponent<T3ButtonManager>().RemoveCamera( _cameraCard );
			goSRoot.GetComponent<T3ButtonManager>().RemoveCamera( _cameraCardBack );
		}
		
		_this 		= null;
	}
	
	/// <summary>
	/// Registers the card and card-back cameras with the root's T3ButtonManager and sizes their
	/// viewports to the current screen before Start runs.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		_this = this;
		
		T3ButtonManager 	component = SRoot._this.GetComponent<T3ButtonManager>();
		if ( component != null ) 
		{
			component.AddCamera( _cameraCard );
			component.AddCamera( _cameraCardBack );
		}
		
		_cameraCard.GetComponent<ViewportScale>().Init(Screen.width, Screen.height);
		_cameraCardBack.GetComponent<ViewportScale>().Init(Screen.width, Screen.height);
	}
	
	
	/// <summary>
	/// Order matters here: selection flags are cleared, then the adapter is built and bound before
	/// SetList sorts through it, and the card objects are placed before the first card is filled.
	/// </summary>
	public override void Start()
	{
		base.Start();
		
		SRoot._this.SetBG("bg_login");
		_stSelectPlayer	= null;
		// Every player starts unselected, so the only one marked later is the one AdapterComplete
		// picks from the first list cell.
		for( int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++ )
		{
			SharedData.stTeamInfo.listPlayer[i].bSelected = false;
		}
		
		// InitData must come before SetList, because SetData sorts with the sorter that InitData
		// creates.
		_adapter = new EfficientAdapter();
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		_scrMemberSorts.Init(SetList, GetList);
		_listView.SetAdapter(_adapter);
		_adapter.SetScrollView(_listView);
		_vecScroll = _goScroll.transform.localPosition;
		
		_fListHeight = _listView.height;
		_fListWidth = _listView.width;
		
		// Card 1 is parked above at y 310 and card 2 shown at y 10, with card 2 as the incoming
		// card; the first SwapCard flips _bCardSelect1 to true and brings card 1 in.
		_goCard1.transform.position = new Vector3(_goCard1.transform.position.x, 310, _goCard1.transform.position.z);
		_goCard2.transform.position = new Vector3(_goCard2.transform.position.x, 10, _goCard1.transform.position.z);
		_goCardIn	= _goCard2;
		_goCardOut  = _goCard1;
		
		// The rotation controller always belongs to the incoming card and is fetched again on
		// every swap.
		_scrCardPlayerRotation = _goCardIn.GetComponent<CardPlayerRotation>();
		_scrCardPlayerRotation.SetBottonButtonY(_goCardBottom, 20f, 140f, 20f);
		_scrCardPlayerRotation.Init();
		
		AMisc.SetTextDynamic(_dfontPlayer, StringData.GetStringFromGameText(T3Lua.GetString("SCARD",1)));
		AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
		AMisc.SetTextDynamic(_dfontPlayerMax, string.Format("/{0}", SharedData.stTeamInfo.iMaxPlayerCount));
		
		SetAsset();
	
		SetList(MemberSorts.SORT_FIRST);
		SMainMenu._this._scrStatusBar.Up();
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
		AMisc.Progress( false, true, -1 );
		
		// Each menu starts hidden and uninitialised; the matching flag turns true when the menu is
		// first opened.
		_listCardMenuInit = new List<bool>();
		for(int i = 0; i < _listCardMenu.Count; i++)
		{
			_listCardMenuInit.Add(false);
			_listCardMenu[i].gameObject.SetActive(false);
		}
		
		// Font i gets game text 380 + i, so the first three fonts get 380, 381 and 382.
		for(int i = 0; i < _listCardMenuFont.Count; i++)
		{
			AMiscGame.SetGameText(_listCardMenuFont[i], 380 + i);
		}
		
		string sMsg		= StringData.GetStringFromGameText(5082);// 포지셔닝 성장은 플레이어 버튼을 이용해 카드 뒷면 확인
		BaseScene.Toast(sMsg, 3f);
	}
	
	/// <summary>
	/// Before the scene starts, offers the tutorial reward when its flag is not yet set; both popup
	/// buttons, 5531 and 5532, are handled in OnTouchUp and set the flag.
	/// </summary>
	protected override void PreStart( object[] aoParam )
	{
		if( !SharedData.abitTutorialReward[1] ) //빠른 시작인 원정대원 보상 추가
		{
			T3Popup popup	= T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true );
			popup.SetText( StringData.dicTutorial[200001].GetDesc(), StringData.dicTutorial[200050].GetDesc() );
			popup.SetButtonTag( 5531, 5532 );
		}
	}
	
	
	/// <summary>
	/// Sort callback handed to MemberSorts: re-sorts the adapter's list by the given sort, redraws
	/// the list and lays out the scroll bar again.
	/// </summary>
	public void SetList(int iSort)
	{
		if( !_bSortInit )
		{
			if( _stSelectPlayer != null ) 
			{
				_stSelectPlayer.bSelected = false; 
				_stSelectPlayer = null;
			}
			
			_bSortInit	= false;
		}
		
		// SetData unchecks and forgets the current cell views before sorting, so the selection's
		// checked state is restored later from bSelected in SetCell.
		_adapter.SetData(iSort);
		_adapter.notifyDataSetChanged( true );
		
		SetScrollBar();
	}
	
	/// <summary>
	/// Resets the scroll bar and sizes it for the current list: with five players or fewer an empty
	/// rectangle is passed, otherwise a 440-high bar in a rectangle placed from the scroll parent's
	/// world position.
	/// </summary>
	public void SetScrollBar()
	{
		_goScroll.transform.localPosition	= _vecScroll;
		
		
		if ( (_adapter.getCount()) <= 5 )
		{
			//벤치만 보여지는 경우 처리
			_listView.SetCustomScrollBar( _goScroll, 0, new Rect() );
		}
		else
		{
			//카드 전환시 멤버 리스트 스크롤 처리
			Vector3 temp = transform.parent.localScale;
			// The list size is scaled by the parent's scale each time from the saved unscaled
			// size.
			_listView.height = _fListHeight * temp.y;
			_listView.width = _fListWidth * temp.x;
			
			Vector3 Target3D	= _goScroll.transform.parent.position;
			// The rectangle is offset from the scroll parent, for example a parent at (100, 50)
			// gives a rectangle at x 24, y 240, 100 wide and 406 high.
			_listView.SetCustomScrollBar(_goScroll, 440, new Rect(Target3D.x-76f, Target3D.y+190.0f, 100.0f, 406.0f));   //크기
		}
		
		
		// Scrolls back to the selected player so a re-sort or relayout keeps it in view.
		if( _stSelectPlayer != null ) 
		{
			_adapter.MoveToCell( _stSelectPlayer.ui64PlayerID );
		}
	}
	
	/// <summary>
	/// Getter callback handed to MemberSorts; it returns the adapter's current list rather than a
	/// separate copy made here.
	/// </summary>
	public List<Defines.STPlayer> GetList()
	{
		return _adapter.GetList();
	}
	
	/// <summary>
	/// Called by the adapter's Complete with the first list cell. With no selection yet, that
	/// cell's player becomes the selection, is checked, and the team colour effects are built
	/// before the card is filled; otherwise only the card is refreshed. Either way the menu buttons
	/// are raised back into view.
	/// </summary>
	public void AdapterComplete( GameObject go )
	{
		if( _stSelectPlayer == null )
		{
			_btnSelectPlayer = go.GetComponent<T3BaseButton>();
			_stSelectPlayer	 = (Defines.STPlayer)_btnSelectPlayer._obj;
			_stSelectPlayer.bSelected = true;
			_btnSelectPlayer.SetChecked(true);
			SetTeamColorEffect();
			UpdateCard();
		}
		else
		{
			UpdateCard();
		}
		
		OptionIn();
	}

	/// <summary>
	/// Puts every menu button back at local y 0, undoing the -60 drop that CardMenuButtonOut
	/// applies.
	/// </summary>
	private void OptionIn()
	{		
		for( int i = _listCardMenuButtom.Count - 1; i >= 0 ; i-- )
			_listCardMenuButtom[i].gameObject.transform.localPosition = new Vector3(_listCardMenuButtom[i].gameObject.transform.localPosition.x, 0f, _listCardMenuButtom[i].gameObject.transform.localPosition.z);
	}

	/// <summary>
	/// Tag 8942 shows the release confirmation. When the player's formation index is 100 in all
	/// three lineups, the OK button is tagged 7803, which leads to the release request; otherwise
	/// both buttons are tagged 7801 and only close the popup.
	/// </summary>
	public override void OnTouchDown( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch(button.iTag)
		{
			case 8942:
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
				if(null != _popup)
				{
					// An earlier popup is hidden before the new one replaces the reference.
					_popup.Invisible();
				}
				
				_popup			= T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
				if( _stSelectPlayer.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) == 100 &&  
					_stSelectPlayer.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) == 100 && 
					_stSelectPlayer.GetTeamFormationIdx(Defines.E_LINEUP.THIRD) == 100 )
				{
					_popup.SetText( StringData.GetStringFromGameText(T3Lua.GetString("SCARD",4)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD",5)));
					_popup.SetButtonTag( 7803, 7801 );
				}
				else
				{

				    _popup.SetText( StringData.GetStringFromGameText(T3Lua.GetString("SCARD",4)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD",7)));
					_popup.SetButtonTag( 7801, 7801 );
				}
			break;
		}
		
	}

	/// <summary>
	/// Dispatches button releases by tag; almost every branch also calls MoveOut on the sort panel.
	/// </summary>
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
			case 2000:	// 선수 선택
				// During a card swap tween, taps on a list cell do not change the selection.
				if(!_bCardTween)
				{
					SelectPlayer(button);
				}
				_scrMemberSorts.MoveOut();
				break; 
			case 1003:
				_scrCardPlayerRotation.Rotation(true);
				_scrMemberSorts.MoveOut();
			break;
			case 1004:
				_scrCardPlayerRotation.Rotation(false);
				_scrMemberSorts.MoveOut();
			break;
			case 8901:
			case 8902:
			case 8903: 
				// Tags 8901, 8902 and 8903 open menus 0, 1 and 2.
				this.CardMenu(button.iTag - 8901);
				_scrMemberSorts.MoveOut();
				break;
				
			// Menu 3 opens without the grade and licence checks that CardMenu applies; tapping
			// again while it is open closes it, and tapping while another menu is open switches to
			// it.
			case 8904: 
				
				if(null == _scrCardMenu)
				{
					_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
					_iCardMenuIndex = 3;
					if(!_listCardMenuInit[_iCardMenuIndex])
					{
						_listCardMenuInit[_iCardMenuIndex] = true;
						_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
					}
					
					_scrCardMenu = _listCardMenu[_iCardMenuIndex];
					_scrCardMenu.MoveIn(_stSelectPlayer);
					// For menu 3 the bottom bar goes to x 270 and the card slides to x 15, while
					// CardMenu uses x 0 and -190 or -202; the sort bar is not moved on this path.
					_goCardBottom.transform.position = new Vector3(270, _goCardBottom.transform.position.y, _goCardBottom.transform.position.z);
					iTween.MoveTo(_goCard, iTween.Hash("x", 15 , "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "delay", .1f, "time", .4f));
					iTween.MoveTo(_goList, iTween.Hash("x", -900 , "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "delay", .1f, "time", .4f)); 
					EndEffect();
					CardMenuButtonOut();
				}//_listCardMenu을 쓰는 메뉴들 
				else if( _iCardMenuIndex == 3 )
					CardMenuBackAction();
				else
				{
					// Camera depths go back to 9 and 8 before the old menu leaves and the new one
					// enters.
					_cameraCard.depth = 9;
					_cameraCardBack.depth = 8;
					_scrCardMenu.MoveOut();
					
					_iCardMenuIndex = 3;
					if(!_listCardMenuInit[_iCardMenuIndex])
					{
						_listCardMenuInit[_iCardMenuIndex] = true;
						_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
					}
					
					_scrCardMenu = _listCardMenu[_iCardMenuIndex];
					_scrCardMenu.MoveIn(_stSelectPlayer);
				}
				_scrMemberSorts.MoveOut();
				break;
			case 7801:
				if(null != _popup)
				{
					_popup.Invisible();
					_popup = null;
				}
			break;
			case 7803:
				if(null != _popup)
				{
					// Release is not requested directly; the popup's completion callback runs
					// E_REQUEST_RELEASEPLAYER.
					_popup.SetComplete( new T3Popup.Complete(E_REQUEST_RELEASEPLAYER) );
					_popup.Invisible();
					_popup = null;
				}
			break;
			case 7804:
				if(null != _popup)
				{
					// This branch casts the open menu to CardMenuFusion, so tag 7804 must only
					// come from that menu. With an inventory item selected the item power-up runs
					// (request 5), otherwise E_REQUEST_POWERUP (request 6).
					Defines.STInven stInven		= ((CardMenuFusion)_scrCardMenu).GetSelectInven();
					if( null != stInven )
					{
						_popup.SetComplete( new T3Popup.Complete(E_REQUEST_POWERUP_ITEM) );
					}
					else
					{
						_popup.SetComplete( new T3Popup.Complete(E_REQUEST_POWERUP) );
					}
					
					_popup.Invisible();
					_popup = null;
					if(CardMenuFusion._this != null)
					{
						// The fusion menu's use button and list are hidden once the power-up has
						// been confirmed.
						CardMenuFusion._this._btnFusionUse.gameObject.SetActive(false);
						CardMenuFusion._this._listView.gameObject.SetActive(false);
					}				
				}
				break;	
			case 5871://pressing
			case 5872://passing
			case 5873://defending
			case 5874://dribling
			case 5875://shooting
				// Maps the five tags to the stat code sent to the server: 5871 to 1, 5872 to 4,
				// 5873 to 3, 5874 to 5, and 5875 to 2, or 6 when the player's best position type
				// is GK.
				int iStat = 2;
				switch(button.iTag - 5871)
				{
				case 0:
					iStat = 1;
					break;
				case 1:
					iStat = 4;
					break;
				case 2:
					iStat = 3;
					break;
				case 3:
					iStat = 5;
					break;
				case 4:
					if(_stSelectPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK) iStat = 6;
					break;
				}
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
			
				// Request 3 is E_REQUEST_UPGRADESTAT; the answer arrives in ResponseUpgradeStat.
				Request(3, new object[] { (long)_stSelectPlayer.ui64PlayerID, (byte)iStat});  //스탯 성장
			break;
			case 5841://포지셔닝 성장
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
				
				// Request 2 is E_REQUEST_UPGRADEPOS; the answer arrives in ResponseUpgradePos.
				Request(2, new object[] {(long)_stSelectPlayer.ui64PlayerID , (byte)_iCardMenuGrowthPositionSelect});
				break;
			// Opens the power-up confirmation. Its text depends on the fusion menu's selected
			// player: the two rare grades get one message, others get the enchant-level message
			// when the level is not 0, or a plain one when it is 0. OK is tagged 7804.
			case 5921:
				_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
				CardMenuFusion._this.SetRate();
				
				if(null != _popup)
				{
					_popup.Invisible();
				}
				_popup			= T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
				switch(CardMenuFusion._this.GetSelectPlayer().ePlayerCardGrade)
				{
					case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
					case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
						_popup.SetText( StringData.GetStringFromGameText(T3Lua.GetString("SCARD",9)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD",13)));
					break;
					default:
						if( CardMenuFusion._this.GetSelectPlayer().iEnchantLevel != 0 )
						{
							//  선수가 +%d 강화되었습니다.
							_popup.SetText( StringData.GetStringFromGameText(T3Lua.GetString("SCARD",9)), string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SCARD",12)), CardMenuFusion._this.GetSelectPlayer().iEnchantLevel));
						}
						else
						{
							//  선수가 강화되었습니다.
							_popup.SetText( StringData.GetStringFromGameText(T3Lua.GetString("SCARD",9)), StringData.GetStringFromGameText(T3Lua.GetString("SCARD",10)));
						}
					break;
				}
				_popup.SetButtonTag( 7804, 7801 );
				break;
			case 5941://베테랑 - 연습한방
				_bUsePop	= true;
				// COut is sized for one 8-byte player id, and the request uses the first inventory
				// slot of the item group selected in CardMenuItem. Request 5 is E_REQUEST_USEITEM,
				// and _bUsePop makes the item response show a popup.
				COut cOut	= new COut(8);
				cOut.AddUint64(_stSelectPlayer.ui64PlayerID);
				Request(5, new object[]{ CardMenuItem._this._stItemGroupListSelect._listInven[0].sInvenSlotID, cOut.Length, cOut.ToArray()} );
				break;
			//튜토리얼 완료
			case 5531:
				// Both tutorial buttons leave the scene, send a reward request with the same id
				// and set the reward flag so PreStart does not ask again; only 5531 also starts
				// the player tutorial.
				SMainMenu._this.BackScene(true);
				GlobalTutorial.InstantiatePrefab(gameObject, new object[] {GlobalTutorial.TUTORIAL_INDEX.PLAYER});
				GlobalHome._this.Request(62, new object[]{ 101002 });  //튜토리얼 보상 요청 디비쓰기
				SharedData.abitTutorialReward[1]	= true;
				break;
			//나중에 하기
			case 5532:
				SMainMenu._this.BackScene(true);
				GlobalHome._this.Request(63, new object[]{ 101002 });  //튜토리얼 보상 요청 디비쓰기
				SharedData.abitTutorialReward[1]	= true;
				break;
				
		}
	}

	/// <summary>
	/// Opens, closes or switches card menus. With no menu open, the request is checked first: menu
	/// 1 is refused for the two rare grades, and any menu is refused for licence numbers 100001 and
	/// 100002, with toasts instead. Tapping the open menu's button closes it through
	/// CardMenuBackAction, and tapping another menu's button swaps menus in place.
	/// </summary>
	void CardMenu(int iCardMenuIndex)
	{
		if(null == _scrCardMenu)  //메뉴 열려자 있지 않을 때
		{
			
			bool bResult = true;
			if( iCardMenuIndex == 1) //강화 메뉴일 때
			{
				switch(_stSelectPlayer.ePlayerCardGrade)
				{
					case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
					case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
						bResult = false;
					break;
				}
			}
			
			//고유번호가 들어가 보조선수면 강화 못함
			if(_stSelectPlayer.iLicenseNumber == 100001 || _stSelectPlayer.iLicenseNumber == 100002)
			{
				bResult = false;
			}
			
			if(bResult)
			{
				// Each menu turns the card to its own face: menus 0 and 3 to the stat face, 1 and
				// 2 to the front.
				switch(iCardMenuIndex)
				{
					case 0:
						_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
						string sMsg		= StringData.GetStringFromGameText(5082);// 포지셔닝 성장은 플레이어 버튼을 이용해 카드 뒷면 확인
						BaseScene.Toast(sMsg, 3f);
					break;
					case 1:
						_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
						string sMsg2		= StringData.GetStringFromGameText(5082);// 포지셔닝 성장은 플레이어 버튼을 이용해 카드 뒷면 확인
						BaseScene.Toast(sMsg2, 3f);
					break;
					case 2:
						_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
					break;
					default:
						_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
					break;
				}
				
				// The index is stored before lookup, so the lazy activation and the rest of the
				// class see the menu now in use.
				_iCardMenuIndex = iCardMenuIndex;
				if(!_listCardMenuInit[_iCardMenuIndex])
				{
					_listCardMenuInit[_iCardMenuIndex] = true;
					_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
				}
				
				_scrCardMenu = _listCardMenu[_iCardMenuIndex];
				_scrCardMenu.MoveIn(_stSelectPlayer);
				_goCardBottom.transform.position = new Vector3(0, _goCardBottom.transform.position.y, _goCardBottom.transform.position.z);
				
				if(iCardMenuIndex == 1)//강화 메뉴일 때
				{
					// Menu 1 slides the card to x -202, the others to x -190; list and sort bar
					// move off to x -900.
					iTween.MoveTo(_goCard, iTween.Hash("x", -202, "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "delay", .1f, "time", .4f));
				}
				else
				{
					iTween.MoveTo(_goCard, iTween.Hash("x", -190, "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "delay", .1f, "time", .4f));
				}
				iTween.MoveTo(_goList, iTween.Hash("x", -900, "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "delay", .1f, "time", .4f));
				iTween.MoveTo(_goSortBar, iTween.Hash("x", -900, "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "delay", .1f, "time", .4f));
				EndEffect();
				CardMenuButtonOut();
				// While a menu is open the player title sits at y -70 and the gold-ball display at
				// y 0; CardMenuBackAction swaps these back.
				_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, -70, _goPlayer.transform.localPosition.z);
				_goGB.transform.localPosition	= new Vector3(_goGB.transform.localPosition.x, 0, _goGB.transform.localPosition.z);
			}
			else
			{
				//유니크 메달이면 토스트 출력
				if(_stSelectPlayer.iLicenseNumber == 100001 || _stSelectPlayer.iLicenseNumber == 100002)
				{
					string sMsg		= StringData.GetStringFromGameText(669);
					BaseScene.Toast(sMsg, 3f);
				}//베테랑 선수면 강화 못함 다른 토스트 출력
				switch(_stSelectPlayer.ePlayerCardGrade)
				{
					case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
					case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
						string sMsg		= StringData.GetStringFromGameText(254);// 베테랑 선수는 강화할 수 없습니다
						BaseScene.Toast(sMsg, 3f);
					break;
				}
				_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, 0, _goPlayer.transform.localPosition.z);
				_goGB.transform.localPosition	= new Vector3(_goGB.transform.localPosition.x, -70, _goGB.transform.localPosition.z);
				
				
			}
		}
		else if(_iCardMenuIndex == iCardMenuIndex)  //열려자 있는 메뉴를 다시 클릭 했을때
		{
			CardMenuBackAction();
		}
		else  //메뉴가 열려 있어 메뉴를 이동할 때
		{
			_cameraCard.depth = 9;
			_cameraCardBack.depth = 8;
			_scrCardMenu.MoveOut();
			_iCardMenuIndex = iCardMenuIndex;
			if(!_listCardMenuInit[_iCardMenuIndex])
			{
				_listCardMenuInit[_iCardMenuIndex] = true;
				_listCardMenu[_iCardMenuIndex].gameObject.SetActive(true);
			}
				
			_scrCardMenu = _listCardMenu[_iCardMenuIndex];
			_scrCardMenu.MoveIn(_stSelectPlayer);
			_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, -70, _goPlayer.transform.localPosition.z);
			_goGB.transform.localPosition	= new Vector3(_goGB.transform.localPosition.x, 0, _goGB.transform.localPosition.z);
			
		}
		
		_scrMemberSorts.MoveOut();
		
	}
	
	/// <summary>
	/// Refreshes the player count and point texts, then raises the menu buttons back to y 0 unless
	/// menu 3 was the one open.
	/// </summary>
	void CardMenuButtonIn()
	{
			AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
			AMisc.SetTextDynamic(_dfontPlayerMax, string.Format("/{0}", SharedData.stTeamInfo.iMaxPlayerCount));
			
			AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0") );
			AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0") );
			
			if(_iCardMenuIndex != 3)
				for( int i = 0; i < _listCardMenuButtom.Count; i++ )
					_listCardMenuButtom[i].gameObject.transform.localPosition = new Vector3(_listCardMenuButtom[i].gameObject.transform.localPosition.x, 0f, _listCardMenuButtom[i].gameObject.transform.localPosition.z);
}

	
	/// <summary>
	/// Drops the menu buttons to y -60 and registers CardMenuBackAction with the main menu as the
	/// back action, so going back closes the menu.
	/// </summary>
	void CardMenuButtonOut()
	{
			for( int i = 0; i < _listCardMenuButtom.Count; i++ )
				_listCardMenuButtom[i].gameObject.transform.localPosition = new Vector3(_listCardMenuButtom[i].gameObject.transform.localPosition.x, -60f, _listCardMenuButtom[i].gameObject.transform.localPosition.z);
				SMainMenu._this.SetBackAction( CardMenuBackAction );
	}
	
	/// <summary>
	/// Closes the open menu and restores the roster view; it does nothing but return true when no
	/// menu is open, and returns true on every path.
	/// </summary>
	public bool CardMenuBackAction()
	{		
		if(null != _scrCardMenu)
		{
			// Rebuilds every bSelected flag so that only the selected player is marked, since a
			// menu may have changed which players are flagged.
			for(int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++)
			{
				if(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID == _stSelectPlayer.ui64PlayerID)
				{
					SharedData.stTeamInfo.listPlayer[i].bSelected = true;
				}
				else
				{
					SharedData.stTeamInfo.listPlayer[i].bSelected = false;
				}
			}
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
			CardMenuButtonIn();
			_cameraCard.depth = 9;
			_cameraCardBack.depth = 8;
			_scrCardMenu.End(false);
			_scrCardMenu.MoveOut();
			_scrCardMenu = null;
			EndEffect();
			_goPlayer.transform.localPosition = new Vector3(_goPlayer.transform.localPosition.x, 0, _goPlayer.transform.localPosition.z);
			_goGB.transform.localPosition	= new Vector3(_goGB.transform.localPosition.x, -70, _goGB.transform.localPosition.z);
			_goSortBar.transform.localPosition = new Vector3(-516, _goSortBar.transform.localPosition.y, _goSortBar.transform.localPosition.z);
			
			_scrMemberSorts.MoveOut();
			
			// SetList clears the selection while _bSortInit is false, so the selected player is
			// saved here and restored right after the re-sort.
			Defines.STPlayer stPlayer = _stSelectPlayer;
			
			SetList(_scrMemberSorts._iSort);
			
			if(stPlayer != null )
			{
				_stSelectPlayer = stPlayer;
				_stSelectPlayer.bSelected = true;
			}
			
			// The rest of the close runs after TWEEN_TIME, letting the menu's move-out play first.
			Invoke("CardMenuBackAction2", TWEEN_TIME);
		}
		return true;
	}
	
	/// <summary>
	/// For menu 3 the adapter is rebuilt from the full team list and re-sorted, and the final slide
	/// of card and list is deferred until the adapter reports Complete; for other menus the list
	/// scrolls to the selection and the slide runs at once.
	/// </summary>
	void CardMenuBackAction2()
	{
		if(_iCardMenuIndex == 3)  //유니크 멤버스 로 갔을 때 sortbar 와 memberlist  트위닝 
		{ 
			_adapter.InitData(SharedData.stTeamInfo.listPlayer);
			_scrMemberSorts.Init(SetList, GetList);
			
			_listView.SetAdapter(_adapter);  
			_adapter.SetScrollView(_listView);
			
			// Sorting with the first sort after the rebuild puts the list back in that sort after
			// leaving menu 3.
			SetList(MemberSorts.SORT_FIRST);		// 카드 전환할때 트위닝 시 멤버리스트 정렬 안되는 현상 수정	
		
			_adapter.SetEndMenu(CardMenuBackAction3);
		}
		else
		{
			if( _stSelectPlayer != null ) _adapter.MoveToCell( _stSelectPlayer.ui64PlayerID );
			
			CardMenuBackAction3();
			
		}
		
		SetScrollBar();
		// Cleared last because the branch above reads which menu was open.
		_iCardMenuIndex = -1;		//카드 - Back - 리스트정렬이 막 -> 멤버스 정렬 -- ticket no : FT-51073
		
	}
	
	
	/// <summary>
	/// Final step of closing a menu: the card tweens back to x 0 while list and bottom bar jump to
	/// their roster positions at x -242 and 270.
	/// </summary>
	void CardMenuBackAction3()
	{
		iTween.MoveTo(_goCard, iTween.Hash("x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart , "time", .2f));
		_goList.transform.localPosition = new Vector3(-242, _goList.transform.localPosition.y, _goList.transform.localPosition.z);
		_goCardBottom.transform.localPosition = new Vector3(270f , _goCardBottom.transform.localPosition.y, _goCardBottom.transform.localPosition.z);
	}
	
	/// <summary>
	/// Changes the selection from a tapped list cell. Tapping the already selected player does
	/// nothing. The old cell is unchecked through the remembered button, or, when none is
	/// remembered, by searching the live cells for the old player's id; a player scrolled out of
	/// view is then left checked only through its flag.
	/// </summary>
	public void SelectPlayer(T3BaseButton button)
	{
		Defines.STPlayer stSelectPlayer	= (Defines.STPlayer)button._obj;
		if(_stSelectPlayer.ui64PlayerID != stSelectPlayer.ui64PlayerID)
		{
			if ( null != _btnSelectPlayer )
			{
				_stSelectPlayer.bSelected = false; 
				_btnSelectPlayer.SetChecked(false);
			}
			else
			{
				// _listGo holds only views created since the last SetData.
				List<GameObject> listGo	= _adapter.GetListGo();
				for( int i = 0; i < listGo.Count; i++ )
				{
					T3BaseButton btnCell	= listGo[i].GetComponent<T3BaseButton>();
					Defines.STPlayer stPlayer = (Defines.STPlayer)btnCell._obj;
					if(stPlayer.ui64PlayerID == _stSelectPlayer.ui64PlayerID)
					{
						_btnSelectPlayer	= btnCell;
						_stSelectPlayer.bSelected = false; 
						_btnSelectPlayer.SetChecked(false);
						break;
					}
				}
			}
			_btnSelectPlayer  = button;
			_stSelectPlayer = stSelectPlayer;  
			_stSelectPlayer.bSelected = true; 
			_btnSelectPlayer.SetChecked(true);
			SwapCard();	
		}
	}
	
	//외부에서 사용
	public void SelectPlayer( Defines.STPlayer stPlayer )
	{
		_stSelectPlayer				= stPlayer;
		SwapCard();	
		// This reaches the rear of the incoming card when SwapCard ran; during a tween SwapCard
		// does nothing and the current card is used.
		SCard._this._scrCardPlayerRotation._goCardRear.SetActive(true);
		GameObject goCardRearBottomIn			= GameObject.Find("SCard/Card/1/PlayerRear/Bottom");
		GameObject goCardRearBottomOut			= GameObject.Find("SCard/Card/2/PlayerRear/Bottom");
		Debug2.Log("CardMenuIndex :"+_iCardMenuIndex);
		if(_iCardMenuIndex == 3)//유니크 메뉴일 때
		{
			if( null != goCardRearBottomIn )
			{
				goCardRearBottomIn.transform.localPosition		= new Vector3(1000, 0, 0);
			}
			if( null != goCardRearBottomOut )
			{
				goCardRearBottomOut.transform.localPosition		= new Vector3(1000, 0, 0);
			}
		}
		else
		{
			if( null != goCardRearBottomIn )
			{
				goCardRearBottomIn.transform.localPosition		= new Vector3(0, 0, 0);
			}
			if( null != goCardRearBottomOut )
			{
				goCardRearBottomOut.transform.localPosition		= new Vector3(0, 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Swaps the displayed card unless a swap is already running: flips which card is incoming,
	/// rebinds the rotation controller to it, fills it with the selected player and starts the
	/// tween chain SwapCardTweenEnd1 then SwapCardTweenEnd2.
	/// </summary>
	void SwapCard()
	{
		if(!_bCardTween)
		{
			_bCardSelect1	= !_bCardSelect1;	
			if(_bCardSelect1)
			{
				_goCardIn		= _goCard1;
				_goCardOut		= _goCard2;
			}
			else
			{
				_goCardIn		= _goCard2;
				_goCardOut		= _goCard1;
			}
			
			_scrCardPlayerRotation = _goCardIn.GetComponent<CardPlayerRotation>();
			_scrCardPlayerRotation.SetBottonButtonY(_goCardBottom, 20f, 140f, 20f);
			_scrCardPlayerRotation.Init();
			
			UpdateCard();
			// The outgoing card drops to local y -288 over TWEEN_TIME after a 0.2 s delay, and the
			// chain continues when that tween completes.
			iTween.MoveTo(_goCardOut, iTween.Hash( "y", -288 , "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", .2f, "time", TWEEN_TIME, "oncompletetarget", gameObject, "oncomplete", "SwapCardTweenEnd1" ));
			
			_bCardTween		= true;
			
			// The progress indicator is shown unless menu 3 is open; SwapCardTweenEnd2 hides it
			// again.
			if(_iCardMenuIndex != 3)
			AMisc.Progress( true, true, -1 );
			EndEffect();
		}
	}
	
	/// <summary>
	/// Second step: the incoming card is reset upright and tweens down to y 12 in 0.2 s.
	/// </summary>
	void SwapCardTweenEnd1()
	{
		_goCardIn.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
		iTween.MoveTo(_goCardIn, iTween.Hash( "y", 12 , "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", .2f, "oncompletetarget", gameObject, "oncomplete", "SwapCardTweenEnd2" ));
	}
	
	/// <summary>
	/// Final step: the incoming card snaps to y 12 at the outgoing card's x, and the outgoing card
	/// is parked at y 312 and reset upright, ready to come in on the next swap.
	/// </summary>
	void SwapCardTweenEnd2()
	{
		_goCardIn.transform.localPosition				= new Vector3(_goCardOut.transform.localPosition.x, 12, _goCardOut.transform.localPosition.z);
		_goCardOut.transform.localPosition				= new Vector3(_goCardOut.transform.localPosition.x, 312, _goCardOut.transform.localPosition.z);
		_goCardOut.transform.rotation 					= Quaternion.Euler(0f, 0f, 0f);
		_bCardTween						= false;
		
		AMisc.Progress( false, true, -1 );
	}
	
	
	
	/// <summary>
	/// Fills the incoming card with the selected player; a first-lineup formation index of 100
	/// gives the card no team colour effects, while any other index passes the effect table with a
	/// count of 3.
	/// </summary>
	public void UpdateCard()
	{
		if( _stSelectPlayer.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 )
		{
			_scrCardPlayerRotation.SetPlayer(_stSelectPlayer, _goCardIn.name, true, true, _dicTeamColorEffect, 3);
		}
		else
		{
			_scrCardPlayerRotation.SetPlayer(_stSelectPlayer, _goCardIn.name, true, true, null, 0);
		}
	}
	
	
	/// <summary>
	/// Builds the effect table: each of the six categories starts at 0, then the first lineup's
	/// team colour sheet adds its values. For example a sheet with OFF 2 and DEF 1 gives OFF 2, DEF
	/// 1 and 0 for the other four; with no sheet all six stay 0.
	/// </summary>
	private void SetTeamColorEffect()
	{
		// 선수 이펙트 다 0으로 초기화후에 밑에서 팀컬러 적용함
		_dicTeamColorEffect = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
		_dicTeamColorEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;
		
		_scrTeamColorData	= OcfVMInterface.TeamColorScript.Instance.scrTeamColorData;
		// Only the first lineup's colour: UpdateCard passes these effects only for a player in it.
		TeamColorData.STTeamColorDataSheet stTeamColorDataSheet = _scrTeamColorData.GetTeamColorDataSheet(SharedData.stTeamInfo.GetTeamColor(Defines.E_LINEUP.FIRST));
		if(stTeamColorDataSheet != null)
		{
			foreach(KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> pair in stTeamColorDataSheet._dicEffect)
			{
				_dicTeamColorEffect[pair.Key] += pair.Value;
			}
		}
	}
	
	
	/// <summary>
	/// Starts a card effect: any running effect is ended, the named prefab is loaded from
	/// prefab/Card and parented to the scene at the incoming card's x and y 12, and the effect is
	/// given the caller's update delegate and EndEffect as its end callback so it can remove
	/// itself.
	/// </summary>
	void SetEffect( string strEffectName, EffectDelegate delEffectUpdate = null)
	{
		EndEffect();
		_goEffect				= (GameObject)Instantiate(Resources.Load(string.Format("prefab/Card/{0}", strEffectName)));
		_goEffect.transform.name	= strEffectName;
		_goEffect.transform.parent	= gameObject.transform;
		_goEffect.transform.position = new Vector3(_goCardIn.transform.position.x, 12, _goEffect.transform.position.z);
		_goEffect.transform.localScale = Vector3.one;
		_scrEffect		= _goEffect.GetComponent<CardEffectBase>();
		_scrEffect.SetEffectUpdate(delEffectUpdate);
		_scrEffect.SetEffectEnd(EndEffect);
	}
	
	/// <summary>
	/// Hands the effect a game object to move; it must follow SetEffect, because it uses the effect
	/// component that SetEffect stored.
	/// </summary>
	void SetEffectMoveGo(GameObject goMove)
	{
		_scrEffect.SetEffectMoveGo(goMove);
	}
	
	/// <summary>
	/// Ends and destroys the current effect if there is one; safe to call repeatedly because the
	/// reference is cleared.
	/// </summary>
	void EndEffect()
	{
		if( null != _goEffect )
		{
			_scrEffect.EndEffect();
			Destroy(_goEffect);
			_goEffect	= null;
		}
	}
	
	
	/// <summary>
	/// Completion callback of the release popup. With menu 3 open the release is treated as type 1
	/// and the menu handles the answer; otherwise an open menu is closed first and type 0
	/// re-selects a neighbour when the answer arrives.
	/// </summary>
	void E_REQUEST_RELEASEPLAYER()
	{
		if( _iCardMenuIndex == 3 )  //유니크 멤버
		{
			iReleaseType = 1;
		}
		else  //일반멤버
		{
			iReleaseType = 0;
			if(null != _scrCardMenu)
			{
				CardMenuBackAction();
			}
		}
		
		Request(1, new object[] { (long)_stSelectPlayer.ui64PlayerID });
	}
	
	
	/// <summary>
	/// Releases a player by id as type 1, so the response removes it without changing the
	/// selection.
	/// </summary>
	public void E_REQUEST_RELEASEPLAYERS(long ui64PlayerID)
	{
		iReleaseType	= 1;
		Request(1, new object[] { ui64PlayerID });
	}
	
	/// <summary>
	/// Request 6 is dispatched as E_REQUEST_POWERUP2, carrying the selected player's id and then
	/// the fusion menu's chosen player's id; nothing is sent when no second player is chosen.
	/// </summary>
	public void E_REQUEST_POWERUP()
	{
		Defines.STPlayer stSelectPlayer	= ((CardMenuFusion)_scrCardMenu).GetSelectPlayer();
		if( null != stSelectPlayer )
		{
			_scrCardMenu.Action();
			Request(6, new object[] { (long)_stSelectPlayer.ui64PlayerID, (long)stSelectPlayer.ui64PlayerID } );
		}
	}
	
	
	
	/// <summary>
	/// Packs both player ids, 8 bytes each, into the 16-byte buffer and sends them as an item use
	/// (request 5) with the chosen inventory slot.
	/// </summary>
	public void E_REQUEST_POWERUP_ITEM()
	{
		Defines.STPlayer stSelectPlayer	= ((CardMenuFusion)_scrCardMenu).GetSelectPlayer();
		Defines.STInven stSelectInven	= ((CardMenuFusion)_scrCardMenu).GetSelectInven();
		if( null != stSelectPlayer && null != stSelectInven )
		{
			_scrCardMenu.Action();
			COut cOut	= new COut(16);
			cOut.AddUint64(_stSelectPlayer.ui64PlayerID);
			cOut.AddUint64(stSelectPlayer.ui64PlayerID);
			
			Request(5, new object[]{ stSelectInven.sInvenSlotID, cOut.Length, cOut.ToArray()} );
		}
	}
	
	
	/// <summary>
	/// Sends a numbered request on the cache service. The switch reads the inherited
	/// _iRequestState, not the parameter, and resets it to 0 afterwards; for a known state the
	/// progress indicator stays up until a response hides it, while an unknown state hides it at
	/// once.
	/// </summary>
	public override void Request( int iRequestState, params object[] aParam )
	{
		base.Request( iRequestState, aParam );

		// When the socket is down the method returns before the progress indicator is shown.
		if( !_loginNet._socket.IsConnected() )
			return;

		AMisc.Progress( true, true, -1 );

		_loginNet.SetScene(this);

		switch(_iRequestState)
		{
			case (int)E_REQUEST_TYPE.E_REQUEST_RELEASEPLAYER:  //방출
				BaseScene._loginNet._kProxyCache.RequestReleasePlayer(Defines.E_SERVICE.CACHE, (long)aParam[0]);
				break;

			case (int)E_REQUEST_TYPE.E_REQUEST_UPGRADEPOS:  //포지셔닝 성장
				BaseScene._loginNet._kProxyCache.RequestUpgradePos(Defines.E_SERVICE.CACHE, (long)aParam[0], (byte)aParam[1]);
				break;

			case (int)E_REQUEST_TYPE.E_REQUEST_UPGRADESTAT:  //스텟 성장
				BaseScene._loginNet._kProxyCache.RequestUpgradeStat(Defines.E_SERVICE.CACHE, (long)aParam[0], (byte)aParam[1]);
				break;

			case (int)E_REQUEST_TYPE.E_REQUEST_POWERUP:  //파워업
				BaseScene._loginNet._kProxyCache.RequestPowerUp(Defines.E_SERVICE.CACHE, (long)aParam[0], (long)aParam[1]);
				break;

			case (int)E_REQUEST_TYPE.E_REQUEST_USEITEM:  //연습경기
				BaseScene._loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2]);
				break;
			
			case (int)E_REQUEST_TYPE.E_REQUEST_POWERUP2:
				BaseScene._loginNet._kProxyCache.RequestPowerUp2(Defines.E_SERVICE.CACHE, (long)aParam[0], (long)aParam[1]);
				break;
			
			case (int)E_REQUEST_TYPE.E_REQUEST_BILLINGCHECK:
				BaseScene._loginNet._kProxyCache.RequestBillingCheck(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte)aParam[1]);
				break;
			
			case (int)E_REQUEST_TYPE.E_REQUEST_BILLINGCHARGE:
				// Charging goes through the in-app billing helper with the login connection passed
				// by reference.
				InappBilling.Instance.SendBillingCharge(ref BaseScene._loginNet, (string)aParam[0], (string)aParam[1], 
					(string)aParam[2], (string)aParam[3]);
				break;
						
			default:
				AMisc.Progress( false, true, -1 );
				break;
		}
		_iRequestState = 0;
	}

	/// <summary>
	/// Writes the team's F, D and G point totals to their texts with thousands separators, for
	/// example 12345 as 12,345.
	/// </summary>
	public void SetAsset()
	{
		AMisc.SetTextDynamic( _dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0") );
		AMisc.SetTextDynamic( _dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0") );
		AMisc.SetTextDynamic( _dfontGB, SharedData.stTeamInfo.iGPoint.ToString("n0") );
	}
	
	
	/// <summary>
	/// Effect update callback type taken by SetEffect.
	/// </summary>
	public delegate void EffectDelegate();
	/// <summary>
	/// Callback type the adapter runs once on its next Complete.
	/// </summary>
	public delegate void EndMenu();
	
	
	/// <summary>
	/// Applies a release. Type 0 shows a toast, picks the player after the released one, falls back
	/// to the one before it when the last was released, removes the released player, rebuilds the
	/// list keeping that choice and scrolls to it. Type 1 only removes the player by id and lets
	/// the open menu respond. Both update the D points and status bar.
	/// </summary>
	public void ResponseReleasePlayer(int lDpoint, long i64PlayerID)
	{
		if(iReleaseType == 0)
		{
			//마지막으로 목록에서 이전으로 넘어갈 때 이전으로 넘어가도록 - 2013.01.11
			BaseScene.Toast(string.Format(StringData.GetStringFromGameText(T3Lua.GetString("CONTRACTRELEASE",2)),	 _stSelectPlayer.GetPlayerName()), 3f);
			Defines.STPlayer stSelectPlayer	= _stSelectPlayer;
			// Default choice when the released id is not found in the list.
			_stSelectPlayer = SharedData.stTeamInfo.listPlayer[0];
			for( int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++ )
			{
				if( i64PlayerID == (long)SharedData.stTeamInfo.listPlayer[i].ui64PlayerID )
				{
					// With five players, releasing index 1 picks index 2; releasing index 4 gives
					// 5, which is out of range, so index 3 is picked.
					int index = i + 1;
					if( SharedData.stTeamInfo.listPlayer.Count <= index )   //마지막 인덱스가 지워지면 지워진 목록의 이전 목록을 고름
					{
						index = SharedData.stTeamInfo.listPlayer.Count - 2;
					}
					_stSelectPlayer = SharedData.stTeamInfo.listPlayer[index];
					break;
				}
			}
			
			// Removal happens after the neighbour is chosen, because the index arithmetic relies
			// on the list still holding the released player.
			SharedData.stTeamInfo.listPlayer.Remove(stSelectPlayer);
		
			for( int i = 0; i < SharedData.stTeamInfo.listPlayer.Count; i++ )
			{
				if(SharedData.stTeamInfo.listPlayer[i].ui64PlayerID == _stSelectPlayer.ui64PlayerID)
				{
					SharedData.stTeamInfo.listPlayer[i].bSelected = true;
				}
				else
				{
					SharedData.stTeamInfo.listPlayer[i].bSelected = false;
				}
			}
		
			_adapter.InitData(SharedData.stTeamInfo.listPlayer);

			// Keeps SetList from clearing the selection just chosen.
			_bSortInit	= true;
			SetList( _scrMemberSorts._iSort );
		
			_adapter.MoveToCell( _stSelectPlayer.ui64PlayerID );
		
			AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
		
			SharedData.stTeamInfo.iDPoint = lDpoint;
			
			AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
			
			AMisc.Progress( false, true, -1 );
		}
		else if(iReleaseType == 1)
		{			
		
			// Finds the released player by id, converting the signed id to the unsigned field
			// type.
			Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find( delegate( Defines.STPlayer element ){ return element.ui64PlayerID == (ulong)i64PlayerID; } );
			SharedData.stTeamInfo.listPlayer.Remove( stPlayer );
			
			AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
		
			SharedData.stTeamInfo.iDPoint = lDpoint;
			
			AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
			
			// Type 1 releases leave the list to the open menu's Response.
			_scrCardMenu.Response();
		}
		_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
	}
	
	/// <summary>
	/// Stores a grown stat into the selected player by stat code, using the mapping in the case
	/// comments. iBeforeLevel is compared with iCostLevel after GetLevelExp: if equal, the upgrade
	/// effect plays on the stat face, otherwise the level-up effect plays on the front.
	/// </summary>
	public void ResponseUpgradeStat(long i64PlayerID, byte byStat, byte byStatValue, int lDpoint)
	{
		int iBeforeLevel	= _stSelectPlayer.iCostLevel;
		switch( byStat )
		{
			case 0: //Age	0x00	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.AGE] = byStatValue;
				break;
			case 1: //Sprint	0x01	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.SPD] = byStatValue;
				break;
			case 2: //Speed	0x02	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.PAC] = byStatValue;
				break;
			case 3: //Stamina	0x03	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.STA] = byStatValue;
				break;

			case 4: //Passing	0x04	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.PAS] = byStatValue;
				break;
			case 5: //Crossing	0x05	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.CRS] = byStatValue;
				break;
			case 6: //Control	0x06	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.CTL] = byStatValue;
				break;
			case 7: //Dribbling	0x07	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.DBL] = byStatValue;
				break;

			case 8: //Shooting	0x08	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.SHT] = byStatValue;
				break;
			case 9: //Free Kick	0x09	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.FKC] = byStatValue;
				break;
			case 10: //Penalty	0x0A	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.PNT] = byStatValue;
				break;
			case 11: //Sliding	0x0B	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.SLD] = byStatValue;
				break;

			case 12: //Heading	0x0C	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.HEA] = byStatValue;
				break;
			case 13: //Aggression	0x0D	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.AGG] = byStatValue;
				break;
			case 14: //Reflex	0x0E	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.RFX] = byStatValue;
				break;
			case 15: //Leadership	0x0F	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.LDS] = byStatValue;
				break;

			case 16: //Concentration	0x10	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.CON] = byStatValue;
				break;
			case 17: //Composure	0x11	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.CPS] = byStatValue;
				break;
			case 18: //Personality	0x12	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.PER] = byStatValue;
				break;
			case 19: //Intelligence	0x13	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.INT] = byStatValue;
				break;

			case 20: //Ambition	0x14	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.AMB] = byStatValue;
				break;
			case 21: //Loyalty	0x15	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.LOY] = byStatValue;
				break;
			case 22: //SoulMate	0x16	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.SUL] = byStatValue;
				break;
			case 23: //Favorite Position	int	0x17	Int
				_stSelectPlayer.aiAbValues[(int)Defines.E_PLAYER_AB.FAV] = byStatValue;
				break;
		}
		
		_stSelectPlayer.GetLevelExp();
		
		_bEventPopup	= false;
		
		if( iBeforeLevel == _stSelectPlayer.iCostLevel )
		{
			SetEffect("CardEffectUpgrade", CardEffectUpgrade);
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.STAT);
		}
		else
		{
			SetEffect("CardEffectLevelUp", CardEffectUpgrade);
			_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
		}
		
		UpdateCard();
		
		// The second id is 0, so only the cell showing the selected player is redrawn.
		_adapter.ChangeCell( _stSelectPlayer.ui64PlayerID, 0 ); 
		
		SharedData.stTeamInfo.iDPoint = lDpoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		_scrCardMenu.Response();
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		AMisc.Progress( false, true, -1 );
	}
	
	/// <summary>
	/// Runs from the effect as its update callback: the card camera goes to depth 10 when the open
	/// menu's second tab is checked and 9 otherwise, then the menu is told the effect has ended,
	/// and the event shop opens if _bEventPopup is set.
	/// </summary>
	public void CardEffectUpgrade()
	{
		if( _scrCardMenu && _scrCardMenu._btnTab2._bChecked )
		{
			_cameraCard.depth				= 10;
		}
		else
		{
			_cameraCard.depth				= 9;
		}
		
		_scrCardMenu.End(true);
		
		if( _bEventPopup )
		{
			EventShop2.InstantiatePrefab(2);
			_bEventPopup	= false;
		}
	}
	/// <summary>
	/// Effect callback used after item use: turns the card to the front, resets the camera depth,
	/// redraws the card and ends the menu.
	/// </summary>
	public void CardEffectUpgradeTrue()
	{
		_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);
		
		_cameraCard.depth				= 9;
		UpdateCard();
		_scrCardMenu.End(true);
	}
	
	/// <summary>
	/// Stores the grown position value, truncated from float to int, at index byPos. The effect is
	/// placed at the world origin after SetEffect placed it at the card, and the card turns to its
	/// rear face.
	/// </summary>
	public void ResponseUpgradePos(long i64PlayerID, byte byPos, float byPosValue, int lDpoint)
	{
		_stSelectPlayer.afPosAbValues[byPos] = (int)byPosValue;
		
		_stSelectPlayer.GetLevelExp();
		
		_bEventPopup	= false;
		
		SetEffect("CardEffectPosition", CardEffectUpgrade);
		_goEffect.GetComponent<CardEffectPosition>().SetPositionIndex(byPos);
		_goEffect.transform.position = new Vector3(0,0,0);
		_scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.REAR);
		
		UpdateCard();
		SharedData.stTeamInfo.iDPoint = lDpoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		_scrCardMenu.Response();
		
		//포지셔닝 성장 : 포지션 성장 포인트 갱신
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
	}
	
	/// <summary>
	/// Applies a power-up to both the selected player and the list entry with the same id, removes
	/// the consumed player from the team list, updates funds and D points, and plays the rare
	/// effect for the two rare grades or the plain power-up effect otherwise.
	/// </summary>
	public void ResponsePowerUp(int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel)
	{
		_stSelectPlayer.iEnchantLevel = byEnchantLevel;
		// Copies one enchant value per byte received, so pcEnchantInfo must not be longer than
		// aiAbValuesEnchant.
		for( int i = 0; i < pcEnchantInfo.Length; i++ )
		{
			_stSelectPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
		}
		_stSelectPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
		_stSelectPlayer.iMaxCostLevel = byMaxCostLevel;
		
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find( delegate( Defines.STPlayer element ){ return element.ui64PlayerID == (ulong)i64PlayerID; } );
		if( stPlayer != null )
		{
			stPlayer.iEnchantLevel = byEnchantLevel;
			for( int i = 0; i < pcEnchantInfo.Length; i++ )
			{
				stPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
			}
			stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
			stPlayer.iMaxCostLevel = byMaxCostLevel;
		}
		
		Defines.STPlayer stPlayerConsumed = SharedData.stTeamInfo.listPlayer.Find( delegate( Defines.STPlayer element ){ return element.ui64PlayerID == (ulong)i64PlayerIDConsumed; } );
		if( stPlayerConsumed != null )
		{
			SharedData.stTeamInfo.listPlayer.Remove( stPlayerConsumed );
		}
		
		SharedData.stTeamInfo.iFPoint	= lLeftFund;
		AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0"));
		SharedData.stTeamInfo.iDPoint	= lLeftDPoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		switch(_stSelectPlayer.ePlayerCardGrade)
		{
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				UpdateCard();
				_cameraCard.depth						= 9;
				
				_bEventPopup	= false;
				
				SetEffect("CardEffectRare", CardEffectUpgrade);
				// The power-up menu's player object is found by scene path, reset to the origin,
				// and handed to the effect to move.
				GameObject goPlayer	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
				goPlayer.transform.localPosition	= new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
				SetEffectMoveGo(goPlayer);
			break;
			default:
				_cameraCard.depth						= 9;
				
				_bEventPopup	= false;
				
				SetEffect("CardEffectPowerUp", CardEffectUpgrade);
				GameObject goPlayer2	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
				goPlayer2.transform.localPosition	= new Vector3(0f, 0f, goPlayer2.transform.localPosition.z);
				SetEffectMoveGo(goPlayer2);
			break;
		}
		
		UpdateCard();
		
		_scrCardMenu.Response();

		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
	}
	
	/// <summary>
	/// Same state update as ResponsePowerUp plus the bonus enchant value; an nResult of 1 plays the
	/// rare or power-up effect by grade, any other value plays the failure effect, and the card is
	/// not redrawn here.
	/// </summary>
	public void ResponsePowerUp2(int nResult, int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel, int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel, int iBonusEnchant)
	{
		_stSelectPlayer.iEnchantLevel = byEnchantLevel;
		for( int i = 0; i < pcEnchantInfo.Length; i++ )
		{
			_stSelectPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
		}
		_stSelectPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
		_stSelectPlayer.iMaxCostLevel = byMaxCostLevel;
		_stSelectPlayer.iBonusEnchant = iBonusEnchant;
		
		Defines.STPlayer stPlayer = SharedData.stTeamInfo.listPlayer.Find( delegate( Defines.STPlayer element ){ return element.ui64PlayerID == (ulong)i64PlayerID; } );
		if( stPlayer != null )
		{
			stPlayer.iEnchantLevel = byEnchantLevel;
			for( int i = 0; i < pcEnchantInfo.Length; i++ )
			{
				stPlayer.aiAbValuesEnchant[i] = pcEnchantInfo[i];
			}
			stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)byPlayerCardGrade;
			stPlayer.iMaxCostLevel = byMaxCostLevel;
			stPlayer.iBonusEnchant = iBonusEnchant;
		}
		
		Defines.STPlayer stPlayerConsumed = SharedData.stTeamInfo.listPlayer.Find( delegate( Defines.STPlayer element ){ return element.ui64PlayerID == (ulong)i64PlayerIDConsumed; } );
		if( stPlayerConsumed != null )
		{
			SharedData.stTeamInfo.listPlayer.Remove( stPlayerConsumed );
		}
		
		SharedData.stTeamInfo.iFPoint	= lLeftFund;
		AMisc.SetTextDynamic(_dfontFP, SharedData.stTeamInfo.iFPoint.ToString("n0"));
		SharedData.stTeamInfo.iDPoint	= lLeftDPoint;
		AMisc.SetTextDynamic(_dfontDP, SharedData.stTeamInfo.iDPoint.ToString("n0"));
		
		if( nResult == 1 )
		{
			switch(_stSelectPlayer.ePlayerCardGrade)
			{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
					_cameraCard.depth						= 9;
					
					_bEventPopup	= false;
					
					SetEffect("CardEffectRare", CardEffectUpgrade);
					GameObject goPlayer	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
					goPlayer.transform.localPosition	= new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
					SetEffectMoveGo(goPlayer);
				break;
				default:
					_cameraCard.depth						= 9;
					
					_bEventPopup	= false;
					
					SetEffect("CardEffectPowerUp", CardEffectUpgrade);
					GameObject goPlayer2	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
					goPlayer2.transform.localPosition	= new Vector3(0f, 0f, goPlayer2.transform.localPosition.z);
					SetEffectMoveGo(goPlayer2);
				break;
			}
		}
		else
		{
			_cameraCard.depth						= 9;
			
			_bEventPopup	= false;
			
			SetEffect("CardEffectPowerUpFail", CardEffectUpgrade);
			GameObject goPlayer2	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
			goPlayer2.transform.localPosition	= new Vector3(0f, 0f, goPlayer2.transform.localPosition.z);
			SetEffectMoveGo(goPlayer2);
		}
		
		
		_scrCardMenu.Response();

		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
	}
	
	/// <summary>
	/// Plays the power-up result effect without changing any data: on success, enchant level below
	/// 6 gives the power-up effect and 6 or more the rare effect, and failure gives the failure
	/// effect.
	/// </summary>
	void ResponsePowerUpTest(ulong i64PlayerIDConsumed, bool bSuccess)
	{
		if( bSuccess )
		{
			_bEventPopup	= false;
			
			if( _stSelectPlayer.iEnchantLevel < 6 )
			{
				_cameraCard.depth						= 9;
				SetEffect("CardEffectPowerUp", CardEffectUpgrade);
				GameObject goPlayer	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
				goPlayer.transform.localPosition	= new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
				SetEffectMoveGo(goPlayer);
			}
			else
			{
				SetEffect("CardEffectRare", CardEffectUpgrade);
			}
		}
		else
		{
			_cameraCard.depth						= 9;
			
			_bEventPopup	= false;
			
			SetEffect("CardEffectPowerUpFail", CardEffectUpgrade);
			GameObject goPlayer	= GameObject.Find("SCard/MenuPop/Fusion/Penel/PowerUp/PowerUpPlayer/Player");
			goPlayer.transform.localPosition	= new Vector3(0f, 0f, goPlayer.transform.localPosition.z);
			SetEffectMoveGo(goPlayer);
		}

		UpdateCard();
		
		_scrCardMenu.Response();
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
	}
	
	/// <summary>
	/// Applies a condition item: the selected player's health takes the returned value, the used
	/// inventory slot takes the new count, or is removed when the count is 0 or less, and the menu
	/// is notified.
	/// </summary>
	public void ResponseUseItemPlayerItem21(ulong ui64PlayerId, byte byABCondition, short sInvenSlotID, short sItemCount)
	{
		_stSelectPlayer.iHealth	= byABCondition;
		
		SetEffect("CardEffectUpgrade", CardEffectUpgradeTrue);
		
		Defines.STInven stInven	= SharedData.listInven.Find( delegate( Defines.STInven element ){ return element.sInvenSlotID == sInvenSlotID; } );
		if( stInven != null )
		{
			if( 0 < sItemCount )
			{
				stInven.sItemCount	= sItemCount;
			}
			else
			{
				SharedData.listInven.Remove(stInven);
			}
		}
		
		_scrCardMenu.Response();

		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
		
		// Only the item use started by tag 5941 shows this popup; the item name comes from the
		// matched inventory entry.
		if( _bUsePop )
		{
			_bUsePop	= false;
			//  [선수]을(를) 사용 하였습니다.
			string sName	= StringData.dicItemInfo[stInven.iItemID].GetName() + " " + AMiscGame.GetGameText(382);
			string sMsg		= AMiscGame.GetGameText(1044);
			T3Popup popup	= T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, "T3Popup", true );
			popup.SetText( string.Empty, string.Format(sMsg, sName) );
			popup.SetButtonTag( 8000, 8000 );
		}
	}
	
	/// <summary>
	/// Applies a buff item: every one of the 24 buff values gets the same amount for the given
	/// season, and the card is redrawn after the menu responds.
	/// </summary>
	public void ResponseUseItemPlayerItem22(ulong ui64PlayerId, int iSeasonID, int BuffValue, short sInvenSlotID, short sItemCount)
	{
		_stSelectPlayer.iBuffSeasonID	= iSeasonID;
		for( int i = 0; i < 24; i++ )
		{
			_stSelectPlayer.aiAbValuesBuff[i]	= BuffValue;
		}
		
		Defines.STInven stInven	= SharedData.listInven.Find( delegate( Defines.STInven element ){ return element.sInvenSlotID == sInvenSlotID; } );
		if( stInven != null )
		{
			if( 0 < sItemCount )
			{
				stInven.sItemCount	= sItemCount;
			}
			else
			{
				SharedData.listInven.Remove(stInven);
			}
		}
		
		_scrCardMenu.Response();
		UpdateCard();
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		
		AMisc.Progress( false, true, -1 );
		
		if( _bUsePop )
		{
			_bUsePop	= false;
			//  [선수]을(를) 사용 하였습니다.
			string sName	= StringData.dicItemInfo[stInven.iItemID].GetName() + " " + AMiscGame.GetGameText(382);
			string sMsg		= AMiscGame.GetGameText(1044);
			T3Popup popup	= T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, "T3Popup", true );
			popup.SetText( string.Empty, string.Format(sMsg, sName) );
			popup.SetButtonTag( 8000, 8000 );
		}
	}
	
	/// <summary>
	/// Applies an item that resets the player's level and all 24 ability values from the server,
	/// then copies as many position values as were sent.
	/// </summary>
	public void ResponseUseItemPlayerItem2326(ulong ui64PlayerId, byte byCostLevel, int[] aiAbValues, int[] afPosAbValues, short sInvenSlotID, short sItemCount)
	{
		_stSelectPlayer.iCostLevel	= byCostLevel;
		_stSelectPlayer.aiAbValues[0]	= aiAbValues[0];
		_stSelectPlayer.aiAbValues[1]	= aiAbValues[1];
		_stSelectPlayer.aiAbValues[2]	= aiAbValues[2];
		_stSelectPlayer.aiAbValues[3]	= aiAbValues[3];
		_stSelectPlayer.aiAbValues[4]	= aiAbValues[4];
		_stSelectPlayer.aiAbValues[5]	= aiAbValues[5];
		_stSelectPlayer.aiAbValues[6]	= aiAbValues[6];
		_stSelectPlayer.aiAbValues[7]	= aiAbValues[7];
		_stSelectPlayer.aiAbValues[8]	= aiAbValues[8];
		_stSelectPlayer.aiAbValues[9]	= aiAbValues[9];
		_stSelectPlayer.aiAbValues[10]	= aiAbValues[10];
		_stSelectPlayer.aiAbValues[11]	= aiAbValues[11];
		_stSelectPlayer.aiAbValues[12]	= aiAbValues[12];
		_stSelectPlayer.aiAbValues[13]	= aiAbValues[13];
		_stSelectPlayer.aiAbValues[14]	= aiAbValues[14];
		_stSelectPlayer.aiAbValues[15]	= aiAbValues[15];
		_stSelectPlayer.aiAbValues[16]	= aiAbValues[16];
		_stSelectPlayer.aiAbValues[17]	= aiAbValues[17];
		_stSelectPlayer.aiAbValues[18]	= aiAbValues[18];
		_stSelectPlayer.aiAbValues[19]	= aiAbValues[19];
		_stSelectPlayer.aiAbValues[20]	= aiAbValues[20];
		_stSelectPlayer.aiAbValues[21]	= aiAbValues[21];
		_stSelectPlayer.aiAbValues[22]	= aiAbValues[22];
		_stSelectPlayer.aiAbValues[23]	= aiAbValues[23];
		for( int i = 0; i < afPosAbValues.Length; i++ )
		{
			_stSelectPlayer.afPosAbValues[i]	= afPosAbValues[i];
		}
		
		SetEffect("CardEffectUpgrade", CardEffectUpgradeTrue);
		
		Defines.STInven stInven	= SharedData.listInven.Find( delegate( Defines.STInven element ){ return element.sInvenSlotID == sInvenSlotID; } );
		if( stInven != null )
		{
			if( 0 < sItemCount )
			{
				stInven.sItemCount	= sItemCount;
			}
			else
			{
				SharedData.listInven.Remove(stInven);
			}
		}
		
		_scrCardMenu.Response();

		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		
		AMisc.Progress( false, true, -1 );
		
		if( _bUsePop )
		{
			_bUsePop	= false;
			//  [선수]을(를) 사용 하였습니다.
			string sName	= StringData.dicItemInfo[stInven.iItemID].GetName() + " " + AMiscGame.GetGameText(382);
			string sMsg		= AMiscGame.GetGameText(1044);
			T3Popup popup	= T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, "T3Popup", true );
			popup.SetText( string.Empty, string.Format(sMsg, sName) );
			popup.SetButtonTag( 8000, 8000 );
		}
	}
	
	/// <summary>
	/// Forwards a power-up error code to the open menu; ignored when no menu is open.
	/// </summary>
	public void ErrorPowerUp(int iType)
	{
		if(null != _scrCardMenu)
		{
			_scrCardMenu.Error(iType);
		}
	}

	public void AddPlayer(Defines.STPlayer stNewPlayer)
	{
	}

	public void TutorialEnd()
	{
	}
	

	/// <summary>
	/// After a successful charge, marks the event shop purchase in PlayerPrefs and shows the
	/// success message, but only while the event shop object exists under SRoot.
	/// </summary>
	public void ResponseBillingCharge(int iStoreItemID, int iTotalGoldenBall)
	{
		GameObject goEventShop2	= GameObject.Find("SRoot/EventShop2");
		if( null != goEventShop2 )
		{
			PlayerPrefs.SetInt("BOUGHT_EVENT_SHOP2", 1);
			goEventShop2.GetComponent<EventShop2>().ShowPopupMessage(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP",1)), 
						StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP",2)));
		}
	}
	
	/// <summary>
	/// Hands the checked store item and order number to the billing helper to start the purchase.
	/// </summary>
	public void ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, string strOderNum)
	{
		InappBilling.Instance.PurchaseProduct(nStoreItemID, nAppStoreItemID, strOderNum);
	}

	
	/// <summary>
	/// Request 8 is E_REQUEST_BILLINGCHARGE; the four strings are forwarded in this order.
	/// </summary>
	public void RequestBillingCharge(string strProductID, string strPayload, string strOderId, string strToken)
	{
		Request(8, new object[]{ strProductID, strPayload, strOderId, strToken });
	}
	
	
	/// <summary>
	/// Request 7 is E_REQUEST_BILLINGCHECK, taking the store item id and store byte.
	/// </summary>
	public void RequestBillingCheck(int nStoreItemID, byte byAppStore)
	{
		Request(7, new object[]{ nStoreItemID, byAppStore });
	}
	
	
	public void ResponseBillingPurchasingFailded(int nStoreItemID)
	{
		GameObject goEventShop2	= GameObject.Find("SRoot/EventShop2");
		if( null != goEventShop2 )
		{
			goEventShop2.GetComponent<EventShop2>().ShowPopupMessage(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP",5)), 
						StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP",6)));
		}
	}
	
	public void ResponseBillingChargeError(int nStoreItemID, int enumResult)
	{
	}
	
	public void ShowBillingErrorPopupMessage(string strMessage)
	{
		GameObject goEventShop2	= GameObject.Find("SRoot/EventShop2");
		if( null != goEventShop2 )
		{
			goEventShop2.GetComponent<EventShop2>().ShowPopupMessage(string.Empty, strMessage);
		}
	}
	
	
	/// <summary>
	/// Shuttle adapter for the roster: six reusable row views, each created once by getShuttleView
	/// and recorded in _listGo, are bound to players by list position in getShuttleIn. Complete
	/// reports the first row to the scene.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{	
		private List<GameObject>  _listGo = new List<GameObject>();
		
	   public EfficientAdapter()
	   {
	   }
	   
		private int _iSort;
		private List<Defines.STPlayer> _listPlayer;
		private PlayerListSort		_scrPlayerListSort;
		
		/// <summary>
		/// Keeps the given list, not a copy, so sorting here reorders the team's own list; a new
		/// sorter is created each time.
		/// </summary>
		public void InitData(List<Defines.STPlayer> listData)
		{
			_listPlayer		= listData;
			_scrPlayerListSort	= new PlayerListSort();
		}
		
		/// <summary>
		/// Unchecks and forgets every recorded view before sorting, so _listGo only holds views
		/// created afterwards.
		/// </summary>
		public void SetData(int iSort)
		{
			for( int i = 0; i < _listGo.Count; i++ ) _listGo[i].GetComponent<T3BaseButton>().SetChecked(false);
			_listGo.Clear();
			_iSort	= iSort;
			_scrPlayerListSort.Sort(ref _listPlayer, _iSort);
		}
		
		public List<Defines.STPlayer> GetList()//외부에서 접근하기 위한 함수
		{
			return _listPlayer;
		}
		
		public List<GameObject> GetListGo()
		{
			return _listGo;	
		}
		
		/// <summary>
		/// One builder shared by all adapters; MakeString clears it on each call.
		/// </summary>
		static  StringBuilder _sb = new StringBuilder();	
		
		public override int getCount()
		{
			return _listPlayer.Count;
		}
		
		public void OnDestroy()
		{
			_listPlayer.Clear();
		}
		
		
		public List<Defines.STPlayer> GetListPlayer()
		{
			return	_listPlayer;
		}
		
		/// <summary>
		/// Six row views, advancing one row per seek, each 135 wide.
		/// </summary>
		public override int getShuttleCount()					{ return 6; }
		public override int getShuttleSeekJump()				{ return 1; }
		public override int getShuttleWidth()					{ return 135; }

		SCard.EndMenu _delEndMenu;
		
		public int GetCurrSort() { return _iSort; }  //카드리스트 정렬 표시 토스트를 위해 추가
		
		public void SetEndMenu(EndMenu delEndMenu)
		{
			_delEndMenu = delEndMenu;
		}

		/// <summary>
		/// Runs the pending end-menu callback once, binds the first view to the first player and
		/// passes it to the scene. It needs at least one view and one player.
		/// </summary>
		public override void Complete()
		{
			if( _delEndMenu != null )
			{
				_delEndMenu();
				_delEndMenu = null;
			}
			
			T3BaseButton button	= _listGo[0].GetComponent<T3BaseButton>();
			button._obj			= _listPlayer[0];
			
			SCard._this.AdapterComplete( _listGo[0] );
			AMisc.Progress( false, true, -1 );
		}
		
	    /// <summary>
	    /// Loads the row prefab on first use through the ref parameter and names each view "Line"
	    /// plus its shuttle index, for example "Line3"; ChangeCell reads that index back.
	    /// </summary>
	    public override GameObject getShuttleView( ref GameObject goProto, int iShuttleIdx )
		{
			if( null == goProto )
				goProto = (GameObject)Resources.Load("prefab/Card/Member") as GameObject;
			
			GameObject go = Instantiate(goProto) as GameObject;
			go.name = MakeString("Line", iShuttleIdx.ToString());
			
			_listGo.Add(go);
			
			return go;
		}
		
		//카드리스트 시프트락 현상으로 인한 수정
	    public override IEnumerator 		getShuttleIn	( exSprite spriteParent, int iShuttleIdx, int iPosition )
		{
			Defines.STPlayer stPlayer = _listPlayer[iPosition];

			SetCell(spriteParent, stPlayer, iShuttleIdx);
			yield return null;
		}
		
		//카드리스트 시프트락 현상으로 인한 수정
	    public override IEnumerator 		getShuttleOut	( exSprite spriteParent, int iShuttleIdx, int iPosition )
		{
			SetCellNull(spriteParent);
			yield return null;
		}
			
		/// <summary>
		/// Redraws each recorded view showing either id; the index comes from the view's name after
		/// the four-letter prefix, so "Line3" gives 3.
		/// </summary>
		public void ChangeCell(ulong ui64Photo, ulong ui64Cell)
		{
			for(int i = 0; i < _listGo.Count; i++)
			{
					T3BaseButton button = _listGo[i].GetComponent<T3BaseButton>();
					Defines.STPlayer stPlayer = (Defines.STPlayer)button._obj;
					if(stPlayer.ui64PlayerID == ui64Photo)
					{
						int index = int.Parse(button.name.Substring(4));
						SetCell( button.GetComponent<exSprite>(), stPlayer, index );
					}
					else if(stPlayer.ui64PlayerID == ui64Cell)
					{
						int index = int.Parse(button.name.Substring(4));
						SetCell( button.GetComponent<exSprite>(), stPlayer, index );
					}
			}
		}
		
		/// <summary>
		/// Stores the player on the cell's button, checks the button from the player's bSelected
		/// flag and fills the member display.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, Defines.STPlayer stPlayer, int iShuttleIdx)
		{
			T3BaseButton button = spriteCell.GetComponent<T3BaseButton>();
			if( null != button )
			{
				button._obj	= stPlayer;
			}
			button.SetChecked(stPlayer.bSelected);
			
			//카드 리스트 시프트락 현상으로 인한 수정
			CardMember scrCardMember	= spriteCell.GetComponent<CardMember>();
			scrCardMember.SetCardMember(stPlayer);
		}
		
		/// <summary>
		/// Scrolls to the player's list position, or to position 0 when the id is not in the list.
		/// </summary>
		public void MoveToCell(ulong ui64PlayerId)
		{
			int iPosition	= 0;
			for( int i = 0; i < _listPlayer.Count; i++ )
			{
				Defines.STPlayer stPlayer = _listPlayer[i];
				if( stPlayer.ui64PlayerID == ui64PlayerId )
				{
					iPosition	= i;
					break;
				}
			}
			GetScrollView().SetPosition( iPosition );
		}
		
		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
		
		/// <summary>
		/// Concatenates the parts through the shared builder, for example "Line" and "3" give
		/// "Line3".
		/// </summary>
		private string MakeString(params string[] str)
		{
			_sb.Remove(0, _sb.Length);
			for( int i = 0; i < str.Length; i++ )
			{
				_sb.Append(str[i]);
			}
			return _sb.ToString();
		}
		
		
	}
}
