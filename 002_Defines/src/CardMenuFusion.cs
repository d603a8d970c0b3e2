/*
 * Runs the card power-up menu. It gathers team players that can serve as material for the card
 * being upgraded, pairs them two per row into a shuttled vertical list, and shows the success rate
 * and point costs for the chosen material. SetItemGroupList builds and sorts the candidates and
 * selects the best one. The nested adapter binds each row's two players to a recycled
 * CardMenuPowerupList cell. OnTouchUp changes the selection and slides between the player panel
 * and the item panel. Action draws the material into the power-up panel, Response rebuilds the
 * list and starts a 3.5 second timer, and PowerUpPlayerOut, gated by _bProcessPowerupPlayerOut,
 * blanks the panel again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;

public class CardMenuFusion : CardMenu
{
    /// <summary>
    /// One list row that holds up to two material players. The right slot is null when this row
    /// takes the last player of an odd-sized candidate list. The constructor clears bSelected on
    /// both players, so every rebuild starts with nothing marked. It dereferences the left player
    /// without a check, so callers always pass a non-null left player.
    /// </summary>
    public class STCardMenuFusion
    {
        public Defines.STPlayer _stPlayerLeft  = null;
        public Defines.STPlayer _stPlayerRight = null;

        /// <summary>
        /// Assigned by the adapter's SetCell to the cell script that currently shows this row, so
        /// the row can reach its view.
        /// </summary>
        public CardMenuPowerupList _scrCardMenuPowerupList = null;

        public STCardMenuFusion(Defines.STPlayer stPlayerL, Defines.STPlayer stPlayerR)
        {
            _stPlayerLeft = stPlayerL;
            _stPlayerLeft.bSelected = false;

            _stPlayerRight = stPlayerR;
            if (stPlayerR != null)
                _stPlayerRight.bSelected = false;
        }
    }

    /// <summary>
    /// One row of the PlayerEnchant table read from Lua. The enchant level and player level
    /// together act as the lookup key, and the F-point and D-point fields hold the cost for that
    /// key.
    /// </summary>
    public class STNeedPowerupSheet
    {
        public int _iIndex = 0;
        public int _iEnchantLevel = 0;
        public int _iPlayerLevel = 0;
        public int _iFPointNeed = 0;
        public int _iDPointNeed = 0;

        public STNeedPowerupSheet() { }
    }

    /// <summary>
    /// Adapter for the shuttle list view. It reports five reusable cell views, each 150 wide,
    /// advancing one position per seek. Views are created from the CardMenuPowerupList prefab, and
    /// when a view shuttles in at a data position, that row's players are bound to its buttons.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private List<STCardMenuFusion> _listData = new List<STCardMenuFusion>();
        /// <summary>
        /// Every cell GameObject made by getShuttleView, in creation order. SetData clears this
        /// list but does not destroy the objects.
        /// </summary>
        private List<GameObject> _listGo = new List<GameObject>();
        
        public EfficientAdapter() { }

        public void OnDestroy()
        {
            // SetData stores the caller's list itself, so clearing here also empties
            // CardMenuFusion's _listCardMenuFusion.
            _listData.Clear();
        }

        public void SetData(List<STCardMenuFusion> listData)
        {
            // Keeps the caller's list reference instead of copying it. Later changes
            // CardMenuFusion makes to _listCardMenuFusion therefore show up after
            // notifyDataSetChanged.
            _listData = listData;
            _listGo.Clear();
        }

        public List<STCardMenuFusion> GetData()
        {
            return _listData;
        }

        public List<GameObject> GetGo()
        {
            return _listGo;
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        public override int getShuttleCount()
        {
            return 5;
        }

        public override int getShuttleSeekJump() 
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 150;
        }

        /// <summary>
        /// goProto is passed by ref, so the prefab is loaded from Resources only while the caller's
        /// cached reference is null and is reused after that. Each call instantiates a new cell
        /// named "CMS" plus the shuttle index (index 3 gives "CMS3") and records it in _listGo.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
                goProto 
                    = Resources.Load( "prefab/Card/CardMenuPowerupList" ) as GameObject;


            GameObject go = GameObject.Instantiate( goProto ) as GameObject;
            go.name = "CMS" + iShuttleIdx;
            _listGo.Add( go );

            return go;
        }

        /// <summary>
        /// iPosition is a row index into _listData, not the shuttle slot index. The row is bound
        /// first, then the coroutine yields once. getShuttleOut only yields.
        /// </summary>
        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCell(spriteParent, (STCardMenuFusion)_listData[iPosition]);

            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        /// <summary>
        /// Finds the cell's child buttons by the scene path "&lt;cell name&gt;/l" and "&lt;cell
        /// name&gt;/r", for example "CMS3/l", and stores the left and right players in their _obj.
        /// OnTouchUp casts _obj back to a player in its FUSION_PLAYER_SLOT case. The whole row is
        /// then handed to the cell's CardMenuPowerupList script to draw, and the row keeps a
        /// reference to that script.
        /// </summary>
        private void SetCell(exSpriteBase spriteCell, STCardMenuFusion stData)
        {
            string strNameL = string.Format("{0}/l", spriteCell.name);
            // GameObject.Find returns the first object matching the path, so the lookup depends on
            // the cell name being distinct in the scene.
            T3BaseButton btnL = UnityEngine.GameObject.Find(strNameL).GetComponent<T3BaseButton>();
            if (null != btnL)
            {
                btnL._obj = stData._stPlayerLeft;
            }
            
            string strNameR = string.Format("{0}/r", spriteCell.name);
            T3BaseButton btnR = UnityEngine.GameObject.Find(strNameR).GetComponent<T3BaseButton>();
            if (null != btnR)
            {
                // On the last row of an odd-sized list this stores null, so touching that slot
                // clears the selection.
                btnR._obj = stData._stPlayerRight;
            }
                
            CardMenuPowerupList scr = spriteCell.GetComponent<CardMenuPowerupList>();
            stData._scrCardMenuPowerupList = scr;
            stData._scrCardMenuPowerupList.SetCardMenuPowerupList(stData);
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }


    private Defines.STPlayer    fusionPlayer;

	public GameObject _goPowerUpPlayer = null;
	public GameObject _goPowerUpItem = null;
	public CardMenuFusionItem _scrCardMenuFusionItem = null;

    /// <summary>
    /// Rows shown in the list. This is null until SetItemGroupList first runs, and that method
    /// rebuilds it in place.
    /// </summary>
    private List<STCardMenuFusion> _listCardMenuFusion = null;
    private EfficientAdapter _adapter = null;
    public T3ListViewShuttleVertical _listView = null;
    public T3DynamicFont _dfontFusionNone = null;
    public T3DynamicFont _dfontFusionItemNone = null;
    public T3BaseButton _btnFusionUse = null;

    public exSprite _sprFusionDP = null;
	public T3DynamicFont _dfontFusionDP = null;
	public exSprite _sprFusionFP = null;
	public T3DynamicFont _dfontFusionFP = null;
    public GameObject _goFusionRate = null;
    public T3DynamicFont _dfontFusionRateCard = null;
    public T3DynamicFont _dfontFusionRateItem = null;
    public exSprite _sprFusionRateItemIcon = null;

    public GameObject _goBottom = null;
    public T3BaseButton _btnBottom = null;
    public T3DynamicFont _dfontBottom = null;


    public GameObject       _goCardMenuFusionPowerUpPlayer = null;
    public GameObject       _goCardMenuFusionPowerUpPlayerPlayer = null;

    public T3BaseButton     _btnCardMenuFusion = null;
    public exSprite         _sprCardMenuFusionPlayer = null;
    public exSprite         _sprCardMenuFusionTopNation = null;
    public exSprite         _sprCardMenuFusionTopPosition = null;
    public T3DynamicFont    _dfontCardMenuFusionName = null;
    public exSprite         _sprCardMenuFusionLevel = null;
    public exSprite         _sprCardMenuFusionLevelStar = null;
    public exSprite         _sprCardMenuFusionPotenStar = null;
    public exSprite         _sprCardMenuFusionExp = null;
    public T3DynamicFont    _dfontCardMenuFusionExp = null;
    public exSprite         _sprCardMenuFusionSelect = null;
    public exSprite         _sprCardMenuFusionBottom = null;

    public exSprite         _sprCardMenuFusionEnchant = null;
    public exSprite         _sprCardMenuFusionEnchantLevel = null;

    public T3DynamicFont    _dfontPowerupUpgrade = null;
    public T3DynamicFont    _dfontPowerupEnchantRate = null;
    public T3DynamicFont    _dfontPowerupItemSlot = null;
    public T3DynamicFont    _dfontPowerupItemUse = null;

    public GameObject       _goFusionBonusRate = null;
    public T3DynamicFont    _dfontPowerupEnchantBonusRate = null;
    public T3DynamicFont    _dfontPowerupEnchantBonusBonus = null;

    /// <summary>
    /// _ColorM (dark grey) marks disabled costs and an unselected card. _ColorP (white) marks
    /// active ones. _ColorC is white with zero alpha and hides sprites. _ColorB is the dark grey
    /// for the card's bottom strip.
    /// </summary>
    private Color           _ColorM = new Color(0.1f, 0.1f, 0.1f, 1.0f);
    private Color           _ColorP = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private Color           _ColorC = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    private Color           _ColorB = new Color(0.2f, 0.2f, 0.2f, 1.0f);

    private CardMenuFusionRate   _scrCardMenuFusionRate = null;

    /// <summary>
    /// The material whose rate is shown, which Action passes to PowerUpPlayerIn and GetSelectPlayer
    /// returns. Each rebuild sets it to the first row's left player, and a slot touch replaces it.
    /// </summary>
    private Defines.STPlayer _stPlayerSelect = null;

    /// <summary>
    /// Set while a slot touch is handled. It is cleared at the end of that handler, in Start, and
    /// in SetItemGroupList.
    /// </summary>
    private bool _bTouchLock = false;

    /// <summary>
    /// Bonus effect spawned by PowerUpPlayerOut. It is destroyed on the next MoveIn and in
    /// OnDestroy, and EffectCoroutine also destroys it after its timer.
    /// </summary>
    private GameObject _goEffectBonus = null;
	
	/// <summary>
	/// Gate for the delayed PowerUpPlayerOut. Response sets it before starting the timer, and
	/// MoveIn clears it, so a timer that fires after the menu is re-entered does nothing.
	/// </summary>
	public bool _bProcessPowerupPlayerOut = false;

    private GameObject _objItemBack = null;


    /// <summary>
    /// Cost table keyed by enchant level and player level. It is built once from Lua and then only
    /// read.
    /// </summary>
    private List<STNeedPowerupSheet> _listNeedPowerupSheet = null;

    /// <summary>
    /// Registers this as the static instance and attaches a fresh adapter to the list view before
    /// any data is set. It also loads the cost table. The item slot background is found by a fixed
    /// child path. If that child is missing, _objItemBack stays null and only a log line is
    /// written.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        _this = this;
        _adapter = new EfficientAdapter();
        _listView.SetAdapter( _adapter );

        MakeNeedPowerupSheet();

		_bProcessPowerupPlayerOut = false;

		Transform ItemBack = gameObject.transform.Find("Penel/PowerUp/Rate/Slot/spr");
        if(ItemBack)
        {
            _objItemBack = ItemBack.gameObject;
        }

        if(_objItemBack == null)
        {
            Debug.Log("itemBack is Nothing");
        }
    }

	// Use this for initialization
    public override void Start()
	{
        base.Start();

        // The item sub-panel is initialised here, after the base Start, rather than in Awake.
        _scrCardMenuFusionItem.Init();

		_bTouchLock = false;

        // The style change on the bonus rate label takes effect only after Commit.
        _dfontPowerupEnchantBonusRate._FontStyle = FontStyle.BoldAndItalic;
        _dfontPowerupEnchantBonusRate.Commit();
	}

#region Static

    /// <summary>
    /// Static handle to the live menu. Awake sets it and DeDestroy clears it.
    /// </summary>
    public static CardMenuFusion        _this = null ;

    public static void DeDestroy()
    {
        _this = null;
    }
#endregion Static

    /// <summary>
    /// Besides the base teardown, this removes any bonus effect spawned by PowerUpPlayerOut.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();

        GameObject.DestroyImmediate(_goEffectBonus);
    }

    /// <summary>
    /// Reads PlayerEnchant rows 1 through PlayerEnchant_count from Lua and copies columns 0 to 4
    /// into sheet entries. The work happens only while the list is null, so repeated calls change
    /// nothing. A count of 0 leaves the list empty, and every later lookup then returns zero costs.
    /// The upper bound is fetched from Lua again at each loop test.
    /// </summary>
    private void MakeNeedPowerupSheet()
    {
        if (null == _listNeedPowerupSheet)
        {
            _listNeedPowerupSheet = new List<STNeedPowerupSheet>();

            for (int i = 1 ; i <= T3Lua.GetInt("PlayerEnchant_count") ; i++)
            {
                STNeedPowerupSheet st = new STNeedPowerupSheet();

                st._iIndex = T3Lua.GetInt("PlayerEnchant", i, 0);
                st._iEnchantLevel = T3Lua.GetInt("PlayerEnchant", i, 1);
                st._iPlayerLevel = T3Lua.GetInt("PlayerEnchant", i, 2);
                st._iFPointNeed = T3Lua.GetInt("PlayerEnchant", i, 3);
                st._iDPointNeed = T3Lua.GetInt("PlayerEnchant", i, 4);

                _listNeedPowerupSheet.Add(st);
            }
        }
    }

    /// <summary>
    /// Returns, through the ref parameters, the F-point and D-point costs of the first row whose
    /// enchant level and player level both match. When no row matches, both are set to 0.
    /// SetItemGroupList passes the card's enchant level plus one and its iMaxCostLevel. A card at
    /// enchant 2 with max cost level 7 is therefore looked up as (3, 7).
    /// </summary>
    private void GetNeedPowerupSheet(int iEnchantLevel, int iPlayerLevel, ref int iFPointNeed, ref int iDPointNeed)
    {
        if (null == _listNeedPowerupSheet)
        {
            MakeNeedPowerupSheet();
        }

        // List.Find stops at the first match, so a duplicate key in the Lua table is shadowed by
        // the earlier row.
        STNeedPowerupSheet st = _listNeedPowerupSheet.Find(element => iEnchantLevel == element._iEnchantLevel && iPlayerLevel == element._iPlayerLevel);
        if (null != st)
        {
            iFPointNeed = st._iFPointNeed;
            iDPointNeed = st._iDPointNeed; 
        }
        else
        {
            iFPointNeed = 0;
            iDPointNeed = 0;
        }
    }

    /// <summary>
    /// Returns the menu to the player panel on every entry. It clears the item group selection,
    /// cancels any pending PowerUpPlayerOut through the flag, removes a leftover bonus effect,
    /// places the player panel at x 0 and the item panel aside at x 500, and sets the bottom button
    /// to open items. The bonus label uses integer division by 100, so an iBonusEnchant of 1250
    /// shows "+12%".
    /// </summary>
    public override void MoveIn(Defines.STPlayer stPlayer)
    {
        base.MoveIn(stPlayer);

        _scrCardMenuFusionItem.ItemGroupListSelect(null);

		_bProcessPowerupPlayerOut = false;

        // The bool cast uses Unity's existence test, so an effect that EffectCoroutine already
        // destroyed is skipped here.
        if ((bool)_goEffectBonus)
            GameObject.DestroyImmediate(_goEffectBonus);

        _btnBottom.iTag = (int)CARDMENU_BTN.POWERUP_ITEM;
        _goPowerUpPlayer.transform.localPosition = new Vector3(   0.0f, _goPowerUpPlayer.transform.localPosition.y, _goPowerUpPlayer.transform.localPosition.z);
       _goPowerUpItem.transform.localPosition   = new Vector3( 500.0f, _goPowerUpItem.transform.localPosition.y  , _goPowerUpItem.transform.localPosition.z);
        
        AMisc.SetTextDynamic(_dfontBottom, StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 14)));

        AMiscGame.SetGameText(_dfontTab1, 399);
        AMiscGame.SetGameText(_dfontTab2, 400);

        AMiscGame.SetGameText(_dfontPowerupUpgrade, 384);
        AMiscGame.SetGameText(_dfontPowerupEnchantRate, 385);
        AMiscGame.SetGameText(_dfontPowerupItemSlot, 386);
        AMiscGame.SetGameText(_dfontPowerupItemUse, 391);

        AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", stPlayer.iBonusEnchant / 100));
    }

    /// <summary>
    /// Slides the bottom button back to y 0 over 0.2 s after a 0.1 s delay and resets its label and
    /// tag to open the item panel.
    /// </summary>
    private void MoveInTweenEnd()
    {
        iTween.MoveTo(_btnBottom.gameObject, iTween.Hash("y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.2f));

        AMisc.SetTextDynamic(_dfontBottom, StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 14)));
        _btnBottom.iTag = (int)CARDMENU_BTN.POWERUP_ITEM;
    }

    /// <summary>
    /// After the base class move-out, the bottom button slides down to y -60 with the same timing
    /// used to bring it back.
    /// </summary>
    public override void MoveOut()
    {
        base.MoveOut();
        
        iTween.MoveTo(_btnBottom.gameObject, iTween.Hash("y", -60.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.2f));
    }

    /// <summary>
    /// Dispatches on the button's iTag. The bottom button's tag flips between POWERUP_ITEM and
    /// POWERUP_ITEM_BACK, so one button both opens and closes the item panel.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch ((CARDMENU_BTN)button.iTag)
        {
        case CARDMENU_BTN.FUSION_PLAYER_SLOT:
            if (!_bTouchLock)
            {
                _bTouchLock = true;

                // _obj holds the player that SetCell stored. A null here, from the empty right
                // slot of an odd last row, leaves _stPlayerSelect null and skips the redraw.
                _stPlayerSelect = (Defines.STPlayer)button._obj;
                if (null != _stPlayerSelect)
                {
                    // Shows the fRate computed in SetItemGroupList. It also brings both rate
                    // panels back on screen after Response moved them to y 800.
                    AMisc.SetTextDynamic(_dfontFusionRateCard, string.Format("{0}%", _stPlayerSelect.fRate));
                    _goFusionRate.transform.localPosition = new Vector3(_goFusionRate.transform.localPosition.x, -50.0f, _goFusionRate.transform.localPosition.z);

                    _goFusionBonusRate.transform.localPosition = new Vector3(_goFusionBonusRate.transform.localPosition.x, 170.0f, _goFusionBonusRate.transform.localPosition.z);


                    // Players are matched by ID, so only the slot or slots whose ID equals the
                    // chosen one stay marked. Every other slot, including the one marked during
                    // the rebuild, is cleared.
                    for (int i = 0; i < _listCardMenuFusion.Count; i++)
                    {
                        if (_listCardMenuFusion[i]._stPlayerLeft.ui64PlayerID == _stPlayerSelect.ui64PlayerID)
                            _listCardMenuFusion[i]._stPlayerLeft.bSelected = true;
                        else
                            _listCardMenuFusion[i]._stPlayerLeft.bSelected = false;

                        if (_listCardMenuFusion[i]._stPlayerRight != null)
                        {
                            if (_listCardMenuFusion[i]._stPlayerRight.ui64PlayerID == _stPlayerSelect.ui64PlayerID)
                                _listCardMenuFusion[i]._stPlayerRight.bSelected = true;
                            else
                                _listCardMenuFusion[i]._stPlayerRight.bSelected = false;
                        }
                    }

                    // The same list reference is rebound and the visible cells are refreshed so
                    // the selection marks redraw.
                    _adapter.SetData(_listCardMenuFusion);
                    _adapter.notifyDataSetChanged(false);
                }

                _bTouchLock = false;
            }
            break;

        // Opens the item list. The player panel slides to x 500 and the item panel to x 50, and
        // the bottom button's label and tag switch to the back action.
        case CARDMENU_BTN.POWERUP_ITEM:
            _scrCardMenuFusionItem.SetItemGroupList();

            AMisc.SetTextDynamic(_dfontBottom, StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 15)));    
            _btnBottom.iTag = (int)CARDMENU_BTN.POWERUP_ITEM_BACK;

            iTween.MoveTo(_goPowerUpPlayer, iTween.Hash("x", 500.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
            iTween.MoveTo(_goPowerUpItem, iTween.Hash("x", 50.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
            iTween.MoveTo(_btnBottom.gameObject, iTween.Hash("y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.2f));
            break;

        // Reverses POWERUP_ITEM: the panels return to x 0 and x 500, and the button goes back to
        // opening items.
        case CARDMENU_BTN.POWERUP_ITEM_BACK:
            AMisc.SetTextDynamic(_dfontBottom, StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 14)));   
            _btnBottom.iTag = (int)CARDMENU_BTN.POWERUP_ITEM;

            iTween.MoveTo(_goPowerUpPlayer, iTween.Hash("x", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
            iTween.MoveTo(_goPowerUpItem, iTween.Hash("x", 500.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
            iTween.MoveTo(_btnBottom.gameObject, iTween.Hash("y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.2f));
            break;

        case CARDMENU_BTN.POWERUPITEM_CHANGE:
            Defines.STItemGroupList listGroup = (Defines.STItemGroupList)button._obj;
            if (null != listGroup)
            {
            }
            break;

        // If an item group is already selected, this only deselects it. Otherwise it behaves
        // exactly like POWERUP_ITEM.
        case CARDMENU_BTN.POWERUP_ITEM_OPEN:
            if (null != _scrCardMenuFusionItem._stItemGroupListSelect)
            {
                _scrCardMenuFusionItem.ItemGroupListSelect(null);
            }
            else
            {
                _scrCardMenuFusionItem.SetItemGroupList();

                AMisc.SetTextDynamic(_dfontBottom, StringData.GetStringFromGameText(T3Lua.GetString("SCARD", 15)));    
                _btnBottom.iTag = (int)CARDMENU_BTN.POWERUP_ITEM_BACK;

                iTween.MoveTo(_goPowerUpPlayer, iTween.Hash("x", 500.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
                iTween.MoveTo(_goPowerUpItem, iTween.Hash("x", 50.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f));
                iTween.MoveTo(_btnBottom.gameObject, iTween.Hash("y", 0.0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.2f));
            }
            break;
        }
    }

    /// <summary>
    /// Refreshes the card rate label from the current selection, showing "0%" when nothing is
    /// selected.
    /// </summary>
    public void SetRate()
    {
        if (null != _stPlayerSelect)
        {
            AMisc.SetTextDynamic(_dfontFusionRateCard, string.Format("{0}%", _stPlayerSelect.fRate));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontFusionRateCard, "0%");
        }
    }

    /// <summary>
    /// Draws the selected material into the power-up panel. When nothing is selected,
    /// PowerUpPlayerIn does nothing.
    /// </summary>
    public override void Action()
    {
        PowerUpPlayerIn(_stPlayerSelect);
    }

    /// <summary>
    /// Rebuilds the candidate list, then uses iTween.UpdateTime on this object as a 3.5 second
    /// timer whose completion calls PowerUpPlayerOut by name. The flag is set so that call proceeds
    /// unless MoveIn clears it first. The rate panels are then moved off screen to y 800, and the
    /// item selection is cleared.
    /// </summary>
    public override void Response()
    {
        SetItemGroupList();

        iTween.UpdateTime(gameObject, iTween.Hash("time", 3.5f, "oncompletetarget", gameObject, "oncomplete", "PowerUpPlayerOut"));

		_bProcessPowerupPlayerOut = true;

        _goFusionRate.transform.localPosition = new Vector3(_goFusionRate.transform.localPosition.x, 800.0f, _goFusionRate.transform.localPosition.z);
        _goFusionBonusRate.transform.localPosition = new Vector3(_goFusionBonusRate.transform.localPosition.x, 800.0f, _goFusionBonusRate.transform.localPosition.z);

        _scrCardMenuFusionItem.ItemGroupListSelect(null);
    }

    /// <summary>
    /// Rebuilds the material candidates for the base class card _stPlayer. Candidates are team
    /// players other than that card whose formation index is 100 for all three lineups, and that
    /// share its license number or its max cost level. Each candidate gets an fRate, the list is
    /// sorted by it, and the players are paired into rows. The first row's left player becomes the
    /// selection, and the costs for the next enchant level are shown.
    /// </summary>
    public override void SetItemGroupList()
    {
        _bTouchLock = false;
		
		if( null != SCard._this )
		{
			// Also updates the card screen's team size label, but only while that screen exists.
			AMisc.SetTextDynamic(SCard._this._dfontPlayerCount, string.Format("{0}", SharedData.stTeamInfo.listPlayer.Count));
		}

        AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", _stPlayer.iBonusEnchant / 100));

        if (null == _listCardMenuFusion)
            _listCardMenuFusion = new List<STCardMenuFusion>();
        // Cleared in place rather than replaced, because the adapter holds this same reference.
        _listCardMenuFusion.Clear();


        List<Defines.STPlayer> listTemp = SharedData.stTeamInfo.listPlayer.Where(row => row.ui64PlayerID != _stPlayer.ui64PlayerID
                                                                                                                                     && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST)
                                                                                                                                     && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND)
                                                                                                                                     && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();

        // A candidate qualifies if either condition holds, so a player with a different license
        // but the same max cost level is included.
        listTemp = listTemp.Where(row => row.iLicenseNumber == _stPlayer.iLicenseNumber || (row.iMaxCostLevel == _stPlayer.iMaxCostLevel )).ToList();

        if (null == _scrCardMenuFusionRate)
        {
            _scrCardMenuFusionRate = new CardMenuFusionRate();
        }
        
        for (int i = 0 ; i < listTemp.Count ; i++)
        {
            // Same license always gives 100. Otherwise the rate comes from CardMenuFusionRate
            // using the card's max cost level, its next enchant level and the material's enchant
            // level, with rare and starplayer-rare materials counted as level 6. For example, a
            // card at enchant 2 and a normal material at enchant 4 give GetFusionRate(max, 3, 4).
            // A rare material gives GetFusionRate(max, 3, 6).
            if (listTemp[i].iLicenseNumber == _stPlayer.iLicenseNumber)
            {
                listTemp[i].fRate = 100.0f;
            }
            else
            {
                int iLeftLevel = _stPlayer.iEnchantLevel + 1;
                int iRightLevel = listTemp[i].iEnchantLevel;
                switch (listTemp[i].ePlayerCardGrade)
                {
                case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                    iRightLevel = 6;
                    break;
                }
                listTemp[i].fRate = _scrCardMenuFusionRate.GetFusionRate(_stPlayer.iMaxCostLevel, iLeftLevel, iRightLevel);
            }
        }

        // 성공률에 따른 정렬

        listTemp.Sort((a, b) => ( b.fRate.CompareTo(a.fRate)));

        int iCount = listTemp.Count();
        int i2 = 0;
        // Takes candidates two at a time and puts the last one alone when the count is odd. Five
        // candidates give rows (0,1), (2,3) and (4,null). Arguments are evaluated left to right,
        // so the left slot always holds the higher-or-equal rate.
        while( i2 < iCount )
        {
            if( (iCount - i2) == 1 )
            {
                _listCardMenuFusion.Add(new STCardMenuFusion(listTemp[i2++], null));   
            }
            else
            {
                _listCardMenuFusion.Add(new STCardMenuFusion(listTemp[i2++], listTemp[i2++]));
            }
        }


        // With no candidates, the use button is checked, made non-collidable and greyed. Game
        // texts 403 to 406 are joined on four lines when text 403 exists, and the cost and rate
        // labels are zeroed in the dark colour.
        if (0 == _listCardMenuFusion.Count())
        {
            // 강화 사용 안됨
            _btnFusionUse.SetChecked(true);
            _btnFusionUse.SetCollide(false);
            _btnFusionUse.SetImage("Images/Card/card_growth_stat_m", "Images/Card/card_growth_stat_m", string.Empty);

            if (StringData.dicGameText.ContainsKey(403))
            {
                AMisc.SetTextDynamic(_dfontFusionNone, string.Format("{0}\n{1}\n{2}\n{3}", StringData.dicGameText[403].GetDesc()
                    , StringData.dicGameText[404].GetDesc(), StringData.dicGameText[405].GetDesc(), StringData.dicGameText[406].GetDesc()));
            }

            AMisc.SetTextDynamic(_dfontFusionItemNone, string.Empty);

            // 아이템 Reset
            AMisc.SetTextDynamic(_dfontFusionDP, "0", _ColorM);
            AMisc.SetTextDynamic(_dfontFusionFP, "0", _ColorM);
            AMisc.SetTextDynamic(_dfontFusionRateCard, "0%");
            AMisc.SetTextDynamic(_dfontFusionRateItem, "+0%");
			
			_sprFusionDP.color = _ColorM;
			_sprFusionDP.Commit();
			_sprFusionFP.color = _ColorM;
			_sprFusionFP.Commit();
        }
        else
        {
            // 강화 사용
            _btnFusionUse.SetChecked(false);
            _btnFusionUse.SetCollide(true);
            _btnFusionUse.SetImage("Images/Card/card_growth_stat_n", "Images/Card/card_growth_stat_p", string.Empty);
            AMisc.SetTextDynamic(_dfontFusionNone, string.Empty);

            AMisc.SetTextDynamic(_dfontFusionItemNone, string.Empty);

            // Because the list is sorted by descending rate, the default selection is the best
            // available candidate.
            _stPlayerSelect = _listCardMenuFusion[0]._stPlayerLeft;
            _stPlayerSelect.bSelected = true;

            AMisc.SetTextDynamic(_dfontFusionRateCard, string.Format("{0}%", _stPlayerSelect.fRate));
            AMisc.SetTextDynamic(_dfontFusionRateItem, "+0%");

            int iFPointNeed = 0;
            int iDPointNeed = 0;
            // Format "n0" adds group separators and drops decimals, so 12500 shows as "12,500"
            // under an English culture.
            GetNeedPowerupSheet(_stPlayer.iEnchantLevel + 1, _stPlayer.iMaxCostLevel, ref iFPointNeed, ref iDPointNeed);
            AMisc.SetTextDynamic(_dfontFusionDP, iDPointNeed.ToString("n0"), _ColorP);
            AMisc.SetTextDynamic(_dfontFusionFP, iFPointNeed.ToString("n0"), _ColorP);
			
			_sprFusionDP.color = _ColorP;
			_sprFusionDP.Commit();
			_sprFusionFP.color = _ColorP;
			_sprFusionFP.Commit();
        }

        _adapter.SetData(_listCardMenuFusion);
        // A full rebuild passes true here, while the slot-touch handler passes false after a
        // selection change only.
        _adapter.notifyDataSetChanged(true);
    }

    public Defines.STPlayer GetSelectPlayer()
    {
        return _stPlayerSelect;
    }

    /// <summary>
    /// Returns the first inventory entry of the selected item group. It returns null when no group
    /// is selected or the group is empty.
    /// </summary>
    public Defines.STInven GetSelectInven()
    {
        if (null != _scrCardMenuFusionItem._stItemGroupListSelect && 0 < _scrCardMenuFusionItem._stItemGroupListSelect._listInven.Count)
            return _scrCardMenuFusionItem._stItemGroupListSelect._listInven[0];
        return null;
    }


    /// <summary>
    /// Draws the material card into the power-up panel and moves it on screen to (0, 0). Rare and
    /// starplayer-rare cards share one background. Starplayer cards use their own background and
    /// badge. Other cards use card_front_bg followed by the max cost level when it is 6 or more (8
    /// gives card_front_bg8), and card_front_bg5 below that. An enchant badge appears only when the
    /// enchant level is above 0; otherwise the badge sprites get the transparent texture.
    /// </summary>
    private void PowerUpPlayerIn(Defines.STPlayer stPlayer)
    {
        if (null != stPlayer)
        {
            AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", stPlayer.iBonusEnchant / 100));

            _goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 0.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);

            switch (stPlayer.ePlayerCardGrade)
            {
                case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                    _btnCardMenuFusion.SetImage("Images/Card/card_front_bg_rare", "Images/Card/card_front_bg_rare", string.Empty);
                    break;

                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
                    _btnCardMenuFusion.SetImage("Images/Card/card_front_bstar", "Images/Card/card_front_bstar", string.Empty);
                    if (0 < stPlayer.iEnchantLevel)
                    {
                        AMisc.SetImage(_sprCardMenuFusionEnchant, "Images/Card/card_enchant_bg_starplayer", false);
                        AMisc.SetImage(_sprCardMenuFusionEnchantLevel, string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);
                    }
                    else
                    {
                        AMisc.SetImage(_sprCardMenuFusionEnchant, AMiscGame._texTrans, false);
                        AMisc.SetImage(_sprCardMenuFusionEnchantLevel, AMiscGame._texTrans, false);
                    }
                    break;

                default:
                    if (6 <= stPlayer.iMaxCostLevel)
                    {
                        string strImage = string.Format("Images/Card/card_front_bg{0}", stPlayer.iMaxCostLevel);
                        _btnCardMenuFusion.SetImage(strImage, strImage, string.Empty);
                    }
                    else
                    {
                        _btnCardMenuFusion.SetImage("Images/Card/card_front_bg5", "Images/Card/card_front_bg5", string.Empty);
                    }


                    if (0 < stPlayer.iEnchantLevel)
                    {
                        AMisc.SetImage(_sprCardMenuFusionEnchant, "Images/Card/card_enchant_bg", false);
                        AMisc.SetImage(_sprCardMenuFusionEnchantLevel, string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);
                    }
                    else
                    {
                        AMisc.SetImage(_sprCardMenuFusionEnchant, AMiscGame._texTrans, false);
                        AMisc.SetImage(_sprCardMenuFusionEnchantLevel, AMiscGame._texTrans, false);
                    }
                    break;
            }

            AMisc.SetPhotoByWeb(_sprCardMenuFusionPlayer.gameObject, "rs" + stPlayer.iResID);
            AMiscGame.SetNation(_sprCardMenuFusionTopNation, stPlayer);
            AMisc.SetImage(_sprCardMenuFusionTopPosition, string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()), false);
            AMisc.SetTextDynamic(_dfontCardMenuFusionName, stPlayer.GetPlayerName());
            // The level image name is zero-padded, so cost level 7 gives card_level07. The star
            // clips use level times 10 against the fixed 100 height value, so level 7 gives 70.
            AMisc.SetImage(_sprCardMenuFusionLevel, string.Format("Images/Card/card_level{0:00}", stPlayer.iCostLevel), false);
            AMisc.SetClip(_sprCardMenuFusionLevelStar, new Vector2(274.0f, 30.0f), new Vector2((stPlayer.iCostLevel * 100.0f) / 10.0f, 100.0f), false);
            AMisc.SetClip(_sprCardMenuFusionPotenStar, new Vector2(274.0f, 30.0f), new Vector2((stPlayer.iMaxCostLevel * 100.0f) / 10.0f, 100.0f), false);
            // GetLevelExp is treated as a fraction. A value of 0.456 clips at 45.6 and the label
            // truncates it to "45%".
            float fExp = stPlayer.GetLevelExp();
            AMisc.SetClip(_sprCardMenuFusionExp, new Vector2(105.0f, 5.0f), new Vector2(fExp * 100, 100.0f), false);
            AMisc.SetTextDynamic(_dfontCardMenuFusionExp, string.Format("{0}%", (int)(fExp * 100)));

            if (stPlayer.bSelected)
                _sprCardMenuFusionSelect.color = _ColorP;
            else
                _sprCardMenuFusionSelect.color = _ColorM;
            _sprCardMenuFusionSelect.Commit();

            _btnCardMenuFusion.SetCollide(true);

            _sprCardMenuFusionBottom.color = _ColorB;
            _sprCardMenuFusionBottom.Commit();
        }
    }

    /// <summary>
    /// Runs from Response's timer and returns at once unless the flag is still set. It blanks every
    /// part of the power-up panel with transparent images, zero-width clips and fully transparent
    /// colours, and disables the card button. It then refreshes the bonus text from the base card.
    /// When that card's iBonusEnchant is positive, it spawns the bonus effect at local (60, 200,
    /// -100) under this object.
    /// </summary>
    private void PowerUpPlayerOut()
    {
		if(!_bProcessPowerupPlayerOut)
			return;

        _btnCardMenuFusion.SetImage("Images/Common/transparence", "Images/Common/transparence", string.Empty);
        AMisc.SetImage(_sprCardMenuFusionPlayer, AMiscGame._texTrans, false);
        AMisc.SetImage(_sprCardMenuFusionTopNation, AMiscGame._texTrans, false);
        AMisc.SetImage(_sprCardMenuFusionTopPosition, AMiscGame._texTrans, false);
        AMisc.SetTextDynamic(_dfontCardMenuFusionName, string.Empty);
        AMisc.SetImage(_sprCardMenuFusionLevel, AMiscGame._texTrans, false);
        AMisc.SetClip(_sprCardMenuFusionLevelStar, new Vector2(274.0f, 30.0f), new Vector2(0.0f, 100.0f), false);
        AMisc.SetClip(_sprCardMenuFusionPotenStar, new Vector2(274.0f, 30.0f), new Vector2(0.0f, 100.0f), false);
        AMisc.SetClip(_sprCardMenuFusionExp, new Vector2(105.0f, 5.0f), new Vector2(0.0f, 100.0f), false);
        AMisc.SetTextDynamic(_dfontCardMenuFusionExp, string.Empty);

        _sprCardMenuFusionSelect.color = _ColorC;
        _sprCardMenuFusionSelect.Commit();

        _btnCardMenuFusion.SetCollide(false);

        _sprCardMenuFusionBottom.color = _ColorC;
        _sprCardMenuFusionBottom.Commit();

        AMisc.SetTextDynamic(_dfontPowerupEnchantBonusBonus, string.Format("+{0}%", _stPlayer.iBonusEnchant / 100));

        if (0 < _stPlayer.iBonusEnchant)
        {
            // EffectPlay already parents the effect to this object. Setting the parent again keeps
            // it there before the local position is applied.
            _goEffectBonus = EffectPlay("Effect/Prefab/Cardup/Front_Failbonus");
            _goEffectBonus.transform.name = "EffectBonus";
            _goEffectBonus.transform.parent = gameObject.transform;
            _goEffectBonus.transform.localPosition = new Vector3(60.0f, 200.0f, -100.0f);
        }
    }

    /// <summary>
    /// Error codes 1 and 2 both hide the power-up panel at y 800 and reset the inner player
    /// object's x to 0. Any code, including unhandled ones, shows the use button and list view
    /// again.
    /// </summary>
    public override void Error(int iError) 
    {
        switch (iError)
        {
            case 1:
                _goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 800.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);
                _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition = new Vector3(0.0f, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.y, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.z);
                break;

            case 2:
                _goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 800.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);
                _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition = new Vector3(0.0f, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.y, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.z);
                break;
        }

        if (null != _btnFusionUse)
        {
            _btnFusionUse.gameObject.SetActive(true);
        }

        if (null != _listView)
        {
            _listView.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Restores the panels after a power-up. It hides the power-up panel, returns the rate panels
    /// to y -50 and y 170, and shows the use button and list. For rare and starplayer-rare base
    /// cards, when bBackAction is true, it asks the card screen to step back. The card screen is
    /// always asked to refresh, provided it exists.
    /// </summary>
    public override void End(bool bBackAction)
    {
        if (null != _goCardMenuFusionPowerUpPlayer)
        {
            _goCardMenuFusionPowerUpPlayer.transform.localPosition = new Vector3(0.0f, 800.0f, _goCardMenuFusionPowerUpPlayer.transform.localPosition.z);
        }

        if (null != _goCardMenuFusionPowerUpPlayerPlayer)
        {
            _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition = new Vector3(0.0f, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.y, _goCardMenuFusionPowerUpPlayerPlayer.transform.localPosition.z);
        }

        if (null != _goFusionRate)
        {
            _goFusionRate.transform.localPosition = new Vector3(_goFusionRate.transform.localPosition.x, -50.0f, _goFusionRate.transform.localPosition.z);
        }

        if (null != _goFusionBonusRate)
        {
            _goFusionBonusRate.transform.localPosition = new Vector3(_goFusionBonusRate.transform.localPosition.x, 170.0f, _goFusionBonusRate.transform.localPosition.z);
        }

        switch (_stPlayer.ePlayerCardGrade)
        {
        case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
        case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
            if (bBackAction)
            {
                if (null != SCard._this)
                {
                    SCard._this.CardMenuBackAction();
                }
            }
            break;

        default:
            break;
        }


        if (null != _btnFusionUse)
        {
            _btnFusionUse.gameObject.SetActive(true);
        }

        if (null != _listView)
        {
            _listView.gameObject.SetActive(true);
        }

        if (null != SCard._this)
        {
            SCard._this.UpdateCard();
        }
    }
    
    /// <summary>
    /// Instantiates the prefab at strPath from Resources and strips "(Clone)" from its name. It
    /// parents the instance to this object while keeping the prefab's own local position, starts
    /// the timed play-and-destroy coroutine, and returns the instance.
    /// </summary>
    protected GameObject EffectPlay( string strPath ){
        GameObject go = ( GameObject ) GameObject.Instantiate (Resources.Load(strPath));
        go.name = go.name.Replace("(Clone)",string.Empty);
        Vector3 vecPosition			= go.transform.localPosition;
        
        T3BaseObject.SetParent( go, this.gameObject, vecPosition );
        
        StartCoroutine(EffectCoroutine(go));
       
        return go;
    }

    /// <summary>
    /// Waits 0.2 s, plays the effect's animation, then destroys the effect 1.0 s later, so each
    /// effect lives about 1.2 s.
    /// </summary>
    private IEnumerator EffectCoroutine(GameObject go)
    {
        yield return new WaitForSeconds(0.2f);

        AMisc.PlayAni( go );

        yield return new WaitForSeconds(1.0f);

        GameObject.DestroyObject(go);
    }

    /// <summary>
    /// Shows or hides the item slot background found by path in Awake.
    /// </summary>
    public void SetItemBack(bool onoff)
    {
        _objItemBack.SetActive(onoff);
    }
}
