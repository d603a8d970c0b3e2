using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

	public class CardMenuEvaluation : PopupScene
	{
		public class STEvaluationItem
			{
				//아이템 아이디
				public int iItemID;
				//아이템명
				public string strTitle;
				//초기 설명 대사
				public string strDescription;
				//구입 재화 타입
				public int iCurrencyType;
				//구입 재화량
				public string strCurrencyValue;
			}

		/// <summary>
		/// 인스턴스
		/// </summary>
		new public static CardMenuEvaluation			_this						= null;
		/// <summary>
		/// 패널
		/// </summary>
		public GameObject								_goPenel					= null;	
		
		/// <summary>
		/// 능력치 배경 스프라이트
		/// </summary>
		public List<exSprite>							_listEvaluationListBG		= null;
		/// <summary>
		/// 체크 여부 이미지
		/// </summary>
		public List<exSprite>							_listEvaluationListCheck	= null;
		/// <summary>
		/// 버튼들
		/// </summary>
		public List<T3BaseButton>						_listEvaluationListButton	= null;
		/// <summary>
		/// 능력치명 폰트
		/// </summary>
		public List<T3DynamicFont>						_listEvaluationListFont1	= null;
		/// <summary>
		/// 능력치 상세 설명 폰트
		/// </summary>
		public List<T3DynamicFont>						_listEvaluationListFont2	= null;
		

		/// <summary>
		/// 아이템 버튼
		/// </summary>
		public List<T3BaseButton>						_listEvaluationItemButton	= null;					
		/// <summary>
		/// 아이템 타이틀 폰트
		/// </summary>
		public List<T3DynamicFont>						_listEvaluationItemTitle	= null;
		/// <summary>
		/// 아이템 설명 폰트
		/// </summary>
		public List<T3DynamicFont>						_listEvaluationItemDescription	= null;
		/// <summary>
		/// 아이템 가격 수치 폰트
		/// </summary>
		public List<T3DynamicFont>						_listEvaluationItemCurrencyValue	= null;
		/// <summary>
		///  아이템 가격 타입 스프라이트 
		/// </summary>
		public List<exSprite>							_listEvaluationItemCurrencyType		= null;
		
		/// <summary>
		/// 옵션 수치 폰트
		/// </summary>
		public List<T3DynamicFont>						_listEvaluationCouponCountValue		= null;
	

		/// <summary>
		/// 도움말 폰트
		/// </summary>
		public T3DynamicFont							_dfontEvaluationHelp				= null;
			
		
		/// <summary>
		/// 팝업
		/// </summary>
		public GameObject								_goEvaluationPopup					= null;
		public GameObject								_goEvaluationPopupPopup				= null;
		//팝업 타이틀 폰트
		public T3DynamicFont							_dfontEvaluationPopupTitle			= null;
		//팝업 설명 폰트
		public T3DynamicFont							_dfontEvaluationPopupDescription	= null;
		//팝업 확인 버튼
		public T3DynamicFont							_dfontEvaluationPopupOK				= null;
		//팝업 취소 버튼
		public T3DynamicFont							_dfontEvaluationPopupCancel			= null;

		/// <summary>
		/// 선수 참조
		/// </summary>
		private Defines.STPlayer						_stPlayer							= null;

		private List<GameObject>						_listEffect							= null;
		

		/// <summary>
		/// 판타스틱 스카우터 쿠폰 개수
		/// </summary>
		public int										_iEvaluationTicketScouter			= 0;
		/// <summary>
		/// 판타스틱 코치 쿠폰 개수
		/// </summary>
		public int										_iEvaluationTicketCoach				= 0;
		
		/// <summary>
		/// 아이템 아이디 목록
		/// </summary>
		private	int[]									_aiEvaluationList					=	{27001, 27002, 27003, 27004, 28001, 28002};
		/// <summary>
		/// 아이템 아이디별 아이템 스트링 참조
		/// </summary>
		private Dictionary<int, STEvaluationItem>		_dicEvaluationItem					= null;
		

		/// <summary>
		/// 요청 탈 분기
		/// </summary>
		private	enum E_REQUEST
		{
			/// <summary>
			/// 능력치 획득권
			/// </summary>
			EVALUATION				= 1,
			/// <summary>
			/// 능력치 체크권
			/// </summary>
			EVALUATION_CHECK		= 2,
			/// <summary>
			/// 판타스틱 스카우터/코치
			/// </summary>
			EVALUATION_TICKET		= 3,
		}
		
		/// <summary>
		/// 팝업 행동 종류
		/// </summary>
		private int										_iPopupType							= 0;
		/// <summary>
		/// 팝업 행동 옵션
		/// </summary>
		private	int										_iPopupOption						= 0;

		/// <summary>
		/// 아이템 그룹(판타치스 스카우터/코치)
		/// </summary>
		private List<Defines.STItemGroupList> _listItemGroupList = new List<Defines.STItemGroupList>();
	

		public static void DeDestroy()				{		_this				= null;						}
		public override void Awake()				{		base.Awake();			_this				= this;		}
		
		/// <summary>
		/// 상점 시트 구성하기
		/// </summary>
		private void MakeSheet()
		{
			// The sheet is built only once. Later calls reuse the dictionary even if listItems
			// changes.
			if( null == _dicEvaluationItem )
			{
				_dicEvaluationItem = new Dictionary<int, STEvaluationItem>();
				for( int i = 0; _aiEvaluationList.Length > i; ++i )
				{
					Defines.STItems sTmp = SharedData.listItems.Find(element => element._iItemID == _aiEvaluationList[i] );
					
					// IDs missing from the item table are left out of the dictionary. SetItem then
					// shows the item as unavailable.
					if( null == sTmp )
					{
						continue;
					}
					
					STEvaluationItem sTmpEvalItem = new STEvaluationItem();
					
					sTmpEvalItem.iItemID = sTmp._iItemID;

					sTmpEvalItem.strTitle = sTmp._strItemName;

					sTmpEvalItem.strDescription = sTmp._strItemDescription;
					
					sTmpEvalItem.iCurrencyType = sTmp._iCurrencyType;
					
					sTmpEvalItem.strCurrencyValue = sTmp._strCurrencyValue;
					
					_dicEvaluationItem[_aiEvaluationList[i]] = sTmpEvalItem;
				}
			}
		}//void MakeSheet()

		/// <summary>
		/// 능력치 정보 기입
		/// </summary>
		/// <param name="bInit">초기화 할 건지 판단</param>
		/// <param name="stPlayer">선수 StPlayer 정보</param>
		public void SetEvaluation( bool bInit = false, Defines.STPlayer stPlayer = null )
		{
			// A null player means the last player shown is reused, which lets refresh calls pass
			// no arguments.
			if( null == stPlayer )
				stPlayer = _stPlayer;
			
			MakeSheet();			//표 만들기
			
			_stPlayer = stPlayer;
			
			if(bInit)
			{
				// The card camera depth is raised to 9 only on the first setup.
				SCard._this._cameraCard.depth = 9f;

				// The panel starts off-screen at y 600 and tweens down to y 30. TweenEndEvaluation
				// then sets it to y 0.
				_goPenel.transform.localPosition = new Vector3(-470, 600, _goPenel.transform.localPosition.z);
				
				iTween.MoveTo(_goPenel.gameObject, iTween.Hash(
					"y", 30.0f, 
					"easeType", iTween.EaseType.easeOutQuart, "delay", 0.5f , "time", 0.2f,
					"oncompletetarget", this.gameObject, "oncomplete", "TweenEndEvaluation"
				));
				
				// There is one effect entry per ability slot, four in total, matching the index
				// range used by the response handlers.
				_listEffect = new List<GameObject>();
				
				for(int i = 0;i<4;i++)
					_listEffect.Add(null);
			}
			
			// Every child of the popup is moved to the "Popup" layer, presumably so it renders
			// above the card view.
			Transform[] Transforms = _goEvaluationPopup.GetComponentsInChildren<Transform>();
			
			for(int i = 0; i < Transforms.Length;i++)
				Transforms[i].gameObject.layer = LayerMask.NameToLayer("Popup");
		
			// The popup is hidden by placing it at y 600. PopupIn brings it to y 0.
			_goEvaluationPopup.transform.localPosition = new Vector3(_goEvaluationPopup.transform.localPosition.x, 600.0f, _goEvaluationPopup.transform.localPosition.z);
			
			AMiscGame.SetGameText(_dfontEvaluationPopupOK, 572);
			AMiscGame.SetGameText(_dfontEvaluationPopupCancel, 654);
			
			// Only the first two item IDs are shown as shop buttons. The third and fourth are
			// bought through slot checks.
			SetItem(0, _aiEvaluationList[0]);
			SetItem(1, _aiEvaluationList[1]);

			AMiscGame.SetGameText(_dfontEvaluationHelp, 5012);
			
			// 판타치스 스카우터/코치 티켓 계산
			SettingEvaluationTicket();
			
			AMisc.SetTextDynamic(_listEvaluationCouponCountValue[0], "x" + _iEvaluationTicketScouter.ToString());
			AMisc.SetTextDynamic(_listEvaluationCouponCountValue[1], "x" + _iEvaluationTicketCoach.ToString());
			
			SetPlayer();
			
		}//void SetEvaluation( bool bInit, Defines.STPlayer stPlayer )
		
		/// <summary>
		/// 선수의 능력치에 따른 표시(폰트, 그림 등)
		/// </summary>
		private void SetPlayer()
		{
			//각 능력치 별 표시
			for( int i = 0; _listEvaluationListFont2.Count > i; ++i )
			{	//능력치 체크/비체크 이미지 지우기
				// Each ability slot spans three ints in aiEvaluation: [0] checked flag, [1]
				// ability key, [2] value. Slot 2 reads indices 6, 7 and 8, so the array must hold
				// at least 3 × the number of font entries.
				int iTmpIndex = i * 3;
				AMisc.SetImage(_listEvaluationListCheck[i], AMiscGame._texTrans);
				
				// A value of zero or less means the slot has no ability, so it gets the greyed
				// background and its button is disabled.
				if( 0 < _stPlayer.aiEvaluation[iTmpIndex + 2] )
				{
					//평가문 조합
					string strTmp = string.Empty;
					
					if(SharedData._dicEvaluationAbilityString.ContainsKey(_stPlayer.aiEvaluation[iTmpIndex + 1]))
					{//보유중이지 않은 능력치에 대한 스트링은 갖고있지 않음.
						strTmp = string.Format("{0} +{1}", SharedData._dicEvaluationAbilityString[_stPlayer.aiEvaluation[iTmpIndex + 1]], _stPlayer.aiEvaluation[iTmpIndex + 2]);
					}
					else
					{
						
						// When the ability key has no string entry, the raw slot index, flag, key
						// and value are shown instead of a name.
						strTmp = string.Format("{0} {1} {2} {3}", iTmpIndex, _stPlayer.aiEvaluation[iTmpIndex], _stPlayer.aiEvaluation[iTmpIndex + 1], _stPlayer.aiEvaluation[iTmpIndex + 2]);
						
					}
					
					// The checked flag is stored on the button, and OnTouchUp casts it back with
					// (int), so it must stay a boxed int.
					_listEvaluationListButton[i]._obj = _stPlayer.aiEvaluation[iTmpIndex];
					_listEvaluationListButton[i].SetCollide(true);
					
					//가능성이 잠재되어있는 카드
					if(_stPlayer.aiEvaluation[iTmpIndex] == 0)
					{

						AMisc.SetImage(_listEvaluationListBG[i], "Images/Card/card_growth_evaluation_3");
						AMiscGame.SetGameText(_listEvaluationListFont1[i], 5001 + i, SharedData._colorEvaluationReady);
						AMisc.SetTextDynamic(_listEvaluationListFont2[i], strTmp, SharedData._colorEvaluationReady);
					}
					else//발휘하는 가능성의 카드
					{
						
						AMisc.SetImage(_listEvaluationListBG[i], "Images/Card/card_growth_evaluation_2");
						AMiscGame.SetGameText(_listEvaluationListFont1[i], 5001 + i, SharedData._colorEvaluationUse);
						AMisc.SetTextDynamic(_listEvaluationListFont2[i], strTmp, SharedData._colorEvaluationUse);
					}
				}
				else//능력치 평가 불가능일 카드			//버튼은 살아있지 말아라...
				{
					
					AMisc.SetImage(_listEvaluationListBG[i], "Images/Card/card_growth_evaluation_1");
					AMiscGame.SetGameText(_listEvaluationListFont1[i], 5001 + i, SharedData._colorEvaluationNone);
					AMiscGame.SetGameText(_listEvaluationListFont2[i], 5042, SharedData._colorEvaluationNone);
					_listEvaluationListButton[i].SetCollide(false);
					
				}
			}
		}//void SetPlayer()
		
		// 패널 등장이 끝나면 위치를 고정함
		private void TweenEndEvaluation()
		{
			_goPenel.transform.localPosition = new Vector3(-470, 0, _goPenel.transform.localPosition.z);
		}
		
		/// <summary>
		/// 상품(){} 목록
		/// </summary>
		private void SetItem(int iIndex, int iID)
		{
			// Only IDs that exist in the item table get an active button with a stored item.
			// Otherwise the button is disabled, so OnTouchUp never casts a missing _obj.
			if( _dicEvaluationItem.ContainsKey(iID) )
			{
				//존재
				_listEvaluationItemButton[iIndex].SetCollide(true);

				_listEvaluationItemButton[iIndex]._obj = _dicEvaluationItem[iID];

				AMisc.SetTextDynamic( _listEvaluationItemTitle[iIndex], _dicEvaluationItem[iID].strTitle );

				AMisc.SetTextDynamic( _listEvaluationItemDescription[iIndex], _dicEvaluationItem[iID].strDescription );

				AMisc.SetTextDynamic( _listEvaluationItemCurrencyValue[iIndex], _dicEvaluationItem[iID].strCurrencyValue );
				
				// Currency types 1 to 4 each map to an icon. Any other type leaves the previous
				// image in place.
				switch( _dicEvaluationItem[iID].iCurrencyType )
				{
				case 1: AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], StringData.FpBottomImgPath); break;
				case 2: AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], StringData.DpBottomImgPath); break;
				case 3: AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], StringData.GbBottomImgPath); break;
				case 4: AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], StringData.SpBottomImgPath); break;
				}
				
			}
			else
			{
				//없음
				_listEvaluationItemButton[iIndex].SetCollide(false);
				
				AMiscGame.SetGameText(_listEvaluationItemDescription[iIndex], 267);
				AMisc.SetTextDynamic(_listEvaluationItemCurrencyValue[iIndex], "0");
				AMisc.SetImage(_listEvaluationItemCurrencyType[iIndex], AMiscGame._texTrans);
			}
		}//void SetItem(int iIndex, int iID)
		
		/// <summary>
		/// 버튼 터치완료 메이저
		/// </summary>
		public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
		{
			switch( button.iTag )
			{
			//능력치권 1
			case 5891:
				{
					// _obj must be the STEvaluationItem set by SetItem. That holds only while the
					// button is collidable.
					STEvaluationItem stTmp = ( STEvaluationItem )button._obj;
					
					string strText = string.Format( AMiscGame.GetGameText(5005) , stTmp.strCurrencyValue );
					
					//적용 문구
					PopupIn(AMiscGame.GetGameText(5010), strText, 11, 0);
					
				}break;
			//능력치권 2
			case 5892:
				{
					STEvaluationItem stTmp = ( STEvaluationItem )button._obj;
					
					string strText = string.Format( AMiscGame.GetGameText(5007) , stTmp.strCurrencyValue );
					
					//적용 문구
					PopupIn(AMiscGame.GetGameText(5011), strText, 12, 0);
					
				}break;
			//판타지스타 스카우터 티켓
			case 5899:
				{
					if(0 < _iEvaluationTicketScouter)
						PopupIn(AMiscGame.GetGameText(5010), AMiscGame.GetGameText(5080), 13, 0);
					else		//보유 판타치스 스카우터/코치 티켓 수량이 부족합니다.
						CouponPop();
					
				}break;
			//판타지스타 코치 티켓
			case 5900:
				{
					if(0 < _iEvaluationTicketCoach)
						PopupIn(AMiscGame.GetGameText(5011), AMiscGame.GetGameText(5081), 14, 0);
					else		//보유 판타치스 스카우터/코치 티켓 수량이 부족합니다.
						CouponPop();
					
				}break;
			//선수 능력치
			case 5893:
			case 5894:
			case 5895:
			case 5896:
				{
					// This is the slot's checked flag, set by SetPlayer. Zero offers the check
					// purchase with option 1; otherwise the popup uses option 0.
					int iValue = (int)button._obj;
					
					if( 0 == iValue )
					{
						// This indexes _dicEvaluationItem by the third ID directly. If MakeSheet
						// skipped that ID because it was missing from listItems, this throws
						// KeyNotFoundException.
						string strText = string.Format( AMiscGame.GetGameText(5008) , _dicEvaluationItem[_aiEvaluationList[2]].strCurrencyValue );
						//적용 문구
						PopupIn(AMiscGame.GetGameText(5016), strText, button.iTag - 5893, 1);
					}
					else
					{
						PopupIn(AMiscGame.GetGameText(5041), AMiscGame.GetGameText(5009), button.iTag - 5893, 0);
					}
				}break;
			//yes
			case 5897:
				{
					PopupOut(true);
					
				}break;
			//no
			case 5898:
				{
					PopupOut(false);
					
				}break;
			}//switch
		}//void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
		
		/// <summary>
		/// 팝업 들어가기
		/// </summary>
		private void PopupIn(string strTitle, string strDescription, int iPopupType, int iPopupOption = 0)
		{
			_iPopupType		= iPopupType;
			_iPopupOption	= iPopupOption;
			
			AMisc.SetTextDynamic(_dfontEvaluationPopupTitle, strTitle);
			AMisc.SetTextDynamic(_dfontEvaluationPopupDescription, strDescription);
			
			// The popup is shown at y 0 and its inner part grows from zero scale. PopupOut
			// reverses this.
			_goEvaluationPopup.transform.localPosition = new Vector3(_goEvaluationPopup.transform.localPosition.x, 0.0f, _goEvaluationPopup.transform.localPosition.z);
			
			
			_goEvaluationPopupPopup.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
			
			iTween.ScaleTo(_goEvaluationPopupPopup, iTween.Hash(
				"x", 1.0f, "y", 1.0f, 
				"easeType", iTween.EaseType.easeOutBack, "time", 0.4f, 
				"oncomplete", "PopupTweenIn"
			));
			
			
			
		}//void PopupIn(string strTitle, string strDescription)
		
		/// <summary>
		/// This is the target of the tween's oncomplete callback. iTween calls it by name, so it
		/// must exist.
		/// </summary>
		private void PopupTweenIn() {	}
		
		/// <summary>
		/// 팝업 나가는 타이밍
		/// </summary>
		private void PopupOut(bool bAction)
		{
			// The popup closes whether the choice was yes or no. A request is sent only for yes.
			iTween.ScaleTo(_goEvaluationPopupPopup, iTween.Hash(
				"x", 0.0f, "y", 0.0f, 
				"easeType", iTween.EaseType.easeInQuart, "time", 0.2f,
				"oncompletetarget", this.gameObject, "oncomplete", "PopupTweenOut"
				));
			
			if( true == bAction )
			{
				// _iPopupType holds either a slot number 0 to 3 or a product code 11 to 14. Both
				// ranges must stay distinct for this switch to work.
				switch(_iPopupType)
				{
				//능력치권 획득 상품 1
				case 11:
					{
						// This buffer holds the 8-byte player ID followed by the 4-byte item ID.
						COut sOut = new COut((ushort)12);
						sOut.AddUint64(_stPlayer.ui64PlayerID);
						sOut.AddInt(_aiEvaluationList[0]);
						
						Request((int)E_REQUEST.EVALUATION, _aiEvaluationList[0], sOut.Length, sOut.ToArray());
					}break;
				//능력치권 획득 상품 2
				case 12:
					{
						COut sOut = new COut((ushort)12);
						sOut.AddUint64(_stPlayer.ui64PlayerID);
						sOut.AddInt(_aiEvaluationList[1]);
						
						Request((int)E_REQUEST.EVALUATION, _aiEvaluationList[1], sOut.Length, sOut.ToArray());
					}break;
				case 13:
					{
						int iTicket = GetEvaluationItemScouter();
						// If no inventory entry is found, the slot and item ID both come back as 0
						// and are sent as-is. The button only opens this popup when the ticket
						// count is above zero.
						short itemSlot = (short)GetInvenSlotEvaluationItemScouter();
						
						COut sOut = new COut((ushort)12);
						sOut.AddUint64(_stPlayer.ui64PlayerID);
						sOut.AddInt(iTicket);
						
						// For ticket use, the first request parameter is the inventory slot as a
						// short, not an item ID. Request casts aParam[0] to short, so it must be
						// boxed as short here.
						Request((int)E_REQUEST.EVALUATION_TICKET, itemSlot, sOut.Length, sOut.ToArray());
					}break;
				case 14:
					{
						int iTicket = GetEvaluationItemCoach();
						short itemSlot = (short)GetInvenSlotEvaluationItemCoach();
						
						COut sOut = new COut((ushort)12);
						sOut.AddUint64(_stPlayer.ui64PlayerID);
						sOut.AddInt(iTicket);
						
						Request((int)E_REQUEST.EVALUATION_TICKET, itemSlot, sOut.Length, sOut.ToArray());
					}break;
				//능력치 체크권 획득 상품 3
				case 0:
				case 1:
				case 2:
				case 3:
					{
						// The buffer size is 16 because it holds an 8-byte player ID plus two
						// 4-byte ints. The other cases use 12 for an 8-byte ID plus one int.
						COut sOut = new COut((ushort)16);
						sOut.AddUint64(_stPlayer.ui64PlayerID);
						// For cases 0 to 3, _iPopupType is the slot number sent to the server.
						sOut.AddInt(_iPopupType);
						sOut.AddInt(_iPopupOption);
						
						// Option 1 (unchecked slot) buys the third listed item. Otherwise the
						// fourth listed item is bought.
						if(1 == _iPopupOption)
							Request((int)E_REQUEST.EVALUATION_CHECK, _aiEvaluationList[2], sOut.Length, sOut.ToArray());
						else
							Request((int)E_REQUEST.EVALUATION_CHECK, _aiEvaluationList[3], sOut.Length, sOut.ToArray());
					}break;
				}//switch
			}//if( true == bAction )
		}//void PopupOut(bool bAction)
		
		/// <summary>
		/// 팝업 Tween
		/// </summary>
		private void PopupTweenOut()
		{
			// Called by name when the scale-out tween finishes. It moves the popup back
			// off-screen.
			_goEvaluationPopup.transform.localPosition = new Vector3(_goEvaluationPopup.transform.localPosition.x, 600.0f, _goEvaluationPopup.transform.localPosition.z);
		}
		
		// 요청 및 응답
		public override void Request(int iRequestState, params object[] aParam)
		{
			// The base call runs first, and the switch below reads _iRequestState rather than the
			// argument. This assumes the base call stores iRequestState there.
			base.Request(iRequestState, aParam);
			
			// When the socket is down, the request is dropped silently, and no progress indicator
			// is shown or cleared.
			if( false == BaseScene._loginNet._socket.IsConnected() )		return;
			
			AMisc.Progress(true, true);
			BaseScene._loginNet.SetScene(this);
			
			switch(_iRequestState)
			{
			//능력치 패킷(구매요청)
			case (int)E_REQUEST.EVALUATION:
				{
					// aParam must be (item ID int, payload length int, payload byte[]) in that
					// order, as the casts show.
					BaseScene._loginNet._kProxyCache.RequestBuyItem( Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte[])aParam[2] );
				}break;
			//능력치 체크 패킷(구매요청)
			case (int)E_REQUEST.EVALUATION_CHECK:
				{
					BaseScene._loginNet._kProxyCache.RequestBuyItem( Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte[])aParam[2] );
				}break;
			//판타지스타 스카우터 티켓, 판타지스타 코치 티켓
			case (int)E_REQUEST.EVALUATION_TICKET:
				{
					BaseScene._loginNet._kProxyCache.RequestUseItem( Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2] );
				}break;
			default:
				{
					// An unknown request type clears the progress indicator shown above, because
					// no response will arrive to close it.
					AMisc.Progress(false, true);
				}break;
			}//switch
		}//void Request(int iRequestState, params object[] aParam)
		
		/// <summary>
		/// 응답 선수 능력치 변환
		/// </summary>
		public void ResponsePlayerEvaluation(long i64PlayerID, int[] aiEvaluation)
		{
			// Effects are handled before the new array is copied in. Only the response decides
			// which slots get an effect: slots that have a value but are still unchecked. This
			// assumes the response has at least 12 entries, for 4 slots.
			for(int i = 0;i<4;i++)
			{
				int key = i * 3;
				if(aiEvaluation[key] == 0 && aiEvaluation[key+2] > 0)
				{
					// Any earlier effect in the same slot is destroyed first, because EffectPlay
					// overwrites the list entry and the old object would be orphaned.
					if(null != _listEffect[i])
						GameObject.DestroyImmediate(_listEffect[i]);
					AMisc.PlayAni(EffectPlay("Effect/prefab/Intro/evaluation", i));
					// Effects are stacked 120 units apart starting at y 170. Slot 0 is at 170,
					// slot 3 at -190.
					_listEffect[i].transform.localPosition = new UnityEngine.Vector3(-470.0f, 170 - i*120, _listEffect[i].transform.localPosition.z);
				}
			}
			// The same values are written to both this screen's player and SCard's selected player
			// so the two views stay in sync.
			for( int i = 0; aiEvaluation.Length > i; ++i )
			{
				_stPlayer.aiEvaluation[i]						= aiEvaluation[i];		//선수 능력치 정보 갱신
				SCard._this._stSelectPlayer.aiEvaluation[i]		= aiEvaluation[i];		//선수 능력치 정보 갱신
			}
			
			SetPlayer();
			// The progress indicator is cleared only after both views have been refreshed. It was
			// turned on in Request.
			SCard._this.UpdateCard();
			
			AMisc.Progress(false, true);
		}
		
		private GameObject EffectPlay(string strPath, int iIndex)
		{
			// The instance is stored in _listEffect before it is returned, and the callers rely on
			// that entry to position it right afterwards.
			_listEffect[iIndex] = Instantiate(Resources.Load(strPath)) as GameObject;
			_listEffect[iIndex].name = _listEffect[iIndex].name.Replace("(Clone)", string.Empty);
			T3BaseObject.SetParent(_listEffect[iIndex], gameObject, _listEffect[iIndex].transform.localPosition);
			StartCoroutine(EffectCoroutine(_listEffect[iIndex]));
			return _listEffect[iIndex];
		}
		
		private IEnumerator EffectCoroutine(GameObject go)
		{
			// The animation starts 0.2 seconds after spawning, in addition to the immediate
			// PlayAni called by the caller.
			yield return new WaitForSeconds(0.2f);
			AMisc.PlayAni(go);
		}
		
		/// <summary>
		/// 응답 선수 능력치1 체크
		/// </summary>
		public void ResponsePlayerEvaluationCheck(long i64PlayerID, int iSlotNum, int iChecked)
		{
			// The checked flag is the first of the slot's three ints, so slot n writes index 3n.
			int iTmpEvalIndex = iSlotNum * 3;
			// The effect plays only when the slot becomes checked. Any other value just updates
			// the data.
			if(iChecked == 1)
			{
				if(null != _listEffect[iSlotNum])
						GameObject.DestroyImmediate(_listEffect[iSlotNum]);
					AMisc.PlayAni(EffectPlay("Effect/prefab/Intro/evaluation", iSlotNum));
				_listEffect[iSlotNum].transform.localPosition = new UnityEngine.Vector3(-470.0f, 170-iSlotNum*120, _listEffect[iSlotNum].transform.localPosition.z);
			}
			
			_stPlayer.aiEvaluation[iTmpEvalIndex]				= iChecked;		//선수 능력치 정보 갱신
			SCard._this._stSelectPlayer.aiEvaluation[iTmpEvalIndex]	= iChecked;		//선수 능력치 정보 갱신
			
			SetPlayer();
			SCard._this.UpdateCard();
			
			AMisc.Progress(false, true);
		}//ResponsePlayerEvaluationCheck(long i64PlayerID, int iSlotNum, int iChecked)
		
		/// <summary>
		/// 판타치스 스카우터/코치 무료 쿠폰 팝업창을 보여준다.
		/// </summary>
		/// <returns>void CouponPop()</returns>
		private void CouponPop()
		{
			string strTitle = AMiscGame.GetGameText(5078);
			string strBody	= AMiscGame.GetGameText(5079);
			
			T3Popup port = T3Popup.InstantiatePrefab(SCard._this.gameObject, T3Popup.E_TYPE.OK, "T3Popup", true);
			port.SetText(strTitle, strBody);
			
			// Both button tags are set to 8000, so the OK popup's press is not handled by this
			// screen's OnTouchUp, which has no case for it.
			port.SetButtonTag(8000, 8000);
		}//void CouponPop()
		
		/// <summary>
		/// 능력치 갱신에 사용될 아이템 슬롯의 번호를 돌려주는 유틸리티
		/// </summary>
		/// <returns>int GetInvenSlotEvaluationItemScouter()</returns>
		public int GetInvenSlotEvaluationItemScouter()
		{
			//아이템 있다고 가정하고...
			int iInvenSlot = 0;
			
			for( int i = 0; i < _listItemGroupList.Count; ++i )
			{
				Defines.STItemGroupList sItemGroup = _listItemGroupList[i];
				
				// Type 28 with param2 101 identifies the scouter ticket group, and 102 identifies
				// the coach group, matching SettingEvaluationTicket.
				if( 28 == sItemGroup._iItemType && 101 == sItemGroup._iParam2Value )
				{
					// A matching group with no inventory stops the search, so the result stays 0.
					if(null == sItemGroup._listInven || 0 >= sItemGroup._listInven.Count)		break;
					// Only the first inventory entry of the group is checked. If it has zero
					// count, the loop moves on to the next group rather than to later entries.
					if( sItemGroup._listInven[0].sItemCount > 0 )
					{
						iInvenSlot = sItemGroup._listInven[0].sInvenSlotID;
						break;
					}
				}
			}
			
			return iInvenSlot;
		}//int GetInvenSlotEvaluationItemScouter()
		
		/// <summary>
		/// 능력치 갱신에 사용될 아이템의 아이디를 돌려주는 유틸리티
		/// </summary>
		/// <returns>int GetEvaluationItemScouter()</returns>
		public int GetEvaluationItemScouter()
		{
			//아이템 있다고 가정하고...
			int iId = 0;
			
			for( int i = 0; i < _listItemGroupList.Count; ++i )
			{
				Defines.STItemGroupList sItemGroup = _listItemGroupList[i];
				
				if( 28 == sItemGroup._iItemType && 101 == sItemGroup._iParam2Value )
				{
					if(null == sItemGroup._listInven || 0 >= sItemGroup._listInven.Count)		break;
					if( sItemGroup._listInven[0].sItemCount > 0 )
					{
						iId = sItemGroup._listInven[0].iItemID;
						break;
					}
				}
			}
			
			return iId;
		}//int GetEvaluationItemScouter()
		
		/// <summary>
		/// 능력치 갱신에 사용될 아이템 슬롯의 번호를 돌려주는 유틸리티
		/// </summary>
		/// <returns>int GetInvenSlotEvaluationItemCoach()</returns>
		public int GetInvenSlotEvaluationItemCoach()
		{
			//아이템 있다고 가정하고...
			int iInvenSlot = 0;
			
			for( int i = 0; i < _listItemGroupList.Count; ++i )
			{
				Defines.STItemGroupList sItemGroup = _listItemGroupList[i];
				
				if( 28 == sItemGroup._iItemType && 102 == sItemGroup._iParam2Value )
				{
					if(null == sItemGroup._listInven || 0 >= sItemGroup._listInven.Count)		break;
					if( sItemGroup._listInven[0].sItemCount > 0 )
					{
						iInvenSlot = sItemGroup._listInven[0].sInvenSlotID;
						break;
					}
				}
			}
			
			return iInvenSlot;
		}//int GetInvenSlotEvaluationItemCoach()
		
		/// <summary>
		/// 능력치 갱신에 사용될 아이템의 아이디를 돌려주는 유틸리티
		/// </summary>
		/// <returns>int GetEvaluationItemCoach()</returns>
		public int GetEvaluationItemCoach()
		{
			//아이템 있다고 가정하고...
			int iId = 0;
			
			for( int i = 0; i < _listItemGroupList.Count; ++i )
			{
				Defines.STItemGroupList sItemGroup = _listItemGroupList[i];
				
				if( 28 == sItemGroup._iItemType && 102 == sItemGroup._iParam2Value )
				{
					if(null == sItemGroup._listInven || 0 >= sItemGroup._listInven.Count)		break;
					if( sItemGroup._listInven[0].sItemCount > 0 )
					{
						iId = sItemGroup._listInven[0].iItemID;
						break;
					}
				}
			}
			
			return iId;
		}//int GetEvaluationItemCoach()
		
		
		/// <summary>
		/// 판타치스 스카우터/코치 티켓 세팅
		/// </summary>
		protected void SettingEvaluationTicket()
		{
			// Counts are reset before regrouping, so a ticket type absent from inventory shows as
			// x0.
			_iEvaluationTicketScouter	= 0;
			_iEvaluationTicketCoach		= 0;
			
			_listItemGroupList.Clear();
			
			//아이템 그룹화
			Dictionary<int, List<Defines.STInven>> dicTmp = new Dictionary<int, List<Defines.STInven>>();
			
			// Only inventory of item type 28 is grouped here, keyed by param2 value.
			var findScoutTemp	= SharedData.listInven.Where(row => 28 == row.sItemType).ToList();
			
			// Every entry here has the same type, 28, so this sort does not change the order in
			// any meaningful way.
			findScoutTemp.Sort(delegate(Defines.STInven a, Defines.STInven b) {
				return a.sItemType.CompareTo(b.sItemType);
			});
			
			for( int i = 0; i < findScoutTemp.Count; ++i )
			{
				if( !dicTmp.ContainsKey ( findScoutTemp[i].iParam2Value ) )
				{
					dicTmp[ findScoutTemp[i].iParam2Value ] = new List<Defines.STInven>();
				}
				
				dicTmp[ findScoutTemp[i].iParam2Value ].Add( findScoutTemp[i] );
			}
			
			foreach ( KeyValuePair<int,List<Defines.STInven>> dic in dicTmp )
			{
				// Each param2 key occurs once in dicTmp and the list was just cleared, so this
				// lookup always returns null and a new group is created.
				Defines.STItemGroupList iGroup = _listItemGroupList.Find(  element => element._iParam2Value == dic.Key );
				
				if( null == iGroup )
				{
					iGroup 								= new Defines.STItemGroupList();
					iGroup._iParam2Value				= dic.Key;
					iGroup._listInven					= new List<Defines.STInven>();
					iGroup._iItemCount					= 0;
					iGroup._strDescription				= string.Empty;
					iGroup._strItemName					= string.Empty;
					iGroup._iResImageID					= 0;
					
					_listItemGroupList.Add( iGroup );
				}
				
				for( int i = 0; i < dic.Value.Count; ++i )
				{
					Defines.STItems itemTable = SharedData.listItems.Find(  element => element._iItemID == dic.Value[i].iItemID );
					
					// Inventory entries with no row in the item table are skipped, and their count
					// is not included in the group total.
					if( null != itemTable )
					{	//이름 설명 이미지값 넣어주기
						// Group display fields are filled once, from the item with the lowest ID
						// that has the same type and param2.
						if( 0 == iGroup._iResImageID )
						{
							var findItems = SharedData.listItems.Where(row => row._iItemType == itemTable._iItemType && row._iItemParam2 == itemTable._iItemParam2).ToList();
							
							if(0 < findItems.Count )
							{
								findItems.Sort(delegate(Defines.STItems a, Defines.STItems b) {
									return a._iItemID.CompareTo(b._iItemID);
								});
								
								iGroup._strItemName				= findItems[0]._strItemName;
								iGroup._strDescription			= findItems[0]._strItemName;
								iGroup._iResImageID				= findItems[0]._iResImageID;
								// _iItemType is set only here. If no table row matched, it stays
								// at its default, and the count loop below never credits that
								// group.
								iGroup._iItemType				= findItems[0]._iItemType;
								iGroup._iParam1Value			= findItems[0]._iItemParam1;
							}
						}
						
						iGroup._listInven.Add( dic.Value[i] );
						// The group count is the sum of the item counts of all its inventory
						// entries. For example, entries of 2 and 3 give a count of 5.
						iGroup._iItemCount						+= dic.Value[i].sItemCount;
					}
				}
			}
			
			for( int i = 0; i < _listItemGroupList.Count; ++i )
			{
				Defines.STItemGroupList itemTable = _listItemGroupList[i];
				
				if( 28 == itemTable._iItemType && 101 == itemTable._iParam2Value ) { _iEvaluationTicketScouter = itemTable._iItemCount;	}
				if( 28 == itemTable._iItemType && 102 == itemTable._iParam2Value )	{	_iEvaluationTicketCoach	 = itemTable._iItemCount;	}
			}
		}
	}//CardMenuEvaluation
