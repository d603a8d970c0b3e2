/*
 * Runs a card-menu screen where the user marks reserve players for release and sends release
 * requests. MoveIn loads the team's players into the nested adapter. The adapter's SetData sorts
 * them and puts players that stand at 100 in all three lineups into rows of up to five, between a
 * reserve header and a lineup header; the list view binds each row through CardMenuSelectList.
 * Touching a player switches its iSelectType among 0, 2 and 4 and keeps _listPlayerSelect and the
 * shown totals in step. The release button sends one request for the first queued player, and each
 * Response call sends the next until the queue is empty, then rebuilds the rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CardMenuSelect : CardMenu
{
	/// <summary>
	/// Supplies row data and row views to the list view. InitData must run before SetData, because
	/// SetData uses the sorter created there. The row list is cleared and refilled in place, so
	/// GetData always returns the same list instance.
	/// </summary>
	public class EfficientAdapter: T3BaseShuttleAdapter
	{
		/// <summary>
		/// Sort key kept between calls: SetData(-1) reuses it, and InitData resets it to 1.
		/// </summary>
		private int _iSort;
		private List<Defines.STPlayer> _listPlayer;
		private PlayerListSort _scrPlayerListSort;
		
		private List<STCardMenuSelect>	_listCardMenuSelect = new List<STCardMenuSelect>();
		
		public EfficientAdapter()
		{
		}
		
		public void OnDestroy()
		{
			_listCardMenuSelect.Clear();
		}
		
		public void InitData(List<Defines.STPlayer> listPlayer)
		{
			_iSort = 1;
			_listPlayer = listPlayer;
			
			if ( null == _scrPlayerListSort )
				_scrPlayerListSort = new PlayerListSort();
		}
		
		public void SetData(int iSort = -1)
		{
			if ( -1 != iSort )
				_iSort = iSort;
			
			// Sorting comes first, so the reserve rows follow the chosen order; Where keeps that
			// order.
			_scrPlayerListSort.Sort(ref _listPlayer, _iSort);
			
			_listCardMenuSelect.Clear();
			
			_listCardMenuSelect.Add(new STCardMenuSelect((int)eLISTTYPE.RESERVE, null));
			
			// Only players whose formation index is 100 in the first, second and third lineups go
			// into the reserve rows; the touch handler allows release for exactly these players.
			List<Defines.STPlayer> listPlayer = _listPlayer.Where(row=>row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST)==100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND)==100 && 100==row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList<Defines.STPlayer>();

			int iPlayCount = listPlayer.Count();
			
			// Cuts the filtered players into rows of at most five, with i advanced inside the
			// inner loop. For 12 players the rows hold 5, 5 and 2, so getCount returns 5 with the
			// two headers; with no players only the two headers remain.
			for ( int i=0 ; i<iPlayCount ; )
			{
				List<Defines.STPlayer> list = new List<Defines.STPlayer>();
				
				int iLeft = iPlayCount-i;
				
				if ( 5 < iLeft )
					iLeft = 5;
				
				for ( int j=0 ; j<iLeft ; j++ )
					list.Add(listPlayer[i++]);
				
				_listCardMenuSelect.Add(new STCardMenuSelect((int)eLISTTYPE.RESERVE_PLAYER, list));
			}
		
			_listCardMenuSelect.Add(new STCardMenuSelect((int)eLISTTYPE.LINEUP, null));
		}
		
		public List<STCardMenuSelect> GetData()
		{
			return _listCardMenuSelect;
		}
		
		override public int	getCount ()					{return _listCardMenuSelect.Count;}
		override public int	getShuttleCount ()			{return 8;}
		override public int	getShuttleSeekJump()		{return 1;}
		override public int getShuttleWidth()			{return 200;}
		
		/// <summary>
		/// Forwards completion to the screen singleton, which turns the progress indicator off;
		/// Awake must have set _this first.
		/// </summary>
		override public void Complete () 
		{
			CardMenuSelect._this.CompleteAdapter(_listCardMenuSelect);
		}
		
		/// <summary>
		/// goProto is passed by ref, so the prefab loaded on the first call is reused for later
		/// views. Each call instantiates a new copy named after the shuttle index.
		/// </summary>
		override public GameObject	getShuttleView (ref GameObject goProto, int iShuttleIdx)
		{
			//List item이 최초로 visible 상태가 되면 불림. 화면 안에 List item 수 만큼 최초 1번 불림.
			if ( null == goProto )
				goProto = Resources.Load("prefab/Card/CardMenuSelectList") as GameObject;
			
			GameObject go				= UnityEngine.Object.Instantiate(goProto) as GameObject;
				go.name						= "CardMenuSelectList" + iShuttleIdx;
			
			return go;
		}
		
		override public IEnumerator getShuttleIn (exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			//Index List item이 visible 상태가 될 경우 불림.
			SetCell(spriteParent, _listCardMenuSelect[iPosition]);
			
			yield return null;
		}
		
		override public IEnumerator getShuttleOut (exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			//Index List item이 visible x가 될 경우 불림.
			yield return null;
		}
		
		private void SetCell (exSpriteBase spriteCell, STCardMenuSelect stData)
		{
			CardMenuSelectList script = spriteCell.GetComponent<CardMenuSelectList>();
			script.SetCardMenuSelect(spriteCell.name, stData);
		}

		private void SetCellNull (exSpriteBase spriteCell)
		{
		}
	}
	/// <summary>
	/// One list row: _iType holds an eLISTTYPE value, and _listPlayer is null for header rows and
	/// holds one to five players for reserve rows.
	/// </summary>
	public class STCardMenuSelect
	{
		public int			_iType;
		public List<Defines.STPlayer>	_listPlayer;
		public string		_strGameObjectName;
		
		public STCardMenuSelect(int iType, List<Defines.STPlayer> listPlayer)
		{
			_iType			= iType;
			_listPlayer		= listPlayer;
			_strGameObjectName = string.Empty;
		}
	}
	
	/// <summary>
	/// Singleton set in Awake and cleared by DeDestroy; the adapter reaches this screen through it.
	/// </summary>
	public  static CardMenuSelect       _this = null;
	public  exSprite					_sprPlayerCount;
	public  T3DynamicFont				_dfontPlayerCount;
	public  exSprite					_sprDP;	
	public  T3DynamicFont				_dfontDP;	//"+DP 10,250"
	
	public  T3ListViewShuttleVertical   _listView;
	
	public  T3DynamicFont				_dfontSelectNull;
	public  T3DynamicFont				_dfontSelectRelease;
	
	private EfficientAdapter           _adapter = new EfficientAdapter();
	/// <summary>
	/// Players queued for release (iSelectType 4), in the order they were touched; release requests
	/// take them from the front.
	/// </summary>
	public	List<Defines.STPlayer>				_listPlayerSelect = new List<Defines.STPlayer>();	//스카웃 예정 항목

	/// <summary>
	/// Set once a release request is sent. MoveOut then refreshes the card screen, because the
	/// shown player may have left the team.
	/// </summary>
	private bool						_bRelease		= false;
	/// <summary>
	/// Unscaled list size read in MoveIn before SetList first changes the view; SetList multiplies
	/// these values by the root scale.
	/// </summary>
	private float						_fListWidth		= 1;
	private float						_fListHeight	= 1;
	
	/// <summary>
	/// While true, Update blinks the count and money boxes. _bBoxShow is the state the next tick
	/// applies.
	/// </summary>
	private bool						_bBoxUpdate = false;       //Animation 지정
	private bool						_bBoxShow = false;
	private	float						_fTimeTick = 0.0f;
	
	private List<Defines.STPlayer>		_listPlayer;
	
	/// <summary>
	/// Rear-card bottom objects: they are moved to x 1000 while this menu is open and back to the
	/// origin in MoveOut.
	/// </summary>
	private GameObject					go1;
	private GameObject					go2;
	
	public static void DeDestroy()
	{
		_this = null;
	}	

	public override void Awake ()
	{
		base.Awake();
		_this = this;
	}

	/// <summary>
	/// The adapter gets the team list and the sort callbacks before SetItemGroupList builds rows.
	/// The selection and the release flag are cleared, so nothing from an earlier visit stays
	/// queued.
	/// </summary>
	public override void MoveIn (Defines.STPlayer stPlayer)
	{
		//..Help Visible
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		_bMoveIn = true;

		this.gameObject.SetActive(true);

		_stPlayer = stPlayer;
		_listPlayerSelect.Clear();
		_bRelease = false;
		
		_adapter.InitData(SharedData.stTeamInfo.listPlayer);
		
		SCard._this._scrMemberSorts.Init(SetList, GetList); //Sort 기능
		
		_fListHeight = _listView.height;
		_fListWidth	= _listView.width;
		
		_listView.SetAdapter(_adapter);
		_adapter.SetScrollView(_listView);

		SetItemGroupList();
		
		_btnTab1.gameObject.transform.localPosition = new Vector3(_btnTab1.gameObject.transform.localPosition.x, -355.0f, _btnTab1.gameObject.transform.localPosition.z);

		iTween.MoveTo(_goPenel1, iTween.Hash("x", -190.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", 0.4f, "oncompletetarget", this.gameObject, "oncomplete", "MoveInTweenEnd"));
		
		AMiscGame.SetGameText(_dfontSelectNull, 395);
		AMiscGame.SetGameText(_dfontSelectRelease, 396);
		
		GameObject goDel = SCard._this._goCard1.GetComponent<CardPlayerRotation>()._goCardRear;
		GameObject goDel2 = SCard._this._goCard2.GetComponent<CardPlayerRotation>()._goCardRear;
		
		goDel.SetActive(true);
		goDel2.SetActive(true);
		
		go1 = GameObject.Find ("SCard/Card/1/PlayerRear/Bottom");
		if( null != go1 )
		{
			go1.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
		}
		
		go2 = GameObject.Find ("SCard/Card/2/PlayerRear/Bottom");
		if( null != go2 )
		{
			go2.transform.localPosition = new Vector3(1000.0f, 0.0f, 0.0f);
		}
	}

	private void MoveInTweenEnd ()
	{
	}
	
	public override void MoveOut ()
	{
		//..Help Visible
		SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
		_bMoveIn = false;

		// After releases, Find by ID returns null if the shown player is gone. The card screen
		// then falls back to the first team player, rebuilds its list with the current sort and
		// scrolls to that player.
		if ( _bRelease )
		{
			//..Player Data
			_stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element)
			{
				return (element.ui64PlayerID == _stPlayer.ui64PlayerID);
			});

			if (_stPlayer == null)
			{
				SCard._this._stSelectPlayer = SharedData.stTeamInfo.listPlayer[0];
				SCard._this.SelectPlayer(SCard._this._stSelectPlayer);
				
				SCard._this._adapter.InitData(SharedData.stTeamInfo.listPlayer);
				SCard._this._bSortInit = true;	//리스트 조립시 특정종류를 셀렉 하도록 처리하는 변수
				SCard._this.SetList(SCard._this._scrMemberSorts._iSort);
				SCard._this._adapter.MoveToCell(SCard._this._stSelectPlayer.ui64PlayerID);
			}
			else
				SCard._this._adapter.MoveToCell(_stPlayer.ui64PlayerID);
		}
		
		SCard._this._scrCardPlayerRotation._goCardRear.SetActive(true);
		
		_btnTab1.gameObject.transform.localPosition = new Vector3(_btnTab1.gameObject.transform.localPosition.x, -355.0f, _btnTab1.gameObject.transform.localPosition.z);

		iTween.MoveTo(_goPenel1, iTween.Hash("x", 1300.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f, "oncompletetarget", this.gameObject, "oncomplete", "MoveOutTweenEnd"));
		
		if( null != go1 )
		{
			go1.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
		if( null != go2 )
		{
			go2.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		}
	}
	
	public override void MoveOutTweenEnd ()
	{
	}
	/// <summary>
	/// Subtracting 0.5 instead of zeroing keeps the remainder, so uneven frame times do not shift
	/// the rhythm. Starting from _bBoxShow true, the boxes are shown at 0.5 s, hidden at 1.0 s and
	/// shown again at 1.5 s.
	/// </summary>
	public override void Update()
	{
		if ( _bBoxUpdate )
		{
			_fTimeTick += Time.deltaTime;
			
			if( 0.5f <= _fTimeTick)
			{
				_fTimeTick -= 0.5f;
				_sprPlayerCount.gameObject.SetActive( _bBoxShow );
				_sprDP.gameObject.SetActive( _bBoxShow );
				_bBoxShow = !_bBoxShow;
			}
		}
	}
	
	public override void OnTouchUp (T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			//..List Item Button 8개
		case 8702:
			{
				SquadPlayer ssp = (SquadPlayer)button._obj;
				
				if ( null != ssp )
				{
					// 0 is plain, 2 is the player shown on the card, and 4 is queued for release.
					// Touching a 0 or 2 player selects it; touching a 4 player removes it from the
					// queue.
					switch(ssp._stPlayer.iSelectType)
					{
						case 0:	//일반
						case 2:	//선택되어진
                        {
                            //..List을 돌면서 리스트에 Select 된 항목을 초기화
                            List<STCardMenuSelect> listCardMenuSelect = _adapter.GetData();

                            for (int j = 0; j < listCardMenuSelect.Count; j++)
                            {
                                if (listCardMenuSelect[j]._listPlayer != null)
                                {
                                    for (int k = 0; k < listCardMenuSelect[j]._listPlayer.Count; k++)
                                    {
                                        if (listCardMenuSelect[j]._listPlayer[k].iSelectType == 2)
                                        {
                                            listCardMenuSelect[j]._listPlayer[k].iSelectType = 0;
                                            SquadPlayer ssp2 = (SquadPlayer)listCardMenuSelect[j]._listPlayer[k].obj;

                                            if (null != ssp2)
                                            {
                                                ssp2.SelectSquadPlayer(0);  //중복 선택일경우 나머지를 초기화
                                            }
                                        }
                                    }
                                }
                            }

                            if(ssp._stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) == 100 && ssp._stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) == 100	&& ssp._stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.THIRD) == 100)
                            {
                                //..Release List
                                ssp._stPlayer.iSelectType = 4;
                                ssp.SelectSquadPlayer(4);
                                _listPlayerSelect.Add(ssp._stPlayer);

                                if (_listPlayerSelect.Count > 0)
                                {
                                    _btnTab1.transform.localPosition = new Vector3(_btnTab1.transform.localPosition.x, -290.0f, _btnTab1.transform.localPosition.z);
                                    // The timer restarts only when blinking was off, so queuing
                                    // more players does not reset a running blink.
                                    if (!_bBoxUpdate)
                                    {
                                        _fTimeTick = 0.0f;
                                    }
                                    _bBoxUpdate = true;
                                    _bBoxShow = true;

                                    // Two queued players worth 1200 and 800 show "-2" and "+2,000"
                                    // with comma grouping.
                                    AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("-{0}", _listPlayerSelect.Count.ToString("n0")));

                                    int iScout = 0;

                                    for (int i = 0; i < _listPlayerSelect.Count; i++)
                                    {
                                        iScout += _listPlayerSelect[i].GetReleaseMoney();
                                    }
                                    AMisc.SetTextDynamic(_dfontDP, string.Format("+{0}", iScout.ToString("n0")));
                                }
                                else
                                {
                                    _bBoxUpdate = false;
                                    _bBoxShow = false;
                                    AMisc.SetTextDynamic(_dfontPlayerCount, "0");
                                    AMisc.SetTextDynamic(_dfontDP, "0");
                                }
                            }
                            else //릴리즈 불가능한 리스트면 경고메시지 발생
                            {
                                //..Select Player
                                ssp._stPlayer.iSelectType = 2;
                                ssp.SelectSquadPlayer(2);
                                BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("SCARD",7)), 3.0f);
                            }

                            SCard._this.SelectPlayer(ssp._stPlayer);
                            break;
                        }
						// If the queue is now empty, the tab drops back to -355 and the boxes stop
						// at 0. Otherwise the totals are recomputed over the remaining players.
						case 4: //trading 예정리스트 항목일경우
							ssp._stPlayer.iSelectType = 0;
							ssp.SelectSquadPlayer(0);
							_listPlayerSelect.Remove(ssp._stPlayer);

							if ( 0 >= _listPlayerSelect.Count )
							{
								_btnTab1.transform.localPosition = new Vector3(_btnTab1.transform.localPosition.x, -355.0f, _btnTab1.transform.localPosition.z);

								_bBoxUpdate = false;
								_bBoxShow = false;

								AMisc.SetTextDynamic(_dfontPlayerCount, "0");
								AMisc.SetTextDynamic(_dfontDP, "0");
							}
							else
							{
								if ( !_bBoxUpdate )
								{
									_fTimeTick = 0.0f;
								}
								_bBoxUpdate = true;
								_bBoxShow = true;

								AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("-{0}", _listPlayerSelect.Count.ToString("n0")));

								int iScout = 0;

								for ( int i=0 ; i<_listPlayerSelect.Count ; i++ )
								{
									iScout += _listPlayerSelect[i].GetReleaseMoney();
								}
								AMisc.SetTextDynamic(_dfontDP, string.Format("+{0}", iScout.ToString("n0")));
							}
							break;
					}
				}
				break;
			}
			
		case 8611:
			if ( 0 >= _listPlayerSelect.Count )
				break;

			// Sends only the first queued player; Response sends the others one at a time.
			_bRelease = true;
			
			//..Release~~
			Defines.STPlayer stPlayer=_listPlayerSelect[0];
			_listPlayerSelect.Remove(stPlayer);
			SCard._this.E_REQUEST_RELEASEPLAYERS((long)stPlayer.ui64PlayerID);
			break;
			
		case 8612:
			if ( 0 >= _listPlayerSelect.Count )
				break;

			// SetItemGroupList resets every player's iSelectType, which clears the type-4 marks.
			// The shown player is looked up again and falls back to the first team player if gone.
			_bRelease = false;
			
			//..Player Data
			_listPlayerSelect.Clear();

			_stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element)
			{
				return (element.ui64PlayerID == _stPlayer.ui64PlayerID);
			});

			if ( null == _stPlayer )
				_stPlayer = SharedData.stTeamInfo.listPlayer[0];

			SCard._this.SelectPlayer(_stPlayer);

			SetItemGroupList();

			_btnTab1.transform.localPosition = new Vector3(_btnTab1.transform.localPosition.x, -355.0f, _btnTab1.transform.localPosition.z);

			_bBoxUpdate = false;
			_bBoxShow = false;

			AMisc.SetTextDynamic(_dfontPlayerCount, "0");
			AMisc.SetTextDynamic(_dfontDP, "0");
			break;

		// Resets only the tab and the boxes; _listPlayerSelect and the marks stay as they are.
		case 7803:
			_btnTab1.gameObject.transform.localPosition = new Vector3(_btnTab1.gameObject.transform.localPosition.x, -355.0f, _btnTab1.gameObject.transform.localPosition.z);
			
			_bBoxUpdate = false;
			_bBoxShow = false;
			AMisc.SetTextDynamic(_dfontPlayerCount, "0");
			AMisc.SetTextDynamic(_dfontDP, "0");
			break;
		}
	}
	
	/// <summary>
	/// Each call sends the next queued release. Once the queue is empty, it reselects the shown
	/// player (or the first team player) and rebuilds the rows.
	/// </summary>
	public override void Response()
	{
		//release
		if ( 0 < _listPlayerSelect.Count )
		{
			Defines.STPlayer stPlayer=_listPlayerSelect[0];
			_listPlayerSelect.Remove(stPlayer);
			SCard._this.E_REQUEST_RELEASEPLAYERS((long)stPlayer.ui64PlayerID);
		}
		else
		{
			//..Player Data
			_stPlayer = SharedData.stTeamInfo.listPlayer.Find(delegate(Defines.STPlayer element)
				{
					return (element.ui64PlayerID == _stPlayer.ui64PlayerID);
				});
			
			if ( null == _stPlayer )
				_stPlayer = SharedData.stTeamInfo.listPlayer[0];
			
			SCard._this.SelectPlayer(_stPlayer);
			
			SetItemGroupList();
			
			_btnTab1.transform.localPosition = new Vector3(_btnTab1.transform.localPosition.x, -355.0f, _btnTab1.transform.localPosition.z);
			
			_bBoxUpdate = false;
			_bBoxShow = false;
			
			AMisc.SetTextDynamic(_dfontPlayerCount, "0");
			AMisc.SetTextDynamic(_dfontDP, "0");
		}
	}
	/// <summary>
	/// Points _listPlayer at the shared team list, marks the shown player as type 2 and every other
	/// player as 0, then rebuilds with sort 1. _stPlayer must be set first.
	/// </summary>
	public override void SetItemGroupList()
	{
		//..Release List
		_listPlayer = SharedData.stTeamInfo.listPlayer;

		for ( int i=0 ; i<_listPlayer.Count ; i++ )
		{
			if ( _listPlayer[i].ui64PlayerID == _stPlayer.ui64PlayerID )
			{
				_listPlayer[i].iSelectType = 2;
			}else
			{
				_listPlayer[i].iSelectType = 0;
			}
		}
		SetList(1);
	}
	/// <summary>
	/// With 5 rows or fewer, the scroll bar gets 0 and an empty rect. With more, the list is
	/// resized by the root scale (1 if there is no root) and the bar gets a rect placed from its
	/// parent's position. For example, 16 reserve players make 4 rows plus 2 headers, so 6 rows
	/// take the second path.
	/// </summary>
	public void SetList (int iSort)
	{
		_adapter.SetData(iSort);
		_adapter.notifyDataSetChanged(true);
		
		SCard._this._goScroll.transform.localPosition = SCard._this._vecScroll;
		if( 5 >= _adapter.getCount() )
			_listView.SetCustomScrollBar(SCard._this._goScroll, 0, new Rect()); //스크롤바
		
		if( 5 < _adapter.getCount() )
		{
			Vector3 v3Scale = Vector3.one;
			if(null != SRoot._this)
			{
					v3Scale = SRoot._this.gameObject.transform.localScale;
			}
			
			_listView.height = _fListHeight * v3Scale.y;
			_listView.width	= _fListWidth	* v3Scale.x;
			
			Vector3 vec3ParentPos = SCard._this._goScroll.transform.parent.position;
			_listView.SetCustomScrollBar(SCard._this._goScroll, 440, new Rect(vec3ParentPos.x-16.0f, vec3ParentPos.y+190.0f, 50.0f, 406.0f)); //스크롤바
            }
	}
	
	public List<Defines.STPlayer> GetList ()
	{
		return _listPlayer;
	}
	
	public void CompleteAdapter (List<STCardMenuSelect> listData)
	{
		AMisc.Progress(false);
	}
}
