/*
 * Runs the shop scene: on start it pushes the team's point totals to the main menu status bar,
 * fills the shop list, shows the event tags, and opens a tab if SetType queued one. Tab moves
 * slide the ShopMain object off to x -1300 and register BackAction with the main menu, which
 * slides it back to x 0. Purchases go out through Request over _loginNet's cache proxy, and the
 * server replies come back into the Response methods. Those methods update SharedData and spawn
 * result views such as card openings, lucky and DP draws, roulette and popups. Back-key handlers
 * on SMainMenu are swapped as overlays open and close, and _prevBackAction keeps the one to put
 * back.
 */
using UnityEngine;
using System.Collections.Generic;



public class SShop : GameScene
{
	// Shop tab 4 holds the tickets (item type 93), as the first-commit callers open it; E_TYPE is passed to SetType(int) uncast.
	public static class E_TYPE { public const int TICKET = 4; }
	public enum SHOP_TYPE { TICKET = E_TYPE.TICKET }
	public T3DynamicFont				fontTitle;

	/// <summary>
	/// Found by name the first time MoveType or BackAction needs it, and shared by every instance
	/// because it is static; DeDestroy clears it so the next scene finds it again.
	/// </summary>
	public static GameObject			_goShopMain;

	public ShopList						_scrShopList;

	/// <summary>
	/// Paired by index with _scrShopList._aiEvent in Start, so this list must not be longer than
	/// that array.
	/// </summary>
	public List<exSprite>				_listEvent;
	/// <summary>
	/// Awake gives each font the game text 541 plus its index; the third font, for example, gets
	/// 543.
	/// </summary>
	public List<T3DynamicFont>			_listShopFont;

	GameObject							_goItemPlayerCardGiant;
	
	GameObject							_goItemPlayerCard;
	GameObject							_goItemLucky;
	GameObject							_goItemDP;
	T3Popup								_popup;
	GameObject							_goShopPopup;

	/// <summary>
	/// Holds the main menu back handler that was active before an overlay took over, so it can be
	/// put back later.
	/// </summary>
	private SMainMenu.BackAction		_prevBackAction;

	/// <summary>
	/// A tab queued for the next Start; 0 means none. It is static so it can be set before the
	/// scene exists.
	/// </summary>
	private static int					_iType				=	0;

	/// <summary>
	/// Indexed by an event or sale type, so only values 0 to 4 are valid; index 0 is the
	/// transparent image.
	/// </summary>
	private string[] strTagImg = {	"transparence",
									"tag_new",
									"tag_hot",
									"tag_event",
									"tag_sale"
	};

	/// <summary>
	/// Set in Awake; the static MoveType does nothing while this is null.
	/// </summary>
	public static SShop _this				=	null;
	
	public static void DeDestroy( )
	{
		_this				=	null;

		_goShopMain			=	null;
	}

	/// <summary>
	/// Only records the tab; Start applies it and then clears it.
	/// </summary>
	public static void SetType( int iType )
	{
		_iType				=	iType;
	}

	/// <summary>
	/// Slides the main page off screen, shows the chosen list type and makes the back key return to
	/// the main page through BackAction.
	/// </summary>
	public static void MoveType( int iType )
	{
		if( _this != null )
		{
			if( _goShopMain == null )	_goShopMain			=	GameObject.Find( "ShopMain" );
		
			_goShopMain.transform.localPosition	=	new Vector3( -1300, _goShopMain.transform.localPosition.y, _goShopMain.transform.localPosition.z );

			_this._scrShopList.SetType( iType );

			SMainMenu._this.SetBackAction( _this.BackAction );
		}
	}

	/// <summary>
	/// _this is set here, before Start, so that the MoveType call made from Start already sees an
	/// instance.
	/// </summary>
	public override void Awake( )
	{
		base.Awake( );

		_this				=	this;

		AMisc.SetTextDynamic( fontTitle, "SHOP" );

		for( int i = 0; i < _listShopFont.Count; i ++ )
		{
			AMiscGame.SetGameText( _listShopFont[i], 541 + i );
		}
	}

	public override void Start( )
	{
		base.Start( );

		SMainMenu._this._scrStatusBar.SetAsset( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		
		// The list has to be built before the loop below reads _scrShopList._aiEvent.
		_scrShopList.ItemListInit( );

		for( int i = 0; i < _listEvent.Count; i ++ )
		{
			exSprite sprEvent	=	_listEvent[i];
			
			// A nonzero event value shows the tag, so a value of 2 loads "Images/Common/tag_hot";
			// 0 hides the sprite.
			if( _scrShopList._aiEvent[i] != 0 )
			{
				sprEvent.gameObject.SetActive( true );
				AMisc.SetImage( sprEvent, string.Format( "Images/Common/{0}", strTagImg[_scrShopList._aiEvent[i]] ), false );
			}
			else
			{
				_listEvent[i].gameObject.SetActive( false );
			}
		}

		// The queued tab is applied once and then reset, so a later Start opens the main page.
		if( _iType != 0 )
		{
			MoveType( _iType );
			_iType	=	0;
		}

		// This false call ends the progress state, which Request turns on with true and the
		// responses turn off again.
		AMisc.Progress( false, true, -1 );
		SMainMenu._this._scrStatusBar.Up( );
	}
	
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// Tags 5401 to 5405 open tabs 1 to 5, and 2101, 2102, 2103 and 2105 open tabs 1, 2, 5 and
		// 5. Tag 5555 leaves the scene. Tag 5556 is the button tag that RequestBuyItem gives its
		// popups named "ShopPopup", and it destroys that popup and clears the menu popup. Any
		// other tag is ignored.
		switch( button.iTag )
		{
		case 5401:
			SShop.MoveType(1);
			break;
		case 5402:
			SShop.MoveType(2);
			break;
		case 5403:
			SShop.MoveType(3);
			break;
		case 5404:
			SShop.MoveType(4);
			break;
		case 5405:
			SShop.MoveType(5);
			break;
		case 5555:
			if( null != SMainMenu._this )
			{
				SMainMenu._this.BackScene( true, false );
			}
			break;
		case 5556:
			GameObject goPopup	=	GameObject.Find( "SShop/ShopPopup" );
			DestroyObject( goPopup );				
			SMainMenu._this.ClearPopup( );
			break;
		case 2101:
			SShop.MoveType(1);
			break;
		case 2102:
			SShop.MoveType(2);
			break;
		case 2103:
			SShop.MoveType(5);
			break;
		case 2105:
			SShop.MoveType(5);
			break;
		}
	}

	/// <summary>
	/// Returns true after moving ShopMain back to x 0, and false when no object named ShopMain can
	/// be found.
	/// </summary>
	public bool BackAction( )
	{
		if( _goShopMain == null )	_goShopMain			=	GameObject.Find( "ShopMain" );

		if( null != _goShopMain )
		{
			_goShopMain.transform.localPosition	=	new Vector3( 0, _goShopMain.transform.localPosition.y, _goShopMain.transform.localPosition.z );
			return true;
		}

		return false;
	}

	/// <summary>
	/// Ends the current stage of any lucky draw, removes the card view and puts back the plain
	/// BackAction; it always returns false.
	/// </summary>
	public bool BackActionItemPlayerCard( )
	{
		if( null != _goItemLucky )
		{
			if( _goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
				_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_FIRST_END( );
			else
				_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_END( );
		}

		DestroyObject( _goItemPlayerCard );
		_goItemPlayerCard	=	null;
		SMainMenu._this.SetBackAction( BackAction );

		return( false );
	}

	/// <summary>
	/// Does the same lucky draw stage ending as BackActionItemPlayerCard but leaves the card view
	/// and the back handler alone.
	/// </summary>
	public bool BackActionShopPopup( )
	{
		if( null != _goItemLucky )
		{
			if( _goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
				_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_FIRST_END( );
			else
				_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_END( );
		}

		return false;
	}

	/// <summary>
	/// Reads ShopPopup._this right after InstantiatePrefab, so that call has to leave _this
	/// pointing at the new popup.
	/// </summary>
	public void ShowShopPopup( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		AMisc.Progress( false, true, -1 );
		
		ShopPopup.InstantiatePrefab( new Vector3( 0, 0, -400 ) );
		ShopPopup._this.MoveIn( delRunResponseBuyItems, nStoreItemID );
	}

	/// <summary>
	/// Request casts the stored request state to this enum. GACHAITEM restarts the numbering at 11,
	/// so GACHAITEM2 is 12 and TAPJOY is 13.
	/// </summary>
	public enum E_REQUEST_TYPE
	{
		BUYITEM			= 1,
		RELEASEPLAYER,
		BILLINGCHECK,
		BILLINGCHARGE,
		PLAYERINFO,

		GACHAITEM		= 11,	// 1104
		GACHAITEM2,				// 1106

		TAPJOY,
	}

	/// <summary>
	/// Replaces any open card view. Unlike ResponseBuyItemPlayerCard, it opens the cards with a
	/// null response delegate.
	/// </summary>
	public void ShopPlayerCard( int nStoreItemID,
								List<Defines.STPlayer > listPlayer )
	{
		if( null != _goItemPlayerCard )
		{
			DestroyObject( _goItemPlayerCard );
		}
		
		_goItemPlayerCard			=	(GameObject)Instantiate( Resources.Load( "Prefab/Shop/ShopUseItemPlayerCard" ) );
		_goItemPlayerCard.name		=	"ShopUseItemPlayerCard";

		T3BaseObject.SetParent( _goItemPlayerCard, gameObject );

		ShopUseItemPlayerCard goItemPlayerCard	=	_goItemPlayerCard.GetComponent< ShopUseItemPlayerCard >( );
		goItemPlayerCard.CardOpen1( null, nStoreItemID, listPlayer, 0, true );

		goItemPlayerCard.SetRequestReleasePlayer( RequestReleasePlayer );

		AMisc.Progress( false, true, -1 );
	}


	/// <summary>
	/// The switch reads the inherited _iRequestState, not the iRequestState parameter, and sets it
	/// back to 0 when it is done.
	/// </summary>
	public override void Request( int iRequestState, params System.Object[] aParam )
	{
		base.Request( iRequestState, aParam);

		// When the socket is down the method returns before the progress state is shown, so
		// nothing needs undoing.
		if( !_loginNet._socket.IsConnected( ) )
		{
			return;
		}

		// The progress state stays on until a response turns it off; the default case turns it off
		// at once because no request goes out.
		AMisc.Progress( true, true, -1 );

		_loginNet.SetScene( this );

		// Each case unboxes aParam with exact casts, so the boxed types must match. RELEASEPLAYER
		// needs a long, and RequestReleasePlayer supplies one; a boxed int there would throw
		// InvalidCastException. BUYITEM expects an item id, a payload length and a byte array.
		// BILLINGCHECK reads only its first two values.
		switch( (E_REQUEST_TYPE)_iRequestState)
		{
		case E_REQUEST_TYPE.BUYITEM:								// 1035
			_loginNet._kProxyCache.RequestBuyItem(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], ( byte[] )aParam[2] );
			break;
		case E_REQUEST_TYPE.RELEASEPLAYER:							// 1056
			_loginNet._kProxyCache.RequestReleasePlayer(Defines.E_SERVICE.CACHE, (long)aParam[0] );
			break;
		case E_REQUEST_TYPE.BILLINGCHECK:							// 1041
			_loginNet._kProxyCache.RequestBillingCheck(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte)aParam[1]);
			break;
		case E_REQUEST_TYPE.BILLINGCHARGE:							// 3036
			InappBilling.Instance.SendBillingCharge( ref _loginNet, (string)aParam[0], (string)aParam[1], (string)aParam[2], (string)aParam[3] );
			break;
		case E_REQUEST_TYPE.PLAYERINFO:
			_loginNet._kProxyCache.RequestPlayersInfo( Defines.E_SERVICE.CACHE, 3, 0, 0 );
			break;
		case E_REQUEST_TYPE.GACHAITEM:
			_loginNet._kProxyCache.RequestBuyGachaItem( Defines.E_SERVICE.CACHE );
			break;
		case E_REQUEST_TYPE.GACHAITEM2:
			_loginNet._kProxyCache.RequestBuyGachaItem2( Defines.E_SERVICE.CACHE );
			break;
		case E_REQUEST_TYPE.TAPJOY:
			_loginNet._kProxyCache.RequestTabjoyBonus( Defines.E_SERVICE.CACHE, (int)aParam[0] );
			break;
		default:
			AMisc.Progress( false, true, -1 );
			break;
		}

		_iRequestState	=	0;
	}

	public void RequestBillingCharge( string strProductID, string strPayload, string strOderId, string strToken )
	{
		Request( (int)E_REQUEST_TYPE.BILLINGCHARGE, strProductID, strPayload, strOderId, strToken  );
	}

	public void RequestBillingCheck( int nStoreItemID, byte byAppStore, string strPrice )
	{
		Request( (int)E_REQUEST_TYPE.BILLINGCHECK, nStoreItemID, byAppStore, strPrice );
	}

	public void ResponseBillingCheck( int nStoreItemID, int nAppStoreItemID, string strOderNum )
	{
		InappBilling.Instance.PurchaseProduct( nStoreItemID, nAppStoreItemID, strOderNum );
	}

	/// <summary>
	/// Looks the id up in SharedData.listItems. An unknown id shows a popup with texts 3 and 4 at x
	/// 1300. Every accepted purchase sends a payload holding a single zero int. Items with shop
	/// index 5, except item 82010, are sent only if two more players fit. With a maximum of 20, for
	/// example, a team of 18 passes because 18 + 2 &lt;= 20, while a team of 19 gets a popup with
	/// texts 13 and 14. Both popups are named "ShopPopup" and use tag 5556, which lets OnTouchUp
	/// close them.
	/// </summary>
	public void RequestBuyItem( int nStoreItemID )
	{
		// Check is Player Card
		Defines.STItems stItem		=	SharedData.listItems.Find( element => element._iItemID == nStoreItemID );
		if( null != stItem )
		{
			if( stItem._iShopIndex == 5 )		// Character
			{
				if( stItem._iItemID != 82010 )		//	Lucky Player Card
				{
					if( SharedData.stTeamInfo.listPlayer.Count + 2 <= SharedData.stTeamInfo.iMaxPlayerCount )		// check max player card
					{
						COut	kOut					=	new COut( 4 );
						kOut.AddInt( 0 );
						
						Request( (int)E_REQUEST_TYPE.BUYITEM, nStoreItemID, kOut.Length, kOut.ToArray() );
					}
					else
					{
						_popup							=	T3Popup.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true );
						_popup.transform.localPosition	=	new Vector3( 0, _popup.transform.localPosition.y, _popup.transform.localPosition.z );
						
						_popup.name						=	"ShopPopup";
						
						_popup.SetText( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 13 ) ), StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 14 ) ) );
						_popup.SetButtonTag( 5556, 5556 );
					}
				}
				else
				{
					COut	kOut					=	new COut( 4 );
					kOut.AddInt( 0 );

					Request( (int)E_REQUEST_TYPE.BUYITEM, nStoreItemID, kOut.Length, kOut.ToArray() );
				}
			}
			else
			{
				COut		kOut					=	new COut( 4 );
				kOut.AddInt( 0 );
				
				Request( (int)E_REQUEST_TYPE.BUYITEM, nStoreItemID, kOut.Length, kOut.ToArray() );
			}
		}
		else
		{
			_popup							=	T3Popup.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true );
			_popup.transform.localPosition	=	new Vector3( 1300, _popup.transform.localPosition.y, _popup.transform.localPosition.z );
			
			_popup.name						=	"ShopPopup";
			
			_popup.SetText( StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 3 ) ), StringData.GetStringFromGameText( T3Lua.GetString( "SSHOP_POPUP", 4 ) ) );
			_popup.SetButtonTag( 5556, 5556 );
		}
	}

	public void RequestTapjoy( int value )
	{
		Request( (int)E_REQUEST_TYPE.TAPJOY,  value );
	}

	public void RequestReleasePlayer( long ui64PlayerId )
	{
		Request( (int)E_REQUEST_TYPE.RELEASEPLAYER, ui64PlayerId );
	}

	public void RequestPlayersInfo( )
	{
		Request( (int)E_REQUEST_TYPE.PLAYERINFO );
	}

	
	//1036
	public void ResponseBuyItem( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam )
	{
		// Element 0 of listParam is the response type, and the elements after it depend on that
		// type. An unrecognised type skips the switch. The status bar refresh and the end of the
		// progress state run for every type.
		Defines.E_ITEM_RESPONSE_TYPE	eBuyItemResponseType		=	(Defines.E_ITEM_RESPONSE_TYPE)(int)listParam[0];
		
		switch( eBuyItemResponseType )
		{
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY:
			ResponseBuyItemLucky( delRunResponseBuyItems, (int)listParam[1], (List< int >)listParam[2], (int)listParam[3] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARD:
			ResponseBuyItemPlayerCard( delRunResponseBuyItems, (int)listParam[1], (List< Defines.STPlayer >)listParam[2] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERITEM:
			ResponseBuyItemPlayerItem( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM:
			ResponseBuyItemEmblemUniform( delRunResponseBuyItems, (int)listParam[1], (Defines.STInven)listParam[2] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFUND:
			ResponseBuyItemFund( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMDPOINT:
			ResponseBuyItemDPoint( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMGPOINT:
			ResponseBuyItemGPoint( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMTICKET:
			ResponseBuyItemTicket( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMCHANGENAME:
			ResponseBuyItemChangeName( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDSLOT:
			ResponseBuyItemPlayerCardSlot( delRunResponseBuyItems, (int)listParam[1] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE:
			ResponseBuyItemFreeRoulette( delRunResponseBuyItems, (int)listParam[1], (List< int >)listParam[2], (int)listParam[3], (int)listParam[4] );
			break;
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT:	//대상 카드 데이터 받기
			ResponseBuyItemPlayerCardGiant( delRunResponseBuyItems, (int)listParam[1], (List< Defines.STPlayer >)listParam[2] );
			break;
		}

		SMainMenu._this._scrStatusBar.SetAsset( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
	}

	// 1057
	public void ResponseReleasePlayer( int lDpoint, long i64PlayerID )
	{
		SharedData.stTeamInfo.iDPoint	=	lDpoint;
		
		Defines.STPlayer stPlayer		=	SharedData.stTeamInfo.listPlayer.Find( element => (long)element.ui64PlayerID == i64PlayerID );
		if( stPlayer != null )
		{
			SharedData.stTeamInfo.listPlayer.Remove( stPlayer );
		}

		SMainMenu._this._scrStatusBar.SetAsset( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		AMisc.Progress( false, true, -1 );
	}

	/// <summary>
	/// Destroys any earlier lucky draw view, then branches on the item's _iItemParam2. A value of 0
	/// builds the lucky draw view at x 0, and any other value builds the DP view at z -200; both
	/// are placed under the shop list. If the store id is not in listItems, nothing is built.
	/// </summary>
	private void ResponseBuyItemLucky( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List< int > listItemID, int iItemID )
	{
		AMisc.Progress( false, true, -1 );

		if( null != _goItemLucky )
		{
			DestroyObject( _goItemLucky );
		}
		
		Defines.STItems stItem		=	SharedData.listItems.Find( element => element._iItemID == nStoreItemID );

		if( null != stItem )
		{
			switch( stItem._iItemParam2 )
			{
			case 0:
				{
					_goItemLucky				=	(GameObject)Instantiate( Resources.Load( "Prefab/Shop/ShopUseItemLucky" ) );
					_goItemLucky.name			=	"ShopUseItemLucky";
					
					_goItemLucky.transform.parent					=	_scrShopList.gameObject.transform;
					_goItemLucky.transform.localPosition			=	new Vector3( 0, _goItemLucky.transform.localPosition.y, _goItemLucky.transform.localPosition.z );

					_goItemLucky.GetComponent< ShopUseItemLucky >( ).Init( 0, delRunResponseBuyItems, nStoreItemID, listItemID, iItemID );
				}
				break;
			default:
				{
					_goItemDP					=	(GameObject)Instantiate( Resources.Load( "Prefab/Shop/ShopUseItemDP" ) );
					_goItemDP.name				=	"ShopUseItemDP";
					
					_goItemDP.transform.parent					=	_scrShopList.gameObject.transform;
					_goItemDP.transform.localPosition			=	new Vector3( 0, _goItemDP.transform.localPosition.y, -200 );
					
					_goItemDP.GetComponent< ShopUseItemDP >( ).Init( _scrShopList.gameObject, delRunResponseBuyItems, nStoreItemID, listItemID, iItemID );
				}
				break;
			}
		}
	}

	/// <summary>
	/// While a lucky draw is in its second stage (IsFirstItem is false), the cards go to the lucky
	/// view. Otherwise any open buy popup is closed and a new card view opens the cards with the
	/// response delegate.
	/// </summary>
	private void ResponseBuyItemPlayerCard( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List< Defines.STPlayer > listPlayer )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, listPlayer );
		}
		else
		{
			if( null != _goItemPlayerCard )
			{
				DestroyObject( _goItemPlayerCard );
			}
			
			if( null != ShopPopupBuy._this )
			{
				ShopPopupBuy._this.Back( );
			}
			
			_goItemPlayerCard			=	(GameObject)Instantiate( Resources.Load( "Prefab/Shop/ShopUseItemPlayerCard" ) );
			_goItemPlayerCard.name		=	"ShopUseItemPlayerCard";
			
			T3BaseObject.SetParent( _goItemPlayerCard, gameObject );
			
			ShopUseItemPlayerCard goItemPlayerCard	=	_goItemPlayerCard.GetComponent< ShopUseItemPlayerCard >( );
			goItemPlayerCard.CardOpen1( delRunResponseBuyItems, nStoreItemID, listPlayer, 0, true );	// Open 1:1

			goItemPlayerCard.SetRequestReleasePlayer( RequestReleasePlayer );
		}
	}

	/// <summary>
	/// The response methods from here to ResponseBuyItemPlayerCardSlot share one pattern. While a
	/// lucky draw is in its second stage they pass the store id to it with no players; otherwise
	/// they show the purchase popup.
	/// </summary>
	private void ResponseBuyItemPlayerItem( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	/// <summary>
	/// The stInven argument is not read here; only the store id reaches the lucky view or the
	/// popup.
	/// </summary>
	private void ResponseBuyItemEmblemUniform( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, Defines.STInven stInven )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	private void ResponseBuyItemFund( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	private void ResponseBuyItemDPoint( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	private void ResponseBuyItemGPoint( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	private void ResponseBuyItemTicket( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	private void ResponseBuyItemChangeName( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	private void ResponseBuyItemPlayerCardSlot( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID )
	{
		if( null != _goItemLucky && !_goItemLucky.GetComponent< ShopUseItemLucky >( ).IsFirstItem( ) )
		{
			_goItemLucky.GetComponent< ShopUseItemLucky >( ).E_SCENE_SECOND_GET( nStoreItemID, null );
		}
		else
		{
			ShowShopPopup( delRunResponseBuyItems, nStoreItemID );
		}
	}

	/// <summary>
	/// The roulette takes the back key: the current handler is kept in _prevBackAction and the
	/// menu's handler is set to null while the roulette runs.
	/// </summary>
	public void ResponseBuyItemFreeRoulette( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List< int > listItemID, int RemainTime, int iItemID )
	{		
		AMisc.Progress( false, true, -1 );
		
		ShopUseItemRoulette kShopUseItemRoulette	=	ShopUseItemRoulette.InstantiatePrefab( gameObject, _scrShopList.gameObject );
		kShopUseItemRoulette.Init( delRunResponseBuyItems, listItemID, RemainTime, iItemID );

		_prevBackAction								=	SMainMenu._this.GetBackAction( );

		SMainMenu._this.SetBackAction( null );
	}

	/// <summary>
	/// Replaces any open giant card view. Only this shop scene is passed as the parent, and
	/// RequestReleasePlayer is wired in, as with the normal card view.
	/// </summary>
	private void ResponseBuyItemPlayerCardGiant( LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List< Defines.STPlayer > listPlayer )
	{
		if( null != _goItemPlayerCardGiant )
		{
			DestroyObject( _goItemPlayerCardGiant );
		}
		
		_goItemPlayerCardGiant			=	(GameObject)Instantiate( Resources.Load( "Prefab/Shop/ShopUseItemPlayerCardGiant" ) );
		_goItemPlayerCardGiant.name		=	"ShopUseItemPlayerCardGiant";
		
		T3BaseObject.SetParent( _goItemPlayerCardGiant, gameObject );

		ShopUseItemPlayerCardGiant kShopUseItemPlayerCardGiant	=	_goItemPlayerCardGiant.GetComponent< ShopUseItemPlayerCardGiant >( );
		kShopUseItemPlayerCardGiant.Init( gameObject, delRunResponseBuyItems, nStoreItemID, listPlayer, 0, false );	// Open 1:1
		
		kShopUseItemPlayerCardGiant.SetRequestReleasePlayer( RequestReleasePlayer );
	}

	//1105
	public void ResponsePlayersInfo(  )
	{
		if( null != _goItemPlayerCard )
		{
			ShopUseItemPlayerCard goItemPlayerCard	=	_goItemPlayerCard.GetComponent< ShopUseItemPlayerCard >( );
			goItemPlayerCard.ResponsePlayersInfo( );
		}
		AMisc.Progress( false, true, -1 );
	}

	//3037
	public void ResponseBillingCharge( int iStoreItemID, int iTotalGoldenBall )
	{
		SharedData.stTeamInfo.iGPoint	=	iTotalGoldenBall;
		SMainMenu._this._scrStatusBar.SetAsset( SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

		if( null != _goShopPopup )
		{
			DestroyObject( _goShopPopup );
		}

		ShopPopup.InstantiatePrefab( new Vector3( 0, 0, -400 ) );
		ShopPopup._this.InitSuccess( iStoreItemID );
	}

	//3038
	public void ResponseBillingPurchasingFailded( int nStoreItemID )
	{
		if( null != _goShopPopup )
		{
			DestroyObject( _goShopPopup );
		}
		
		ShopPopup.InstantiatePrefab( new Vector3( 0, 0, -400 ) );
		ShopPopup._this.InitFailded( nStoreItemID );
	}

	//3037
	public void ResponseBillingChargeError( int nStoreItemID, int enumResult )
	{
		if( null != _goShopPopup )
		{
			DestroyObject( _goShopPopup );
		}

		_prevBackAction								=	SMainMenu._this.GetBackAction( );

		SMainMenu._this.SetBackAction( BackActionShopPopupBilling );
	}

	/// <summary>
	/// The popup sits at x 1300 and z -900, and both of its buttons carry tag 8181.
	/// </summary>
	public void ShowErrorPopupMessage( string strMessage )
	{
		_popup							=	T3Popup.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true );
		_popup.transform.localPosition	=	new Vector3( 1300, _popup.transform.localPosition.y, -900 );
		
		_popup.SetText( "error", strMessage );
		
		_popup.SetButtonTag( 8181, 8181 );
	}


	//3037에서 error날때 Back Action
	public bool BackActionShopPopupBilling( )
	{
		if( _goShopPopup != null )
		{
			_goShopPopup.GetComponent< ShopPopup >( ).MoveOut( );
		}

		SMainMenu._this.SetBackAction( _prevBackAction );
		_prevBackAction				=	null;

		return( false );
	}

}
