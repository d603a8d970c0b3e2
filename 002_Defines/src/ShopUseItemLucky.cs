/*
 * Runs a five-ball lucky draw popup as a state machine kept in _eSceneType, advanced partly by
 * timers in Update and partly by iTween oncomplete callbacks that name methods of this object by
 * string. Init shuffles the candidate item IDs and plays a bouncing ball that splits into five;
 * the first tap reveals the preset item, then the public E_SCENE_FIRST_END reveals the rest, and a
 * chain of tweens regroups the four remaining balls and slides in a repurchase panel priced for a
 * second item. The buy button checks the team's currency and roster room, gathers and scatters the
 * balls, and a second tap sends a gacha request; E_SCENE_SECOND_GET and E_SCENE_SECOND_END are
 * public entry points for the second reveal and the close. MoveOut slides everything away, and
 * MoveOutTweenOut restores the status bar and back handler before destroying the object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every phase change goes through SetSceneType, so the back-button handler always matches the
/// current phase.
/// </summary>
public class ShopUseItemLucky : PopupScene
{
	private const float _fMoveTimeX = 0.3f;
	private const float _fMoveTimeY = 1.2f;

	/// <summary>
	/// Single ball used for the intro bounce; its shadow _goBallShadow is switched off once the
	/// five balls spread.
	/// </summary>
	public GameObject _goBall;
	public GameObject _goBallShadow;
	/// <summary>
	/// Parallel lists indexed 0 to 4 by ball; a tap tag minus 8101 gives the index, and the loops
	/// with a fixed bound of 5 index them directly.
	/// </summary>
	public List<GameObject> _listBall;
	public List<GameObject> _listBallShadow;
	public List<GameObject> _listBallButton;
	public List<GameObject> _listItemIcon;

	public GameObject _goPopup;
	/// <summary>
	/// Currency icon and price text of the repurchase panel, filled when REPURCHASE_POPUP starts.
	/// </summary>
	public exSprite _sprGold;
	public T3DynamicFont _dfontGold;
	public T3DynamicFont _dfontMent;
	public T3DynamicFont _dfontMent2;
	public T3DynamicFont _dfontBuy;
	public T3DynamicFont _dfontClose;

	/// <summary>
	/// Supplied by Init and invoked when the first reveal reaches FIRST_SHOW; a null value is
	/// skipped.
	/// </summary>
	private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems;

	/// <summary>
	/// _iItemIDFirst is the preset item from Init; _iItemIDSecond starts as the first remaining
	/// candidate and prices the repurchase panel, then is overwritten by the ID passed to
	/// E_SCENE_SECOND_GET.
	/// </summary>
	private int _iItemIDFirst;
	private int _iItemIDSecond;
	/// <summary>
	/// Players from the second draw; null when E_SCENE_SECOND_GET gets none, which makes
	/// E_SCENE_SECOND_SHOW use the item popup instead of the player card view.
	/// </summary>
	private List<Defines.STPlayer> _listPlayerSecond;
	/// <summary>
	/// Shuffled IDs for the four balls not picked first, consumed in ball order with the first pick
	/// skipped.
	/// </summary>
	private List<int> _listItemID;
	/// <summary>
	/// Item looked up from Init's iItemID; its second description is shown in the
	/// leave-confirmation popup.
	/// </summary>
	private Defines.STItems _stItemLucky;
	private Defines.STItems _stItemFirst;
	private Defines.STItems _stItemSecond;

	/// <summary>
	/// Opening effects spawned for the picked ball and destroyed in the EFFECT2 phases or in
	/// MoveOut.
	/// </summary>
	private GameObject _goEffect;
	private GameObject _goEffectItem;

	/// <summary>
	/// Timer pair for the Update-driven phases: _fTimeTick accumulates deltaTime, and the phase
	/// advances once it reaches _fTimeTickUpdate.
	/// </summary>
	private float _fTimeTick;
	private float _fTimeTickUpdate;
	/// <summary>
	/// True during the intro bounce, so ball taps are ignored until BallActionEnd clears it.
	/// </summary>
	private bool _bTouchLock;
	public exSprite _sprBG;
	/// <summary>
	/// Back handler active before this popup opened; restored during animation phases and on exit.
	/// </summary>
	private SMainMenu.BackAction _prevBackAction;
	private T3Popup _popup;
	/// <summary>
	/// Set by MoveOut; stops both touch handling and the Update timers while the exit tweens play.
	/// </summary>
	private bool _bMoveOut;

	/// <summary>
	/// -1 means no ball picked yet; MoveOut compares ball indices against both picks so only
	/// unpicked balls slide away.
	/// </summary>
	private int _iSelectBallFirst = -1;
	private int _iSelectBallSecond = -1;
	/// <summary>
	/// Wait before the item icon appears in an opening ball; the next phase waits 2.0 minus this,
	/// so both phases together take 2.0 seconds.
	/// </summary>
	private float _fTimeItem = 0.7f;

	/// <summary>
	/// Values are grouped by hundreds per stage; IsFirstItem depends on every second-draw value
	/// being 400 or higher.
	/// </summary>
	private enum E_SCENE_TYPE
	{
		E_SCENE_READY     = 100,
		E_SCENE_PLAY      = 101,
		
		E_SCENE_FIRST_SELECT      = 200,
		E_SCENE_FIRST_EFFECT      = 201,
		E_SCENE_FIRST_EFFECT2     = 202,
		E_SCENE_FIRST_ICON        = 203,
		E_SCENE_FIRST_ICON_DELAY  = 204,
		E_SCENE_FIRST_SHOW        = 205,
		E_SCENE_FIRST_END         = 206,
		
		E_SCENE_REPURCHASE_ICON          = 300,
		E_SCENE_REPURCHASE_SHOW          = 301,
		E_SCENE_REPURCHASE_DELAY         = 302,
		E_SCENE_REPURCHASE_POPUP         = 303,
		E_SCENE_REPURCHASE_ICON_DELETE   = 304,
		E_SCENE_REPURCHASE_BALL_GATHER   = 305,
		E_SCENE_REPURCHASE_BALL_SCATTER  = 306,
		
		E_SCENE_SECOND_SELECT_AND_BUY = 400,
		E_SCENE_SECOND_GET            = 401,
		E_SCENE_SECOND_EFFECT         = 402,
		E_SCENE_SECOND_EFFECT2        = 403,
		E_SCENE_SECOND_SHOW           = 404,
		E_SCENE_SECOND_END            = 405,
	};

	private E_SCENE_TYPE _eSceneType = E_SCENE_TYPE.E_SCENE_READY;
	/// <summary>
	/// Stores the phase and chooses the back handler: ready, play, ball-pick and gather/scatter
	/// phases route the back button to the leave-confirmation popup, while reveal, repurchase and
	/// result phases restore the saved handler. REPURCHASE_ICON_DELETE has no case, so the handler
	/// set before it stays in place.
	/// </summary>
	private void SetSceneType(E_SCENE_TYPE eSceneType)
	{
		_eSceneType = eSceneType;
		switch (_eSceneType)
		{
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_GATHER:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_SCATTER:
		case E_SCENE_TYPE.E_SCENE_FIRST_SELECT:
		case E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY:
		case E_SCENE_TYPE.E_SCENE_READY:
		case E_SCENE_TYPE.E_SCENE_PLAY:
			SMainMenu._this.SetBackAction(BackActionShopUseItemLucky);
			break;
            
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_ICON:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_SHOW:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_DELAY:
		case E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP:
		case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT:
		case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT2:
		case E_SCENE_TYPE.E_SCENE_FIRST_ICON:
		case E_SCENE_TYPE.E_SCENE_FIRST_ICON_DELAY:
		case E_SCENE_TYPE.E_SCENE_FIRST_SHOW:
		case E_SCENE_TYPE.E_SCENE_SECOND_GET:
		case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT:
		case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT2:
		case E_SCENE_TYPE.E_SCENE_SECOND_SHOW:
		case E_SCENE_TYPE.E_SCENE_SECOND_END:
			SMainMenu._this.SetBackAction(_prevBackAction);
			break;
		}
	}
	
	public override void Awake()
	{
		// Base setup runs first, then the fixed labels are filled from game text IDs.
		base.Awake();
		
		AMiscGame.SetGameText(_dfontMent, 609);
		AMiscGame.SetGameText(_dfontMent2, 610);
		AMiscGame.SetGameText(_dfontBuy, 54);
		AMiscGame.SetGameText(_dfontClose, 572);
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Ignores all buttons during the intro bounce and after the exit has started.
		if (!_bTouchLock &&
		    !_bMoveOut)
		{
			switch (button.iTag)
			{
			// Ball taps: tags 8101 to 8105 map to indices 0 to 4, e.g. tag 8103 picks
			// _listBall[2]. The same tags serve both picks, and the current phase decides which
			// one.
			case 8101: case 8102: case 8103: case 8104: case 8105:
				switch (_eSceneType)
				{
				case E_SCENE_TYPE.E_SCENE_FIRST_SELECT:
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_EFFECT);
						
					// Hiding the tapped button keeps the same ball from being picked again.
					button.SetEnable(false);
					button.gameObject.SetActive(false);
					
					_iSelectBallFirst = button.iTag - 8101;

					// Starts the FIRST_EFFECT timer; Update advances after _fTimeItem (0.7)
					// seconds.
					_fTimeTick = 0.0f;
					_fTimeTickUpdate = _fTimeItem;
					
					// Effects are placed at the ball's local x and 40 units below its y, at z
					// -100.
					_goEffect = (GameObject)GameObject.Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_Ballopen")));
					_goEffect.transform.name = "EffectBall";
					T3BaseObject.SetParent(_goEffect,
					                       gameObject,
					                       new Vector3(_listBall[_iSelectBallFirst].transform.localPosition.x,
					            				   _listBall[_iSelectBallFirst].transform.localPosition.y - 40.0f,
					                               -100.0f));
					
					_goEffectItem = (GameObject)GameObject.Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_ballopen_item")));
					_goEffectItem.transform.name = "EffectBallItem";
					T3BaseObject.SetParent(_goEffectItem,
					                       gameObject,
					                       new Vector3(_listBall[_iSelectBallFirst].transform.localPosition.x,
												       _listBall[_iSelectBallFirst].transform.localPosition.y - 40.0f,
											           -100.0f));
						
					// Resolves the preset item locally so FIRST_EFFECT can draw its icon; the
					// first pick sends no request.
					_stItemFirst = SharedData.listItems.Find
					(
						delegate(Defines.STItems element)
						{
							return element._iItemID ==  _iItemIDFirst;
						}
					);
					
					_dfontMent.gameObject.SetActive(false);

					if (null != _listBallShadow[_iSelectBallFirst])
					{
						_listBallShadow[_iSelectBallFirst].SetActive(false);
					}
					break;
				// The second pick sends REQUEST_RANDOM_GACHA; the phase stays at SECOND_GET until
				// E_SCENE_SECOND_GET is called with the result.
				case E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY:
					SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_GET);
					
					button.SetEnable(false);
					button.gameObject.SetActive(false);
					
					_iSelectBallSecond = button.iTag - 8101;
					
					SShop._this.Request(SERVICE.REQUEST_RANDOM_GACHA);
					
					_dfontMent.gameObject.SetActive(false);
					break;
				}
				break;
			// Buy button. iResult 0 allows the purchase, 1 means too little currency, 2 means too
			// few player slots.
			case 8111:
				int iResult = 1;
				_stItemSecond = SharedData.listItems.Find
					(
						delegate(Defines.STItems element)
						{
							return element._iItemID ==  _iItemIDSecond;
						}
					);
				
				// The price is held as text; int.Parse throws on anything that is not an integer.
				int iPrice = int.Parse(_stItemSecond._strCurrencyValue);
				
				// Currency types 1 to 4 compare against FPoint, DPoint, GPoint and SocialPoint;
				// any other type leaves iResult at 1. E.g. price 300 with FPoint 250 stays 1, with
				// FPoint 300 becomes 0.
				switch (_stItemSecond._iCurrencyType)
				{
				case 1:
					if (iPrice <= SharedData.stTeamInfo.iFPoint)
					{
						iResult = 0;
					}
					break;
				case 2:
					if (iPrice <= SharedData.stTeamInfo.iDPoint)
					{
						iResult = 0;
					}
					break;
				case 3:
					if (iPrice <= SharedData.stTeamInfo.iGPoint)
					{
						iResult = 0;
					}
					break;
				case 4:
					if (iPrice <= SharedData.stTeamInfo.iSocialPoint)
					{
						iResult = 0;
					}
					break;
				}
				
				// Item type 11 also needs room in the team: with 48 players, an item count of 3
				// and a maximum of 50, 51 exceeds 50 and the result becomes 2.
				if (iResult == 0 && 
				    _stItemSecond._iItemType == 11)
				{
					if (SharedData.stTeamInfo.listPlayer.Count + _stItemSecond._iItemCount <= SharedData.stTeamInfo.iMaxPlayerCount)
					{
						iResult = 0;
					}
					else
					{
						iResult = 2;
					}
				}
				
				if (iResult == 0)
				{
					// In the repurchase panel the panel slides out to SCENE_MOVE_POS_X and its
					// completion starts E_SCENE_REPURCHASE_ICON_DELETE; in any other phase a
					// passing check calls MoveOut.
					switch (_eSceneType)
					{
					case E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP:
						iTween.MoveTo(_goPopup, iTween.Hash("x",
						                                    SCENE_MOVE_POS_X,
						                                    "islocal",
						                                    true,
						                                    "easeType",
						                                    iTween.EaseType.easeOutQuart,
						                                    "delay",
						                                    0.2f,
						                                    "time",
						                                    0.4f,
						                                    "oncompletetarget",
						                                    gameObject,
						                                    "oncomplete",
						                                    "E_SCENE_REPURCHASE_ICON_DELETE"));
						break;
					default:
						MoveOut();
						break;
					}
				}
				else
				{
					// Error popup; its button tag 8113 is handled below to dismiss it.
					_popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
					_popup.name = "PopupError";
					_popup.transform.parent = gameObject.transform;
					_popup.transform.localPosition = new Vector3(0.0f,0.0f,-1.0f);
					
					_popup.SetComplete(MOVEOUT);
					_popup.SetButtonTag(8113, 8113);	
					_popup.SetComplete(MOVEOUT);
					
					string strFailTitle = string.Empty;
					string strFailText = string.Empty;
					
					// A shortfall shows both title and text of error entry 37; a missing entry
					// leaves the empty strings.
					if (1 == iResult)
					{
						if (StringData.dicErrorInfo.ContainsKey(37))
						{
							strFailTitle = StringData.dicErrorInfo[37].GetName();
							strFailText = StringData.dicErrorInfo[37].GetDesc();
						}						
						_popup.SetText(strFailTitle, strFailText);						
					}
					else if (iResult == 2)
					{
						// A roster overflow keeps the title of entry 37 but takes its text from
						// entry 98.
						if (StringData.dicErrorInfo.ContainsKey(37))
						{
							strFailTitle = StringData.dicErrorInfo[37].GetName();
						}

						if (StringData.dicErrorInfo.ContainsKey(98))
						{
							strFailText = StringData.dicErrorInfo[98].GetDesc();
						}
						_popup.SetText(strFailTitle, strFailText);	
					}
				}
				break;
			// Cancel button acts only while the repurchase panel is shown.
			case 8112:
				switch (_eSceneType)
				{
				case E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP:
					MoveOut();
					break;
				}
				break;
			// Dismisses the error popup and clears the popup held by SMainMenu.
			case 8113:
				_popup.Invisible(null,string.Empty);
			    _popup = null;
			    SMainMenu._this.ClearPopup();
				break;
			// 7801 and 7802 are the buttons of the leave-confirmation popup made by
			// BackActionShopUseItemLucky; 7801 only closes it, 7802 also leaves. The popup is
			// found by path, so this depends on the object being named ShopUseItemLucky.
			case 7801:
				GameObject goPopup = GameObject.Find("ShopUseItemLucky/popupBackActionShopUseItemLucky");
				
				if (null != goPopup)
				{
					Destroy(goPopup);
				}
				break;
			case 7802:
				GameObject goPopup2 = GameObject.Find("ShopUseItemLucky/popupBackActionShopUseItemLucky");
				
				if (null != goPopup2)
				{
					Destroy(goPopup2);
				}
				MOVEOUT();
				break;
			}
		}
	}
	
	/// <summary>
	/// Wraps MoveOut and drops its return value; passed as the completion callback of both popups.
	/// </summary>
	private void MOVEOUT()
	{
		MoveOut();
	}
	/// <summary>
	/// Only timer-driven phases are handled here; the rest advance through tween callbacks, taps or
	/// public calls.
	/// </summary>
	public override void Update()
	{
		if (!_bMoveOut )
		{
			switch (_eSceneType)
			{
			case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT:
				_fTimeTick += Time.deltaTime;
				
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_EFFECT2);
										
					_fTimeTick = 0.0f;
					// Next wait is 2.0 - 0.7 = 1.3 seconds before the effects are removed.
					_fTimeTickUpdate = 2.0f - _fTimeItem;
					
					// Shows the preset item's icon in the picked ball, then moves it to local y 0
					// and scales it to half size over 0.4 s after a 0.1 s delay.
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", _iSelectBallFirst + 1), _stItemFirst);
					iTween.MoveTo(_listItemIcon[_iSelectBallFirst], iTween.Hash("y",
			            	                                                    0.0f,
			                	        	                                    "islocal",
			                    	        	                                true,
			                        	    	                                "easeType",
			                            	    	                            iTween.EaseType.easeOutQuart,
			                                	                                "delay",
			                            	        	                        0.1f,
			                                	                                "time",
			                                    	                            0.4f));
					
					iTween.ScaleTo(_listItemIcon[_iSelectBallFirst], iTween.Hash("x",
			                                                   				0.5f,
			                                    	            			"y",
			                    	        	   		         			0.5f,
			                        	    	            			"islocal",
			                            	    	       				true,
			                                	    	       				"easeType",
			                                    	   		    			iTween.EaseType.easeOutQuart,
			                                        						"delay",
			                                        						0.1f,
			                                        						"time",
			                                        						0.4f));
				}
				break;
			case E_SCENE_TYPE.E_SCENE_FIRST_EFFECT2:
				_fTimeTick += Time.deltaTime;
				
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					// FIRST_ICON is a pass-through: E_SCENE_FIRST_ICON_DELAY replaces it at once
					// and starts a 1.0 s wait.
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_ICON);
					
					if (null != _goEffect)
					{
						Destroy(_goEffect);
					}
					
					if (null != _goEffectItem)
					{
						Destroy(_goEffectItem);
					}
					
					E_SCENE_FIRST_ICON_DELAY();
				}
				break;
			case E_SCENE_TYPE.E_SCENE_FIRST_ICON_DELAY:
				_fTimeTick += Time.deltaTime;
				
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_SHOW);
					
					// After that wait the caller's callback runs; E_SCENE_FIRST_END is public and
					// not called in this class, so the flow continues only when it is invoked.
					if (null != _delRunResponseBuyItems)
					{
						_delRunResponseBuyItems();					
					}
				}
				break;
			// Reached one second after the balls settle; slides the panel to x 0 and fills the
			// price from the current second-item candidate.
			case E_SCENE_TYPE.E_SCENE_REPURCHASE_DELAY:
				_fTimeTick += Time.deltaTime;
				
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_POPUP);

					iTween.MoveTo(_goPopup, iTween.Hash("x",
						            					0.0f,
						    					        "islocal",
						                    	        true,
						                        	    "easeType",
						                            	iTween.EaseType.easeOutQuart,
						                                "delay",
						                            	0.2f,
						                                "time",
						                                0.4f));
					
					Defines.STItems stItem = SharedData.listItems.Find
					(
						delegate(Defines.STItems element)
						{
							return element._iItemID ==  _iItemIDSecond;
						}
					);

					if (null != stItem)
					{
						// Icon follows the same type numbering as the buy check; an unknown type
						// keeps whatever image _sprGold already had.
						switch (stItem._iCurrencyType)
						{
						case 1:
							AMisc.SetImage(_sprGold, StringData.FpBottomImgPath, false);
							break;
						case 2:
							AMisc.SetImage(_sprGold, StringData.DpBottomImgPath, false);
							break;
						case 3:
							AMisc.SetImage(_sprGold, StringData.GbBottomImgPath, false);
							break;
						case 4:
							AMisc.SetImage(_sprGold, StringData.SpBottomImgPath, false);
							break;
						}
							
						AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItem._strCurrencyValue));
					}
					else
					{
		            	// An item missing from SharedData.listItems shows AMiscGame._texTrans and
		            	// the text 0.
		            	AMisc.SetImage(_sprGold, AMiscGame._texTrans, false);
		            	AMisc.SetTextDynamic(_dfontGold, "0");
					}
				}
				break;
			// Same timing and icon motion as the first reveal, applied to the second pick and
			// item.
			case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT:
				_fTimeTick += Time.deltaTime;

				if (_fTimeTickUpdate <= _fTimeTick)
				{
					SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_EFFECT2);
					
					_fTimeTick = 0.0f;
					_fTimeTickUpdate = 2.0f - _fTimeItem;
					
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", _iSelectBallSecond + 1), _stItemSecond);
					iTween.MoveTo(_listItemIcon[_iSelectBallSecond], iTween.Hash("y",
			            	                                                    0.0f,
			                	        	                                    "islocal",
			                    	        	                                true,
			                        	    	                                "easeType",
			                            	    	                            iTween.EaseType.easeOutQuart,
			                                	                                "delay",
			                            	        	                        0.1f,
			                                	                                "time",
			                                    	                            0.4f));
					
					iTween.ScaleTo(_listItemIcon[_iSelectBallSecond], iTween.Hash("x",
			                                                   				0.5f,
			                                    	            			"y",
			                    	        	   		         			0.5f,
			                        	    	            			"islocal",
			                            	    	       				true,
			                                	    	       				"easeType",
			                                    	   		    			iTween.EaseType.easeOutQuart,
			                                        						"delay",
			                                        						0.1f,
			                                        						"time",
			                                        						0.4f));
				}
				break;
			case E_SCENE_TYPE.E_SCENE_SECOND_EFFECT2:
				_fTimeTick += Time.deltaTime;
				
				if (_fTimeTickUpdate <= _fTimeTick)
				{
					SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_SHOW);
					
					// Status bar comes back up for the result view.
					SMainMenu._this._scrStatusBar.Up();
					
					if (null != _goEffect)
					{
						Destroy(_goEffect);
					}
					
					if (null != _goEffectItem)
					{
						Destroy(_goEffectItem);
					}
					
					// Hands the result to the shop; the scene waits in SECOND_SHOW until
					// E_SCENE_SECOND_END is called.
					E_SCENE_SECOND_SHOW();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the 1.0 s wait that Update counts before FIRST_SHOW.
	/// </summary>
	private void E_SCENE_FIRST_ICON_DELAY()
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_ICON_DELAY);
		
		_fTimeTick = 0.0f;
		_fTimeTickUpdate = 1.0f;
	}
	
	/// <summary>
	/// Public; reveals the items of the four unpicked balls in ball order using the shuffled IDs.
	/// E.g. with ball 1 picked first, balls 0, 2, 3 and 4 take entries 0, 1, 2 and 3. Icons rise to
	/// local y 190 at half scale, and a finished rise calls E_SCENE_REPURCHASE_ICON. An ID not
	/// found in SharedData.listItems leaves that ball unchanged but still uses up its entry.
	/// </summary>
	public void E_SCENE_FIRST_END()
	{
		int iItemIndex = 0;
		for (int i = 0; i < 5; i++)
		{
			if (_iSelectBallFirst != i)
			{
				int iItemID = _listItemID[iItemIndex++];
				Defines.STItems stItem = SharedData.listItems.Find
				(
					delegate(Defines.STItems element)
					{
						return element._iItemID ==  iItemID;
					}
				);
				
				if (null != stItem)
				{
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), stItem);
					
					iTween.MoveTo(_listItemIcon[i], iTween.Hash("y",
			            	                                                    190.0f,
			                	        	                                    "islocal",
			                    	        	                                true,
			                        	    	                                "easeType",
			                            	    	                            iTween.EaseType.easeOutQuart,
			                                	                                "delay",
			                            	        	                        0.1f,
			                                	                                "time",
			                                    	                            0.4f,
											                                    "oncompletetarget",
								                					            gameObject,
						                    						            "oncomplete",
						                        						        "E_SCENE_REPURCHASE_ICON"));
					
					iTween.ScaleTo(_listItemIcon[i], iTween.Hash("x",
			                                                   				0.5f,
			                                    	            			"y",
			                    	        	   		         			0.5f,
			                        	    	            			"islocal",
			                            	    	       				true,
			                                	    	       				"easeType",
			                                    	   		    			iTween.EaseType.easeOutQuart,
			                                        						"delay",
			                                        						0.1f,
			                                        						"time",
			                                        						0.4f));
				}
			}
		}
	}
	
	/// <summary>
	/// Lines up the four remaining balls at x -270, -90, 90, 270 over 1 s. With ball 2 picked: ball
	/// 0 goes to -270, 1 to -90, 3 to 90, 4 to 270; the counter reaches 4 on ball 4, so only that
	/// tween calls E_SCENE_REPURCHASE_DELAY.
	/// </summary>
	private void E_SCENE_REPURCHASE_ICON()
	{
		int iTempCnt = 0;
		for (int i = 0; i < 5; i++)
		{
			if (_iSelectBallFirst != i)
			{
				float fPosX = -270f + (180 * iTempCnt++);
				if (iTempCnt == 4)
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x",
					                                        fPosX,
		            	                                    "delay",
		                    	        	                0.1f,
		                        	    	                "time",
		                            	    	            1.0f,
											                "oncompletetarget",
								                            gameObject,
						                                    "oncomplete",
						                                    "E_SCENE_REPURCHASE_DELAY"));
				}
				else
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x",
					                                        fPosX,
		            	                                    "delay",
		                    	        	                0.1f,
		                        	    	                "time",
		                            	    	            1.0f));
				}
				
				// A ball heading right spins by -1 on z and one heading left by +1, so it appears
				// to roll.
				if (_listBall[i].transform.localPosition.x < fPosX)
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z",
					                                                -1.0f,
		                                				            "delay",
		                            	        	   		            0.1f,
		                                	    	   		            "time",
		                                        	    	   		    1.0f));
				}
				else
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z",
					                                                1.0f,
		                                				            "delay",
		                            	        	   		            0.1f,
		                                	    	   		            "time",
		                                        	    	   		    1.0f));
				}
			}
		}
		
		// The first-picked ball is removed from the scene but stays in the list; MoveOut skips
		// this index, so it never tweens the destroyed object.
		Destroy(_listBall[_iSelectBallFirst]);
	}
	/// <summary>
	/// Sets the 1.0 s pause that Update counts before showing the repurchase panel.
	/// </summary>
	private void E_SCENE_REPURCHASE_DELAY()
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_DELAY);
		
		_fTimeTick = 0.0f;
		_fTimeTickUpdate = 1.0f;
	}
	/// <summary>
	/// Runs after the panel slides out following a passing buy check; each revealed icon moves back
	/// to y 0 while shrinking to scale 0, and a finished tween starts the gather.
	/// </summary>
	private void E_SCENE_REPURCHASE_ICON_DELETE()
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_ICON_DELETE);

		SMainMenu._this._scrStatusBar.Down();
		
		int iItemIndex = 0;
		for (int i = 0; i < 5; i++)
		{
			if (_iSelectBallFirst != i)
			{
				int iItemID = _listItemID[iItemIndex++];
				Defines.STItems stItem = SharedData.listItems.Find
				(
					delegate(Defines.STItems element)
					{
						return element._iItemID ==  iItemID;
					}
				);
				
				if (null != stItem)
				{
					iTween.MoveTo(_listItemIcon[i], iTween.Hash("y",
			            	                                                    0.0f,
			                	        	                                    "islocal",
			                    	        	                                true,
			                        	    	                                "easeType",
			                            	    	                            iTween.EaseType.easeOutQuart,
			                                	                                "delay",
			                            	        	                        0.1f,
			                                	                                "time",
			                                    	                            0.4f,
											                                    "oncompletetarget",
								                					            gameObject,
						                    						            "oncomplete",
						                        						        "E_SCENE_REPURCHASE_BALL_GATHER"));
					
					iTween.ScaleTo(_listItemIcon[i], iTween.Hash("x",
			                                                   				0.0f,
			                                    	            			"y",
			                    	        	   		         			0.0f,
			                        	    	            			"islocal",
			                            	    	       				true,
			                                	    	       				"easeType",
			                                    	   		    			iTween.EaseType.easeOutQuart,
			                                        						"delay",
			                                        						0.1f,
			                                        						"time",
			                                        						0.4f));
				}
			}
		}
	}
	
	/// <summary>
	/// Rolls the four balls to x 0 over 0.5 s. iItemIndex is checked after its increment, so the
	/// fourth unpicked ball carries the callback to the scatter; if that ball's item is not found,
	/// no tween carries it.
	/// </summary>
	private void E_SCENE_REPURCHASE_BALL_GATHER()
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_GATHER);
		
		int iItemIndex = 0;
		for (int i = 0; i < 5; i++)
		{
			if (_iSelectBallFirst != i)
			{
				int iItemID = _listItemID[iItemIndex++];
				Defines.STItems stItem = SharedData.listItems.Find
				(
					delegate(Defines.STItems element)
					{
						return element._iItemID ==  iItemID;
					}
				);
				
				if (null != stItem)
				{
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), _stItemFirst);
					
					if (iItemIndex == 4)
					{
						iTween.MoveTo(_listBall[i], iTween.Hash("x",
						                                        0.0f,
		            	                                        "delay",
		                    	        	                    0.1f,
		                        	    	                    "time",
		                            	    	                0.5f,
											                    "oncompletetarget",
								                                gameObject,
						                                        "oncomplete",
						                                        "E_SCENE_REPURCHASE_BALL_SCATTER"));
					}
					else
					{
						iTween.MoveTo(_listBall[i], iTween.Hash("x",
						                                        0.0f,
		            	                                        "delay",
		                    	        	                    0.1f,
		                        	    	                    "time",
		                            	    	                0.5f));
					}
					
					// Roll direction is chosen by which side of the center the ball starts on.
					if (_listBall[i].transform.localPosition.x < 0f)
					{
						iTween.RotateBy(_listBallButton[i], iTween.Hash("z",
						                                                -1.0f,
		                                				                "delay",
		                            	        	   		                0.1f,
		                                	    	   		                "time",
		                                        	    	   		        0.5f));
					}
					else
					{
						iTween.RotateBy(_listBallButton[i], iTween.Hash("z",
						                                                1.0f,
		                                				                "delay",
		                            	        	   		                0.1f,
		                                	    	   		                "time",
		                                        	    	   		        0.5f));
					}
				}
			}
		}
	}

	/// <summary>
	/// Spreads the balls back to the same four slots as E_SCENE_REPURCHASE_ICON in 0.5 s; the
	/// fourth tween completes into the second pick phase.
	/// </summary>
	private void E_SCENE_REPURCHASE_BALL_SCATTER()
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_REPURCHASE_BALL_SCATTER);
		
		int iTempCnt = 0;
		for (int i = 0; i < 5; i++)
		{
			if (_iSelectBallFirst != i)
			{
				float fPosX = -270f + (180 * iTempCnt++);
				if (iTempCnt == 4)
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x",
					                                        fPosX,
		            	                                    "delay",
		                    	        	                0.1f,
		                        	    	                "time",
		                            	    	            0.5f,
											                "oncompletetarget",
								                            gameObject,
						                                    "oncomplete",
						                                    "E_SCENE_SECOND_SELECT_AND_BUY"));
				}
				else
				{
					iTween.MoveTo(_listBall[i], iTween.Hash("x",
					                                        fPosX,
		            	                                    "delay",
		                    	        	                0.1f,
		                        	    	                "time",
		                            	    	            0.5f));
				}
				
				if (_listBall[i].transform.localPosition.x < fPosX)
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z",
					                                                -1.0f,
		                                				            "delay",
		                            	        	   		            0.1f,
		                                	    	   		            "time",
		                                        	    	   		    0.5f));
				}
				else
				{
					iTween.RotateBy(_listBallButton[i], iTween.Hash("z",
					                                                1.0f,
		                                				            "delay",
		                            	        	   		            0.1f,
		                                	    	   		            "time",
		                                        	    	   		    0.5f));
				}
			}
		}
	}

	/// <summary>
	/// Enables the second pick and restarts the pulsing prompt.
	/// </summary>
	private void E_SCENE_SECOND_SELECT_AND_BUY()
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY);
		
		_dfontMent.gameObject.SetActive(true);
		MentActionFadeOut();
	}

	/// <summary>
	/// Public entry for the second draw result. Stores the item and any players, starts the 0.7 s
	/// SECOND_EFFECT timer and spawns the opening effects at the ball picked second;
	/// _iSelectBallSecond must already be set by the second tap, since -1 is not a valid list
	/// index.
	/// </summary>
	public void E_SCENE_SECOND_GET(int iItemID, List<Defines.STPlayer> listPlayer = null)
	{
		SetSceneType(E_SCENE_TYPE.E_SCENE_SECOND_EFFECT);
		
		_fTimeTick = 0.0f;
		_fTimeTickUpdate = _fTimeItem;
		
		_iItemIDSecond = iItemID;
		_listPlayerSecond = listPlayer;
		
		if (null != _listPlayerSecond)
		{
			// Players are added to the team list before the animation, so the team count already
			// includes them when the result shows and when MoveOutTweenOut refreshes the status
			// bar.
			for (int i = 0; i < _listPlayerSecond.Count; i++)
				SharedData.stTeamInfo.listPlayer.Add(listPlayer[i]);
		}
		
		_goEffect = (GameObject)GameObject.Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_Ballopen")));
		_goEffect.transform.name = "EffectBall";
		T3BaseObject.SetParent(_goEffect,
		                       gameObject,
		                       new Vector3(_listBall[_iSelectBallSecond].transform.localPosition.x,
			            				   _listBall[_iSelectBallSecond].transform.localPosition.y - 40.0f,
			                               -100.0f));
		
		_goEffectItem = (GameObject)GameObject.Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/_ballopen_item")));
		_goEffectItem.transform.name = "EffectBall";
		T3BaseObject.SetParent(_goEffectItem,
		                       gameObject,
		                       new Vector3(_listBall[_iSelectBallSecond].transform.localPosition.x,
			            				   _listBall[_iSelectBallSecond].transform.localPosition.y - 40.0f,
			                               -100.0f));
		
		_stItemSecond = SharedData.listItems.Find
		(
			delegate(Defines.STItems element)
			{
				return element._iItemID ==  _iItemIDSecond;
			}
		);
				
		if (null != _listBallShadow[_iSelectBallSecond])
		{
			_listBallShadow[_iSelectBallSecond].SetActive(false);
		}
	}

	/// <summary>
	/// Player results go to the shop's player card view, anything else to its item popup.
	/// </summary>
	private void E_SCENE_SECOND_SHOW()
	{
		if (_listPlayerSecond != null)
		{
			SShop._this.ShopPlayerCard(_iItemIDSecond, _listPlayerSecond);
		}
		else
		{
			SShop._this.ShowShopPopup(null, _iItemIDSecond);
		}
	}
	
	/// <summary>
	/// Public; clears the icon of the second pick and starts the exit.
	/// </summary>
	public void E_SCENE_SECOND_END()
	{
		AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", _iSelectBallSecond + 1), null, 1.0f);

		MoveOut();
	}
	
	/// <summary>
	/// True for any phase below 400, i.e. ready, play, all first-pick and all repurchase phases;
	/// this relies on the enum's numeric order.
	/// </summary>
	public bool IsFirstItem()
	{
		if (E_SCENE_TYPE.E_SCENE_SECOND_SELECT_AND_BUY <= _eSceneType)
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Prepares a run: loads the background, takes over the back button, sets up the item order and
	/// starts the intro bounce.
	/// </summary>
	public void Init(int iLuckyType, LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID)
	{
		AMisc.SetImage(_sprBG, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("bg_shop"), false);

		// Saved before replacing, so SetSceneType and MoveOutTweenOut can restore it.
		_prevBackAction = SMainMenu._this.GetBackAction();
		SMainMenu._this.SetBackAction(BackActionShopUseItemLucky);

		_delRunResponseBuyItems = delRunResponseBuyItems;
		_stItemLucky = SharedData.listItems.Find
		(
			delegate(Defines.STItems element)
			{
				return element._iItemID ==  iItemID;
			}
		);
		
		_iItemIDFirst = iItemID;
		_listItemID = listItemID;
		// Removes the first pick from the caller's list object itself; Remove drops only the first
		// matching ID.
		_listItemID.Remove(_iItemIDFirst);
		// The second candidate is the first remaining ID before shuffling, so it does not depend
		// on the random order; an empty list makes this index throw.
		_iItemIDSecond = listItemID[0];
		
		int iCount = _listItemID.Count;
		List<int> listItemIDTemp = new List<int>();
		// Shuffle: pick a random index among the IDs left (the integer Random.Range excludes the
		// upper bound), append that ID to the new list and remove it. E.g. [5, 8, 9] may become
		// [8, 5, 9]. The caller's list ends up empty.
		for (int i = 0; i < iCount; i++)
		{
			int iRandomIndex = Random.Range(0, _listItemID.Count);
			int iRandomItemID = _listItemID[iRandomIndex];
			listItemIDTemp.Add(iRandomItemID);
			_listItemID.Remove(iRandomItemID);
		}

		_listItemID = listItemIDTemp; 
		
		_dfontMent.gameObject.SetActive(false);

		// PLAY keeps the back button on the leave-confirmation popup during the intro.
		SetSceneType(E_SCENE_TYPE.E_SCENE_PLAY);

		// Status bar is hidden while the draw plays and raised again on the result or exit.
		SMainMenu._this._scrStatusBar.Down();
		BallActionStart();
	}

	/// <summary>
	/// Back-button handler: closes any open popup and opens a leave-confirmation built from Lua
	/// text keys and the lucky item's second description; its buttons arrive in OnTouchUp as 7802
	/// and 7801. Returns false in every case.
	/// </summary>
	private bool BackActionShopUseItemLucky()
	{
		if (null != _popup)
		{
			_popup.Invisible(null,string.Empty);
		}

		_popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
		_popup.name = "popupBackActionShopUseItemLucky";
		_popup.transform.localPosition = new Vector3(_popup.transform.localPosition.x,
		                                             _popup.transform.localPosition.y,
		                                             -100.0f);
		
		string strBackMent = string.Format("{0}\n{1}",
		                                   StringData.GetStringFromGameText(T3Lua.GetString("SHOPUSEITEMLUCKY", 2)),
		                                   _stItemLucky._strItemDescription2);

		_popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SHOPUSEITEMLUCKY", 1)),
		               strBackMent);
			
		_popup.SetComplete(MOVEOUT);
		_popup.SetButtonTag(7802, 7801);
		return false;
	}

	/// <summary>
	/// Does nothing in READY or PLAY, so the intro cannot be cut off. Otherwise unpicked balls
	/// slide 650 units outward from their side of center over 0.7 s while spinning, the prompt
	/// rises to y 400 and the panel drops to y -1000. A 1 s UpdateTime tween on this object then
	/// calls MoveOutTweenOut. Returns false in every case.
	/// </summary>
	public bool MoveOut()
	{
		if (E_SCENE_TYPE.E_SCENE_READY != _eSceneType &&
		    E_SCENE_TYPE.E_SCENE_PLAY != _eSceneType)
		{
			_bMoveOut = true;
			for (int i = 0; i < _listBall.Count; i++)
			{
				if (i != _iSelectBallFirst &&
				    i != _iSelectBallSecond)
				{
					AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), null, 1.0f);
					
					// E.g. a ball at x -270 goes to -920 and one at 90 goes to 740.
					if (_listBall[i].transform.localPosition.x < 0f)
					{
						iTween.MoveTo(_listBall[i], iTween.Hash("x", _listBall[i].transform.localPosition.x - 650f, "time", 0.7f));
						iTween.RotateBy(_listBallButton[i], iTween.Hash("z",1.0f, "time", 0.7f));
					}
					else
					{
						iTween.MoveTo(_listBall[i], iTween.Hash("x", _listBall[i].transform.localPosition.x + 650f, "time", 0.7f));
						iTween.RotateBy(_listBallButton[i], iTween.Hash("z",-1.0f, "time", 0.7f));
					}
				}
			}
			
			if (null != _goEffect)
			{
				Destroy(_goEffect);
			}
			
			if (null != _goEffectItem)
			{
				Destroy(_goEffectItem);
			}
						
			iTween.MoveTo(_dfontMent.gameObject, iTween.Hash("y", 400f, "time", 1.0f));
			iTween.MoveTo(_goPopup, iTween.Hash("y", -1000f, "time", 1.0f));
			iTween.UpdateTime(gameObject, iTween.Hash("time", 1.0f,
			                                          "oncompletetarget",
			                                          gameObject,
			                                          "oncomplete",
			                                          "MoveOutTweenOut"));
		}
		return false;
	}
	
	/// <summary>
	/// Refreshes the status bar with the current currency totals, which a purchase may have
	/// changed, restores the saved back handler and destroys this popup.
	/// </summary>
	private void MoveOutTweenOut()
	{
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,
		                                       SharedData.stTeamInfo.iFPoint,
		                                       SharedData.stTeamInfo.iDPoint,
		                                       SharedData.stTeamInfo.iSocialPoint);
		SMainMenu._this._scrStatusBar.Up();
		
		SMainMenu._this.SetBackAction(_prevBackAction);
		Destroy(gameObject);
	}

	/////////////////////////////////////////////////
	// MentAction
	private void MentActionFadeIn()
	{
		// Fades in over 0.8 s and hands back to MentActionFadeOut; the pair loops until the object
		// is destroyed.
		iTween.FadeTo(_dfontMent.gameObject, iTween.Hash("alpha",
		                                                 1.0f,
		                                                 "time",
		                                                 0.8f,
		                                                 "oncompletetarget",
		                                                 gameObject,
		                                                 "oncomplete",
		                                                 "MentActionFadeOut"));
	}

	/// <summary>
	/// Fades out over 1.0 s, then calls MentActionFadeIn.
	/// </summary>
	private void MentActionFadeOut()
	{
		iTween.FadeTo(_dfontMent.gameObject, iTween.Hash("alpha",
		                                                 0.0f,
		                                                 "time",
		                                                 1.0f,
		                                                 "oncompletetarget",
		                                                 gameObject,
		                                                 "oncomplete",
		                                                 "MentActionFadeIn"));
	}

	/////////////////////////////////////////////////
	// BallAction
	private void BallActionStart()
	{
		// Intro: drop the ball to y -50 over 0.5 s; callbacks then run three squash-and-bounce
		// cycles of falling height, peaking at 110, 10 and -25 and landing at -40 each time.
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   -50.0f,
		                                   "islocal",
		                                   true,
		                                   "easeType",
		                                   iTween.EaseType.easeInQuad,
		                                   "time",
		                                   0.5f,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallAction1Scale"));

		// Locks taps until BallActionEnd, and clears every ball's icon and shadow before the
		// split.
		_bTouchLock = true;
		for (int i = 0; i < _listBall.Count; i++)
		{
			_listBallShadow[i].SetActive(false);
			AMiscGame.SetItem(string.Format("Ball/Ball{0}/ItemIcon", i + 1), null, 1.0f);
		}
		
		for (int i = 0; i < _listBallShadow.Count; i++)
		{
			_listBallShadow[i].SetActive(false);
		}
	}
	
	private void BallAction1Scale()
	{
		// Squashes the ball to 0.8 height for 0.05 s before the first rebound.
		iTween.ScaleTo(_goBall, iTween.Hash("y",
	       			                            0.8f,
			                                    "islocal",
			                         	        true,
			                          	        "time",
			                          	        0.05f,
	                                            "oncompletetarget",
			                                    gameObject,
			                                    "oncomplete",
			                                    "BallAction1Up"));
	}
	
	private void BallAction1Up()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   110.0f,
		                                   "islocal",
		                                   true,
		                                   "easeType",
		                                   iTween.EaseType.easeOutQuad,
		                                   "time",
		                                   0.2f,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallAction1Down"));
		// Stretches back to full height while rising.
		iTween.ScaleTo(_goBall, iTween.Hash("y",
		                                    1.0f,
		                                    "islocal",
		                                    true,
		                                    "easeType",
		                                    iTween.EaseType.easeOutQuad,
		                                    "time",
		                                    0.2f));
	}
	
	private void BallAction1Down()
	{
		// Fall time comes from TWEEN_DELAY of the base class.
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   -40.0f,
		                                   "islocal",
		                                   true,
		                                   "easeType",
		                                   iTween.EaseType.easeInQuad,
		                                   "time",
		                                   TWEEN_DELAY,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallAction2Scale"));
	}
	
	private void BallAction2Scale()
	{
		// Second squash is lighter at 0.9.
		iTween.ScaleTo(_goBall, iTween.Hash("y",
		                                    0.9f,
		                                    "islocal",
		                                    true,
		                                    "time",
		                                    0.05f,
		                                    "oncompletetarget",
		                                    gameObject,
		                                    "oncomplete",
		                                    "BallAction2Up"));
	}
	
	private void BallAction2Up()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   10.0f,
		                                   "islocal",
		                                   true,
		                                   "easeType",
		                                   iTween.EaseType.easeOutQuad,
		                                   "time",
		                                   0.15f,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallAction2Down"));
		// Shorter rise of 0.15 s for the second bounce.
		iTween.ScaleTo(_goBall, iTween.Hash("y",
		                                    1.0f,
		                                    "islocal",
		                                    true,
		                                    "easeType",
		                                    iTween.EaseType.easeOutQuad,
		                                    "time",
		                                    0.15f));
	}
	
	private void BallAction2Down()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   -40.0f,
		                                   "islocal",
		                                   true,
		                                   "time",
		                                   0.15f,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallAction3Scale"));
	}
	
	private void BallAction3Scale()
	{
		// Third squash is lighter still at 0.95.
		iTween.ScaleTo(_goBall, iTween.Hash("y",
		                                    0.95f,
		                                    "islocal",
		                                    true,
		                                    "time",
		                                    0.05f,
		                                    "oncompletetarget",
		                                    gameObject,
		                                    "oncomplete",
		                                    "BallAction3Up"));
	}
	
	private void BallAction3Up()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   -25.0f,
		                                   "islocal",
		                                   true,
		                                   "easeType",
		                                   iTween.EaseType.easeOutQuad,
		                                   "time",
		                                   0.1f,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallAction3Down"));
		iTween.ScaleTo(_goBall, iTween.Hash("y",
		                                    1.0f,
		                                    "islocal",
		                                    true,
		                                    "easeType",
		                                    iTween.EaseType.easeOutQuad,
		                                    "time",
		                                    0.1f));
	}

	private void BallAction3Down()
	{
		iTween.MoveTo(_goBall, iTween.Hash("y",
		                                   -40.0f,
		                                   "islocal",
		                                   true,
		                                   "time",
		                                   0.1f,
		                                   "oncompletetarget",
		                                   gameObject,
		                                   "oncomplete",
		                                   "BallActionHorizontal1"));
	}
	
	/// <summary>
	/// Splits the single ball into five: the five shadows turn on, the single shadow turns off, and
	/// balls 0 and 4 move to -180 and 180 while spinning outward; ball 0's tween chains to the next
	/// step.
	/// </summary>
	private void BallActionHorizontal1()
	{
		for (int i = 0; i < _listBallShadow.Count; i++)
		{
			_listBallShadow[i].SetActive(true);
		}
		
		_goBallShadow.SetActive(false);
		
		iTween.MoveTo(_listBall[0], iTween.Hash("x", -180.0f, "time", 0.3f,
		            	                                  "oncompletetarget",
		                	        	                  gameObject,
		                    	        	              "oncomplete",
		                        	    	              "BallActionHorizontal2"));
		iTween.MoveTo(_listBall[4], iTween.Hash("x", 180.0f, "time", 0.3f));
		
		iTween.RotateBy(_listBallButton[0], iTween.Hash("z",0.5f, "time", 0.3f));
		iTween.RotateBy(_listBallButton[4], iTween.Hash("z",-0.5f, "time", 0.3f));
	}
	
	/// <summary>
	/// Final spread: balls 0 and 4 to -360 and 360, balls 1 and 3 to -180 and 180; ball 2 is not
	/// moved. Buttons 1 and 3 are flipped 180 degrees before spinning.
	/// </summary>
	private void BallActionHorizontal2()
	{
		iTween.MoveTo(_listBall[0], iTween.Hash("x",-360.0f,"time",0.3f,
		            	                                  "oncompletetarget",
		                	        	                  gameObject,
		                    	        	              "oncomplete",
		                        	    	              "BallActionEnd"));
		iTween.MoveTo(_listBall[1], iTween.Hash("x",-180.0f, "time", 0.3f));
		iTween.MoveTo(_listBall[3], iTween.Hash("x", 180.0f, "time", 0.3f));
		iTween.MoveTo(_listBall[4], iTween.Hash("x", 360.0f, "time", 0.3f));
		
		_listBallButton[1].transform.Rotate(0.0f, 0.0f, 180.0f);
		_listBallButton[3].transform.Rotate(0.0f, 0.0f, 180.0f);

		iTween.RotateBy(_listBallButton[0], iTween.Hash("z",0.5f, "time", 0.3f));
		iTween.RotateBy(_listBallButton[1], iTween.Hash("z",0.5f, "time", 0.3f));
		iTween.RotateBy(_listBallButton[3], iTween.Hash("z",-0.5f, "time", 0.3f));
		iTween.RotateBy(_listBallButton[4], iTween.Hash("z",-0.5f, "time", 0.3f));
	}
	
	/// <summary>
	/// Intro finished: picking is enabled, the status bar stays down and the prompt starts pulsing.
	/// </summary>
	private void BallActionEnd()
	{		
		SetSceneType(E_SCENE_TYPE.E_SCENE_FIRST_SELECT);

		SMainMenu._this._scrStatusBar.Down();
		
		_bTouchLock = false;
		_dfontMent.gameObject.SetActive(true);
		MentActionFadeOut();
	}
}
