/*
 * Runs the popup that reveals the player cards granted by a bought item one at a time, then lets
 * the user scroll, select, keep or release them. CardOpen1 seeds the state, and Update moves a
 * timed stage counter through CardOpen2, CardOpen3 and CardOpen4. After that, GetPlayer pulls
 * players from a queue and adds each one to the team list. It then chains iTween completion
 * callbacks (effects, camera shakes, delays) that call GetPlayer again until the queue is empty.
 * Cards whose level falls outside the active filter are pre-selected, flown away, and released
 * through the RequestReleasePlayer delegate once every card has arrived. Card and scroll input
 * only works after OnCompleteRemoveEnd sets _bGetCardEffectEnd; before that only the filter
 * buttons respond, and leaving goes through the back action chosen in CardOpen1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUseItemPlayerCard : PopupScene
{
	/// <summary>
	/// Spacing between cards laid out by EnumerateCardNoneFilter; half of it (integer 150) sets the
	/// centring offset there and the scroll clamp in Update.
	/// </summary>
	private const int iCardWidth = 300;

	public static ShopUseItemPlayerCard _this;

	/// <summary>
	/// _cameraDefault is the camera shaken by the level 7 to 9 and star-player reveals; the other
	/// two are registered with the root T3ButtonManager in Awake and removed again in OnDestroy.
	/// </summary>
	private Camera _cameraDefault;
	private Camera _cameraCard;
	private Camera _cameraCardBack;

	public GameObject _goShopUseItemPlayerCard;
	/// <summary>
	/// _listFilter and _listFilterFont pair by index; Awake labels font i with game text 611 + i,
	/// and OnTouchUp maps the buttons' tags to filter levels.
	/// </summary>
	public List<T3BaseButton> _listFilter = new List<T3BaseButton>();
	public List<T3DynamicFont> _listFilterFont = new List<T3DynamicFont>();
	public GameObject _goBuyCount;
	public T3DynamicFont _dfontBuyCountCard;
	public T3DynamicFont _dfontBuyCountCardSlot;
	public T3DynamicFont _dfontBuyCountPlayerSlot;
	public GameObject _goInvenCards;
	public GameObject _goButtonRemove;
	public GameObject _goButtonConfirm;

	public GameObject _goItemIcon;

	public exSprite _sprHideCard;
	public GameObject _goPlayerPackItemIcon;
	public T3DynamicFont _dfontPlayerPackItemName;
	public exSprite _sprPlayerPackCount;
	public exSprite _sprPlayerPackDp;
	public T3DynamicFont _dfontPlayerPackDp;

	public T3DynamicFont _dfontConfirmFont;
	public T3DynamicFont _dfontRemoveFont;

	/// <summary>
	/// Cached InvenCard prefab, loaded in Start or lazily in GetPlayer while still null.
	/// </summary>
	private Object _objInvenCard;

	/// <summary>
	/// Run from ResponsePlayersInfo; a false result sends the ShopUseItemLucky object to its
	/// first-scene end step.
	/// </summary>
	private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems;
	public delegate void RequestReleasePlayer(long ui64PlayerID);
	/// <summary>
	/// Called once per released card with its player ID in OnCompleteRemoveStart; skipped while
	/// null.
	/// </summary>
	private RequestReleasePlayer _delRequestReleasePlayer;

	/// <summary>
	/// Queue of players still to reveal; GetPlayer takes index 0 each time. CardOpen1 assigns the
	/// caller's list itself, so that list shrinks as cards are shown.
	/// </summary>
	private List<Defines.STPlayer> _listSetPlayer = new List<Defines.STPlayer>();
	/// <summary>
	/// Cards already revealed, in arrival order; the count at creation time gives each card's
	/// InvenCard name suffix.
	/// </summary>
	private List<STGetPlayer> _listGetPlayer = new List<STGetPlayer>();
	/// <summary>
	/// Cards the filter pre-selected for release. They are subtracted in the slot display and the
	/// layout start, and this list is handed to OnCompleteRemoveStart once the last card has
	/// arrived.
	/// </summary>
	private List<STGetPlayer> _listRemovePlayer = new List<STGetPlayer>();
	/// <summary>
	/// _bGetCardEffectEnd gates scrolling and card input and is only set true in
	/// OnCompleteRemoveEnd; _bGetCardEffectShow makes GetPlayer use the effect reveal instead of
	/// the plain slide.
	/// </summary>
	private bool _bGetCardEffectEnd;
	private bool _bGetCardEffectShow;
	/// <summary>
	/// Card under the current reveal effect; every effect callback reads its grade and level, and
	/// OnCompleteCardEffectStep3 clears it.
	/// </summary>
	private STGetPlayer _stGetCard;

	private GameObject _goCardEffect;
	private GameObject _goCardEffectEx;
	private GameObject _goCardBackEffect;
	private GameObject _goCardPack;

	/// <summary>
	/// Drag state: _vec2Hit is the drag origin, _vec2Delay the latest touch point, _vec2Move the
	/// offset from the origin, and _vec3Card the container position at the origin. OnCompleteScroll
	/// zeroes all of them.
	/// </summary>
	private bool _bScroll;
	private Vector2 _vec2Hit;
    private Vector2 _vec2Delay;
	private Vector2 _vec2Move;
	private Vector3 _vec3Card;

	/// <summary>
	/// Set while cards fly off after confirm or remove, so no selection or button press runs in
	/// that window; cleared by OnCompleteConfirmEnd, OnCompleteRemoveEnd or leaving.
	/// </summary>
	private bool _bTouchLock;

	/// <summary>
	/// A card passes the filter when _iFilterPotenBegin &lt; iMaxCostLevel &lt;= _iFilterPotenEnd,
	/// so Begin is exclusive and End inclusive.
	/// </summary>
	private int _iFilterPotenBegin;
	private int _iFilterPotenEnd;

	/// <summary>
	/// Tag of the button that started the current drag; it is -1 after OnCompleteScroll, so no
	/// button matches.
	/// </summary>
	private int _iTag;

	/// <summary>
	/// Opening stage read by Update: 10, 20 and 30 each wait _fTimeTickUpdate seconds before the
	/// next CardOpen call, and 40 is the reveal phase.
	/// </summary>
	private int _iPlayerCardStep;
	private float _fTimeTick;
	private float _fTimeTickUpdate;

	private Defines.STItems _stItem;
	/// <summary>
	/// Number of cards the item grants, taken from its _iItemCount, or 0 when the item is not in
	/// SharedData.listItems.
	/// </summary>
	private int _iCardBuyCount;

	SMainMenu.BackAction _BackAction;
	private T3Popup _popup;

    /// <summary>
    /// While set, Update keeps the card container's x inside a range that depends on the card
    /// count.
    /// </summary>
    private bool _bLimitCardMove;

	/// <summary>
	/// _bHide asks Update, during stage 40, to make the current card's cover sprite transparent on
	/// the next frame; _sprHide caches that sprite.
	/// </summary>
	private exSprite _sprHide;
	private bool _bHide;

	/// <summary>
	/// When nonzero, it replaces iMaxCostLevel as the level that picks the reveal effects, timings
	/// and sound.
	/// </summary>
	private int iTestEffect;

	/// <summary>
	/// Per-card record: the player data, the card object with its HideCard and PlayerCard children,
	/// whether the card is selected, and whether the filter has already judged it.
	/// </summary>
	private class STGetPlayer
	{
		public Defines.STPlayer _stPlayer;
		public GameObject _goCard;
		public GameObject _goHideCard;
		public GameObject _goPlayerCard;
		public bool _bSelect;
		public bool _bFilter;
	}
	
	/// <summary>
	/// Only clears the static reference; nothing is destroyed.
	/// </summary>
	public static void DeDestroy()
	{
		_this = null;
	}
	
	/// <summary>
	/// Unregisters the two card cameras that Awake added, finding the root by name and skipping the
	/// step when it is gone.
	/// </summary>
	public override void OnDestroy()
	{
		GameObject root = GameObject.Find("SRoot");
		if(null != root)
			root.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCard);

		if(null != root)
			root.GetComponent<T3ButtonManager>().RemoveCamera(_cameraCardBack);

		base.OnDestroy ();
	}
	
	/// <summary>
	/// Finds the three cameras by scene path, registers the two card cameras with the root button
	/// manager, and sets the static filter and slot labels.
	/// </summary>
	public override void Awake ()
	{
		base.Awake ();
		
		_cameraDefault = GameObject.Find("Cameras/Base Camera").GetComponent<Camera>();
		
		_cameraCard = GameObject.Find("Card Camera").GetComponent<Camera>();
		SRoot._this.GetComponent<T3ButtonManager>().AddCamera(_cameraCard);

		_cameraCardBack = GameObject.Find("CardBack Camera").GetComponent<Camera>();
		SRoot._this.GetComponent<T3ButtonManager>().AddCamera(_cameraCardBack);

		for(int i = 0; i < _listFilterFont.Count; ++i)
		{
			// Filter button i gets game text 611 + i; for example, the third one gets 613.
			AMiscGame.SetGameText(_listFilterFont[i], 611 + i);
		}

		AMiscGame.SetGameText(_dfontBuyCountPlayerSlot, 279);

		_goCardEffect = null;
		_goCardBackEffect = null;
		_stGetCard = null;

		_bTouchLock = false;
	}

	/// <summary>
	/// Loads the card prefab if it is not cached, starts the cover sprite fully transparent, and
	/// resets the popup scale.
	/// </summary>
	public override void Start ()
	{
		if(null == _objInvenCard)
			_objInvenCard = Resources.Load("Prefab/Inven/InvenCard");

		_sprHideCard.color = new Color(1, 1, 1, 0);
		_sprHideCard.Commit();

		transform.localScale = Vector3.one;
	}

    /// <summary>
    /// Entry point. It starts stage 10 with a 0.6 s wait, picks the back action for shop or home,
    /// looks up the item, takes over the player list, and destroys cards left from an earlier run.
    /// </summary>
    public void CardOpen1(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer, int iUseItemReopenMaxCount, bool bShop)
	{
		_iPlayerCardStep = 10;
		_fTimeTick = 0;
		_fTimeTickUpdate = 0.6f;

		// From the shop, leaving asks SShop for player info; from home, it asks GlobalHome and
		// closes at once.
		if(bShop) _BackAction = new SMainMenu.BackAction(OutShopUseItemPlayerCardShop);
		else _BackAction = new SMainMenu.BackAction(OutShopUseItemPlayerCardHome);

		SMainMenu._this.SetBackAction(_BackAction);

		_delRunResponseBuyItems = delRunResponseBuyItems;
		// Find returns null when no item has this ID, which leads to a buy count of 0 below.
		_stItem = SharedData.listItems.Find(delegate(Defines.STItems element) {
			return (element._iItemID == nStoreItemID);
		});

		_listSetPlayer.Clear();
		_listSetPlayer = listPlayer;
        _bLimitCardMove = false;

        // Leftover card objects are destroyed so a reopened popup starts empty.
        for(int i = 0; i < _listGetPlayer.Count; ++i)
			Destroy(_listGetPlayer[i]._goCard);
		_listGetPlayer.Clear();
		_bGetCardEffectEnd = false;
		_bGetCardEffectShow = false;

		if(null != _stItem)
		{
			_iCardBuyCount = _stItem._iItemCount;

			// 유저의 패키지
			AMisc.SetImage(_goPlayerPackItemIcon, "Effect/FCManager/Image/CardBack__03", false);

			// The name, count and DP displays are blanked with an empty string and a transparent
			// texture.
			AMisc.SetTextDynamic(_dfontPlayerPackItemName, string.Empty);
			AMisc.SetImage(_sprPlayerPackCount, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprPlayerPackDp, AMiscGame._texTrans, false);
			AMisc.SetTextDynamic(_dfontPlayerPackDp, string.Empty);
		
			// The pack icon rises to y -32 and grows to 1.15 by 1.255 over 0.4 s after a 0.1 s
			// delay, finishing inside the 0.6 s stage.
			iTween.MoveTo(_goPlayerPackItemIcon, iTween.Hash(
										"y", -32
										, "islocal", true 
										, "easeType", iTween.EaseType.easeOutQuart 
										, "delay", 0.1f 
										, "time", 0.4f));

			iTween.ScaleTo(_goPlayerPackItemIcon, iTween.Hash(
											"x", 1.15f 
											, "y", 1.255f 
											, "islocal", true 
											, "easeType", iTween.EaseType.easeOutQuart 
											, "delay", 0.1f 
											, "time", 0.4f));
		}
		else
		{
			_iCardBuyCount = 0;
		}
	}

	/// <summary>
	/// Stage 20, waiting 0.4 s: spawns the card pack effect at the item icon and shows the cover
	/// sprite at full alpha.
	/// </summary>
	public void CardOpen2()
	{
		_iPlayerCardStep = 20;
		_fTimeTick = 0;
		_fTimeTickUpdate = 0.4f;

		_goCardPack = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/Cardpack")));
		T3BaseObject.SetParent(_goCardPack, _goItemIcon, new Vector3(-2, -32, -100));

		_sprHideCard.color = new Color(1, 1, 1, 1);
		_sprHideCard.Commit();
	}

	/// <summary>
	/// Stage 30, waiting 0.5 s: hides the pack icon; the pack effect object itself is destroyed in
	/// CardOpen4.
	/// </summary>
	public void CardOpen3()
	{
		_iPlayerCardStep = 30;
		_fTimeTick = 0;
		_fTimeTickUpdate = 0.5f;

		_goPlayerPackItemIcon.SetActive(false);
	}

	/// <summary>
	/// Stage 40: removes the pack, sets the widest filter, slides the filter buttons and count
	/// panel in, then starts revealing with GetPlayer. Setting _bGetCardEffectShow here makes every
	/// card from now on use the effect reveal.
	/// </summary>
	public void CardOpen4()
	{
		_iPlayerCardStep = 40;
		
		_bGetCardEffectEnd = false;
		_bGetCardEffectShow = true;
		_goCardEffect = null;
		_goCardBackEffect = null;
		_stGetCard = null;

		Destroy(_goCardPack);

		// Begin 1 and End 10 let levels 2 to 10 pass until a filter button is pressed; the ALL
		// button later sets Begin to 0.
		_iFilterPotenBegin = 1;
		_iFilterPotenEnd = 10;
		
		_listFilter[0].SetChecked(true);

		// The buttons slide in 0.1 s apart and the count panel follows the last one; with four
		// buttons at delays 0.1 to 0.4, the panel starts at 0.5.
		float fDelay = 0.1f;
		for(int i = 0; i < _listFilter.Count; ++i)
		{
			iTween.MoveTo(_listFilter[i].gameObject, iTween.Hash(
						        						"x", 350
					                                    , "islocal", true
		                                            	, "easeType", iTween.EaseType.easeOutQuart
					                                    , "delay", fDelay
		                                            	, "time", 0.5f));

			fDelay += 0.1f;
		}

		iTween.MoveTo(_goBuyCount, iTween.Hash(
					                            "x", 265
					                            , "islocal", true
		                                        , "easeType", iTween.EaseType.easeOutQuart
					                            , "delay", fDelay
		                                        , "time", 0.5f));
		
		_sprHideCard.color = new Color(1, 1, 1, 0);
		_sprHideCard.Commit();

		// Starts with no pending removals, so the slot count and layout offsets reflect only this
		// run.
		_listRemovePlayer.Clear();

		GetPlayer();
	}
	
	/// <summary>
	/// Reveals the next queued player or, when the queue is empty, ends the reveal phase. Each
	/// finished reveal calls it again, so it runs once per card plus once more.
	/// </summary>
	private void GetPlayer()
	{
		if(0 < _listSetPlayer.Count)
		{
			// Re-lays out the cards already revealed before the new one joins, so the new card
			// lands at x 0 with the others to its left.
			EnumerateCardAddFilter(false);

			STGetPlayer stGetPlayer = new STGetPlayer();
			// The first entry is taken out, so the queue shrinks by one per call.
			stGetPlayer._stPlayer = _listSetPlayer[0];
			_listSetPlayer.Remove(_listSetPlayer[0]);

			if(null == _objInvenCard)
				_objInvenCard = Resources.Load("Prefab/Inven/InvenCard");

			stGetPlayer._goCard = (GameObject)Instantiate(_objInvenCard);
			// The child objects below are found by path through GameObject.Find, so this name has
			// to be unique in the scene; the suffix is the current card count.
			stGetPlayer._goCard.transform.name = string.Format("InvenCard{0}", _listGetPlayer.Count);
			T3BaseObject.SetParent(stGetPlayer._goCard, _goInvenCards, new Vector3(0, 5, -100));

			T3BaseButton btn = GameObject.Find(stGetPlayer._goCard.transform.name + "/PlayerCard/btnTouch").GetComponent<T3BaseButton>();
			// The touch button carries its STGetPlayer, so OnTouchUp can toggle that card's
			// selection.
			btn._obj = stGetPlayer;

			stGetPlayer._goHideCard = GameObject.Find(stGetPlayer._goCard.transform.name + "/HideCard");
			stGetPlayer._goPlayerCard = GameObject.Find(stGetPlayer._goCard.transform.name + "/PlayerCard");
			stGetPlayer._bSelect = false;
			stGetPlayer._bFilter = false;

			string strFront = stGetPlayer._goCard.transform.name + "/PlayerCard/PlayerFront";
			AMiscGame.SetTradeCardFront(strFront, stGetPlayer._stPlayer, false);
			AMiscGame.SetCardFrontSelect(strFront, false, false);

			// The nickname line on the card front is left empty.
			string strPlayerPackItemName = string.Empty;
			AMisc.SetTextDynamic(strFront + "/Top/dfontNickname", strPlayerPackItemName);
			
			// Effect path: the cover and card are shown, and OnCompleteCardEffectStep1 starts the
			// grade effect chain, which ends by calling GetPlayer. Plain path: the card slides to
			// the centre and OnCompleteNoneCardEffect calls GetPlayer.
			if(true == _bGetCardEffectShow)
			{
				stGetPlayer._goHideCard.SetActive(true);
				stGetPlayer._goPlayerCard.SetActive(true);
			
				_stGetCard = stGetPlayer;
				OnCompleteCardEffectStep1();
			}
			else
			{
				stGetPlayer._goHideCard.SetActive(false);
				stGetPlayer._goPlayerCard.SetActive(true);

				iTween.MoveTo(stGetPlayer._goCard, iTween.Hash(
													"x", 0
													, "y", 5
													, "z", -50
													, "islocal", true
													, "easeType", iTween.EaseType.easeOutQuart
													, "time", 0.5f
													, "oncompletetarget", gameObject
													, "oncomplete", "OnCompleteNoneCardEffect"));
			}

			// The player joins the team list at reveal time; only the release path in
			// OnCompleteRemoveStart takes it out again.
			_listGetPlayer.Add(stGetPlayer);

			SharedData.stTeamInfo.listPlayer.Add(stGetPlayer._stPlayer);
		}
		else
		{
			// Queue empty: judges the last card against the filter and schedules the release of
			// all filtered cards, which in turn opens input.
			EnumerateCardAddFilter(true);

			float fDelay = 0.1f;
			// All but the last filter button slide off to x 1000 without a callback; the last one
			// starts after them and hides every button when it is done.
			for(int i = 0; i < _listFilter.Count - 1; ++i)
			{
				iTween.MoveTo(_listFilter[i].gameObject, iTween.Hash(
																	"x", 1000
					                                                , "islocal", true
		                                                            , "easeType", iTween.EaseType.easeOutQuart
					                                                , "delay", fDelay
		                                                            , "time", 0.4f));

				fDelay += 0.1f;
			}

			iTween.MoveTo(_listFilter[_listFilter.Count - 1].gameObject, iTween.Hash(
																					"x", 1000
					                                                                , "islocal", true
		                                                                            , "easeType", iTween.EaseType.easeOutQuart
					                                                                , "delay", fDelay
		                                                                            , "time", 0.4f
																					, "oncompletetarget", gameObject
																					, "oncomplete", "OnCompleteButtonFilter"));
		}

		// With the default -1, the remaining count shows buy count minus revealed cards.
		ShowCardSlot();
	}

	/// <summary>
	/// Deactivates every filter button once the last one has slid off.
	/// </summary>
	private void OnCompleteButtonFilter()
	{
		for(int i = 0; i < _listFilter.Count; ++i)
		{
			_listFilter[i].gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// First reveal step for _stGetCard: clears effect objects left from the previous card, spawns
	/// the grade effects, and schedules step 2 after 0.2 s.
	/// </summary>
	private void OnCompleteCardEffectStep1()
	{
		if(null != _goCardEffect)
		{
			Destroy(_goCardEffect);
			_goCardEffect = null;
		}
		if(null != _goCardEffectEx)
		{
			Destroy(_goCardEffectEx);
			_goCardEffectEx = null;
		}
		if(null != _goCardBackEffect)
		{
			Destroy(_goCardBackEffect);
			_goCardBackEffect = null;
		}

		// level 1 ~ 9		
		switch(_stGetCard._stPlayer.ePlayerCardGrade)
		{
		// These two grades spawn nothing and schedule no further callback from here.
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
		case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
			break;
			
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
			// Star-player cards get front, star and back effects; the front effect's particles are
			// moved to the Popup layer.
			_goCardEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/allstar_front")));
			T3BaseObject.SetParent(_goCardEffect, _goInvenCards, new Vector3(0, 5, -100));
			ParticleSystem[] listAllStartFront = _goCardEffect.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < listAllStartFront.Length; ++i)
			{
				listAllStartFront[i].gameObject.layer = LayerMask.NameToLayer("Popup");
			}
			
			_goCardEffectEx = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/allstar_star")));
			T3BaseObject.SetParent(_goCardEffectEx, _goInvenCards, new Vector3(0, 0, 0));
			
			_goCardBackEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/allstar_back")));
			T3BaseObject.SetParent(_goCardBackEffect, _goInvenCards, new Vector3(0, 5, -50));
			
			iTween.UpdateTime(gameObject, iTween.Hash(
													"time", 0.2f
													, "oncompletetarget", gameObject
													, "oncomplete", "OnCompleteCardEffectStep2"));
			break;
			
		// For other grades, the level (or iTestEffect) picks prefabs by a two-digit name: level 7
		// loads 07Front and 07Back, and any level under 6 uses the 05 pair.
		default:
			int iVal = 0;
			if(0 != iTestEffect)
			{
				iVal = iTestEffect;
			}
			else
			{
				iVal = _stGetCard._stPlayer.iMaxCostLevel;
			}
			
			if(6 <= iVal)
			{
				_goCardEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/{0:00}Front", iVal)));
			}
			else
			{
				_goCardEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/05Front")));
			}
			T3BaseObject.SetParent(_goCardEffect, _goInvenCards, new Vector3(0, 5, -100));
			ParticleSystem[] listFront = _goCardEffect.GetComponentsInChildren<ParticleSystem>();
			for(int i = 0; i < listFront.Length; ++i)
			{
				listFront[i].gameObject.layer = LayerMask.NameToLayer("Popup");
			}
			
			if(6 <= iVal)
			{
				_goCardBackEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/{0:00}Back", iVal)));
			}
			else
			{
				_goCardBackEffect = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardopen/05Back")));
			}
			T3BaseObject.SetParent(_goCardBackEffect, _goInvenCards, new Vector3(0, 5, -50));
			
			iTween.UpdateTime(gameObject, iTween.Hash(
													"time", 0.2f
													, "oncompletetarget", gameObject
													, "oncomplete", "OnCompleteCardEffectStep2"));
			
			// The grade sound uses the same level value.
			ASound.PlayGradeCard(iVal);
			break;
		}
	}

	/// <summary>
	/// Advances the opening stages on timers, applies the deferred cover hide during reveals, and
	/// clamps the card container while _bLimitCardMove is set.
	/// </summary>
	public override void Update()
	{
		switch(_iPlayerCardStep)
		{
		case 10:
			// Frame time adds up until it reaches the wait; the next CardOpen call resets the tick
			// and changes the stage, so each call happens once.
			_fTimeTick += Time.deltaTime;
			if(_fTimeTickUpdate <= _fTimeTick)
			{
				CardOpen2();
			}
			break;
			
		case 20:
			_fTimeTick += Time.deltaTime;
			if(_fTimeTickUpdate <= _fTimeTick)
			{
				CardOpen3();
			}
			break;
			
		case 30:
			_fTimeTick += Time.deltaTime;
			if(_fTimeTickUpdate <= _fTimeTick)
			{
				CardOpen4();
			}
			break;

        	case 40:
			// _stGetCard is read directly here, so _bHide is only set in step 2 while a card is
			// under reveal and is cleared in step 3.
			if(true == _bHide)
			{
				_bHide = false;

				_sprHide = _stGetCard._goHideCard.GetComponent<exSprite>();
				_sprHide.color = new Color(_sprHide.color.r, _sprHide.color.g, _sprHide.color.b, 0);
				_sprHide.Commit();
			}
			break;
		}

        if(_bLimitCardMove)
        {
            // minX = -550 + count * 150, made negative when positive, and x stays within [minX,
            // -minX]. For example, 2 cards give -250, so x stays between -250 and 250; 5 cards
            // give 200, flipped to -200.
            float minX = -550 + _listGetPlayer.Count * (iCardWidth/2);
            if(0 < minX)
				minX *= -1f;

            if(_goInvenCards.transform.localPosition.x < minX)
            {
                _goInvenCards.transform.localPosition = new Vector3(minX // 카드가 움직이지 못하도록
			                                                        , _goInvenCards.transform.localPosition.y
			                                                        , _goInvenCards.transform.localPosition.z);
            }
            else
            {
                // The upper bound mirrors the lower one.
                float maxX = minX * -1f;
                if(_goInvenCards.transform.localPosition.x > maxX)
                {
                    _goInvenCards.transform.localPosition = new Vector3(maxX // 카드가 움직이지 못하도록
					                                                    , _goInvenCards.transform.localPosition.y
					                                                    , _goInvenCards.transform.localPosition.z);
                }
            }
        }
	}

	// level 1 ~ 9		
	void OnCompleteCardEffectStep2()
	{
		// Step 2 makes the cover transparent and schedules by grade and level. Star players wait
		// 2.7 s, then shake. Level 6 waits 1.6 s and levels outside 6 to 9 wait 1.3 s before step
		// 3. Level 7 waits 0.2 s and levels 8 and 9 wait 0.5 s before shaking.
		_sprHide = _stGetCard._goHideCard.GetComponent<exSprite>();
		_sprHide.color = new Color(_sprHide.color.r, _sprHide.color.g, _sprHide.color.b, 0);
		_sprHide.Commit();

		switch(_stGetCard._stPlayer.ePlayerCardGrade)
		{
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
		case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
			break;
			
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
			iTween.UpdateTime(gameObject, iTween.Hash(
													"time", 2.7f
													, "oncompletetarget", gameObject
													, "oncomplete", "OnCompleteShake1"));
			// Asks Update to repeat the transparency on the next frame; step 3 clears the flag.
			if(null != _stGetCard)
			{
				_bHide = true;
			}
			break;
			
		default:
			int iVal = 0;
			if(0 != iTestEffect)
			{
				iVal = iTestEffect;
			}
			else
			{
				iVal = _stGetCard._stPlayer.iMaxCostLevel;
			}
			
			switch(iVal)
			{
			case 6:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 1.6f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteCardEffectStep3"));
				break;
			case 7:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 0.2f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteShake1"));
				break;
			case 8:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 0.5f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteShake1"));
				break;
			case 9:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 0.5f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteShake1"));
				break;
			default:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 1.3f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteCardEffectStep3"));
				break;
			}
			if(null != _stGetCard)
			{
				_bHide = true;
			}
			break;
		}
	}
	
	// level 7, 8, 9
	void OnCompleteShake1()
	{
		// Shakes the base camera, then calls OnCompleteShake2: star players 50 units for 0.5 s,
		// level 7 20 units for 0.4 s, level 8 50 for 0.4 s, and level 9 50 for 1.0 s. Step 2
		// routes only star players and levels 7 to 9 here.
		switch(_stGetCard._stPlayer.ePlayerCardGrade)
		{
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
		case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
			break;
			
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
			iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash(
																		"x", 50
																		, "y", 50
																		, "easeType", iTween.EaseType.easeOutQuart
																		, "time", 0.5f 
																		, "oncompletetarget", gameObject
																		, "oncomplete", "OnCompleteShake2"));
			break;
			
		default:
			int iVal = 0;
			if(0 != iTestEffect)
			{
				iVal = iTestEffect;
			}
			else
			{
				iVal = _stGetCard._stPlayer.iMaxCostLevel;
			}
			
			switch(iVal)
			{
			case 7:
				iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash(
																			"x", 20
																			, "y", 20
																			, "easeType", iTween.EaseType.easeOutQuart
																			, "time", 0.4f 
																			, "oncompletetarget", gameObject
																			, "oncomplete", "OnCompleteShake2"));
				break;
			case 8:
				iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash(
																			"x", 50
																			, "y", 50
																			, "easeType", iTween.EaseType.easeOutQuart
																			, "time", 0.4f 
																			, "oncompletetarget", gameObject
																			, "oncomplete", "OnCompleteShake2"));
				break;
			case 9:
				iTween.ShakePosition(_cameraDefault.gameObject, iTween.Hash(
																			"x", 50
																			, "y", 50
																			, "easeType", iTween.EaseType.easeOutQuart
																			, "time", 1.0f 
																			, "oncompletetarget", gameObject
																			, "oncomplete", "OnCompleteShake2"));
				break;
			}
			break;
		}
	}
	
	// level 7, 8, 9
	void OnCompleteShake2()
	{
		// Holds the effect before step 3: 3.0 s for star players, and 1.2, 0.9 and 1.3 s for
		// levels 7, 8 and 9. A level 7 reveal therefore takes 0.2 + 0.2 + 0.4 + 1.2 = 2.0 s from
		// step 1.
		switch(_stGetCard._stPlayer.ePlayerCardGrade)
		{
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
		case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
			break;
			
		case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
			iTween.UpdateTime(gameObject, iTween.Hash(
													"time", 3.0f
													, "oncompletetarget", gameObject
													, "oncomplete", "OnCompleteCardEffectStep3"));
			break;
			
		default:
			int iVal = 0;
			if(0 != iTestEffect)
			{
				iVal = iTestEffect;
			}
			else
			{
				iVal = _stGetCard._stPlayer.iMaxCostLevel;
			}
			
			switch(iVal)
			{
			case 7:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 1.2f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteCardEffectStep3"));
				break;
			case 8:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 0.9f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteCardEffectStep3"));						 break;
			case 9:
				iTween.UpdateTime(gameObject, iTween.Hash(
														"time", 1.3f
														, "oncompletetarget", gameObject
														, "oncomplete", "OnCompleteCardEffectStep3"));
				break;
			}
			break;
		}
	}

	/// <summary>
	/// Ends one reveal: uncovers the card, destroys its effects, clears _stGetCard, and calls
	/// GetPlayer for the next card.
	/// </summary>
	void OnCompleteCardEffectStep3()
	{
		if(null != _stGetCard)
		{
			_bHide = false;
			_stGetCard._goHideCard.SetActive(false);
			_stGetCard._goPlayerCard.SetActive(true);
		}

		if(null != _goCardEffectEx)
		{
			Destroy(_goCardEffectEx);
			_goCardEffectEx = null;
		}

		if(null != _goCardEffect)
		{
			Destroy(_goCardEffect);
			_goCardEffect = null;
		}
		
		if(null != _goCardBackEffect)
		{
			Destroy(_goCardBackEffect);
			_goCardBackEffect = null;
		}
		
		_stGetCard = null;
		
		GetPlayer();
	}
	
	/// <summary>
	/// Continuation of the plain slide path.
	/// </summary>
	void OnCompleteNoneCardEffect()
	{
		GetPlayer();
	}

	/// <summary>
	/// Acts only after the reveal phase and while not locked. A touch during a drag cancels it.
	/// Otherwise the board starts a drag at once, while a card press only records the origin so a
	/// later move can turn it into a drag.
	/// </summary>
	public override void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if(true == _bGetCardEffectEnd &&
		   false == _bTouchLock)
		{
			if(true == _bScroll)
			{
				OnCompleteScroll();
			}
			else
			{
				switch(button.iTag)
				{
					case (int)Defines.BUTTON_TAG.E_TAG_CARD_BOARD:
					{
						_bScroll = true;
						_iTag = (int)Defines.BUTTON_TAG.E_TAG_CARD_BOARD;
						_vec2Hit = vec2Hit;
                        _vec2Delay = vec2Hit;
						_vec2Move = Vector2.zero; 
						_vec3Card = _goInvenCards.transform.localPosition;
					}
					break;

					case (int)Defines.BUTTON_TAG.E_TAG_CARD_BUTTON:
					{
						_vec2Hit = vec2Hit;
                        _vec2Delay = vec2Hit;
						_vec2Move = Vector2.zero; 
						_vec3Card = _goInvenCards.transform.localPosition;
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Drags the container sideways by the finger's offset from the origin, and a move over another
	/// button ends the drag. A card press becomes a drag only after more than 20 units of
	/// horizontal travel.
	/// </summary>
	public override void OnTouchMove(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if(true == _bGetCardEffectEnd)
		{
			if(true == _bScroll)
			{
				if(_iTag == button.iTag)
				{					
                    _vec2Delay = vec2Hit;
                    _vec2Move = vec2Hit - _vec2Hit;
					// Only x follows the finger. For example, with the container at x 100, the
					// origin at 300 and the finger at 250, x becomes 50.
					_goInvenCards.transform.localPosition = new Vector3(_vec3Card.x + _vec2Move.x * 1f, _vec3Card.y, _vec3Card.z);	
				}
				else
				{
					OnCompleteScroll();
				}
			}
			else
			{
				switch(button.iTag)
				{
					case (int)Defines.BUTTON_TAG.E_TAG_CARD_BOARD:
					{
						_bScroll = true;
						_iTag = (int)Defines.BUTTON_TAG.E_TAG_CARD_BOARD;

						// A zero origin means no touch-down was recorded or it was reset, so the
						// current point becomes the origin.
						if(Vector2.zero == _vec2Hit)
						{
							_vec2Hit = vec2Hit;
                            _vec2Delay = vec2Hit;
							_vec2Move = Vector2.zero;
							_vec3Card = _goInvenCards.transform.localPosition;
						}
					}
					break;

					case(int)Defines.BUTTON_TAG.E_TAG_CARD_BUTTON:
					{
						if(20 < Mathf.Abs(_vec2Hit.x - vec2Hit.x))
						{
							_bScroll = true;
							_iTag = (int)Defines.BUTTON_TAG.E_TAG_CARD_BUTTON;
						
							if(Vector2.zero == _vec2Hit)
							{
								_vec2Hit = vec2Hit;
                                _vec2Delay = vec2Hit;
								_vec2Move = Vector2.zero; 
								_vec3Card = _goInvenCards.transform.localPosition;
							}
						}
						else
						{
							// Small motion on a card resets the drag state and zeroes _vec2Hit; a
							// following move then measures from zero and, past the threshold,
							// re-seeds the origin.
							OnCompleteScroll();
						}
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Ends drags, and handles card and button presses after the reveal phase and filter buttons
	/// before it.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if(true == _bGetCardEffectEnd)
		{
			if(true == _bScroll)
			{
				if(_iTag == button.iTag)
				{
					// The finger's last step (vec2Hit minus _vec2Delay) is added again as a 0.2 s
					// glide; a last move at 400 and a release at 430 carry the container 30 units
					// further.
					_vec2Move = vec2Hit - _vec2Hit;
	                _goInvenCards.transform.localPosition = new Vector3(_vec3Card.x + _vec2Move.x * 1f, _vec3Card.y, _vec3Card.z);

					iTween.MoveTo(_goInvenCards, iTween.Hash(
					                                      "x", _goInvenCards.transform.localPosition.x + (vec2Hit - _vec2Delay).x * 1f
				                                    	, "islocal", true
				                                    	, "time", 0.2f
						                                , "oncompletetarget", gameObject
						                                , "oncomplete", "OnCompleteScroll"));
				}
				else
				{
					OnCompleteScroll();
				}
			}
			else if(false == _bTouchLock)
			{
				switch(button.iTag)
				{
					case (int)Defines.BUTTON_TAG.E_TAG_CARD_BUTTON:
					{
						// select
						STGetPlayer stGetPlayer = (STGetPlayer)button._obj;
						// Toggles this card's selection; SetButton then switches the action labels
						// between the no-selection and selection texts.
						stGetPlayer._bSelect = !stGetPlayer._bSelect;

						AMiscGame.SetCardFrontSelect(stGetPlayer._goCard.transform.name + "/PlayerCard/PlayerFront", stGetPlayer._bSelect, false);

						OnCompleteScroll();

						SetButton();
					}
					break;

					case (int)Defines.BUTTON_TAG.E_TAG_CARD_BUTTONTRADE:
					{
                        // Remove button. With nothing selected, every card is selected first, so
                        // removal applies to all of them.
                        _bLimitCardMove = false;

                        // remove start
                        int iSelCount = 0;
                        for(int i = 0; i < _listGetPlayer.Count; ++i)
                        {
                            if(_listGetPlayer[i]._bSelect)
                                ++iSelCount;
                        }

                        if(0 == iSelCount)
                        {
                            for(int i = 0; i < _listGetPlayer.Count; ++i)
                                _listGetPlayer[i]._bSelect = true;
                        }

						List<STGetPlayer> list = new List<STGetPlayer>();

						for(int i = 0; i < _listGetPlayer.Count; ++i)
						{
							if(true == _listGetPlayer[i]._bSelect)
								list.Add(_listGetPlayer[i]);
						}

						// Any selected card at iMaxCostLevel 6 or higher asks for confirmation
						// first; the popup's buttons come back here as REMOVEOK and REMOVECANCEL.
						int iHighPlayerCount = 0;
						for(int i = 0; i < list.Count; ++i)
						{
							if(6 <= list[i]._stPlayer.iMaxCostLevel)
								++iHighPlayerCount;
						}

						if(0 < iHighPlayerCount)
						{
							// Replaces any popup still open.
							if(null != _popup)
							{
								_popup.Invisible(null, string.Empty);
								_popup = null;
								SMainMenu._this.ClearPopup();
							}
							
							_popup = T3Popup.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
							
							string strText1 = string.Empty;
							if(true == StringData.dicGameText.ContainsKey(289))
								strText1 = StringData.dicGameText[289].GetDesc();
							string strText2 = string.Empty;
							if(true == StringData.dicGameText.ContainsKey(290))
								strText2 = StringData.dicGameText[290].GetDesc();
							_popup.SetText(strText1, strText2);
							_popup.SetButtonTag((int)Defines.BUTTON_TAG.E_TAG_CARD_REMOVEOK, (int)Defines.BUTTON_TAG.E_TAG_CARD_REMOVECANCEL);
						}
						else
						{
							// The per-card stagger is 1/count, capped at 0.2 s. With 3 cards, the
							// delays are 0.2, 0.4 and 0.6, the last tween ends at 1.1 s, and the
							// release runs at 0.2*3 + 0.2 + 0.5 = 1.3 s. With 10 cards, the last
							// ends at 1.5 s and the release runs at 1.6 s.
							float fDelay = 1.0f / list.Count;
							if(0.2f < fDelay) fDelay = 0.2f;

							for(int i = 0; i < list.Count; ++i)
							{
								// Selected cards fly up to y 550 and shrink to 0.2 before
								// OnCompleteRemoveStart releases them.
								iTween.MoveTo(list[i]._goCard, iTween.Hash(
															  		"x", 0
						                                    		, "y", 550
						                                    		, "islocal", true
										                    		, "easeType", iTween.EaseType.easeOutQuart
						                                    		, "delay", fDelay * i + fDelay
						                                    		, "time", 0.5f));
								
								iTween.ScaleTo(list[i]._goCard, iTween.Hash(
						                              				"x", 0.2f
						                                			, "y", 0.2f
                                                            		, "islocal", true
					                                        		, "easeType", iTween.EaseType.easeOutQuart
						                                    		, "delay", fDelay * i + fDelay
						                                    		, "time", 0.5f));
							}
							
							iTween.UpdateTime(gameObject, iTween.Hash(
					                                    			"time", fDelay * list.Count + fDelay + 0.5f
					                                    			, "oncompletetarget", gameObject
					                                    			, "oncomplete", "OnCompleteRemoveStart"
					                                    			, "oncompleteparams", new object[] { list }));
							// remove end

							_bTouchLock = true;

							// Both action buttons slide out of view until the layout is rebuilt.
							iTween.MoveTo(_goButtonConfirm, iTween.Hash(
										                                    "y", -600
										                                    , "islocal", true
										                                    , "easeType", iTween.EaseType.easeOutQuart
										                                    , "delay", 0.1f
										                                    , "time", 0.4f));

							iTween.MoveTo(_goButtonRemove, iTween.Hash(
					                                            	"y", -600
					                                            	, "islocal", true
					                                            	, "easeType", iTween.EaseType.easeOutQuart
					                                            	, "delay", 0.2f
					                                            	, "time", 0.4f));
						}
					}
					break;

					case (int)Defines.BUTTON_TAG.E_TAG_CARD_REMOVECANCEL:
					{
						// Cancel deselects every card, empties _listRemovePlayer, and closes the
						// popup.
						if(null != _popup)
						{
							for(int i = 0; i < _listGetPlayer.Count; ++i)
							{
								_listGetPlayer[i]._bSelect = false;

								AMiscGame.SetCardFrontSelect(_listGetPlayer[i]._goCard.transform.name + "/PlayerCard/PlayerFront", _listGetPlayer[i]._bSelect, false);
							}
							_listRemovePlayer.Clear();

							_popup.Invisible(null, string.Empty);
							_popup = null;
							SMainMenu._this.ClearPopup();

							SetButton();
						}
					}
					break;

					case (int)Defines.BUTTON_TAG.E_TAG_CARD_REMOVEOK:
					{
						if(null != _popup)
						{
							// Registers SHOPUSEITEMPLAYERCARD_REMOVE as the popup's completion
							// call, then hides and releases the popup.
							_popup.SetComplete(SHOPUSEITEMPLAYERCARD_REMOVE);

							_popup.Invisible(null, string.Empty);
							_popup = null;
							SMainMenu._this.ClearPopup();
						}
					}
					break;
					
					// Confirm button. With no selection, all cards leave downward and the popup
					// closes through OnCompleteConfirm; otherwise only the selected cards leave
					// and the rest are laid out again. Kept cards stay in the team list either
					// way.
					case (int)Defines.BUTTON_TAG.E_TAG_CARD_BUTTONNEXT:
					{
						// select
						int iSelCount = 0;
						for(int i = 0; i < _listGetPlayer.Count; ++i)
						{
							if(true == _listGetPlayer[i]._bSelect)
								++iSelCount;
						}

						if(0 == iSelCount)
						{
							// The stagger is uncapped here: 4 cards give 0.25 s steps and a close
							// after 0.25*4 + 0.25 + 0.5 = 1.75 s.
							float fDelay = 1.0f / _listGetPlayer.Count;

							for(int i = 0; i < _listGetPlayer.Count; ++i)
							{
								iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash(
																		"x", 0
																		, "y", -650
										                                , "islocal", true
										                                , "easeType", iTween.EaseType.easeOutQuart
										                                , "delay", fDelay * i + fDelay
										                                , "time", 0.5f));
								iTween.ScaleTo(_listGetPlayer[i]._goCard, iTween.Hash(
						                              				"x", 0.2f
						                                			, "y", 0.2f
                                                            		, "islocal", true
					                                        		, "easeType", iTween.EaseType.easeOutQuart
						                                    		, "delay", fDelay * i + fDelay
						                                    		, "time", 0.5f));
							}
							
							iTween.UpdateTime(gameObject, iTween.Hash(
				                            							"time", fDelay * _listGetPlayer.Count + fDelay + 0.5f
					                                        			, "oncompletetarget", gameObject
					                                        			, "oncomplete", "OnCompleteConfirm"));
							
							// button
							iTween.MoveTo(_goButtonConfirm, iTween.Hash(
						                            						"y", -600
					                                						, "islocal", true
					                                						, "easeType", iTween.EaseType.easeOutQuart
						                           							, "delay", 0.1f
					                                						, "time", 0.4f));
							
							iTween.MoveTo(_goButtonRemove, iTween.Hash(
						                            						"y", -600
					                                						, "islocal", true
					                                						, "easeType", iTween.EaseType.easeOutQuart
						                            						, "delay", 0.2f
					                                						, "time", 0.4f));
						}
						
						// After the no-selection branch this list is empty, so only the button
						// slide below runs again.
						List<STGetPlayer> list = new List<STGetPlayer>();
						
						for(int i = 0; i < _listGetPlayer.Count; ++i)
						{
							if(true == _listGetPlayer[i]._bSelect)
								list.Add(_listGetPlayer[i]);
						}
						
						if(0 < list.Count)
						{
							float fDelay = 1.0f / list.Count;
							if(0.2f < fDelay) fDelay = 0.2f;

							for(int i = 0; i < list.Count; ++i)
							{
								iTween.MoveTo(list[i]._goCard, iTween.Hash(
																		"x", 0
																		, "y", -650
										                                , "islocal", true
										                                , "easeType", iTween.EaseType.easeOutQuart
										                                , "delay", fDelay * i + fDelay
										                                , "time", 0.5f));
								iTween.ScaleTo(list[i]._goCard, iTween.Hash(
						                              				"x", 0.2f
						                                			, "y", 0.2f
                                                            		, "islocal", true
					                                        		, "easeType", iTween.EaseType.easeOutQuart
						                                    		, "delay", fDelay * i + fDelay
						                                    		, "time", 0.5f));
							}
							
							// After the last tween, OnCompleteConfirmStart drops the listed cards
							// from _listGetPlayer.
							iTween.UpdateTime(gameObject, iTween.Hash(
				                            							"time", fDelay * list.Count + fDelay + 0.5f
					                                        			, "oncompletetarget", gameObject
					                                        			, "oncomplete", "OnCompleteConfirmStart"
					                                        			, "oncompleteparams", new object[] { list }));
							_bTouchLock = true;
						}
						
						// button
						iTween.MoveTo(_goButtonConfirm, iTween.Hash(
						                            						"y", -600
					                                						, "islocal", true
					                                						, "easeType", iTween.EaseType.easeOutQuart
						                           							, "delay", 0.1f
					                                						, "time", 0.4f));
						
						iTween.MoveTo(_goButtonRemove, iTween.Hash(
						                            						"y", -600
					                                						, "islocal", true
					                                						, "easeType", iTween.EaseType.easeOutQuart
						                            						, "delay", 0.2f
					                                						, "time", 0.4f));
					}
					break;
				}
			}
		}
		else
		{
			// Before the reveal phase ends, only the filter buttons respond, and the choice
			// applies to cards judged from then on.
			switch(button.iTag)
			{
				case (int)Defines.BUTTON_TAG.E_TAG_FLITER_ALL:
				case (int)Defines.BUTTON_TAG.E_TAG_FLITER_LVM:
				case (int)Defines.BUTTON_TAG.E_TAG_FLITER_LV8:
				case (int)Defines.BUTTON_TAG.E_TAG_FLITER_LV9:
				{
					for(int i = 0; i < _listFilter.Count; ++i)
					{
						_listFilter[i].SetChecked(false);
					}
					button.SetChecked(true);
					
					// Begin is chosen by tag offset from FLITER_ALL: 0, 4, 5 or 6, so the four
					// buttons pass levels above 0, 4, 5 or 6, up to 10. The four tags have to
					// follow FLITER_ALL in order for the index to stay in range.
					int[] iPoten = new int[4] {0, 4, 5, 6};
					_iFilterPotenBegin = iPoten[button.iTag - (int)Defines.BUTTON_TAG.E_TAG_FLITER_ALL];
					
					_iFilterPotenEnd = 10;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Removal confirmed through the popup: applies the same select-all-if-none rule and fly-up
	/// animation as the remove button, schedules the release in OnCompleteRemoveStart, and locks
	/// touch while the cards leave.
	/// </summary>
	private void SHOPUSEITEMPLAYERCARD_REMOVE()
	{
		int iSelCount = 0;
		for(int i = 0; i < _listGetPlayer.Count; ++i)
		{
			if(true == _listGetPlayer[i]._bSelect)
				++iSelCount;
		}
		
		if(0 == iSelCount)
		{
			for(int i = 0; i < _listGetPlayer.Count; ++i)
				_listGetPlayer[i]._bSelect = true;
		}
		
		List<STGetPlayer> list = new List<STGetPlayer>();

		for(int i = 0; i < _listGetPlayer.Count; ++i)
		{
			if(true == _listGetPlayer[i]._bSelect)
				list.Add(_listGetPlayer[i]);
		}

		if(0 < list.Count)
		{
			float fDelay = 1.0f / list.Count;
			if(0.2f < fDelay) fDelay = 0.2f;
			
			for(int i = 0; i < list.Count; ++i)
			{
				iTween.MoveTo(list[i]._goCard, iTween.Hash(
					"x", 0
					, "y", 550
					, "islocal", true
					, "easeType", iTween.EaseType.easeOutQuart
					, "delay", fDelay * i + fDelay
					, "time", 0.5f));
				
				iTween.ScaleTo(list[i]._goCard, iTween.Hash(
					"x", 0.2f
					, "y", 0.2f
					, "islocal", true
					, "easeType", iTween.EaseType.easeOutQuart
					, "delay", fDelay * i + fDelay
					, "time", 0.5f));
			}
			
			iTween.UpdateTime(gameObject, iTween.Hash(
				"time", fDelay * list.Count + fDelay + 0.5f
				, "oncompletetarget", gameObject
				, "oncomplete", "OnCompleteRemoveStart"
				, "oncompleteparams", new object[] { list }));
			_bTouchLock = true;
		}
		// remove end
		
		iTween.MoveTo(_goButtonConfirm, iTween.Hash(
			"y", -600
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "delay", 0.1f
			, "time", 0.4f));
		
		iTween.MoveTo(_goButtonRemove, iTween.Hash(
			"y", -600
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "delay", 0.2f
			, "time", 0.4f));
	}
	
	/// <summary>
	/// Moves on to the next card.
	/// </summary>
	void OnCompleteSkip()
	{
		GetPlayer();
	}

	/// <summary>
	/// Clears the drag state; _iTag -1 matches no button, so the next touch starts fresh.
	/// </summary>
	void OnCompleteScroll()
	{
		_bScroll = false;
		_iTag = -1;
		_vec2Hit = Vector2.zero;
        _vec2Delay = Vector2.zero;
		_vec2Move = Vector2.zero;
		_vec3Card = Vector3.zero;
	}

	/// <summary>
	/// Destroys every card object, then runs the back action chosen in CardOpen1.
	/// </summary>
	void OnCompleteConfirm()
	{
		for(int i = 0; i < _listGetPlayer.Count; ++i)
			Destroy(_listGetPlayer[i]._goCard);
		_listGetPlayer.Clear();

		_BackAction();
	}
	
	/// <summary>
	/// Sets the delegate that OnCompleteRemoveStart calls for each released player.
	/// </summary>
	public void SetRequestReleasePlayer(RequestReleasePlayer delRequestReleasePlayer)
	{
		_delRequestReleasePlayer = delRequestReleasePlayer;
	}
	
	/// <summary>
	/// obj[0] is the list passed as oncompleteparams. If cards remain, they are recentred and touch
	/// unlocks 1 s later; with none left, the popup exits through the back action.
	/// </summary>
	private void OnCompleteConfirmStart(object[] obj)
	{
		List<STGetPlayer> list = (List<STGetPlayer>)obj[0];
		for(int i = 0; i < list.Count; ++i)
			_listGetPlayer.Remove(list[i]);
		
		if(0 < _listGetPlayer.Count)
		{
			EnumerateCardNoneFilter();
			SetButton();
			
			iTween.UpdateTime(gameObject, iTween.Hash(
				"time", 1.0f
				, "oncompletetarget", gameObject
				, "oncomplete", "OnCompleteConfirmEnd"));
		}
		else
		{
			_BackAction();
		}
	}

	void OnCompleteConfirmEnd()
	{
		_bTouchLock = false;
	}
	
	/// <summary>
	/// Releases each listed player: passes its ID to the delegate, removes it from the team list
	/// and the revealed cards, then destroys the card objects.
	/// </summary>
	void OnCompleteRemoveStart(object[] obj)
	{
		List<STGetPlayer> list = (List<STGetPlayer>)obj[0];
		for(int i = 0; i < list.Count; ++i)
		{
			if(null != _delRequestReleasePlayer)
			{
				_delRequestReleasePlayer((long)list[i]._stPlayer.ui64PlayerID);
			}

			SharedData.stTeamInfo.listPlayer.Remove(list[i]._stPlayer);
			_listGetPlayer.Remove(list[i]);
		}

		for(int i = 0; i < list.Count; ++i)
			Destroy(list[i]._goCard);
		// When the call comes from EnumerateCardAddFilter, this list is _listRemovePlayer itself,
		// so this also empties the pending removals.
		list.Clear();

		// Remaining cards are recentred, the remaining count shows 0, and OnCompleteRemoveEnd
		// opens input 1 s later.
		if(0 < _listGetPlayer.Count)
		{
			EnumerateCardNoneFilter();
			SetButton();
			ShowCardSlot(0);
			
			iTween.UpdateTime(gameObject, iTween.Hash(
				"time", 1.0f
				, "oncompletetarget", gameObject
				, "oncomplete", "OnCompleteRemoveEnd"));
		}
		else
		{
			_BackAction();
		}
	}
	
	/// <summary>
	/// Opens card input for the first time after the reveal phase and turns on the scroll clamp.
	/// </summary>
	void OnCompleteRemoveEnd()
	{
		_bTouchLock = false;
        _bLimitCardMove = true;
        _bGetCardEffectEnd = true;
	}

	/// <summary>
	/// Home exit: asks GlobalHome for player info, deactivates and destroys the popup, and clears
	/// the back action.
	/// </summary>
	private bool OutShopUseItemPlayerCardHome()
	{
		GlobalHome._this.RequestPlayersInfo();

		_bTouchLock = false;
		gameObject.SetActive(false);
		Destroy(gameObject);
		
		SMainMenu._this.SetBackAction(null);
		
		return false;
	}
	
	/// <summary>
	/// Shop exit only requests player info from the shop when one exists; the popup stays open
	/// here, and ResponsePlayersInfo is what closes it.
	/// </summary>
	private bool OutShopUseItemPlayerCardShop()
	{
		// 뒤로가기
		if(null != SShop._this)
			SShop._this.RequestPlayersInfo();

		return false;
	}
	
	/// <summary>
	/// Closes the popup, restores the shop's back action, then runs the stored buy-items delegate
	/// or, without one, calls SShop.BackActionItemPlayerCard.
	/// </summary>
	public void ResponsePlayersInfo()
	{
		_bTouchLock = false;
		gameObject.SetActive(false);
		Destroy(gameObject);

		SMainMenu._this.SetBackAction(new SMainMenu.BackAction(SShop._this.BackAction));
		
		if(null != _delRunResponseBuyItems)
		{
			bool bRet = _delRunResponseBuyItems();
			// A false result ends the first scene of the ShopUseItemLucky object when that object
			// is in the scene.
			if(false == bRet)
			{
				GameObject objSel = GameObject.Find("ShopUseItemLucky");
				if(null != objSel)
				{			
					objSel.GetComponent<ShopUseItemLucky>().E_SCENE_FIRST_END();
				}
			}
		}
		else
		{
			SShop._this.BackActionItemPlayerCard();
		}
	}

	/// <summary>
	/// Places the revealed cards and judges each new one against the filter once. Passing cards
	/// that are not selected are packed from the left, 300 units apart. Failing cards are
	/// pre-selected, queued in _listRemovePlayer, and flown to (0, 400) at scale 0.2. With bEnd
	/// set, no card is packed and the pending removals are scheduled.
	/// </summary>
	private void EnumerateCardAddFilter(bool bEnd)
	{
		float fAniTime = 0.5f;
		// Every card is pushed to world z -390 before any move.
		for(int i = 0; i < _listGetPlayer.Count; ++i)
			_listGetPlayer[i]._goCard.transform.position = new Vector3(_listGetPlayer[i]._goCard.transform.position.x, _listGetPlayer[i]._goCard.transform.position.y, -390);

		// Start x = -300 * (cards - pending removals). With 3 cards, none removed and the last one
		// passing, the start is -900, so the cards sit at -900, -600 and -300 and the arriving
		// card takes 0.
		int iStartPos = 0 - (300 * (_listGetPlayer.Count - _listRemovePlayer.Count));
		if(0 < _listGetPlayer.Count)
		{
			// The last card has not been judged yet and is not in the removal count; if it fails,
			// it takes no slot, so the start moves right by 300, for example to -600.
			if(_iFilterPotenBegin < _listGetPlayer[_listGetPlayer.Count - 1]._stPlayer.iMaxCostLevel && 
			   _listGetPlayer[_listGetPlayer.Count - 1]._stPlayer.iMaxCostLevel <= _iFilterPotenEnd)
			{}
			else
			{
				iStartPos += 300;
			}
		}

		for(int i = 0; i < _listGetPlayer.Count; ++i)
		{
			// _bFilter makes each card judged only on its first pass, so a later filter change
			// does not move it.
			if(false == _listGetPlayer[i]._bFilter)
			{
				_listGetPlayer[i]._bFilter = true;
				
				if(_iFilterPotenBegin < _listGetPlayer[i]._stPlayer.iMaxCostLevel && 
				   _listGetPlayer[i]._stPlayer.iMaxCostLevel <= _iFilterPotenEnd)
				{
					if(false == bEnd)
					{
						// Selected cards keep their place and take no slot.
						if(false == _listGetPlayer[i]._bSelect)
						{
							iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash(
						                        "x", iStartPos
						                        , "islocal", true
					                            , "easeType", iTween.EaseType.easeOutQuart
					                            , "time", fAniTime));

							iStartPos += 300;
						}
					}
				}
				else
				{
                    // A card that is already selected is not added to the removal list again.
                    if(!_listGetPlayer[i]._bSelect)
                    {
                        _listGetPlayer[i]._bSelect = true;
                        AMiscGame.SetCardFrontSelect(_listGetPlayer[i]._goCard.transform.name + "/PlayerCard/PlayerFront", _listGetPlayer[i]._bSelect, false);

                        _listRemovePlayer.Add(_listGetPlayer[i]);
                    }

					iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash(
				                        "x", 0
                                        , "y", 400
		                                , "islocal", true
		                                , "easeType", iTween.EaseType.easeOutQuart
		                                , "time", fAniTime));
                    
					iTween.ScaleTo(_listGetPlayer[i]._goCard, iTween.Hash(
                                            "x", 0.2f
                                            , "y", 0.2f
		                                    , "islocal", true
		                                    , "easeType", iTween.EaseType.easeOutQuart
		                                    , "time", fAniTime));
				}
			}
			else
			{
				if(false == bEnd)
				{
					if(false == _listGetPlayer[i]._bSelect)
					{
						iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash(
					                        "x", iStartPos
					                        , "islocal", true
				                            , "easeType", iTween.EaseType.easeOutQuart
				                            , "time", fAniTime));

						iStartPos += 300;
					}
				}
			}
		}

		// Local z returns to 0; after 0.5 s, OnCompleteRemoveStart receives the _listRemovePlayer
		// object itself, which may be empty.
		if(true == bEnd)
		{
			for(int i = 0; i < _listGetPlayer.Count; ++i)
				_listGetPlayer[i]._goCard.transform.localPosition = new Vector3(_listGetPlayer[i]._goCard.transform.localPosition.x, _listGetPlayer[i]._goCard.transform.localPosition.y, 0);

            iTween.UpdateTime(gameObject, iTween.Hash(
                                                    "time", fAniTime
                                                    , "oncompletetarget", gameObject
                                                    , "oncomplete", "OnCompleteRemoveStart"
                                                    , "oncompleteparams", new object[] { _listRemovePlayer }));
		}

		ShowCardSlot(-1);
	}

	/// <summary>
	/// Centres the remaining cards 300 units apart around x 0 and resets the container; 3 cards go
	/// to -300, 0 and 300. It reads index 0, so callers check for at least one card.
	/// </summary>
	private void EnumerateCardNoneFilter()
	{
		_goInvenCards.transform.localPosition = new Vector3(0, _goInvenCards.transform.localPosition.y, _goInvenCards.transform.localPosition.z);

		for(int i = 0; i < _listGetPlayer.Count; ++i)
			_listGetPlayer[i]._goCard.transform.localPosition = new Vector3(_listGetPlayer[i]._goCard.transform.localPosition.x, _listGetPlayer[i]._goCard.transform.localPosition.y, 0);

		// (count - 1) * -150 in integer arithmetic; 4 cards start at -450.
		float fStartPos = (_listGetPlayer.Count - 1) * -(iCardWidth / 2);
		
		// Only the first card's tween carries the callback that brings the container and buttons
		// into place.
		iTween.MoveTo(_listGetPlayer[0]._goCard, iTween.Hash(
				                                        "x", fStartPos
				                                        , "islocal", true
			                                            , "easeType", iTween.EaseType.easeOutQuart
			                                            , "time", 0.4f
				                                        , "oncompletetarget", gameObject
				                                        , "oncomplete", "EnumerateCardNoneFilterEnd"));

		fStartPos += iCardWidth;

		for(int i = 1; i < _listGetPlayer.Count; ++i)
		{
			iTween.MoveTo(_listGetPlayer[i]._goCard, iTween.Hash(
				                        "x", fStartPos
				                        , "islocal", true
			                            , "easeType", iTween.EaseType.easeOutQuart
			                            , "time", 0.4f));
			
			fStartPos += iCardWidth;
		}

		ShowCardSlot(0);
	}
	
	/// <summary>
	/// Slides the container to y 0 and the count panel and both buttons to y -270, 0.1 s apart,
	/// then turns on the scroll clamp.
	/// </summary>
	private void EnumerateCardNoneFilterEnd()
	{
		iTween.MoveTo(_goInvenCards, iTween.Hash(
			"y", 0
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "time", 0.4f
			, "oncompletetarget", gameObject
			, "oncomplete", "EnumerateCardNoneFilterEnd2"));
		
		iTween.MoveTo(_goBuyCount, iTween.Hash(
			"y", -270
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "time", 0.4f));
		
		iTween.MoveTo(_goButtonConfirm, iTween.Hash(
			"y", -270
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "delay", 0.1f
			, "time", 0.4f));
		
		iTween.MoveTo(_goButtonRemove, iTween.Hash(
			"y", -270
			, "islocal", true
			, "easeType", iTween.EaseType.easeOutQuart
			, "delay", 0.2f
			, "time", 0.4f));
	}
	
	void EnumerateCardNoneFilterEnd2()
	{
        _bLimitCardMove = true;
	}

	/// <summary>
	/// Counts the selected cards to choose the label pair for the two action buttons.
	/// </summary>
	private void SetButton()
	{
		int iSelCount = 0;
		for(int i = 0; i < _listGetPlayer.Count; ++i)
		{
			if(true == _listGetPlayer[i]._bSelect)
				++iSelCount;
		}
		
		if(0 == iSelCount)
		{
			AMiscGame.SetGameText(_dfontConfirmFont, 285); // confirm
			AMiscGame.SetGameText(_dfontRemoveFont, 287); // remove
		}
		else
		{
			AMiscGame.SetGameText(_dfontConfirmFont, 286); // Confirm
			AMiscGame.SetGameText(_dfontRemoveFont, 288); // Remove
		}
	}

	/// <summary>
	/// -1 shows the cards still to reveal, buy count minus revealed: 5 bought and 2 shown give 3.
	/// Any other value shows 0. The slot line is team size minus pending removals over the maximum;
	/// 48 players, 2 pending and a maximum of 50 give 46/50.
	/// </summary>
	private void ShowCardSlot(int iCount = -1)
	{
		if(-1 == iCount)
		{
			AMisc.SetTextDynamic(_dfontBuyCountCard, (_iCardBuyCount - _listGetPlayer.Count).ToString());
		}
		else
		{
			AMisc.SetTextDynamic(_dfontBuyCountCard, "0");
		}
		AMisc.SetTextDynamic(_dfontBuyCountCardSlot, string.Format("{0}/{1}", SharedData.stTeamInfo.listPlayer.Count - _listRemovePlayer.Count, SharedData.stTeamInfo.iMaxPlayerCount));
	}
}
