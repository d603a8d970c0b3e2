/*
 * Builds the horizontal shop tab view from SharedData.listItems. ItemListInit sorts the sellable
 * items into per-tab lists once, using the server time. SetType then copies one tab into
 * _listShopItems, folds grouped items down to one entry per group, and hands the result to the
 * nested shuttle adapter, which clones and fills the prefab cells. Touches select a cell and show
 * its price and currency icon. The buy button starts a store billing check, a Tapjoy ad flow, a
 * direct buy request, or opens ShopListPopup for a group. ItemListInit must run before SetType,
 * because SetType reads the lists it creates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShopList : PopupScene {
    /// <summary>
    /// Singleton set in Awake and cleared by DeDestroy; SetShopItems and BackAction reach their own
    /// fields through it.
    /// </summary>
    static public ShopList	_this					= null;

    public ShopListPopup	_scrShopListPopup;

    public T3ListViewShuttleHorizon _listView;
    EfficientAdapter		_adapter;
    public List<Defines.STItems>	_listShopItems;
    /// <summary>
    /// One sale-event marker per tab, with slot 0 for tab 1 through slot 4 for tab 5, folded
    /// together by SetSaleType in ItemListInit; six slots are allocated.
    /// </summary>
    public int[]					_aiEvent;
    /// <summary>
    /// Per-tab item lists keyed by _iShopIndex 1 to 6; they stay null until ItemListInit runs, and
    /// that null check is also its run-once guard.
    /// </summary>
    List<Defines.STItems>	_listItem1;
    List<Defines.STItems>	_listItem2;
    List<Defines.STItems>	_listItem3;
    List<Defines.STItems>	_listItem4;
    List<Defines.STItems>	_listItem5;
    List<Defines.STItems>	_listItem6;
    /// <summary>
    /// Data of the currently selected cell, whose _bSelected flag is kept in step with it; while it
    /// is null the buy button does nothing.
    /// </summary>
    public Defines.STItems	_stSelectShopItem;
    /// <summary>
    /// Cell component matching _stSelectShopItem, needed so a later selection can uncheck it.
    /// </summary>
    ShopItem				_scrSelectShopItem;

    public T3DynamicFont	_dfontSubTitle;
    public T3DynamicFont	_dfontDescript;
    public T3DynamicFont	_dfontBuy;
    public exSprite			_sprCurrencyType;
    public T3DynamicFont	_dfontCurrencyValue;

    public bool _bFreeRoulette;

    public static void DeDestroy() {
        _this = null;
    }

    public override void Awake()
    {
        base.Awake();

        _this				= this;
        // All six markers start at 0; SetSaleType only ever raises them by its precedence, so a
        // fresh array is needed before folding.
        _aiEvent = new int[6];
        _adapter			= new EfficientAdapter();
        _listShopItems      = new List<Defines.STItems>();
    }

    public void ItemListInit() {
        List<int> listPriorityItemID = new List<int>();

        if( _listItem1 == null ) {
            _listItem1 = new List<Defines.STItems>();
            _listItem2 = new List<Defines.STItems>();
            _listItem3 = new List<Defines.STItems>();
            _listItem4 = new List<Defines.STItems>();
            _listItem5 = new List<Defines.STItems>();
            _listItem6 = new List<Defines.STItems>();

            // Server seconds are turned into a DateTime so its Ticks can be compared with the
            // items' sale and sell windows.
            T3Time timeNow = new T3Time(SharedData.iServerTimeSec);
            DateTime dtNow = new System.DateTime(timeNow.Year, timeNow.Month, timeNow.Day, timeNow.Hour, timeNow.Minute, timeNow.Second);

            for( int i=0 ; i<SharedData.listItems.Count ; i++ ) {
                Defines.STItems item = SharedData.listItems[i];
                // Both window ends are inclusive; outside the sale window the sale type is forced
                // to 0, so a stored sheet value does not show once the window has passed.
                if( item._timeSaleStart.Ticks <= dtNow.Ticks && dtNow.Ticks <= item._timeSaleFinish.Ticks ) {
                    item._iSaleType = item._iSaleTypeSheet;
                } else {
                    item._iSaleType = 0;
                }

                // For items with a nonzero sell type, an ID is queued for removal from the tabs:
                // inside the sell window it is the item named by _iPriorityItemID (if set),
                // outside the window it is the item itself.
                if( item._iSellType != 0 ) {
                    if( item._timeSellStart.Ticks <= dtNow.Ticks && dtNow.Ticks <= item._timeSellFinish.Ticks ) {
                        if( item._iPriorityItemID != 0 ) {
                            listPriorityItemID.Add(item._iPriorityItemID);
                        }
                    } else {
                        listPriorityItemID.Add(item._iItemID);
                    }
                }

                // Only sell type 1 items that are not free-resource or friend-point items enter a
                // tab; a shop index outside 1 to 5 is dropped here.
                if( item._iSellType == 1 && item._iItemType != (int)Defines.ItemType.FreeResource_Index && item._iItemType != (int)Defines.ItemType.FriendPoint_Index ) {
                    switch( item._iShopIndex ) {
                        case 1:
                            _listItem1.Add(item);
                            break;
                        case 2:
                            _listItem2.Add(item);
                            break;
                        case 3:
                            _listItem3.Add(item);
                            break;
                        case 4:
                            _listItem4.Add(item);
                            break;
                        case 5:
                            _listItem5.Add(item);
                            break;
                    }
                }
            }

            // Each queued ID removes one matching item, from the first list that holds it,
            // searching tabs 1 to 6 in order; an ID queued twice removes up to two copies.
            for( int i=0 ; i<listPriorityItemID.Count ; i++ ) {
                Defines.STItems item = null;
                item = _listItem1.Find(element => element._iItemID == listPriorityItemID[i]);
                if (item != null) {
                    _listItem1.Remove(item);
                } else {
                    item = _listItem2.Find(element => element._iItemID == listPriorityItemID[i]);
                    if (item != null) {
                        _listItem2.Remove(item);
                    } else {
                        item = _listItem3.Find(element => element._iItemID == listPriorityItemID[i]);
                        if (item != null) {
                            _listItem3.Remove(item);
                        } else {
                            item = _listItem4.Find(element => element._iItemID == listPriorityItemID[i]);
                            if (item != null) {
                                _listItem4.Remove(item);
                            } else {
                                item = _listItem5.Find(element => element._iItemID == listPriorityItemID[i]);
                                if (item != null) {
                                    _listItem5.Remove(item);
                                } else {
                                    item = _listItem6.Find(element => element._iItemID == listPriorityItemID[i]);
                                    if (item != null) {
                                        _listItem6.Remove(item);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Folds every remaining item's sale type into its tab's marker. For example, sale
            // types 1, 4, 2 give 0 to 1 to 4, and 4 stays because 2 only replaces 0 or 1.
            for( int i=0; i<_listItem1.Count; i++ ) {
                SetSaleType(_listItem1[i]._iSaleType, ref _aiEvent[0]);
            }

            for( int i=0; i<_listItem2.Count; i++ ) {
                SetSaleType(_listItem2[i]._iSaleType, ref _aiEvent[1]);
            }

            for( int i=0; i<_listItem3.Count; i++ ) {
                SetSaleType(_listItem3[i]._iSaleType, ref _aiEvent[2]);
            }

            for( int i=0; i<_listItem4.Count; i++ ) {
                SetSaleType(_listItem4[i]._iSaleType, ref _aiEvent[3]);
            }

            for( int i=0; i<_listItem5.Count; i++ ) {
                SetSaleType(_listItem5[i]._iSaleType, ref _aiEvent[4]);
            }
        }
    }

    /// <summary>
    /// Raises iEvent by a fixed precedence: 3 beats everything, 4 beats 2, 1 and 0, 2 beats 1 and
    /// 0, and 1 only replaces 0. Other sale types leave it unchanged, so the order of the items
    /// does not matter.
    /// </summary>
    void SetSaleType(int iSaleType, ref int iEvent) {
        switch( iSaleType ) {
            case 1:
                if( iEvent == 0 ) {
                    iEvent = 1;
                }

                break;

            case 2:
                if( iEvent == 0 || iEvent == 1 ) {
                    iEvent = 2;
                }

                break;

            case 3:
                iEvent = 3;

                break;

            case 4:
                if( iEvent != 3 ) {
                    iEvent = 4;
                }

                break;
        }
    }

    /// <summary>
    /// Clears the previous tab's list and resets the description, buy label, currency icon and
    /// price before the adapter is attached.
    /// </summary>
    private void Init() {
        _listShopItems.Clear();

        AMisc.SetTextDynamic(_dfontDescript, StringData.GetStringFromGameText(9001));
        AMisc.SetTextDynamic(_dfontBuy, StringData.GetStringFromGameText(3));
        AMisc.SetImage(_sprCurrencyType, AMiscGame._texTrans);
        AMisc.SetTextDynamic(_dfontCurrencyValue, string.Empty);

        // The start x defaults to -410 when no "Base Camera" exists. Otherwise it is the negated
        // world x of the viewport's top-right corner plus 130; for example, a corner at x 640
        // gives -510.
        float fX = -410f;
        GameObject goBaseCam = GameObject.Find("Base Camera");
        if(goBaseCam != null) {
            Camera cam = goBaseCam.GetComponent<Camera>();
            fX = -cam.ViewportToWorldPoint(Vector3.one).x + 130f;
        }
        // The start position is stored before the adapter is attached, so the cells cloned by
        // getShuttleView already use it.
        _adapter.SetStartPos(fX);
        _listView.SetAdapter(_adapter);
        _adapter.SetScrollView(_listView);
    }

    public void SetType(int iShopIndex) {
        Init();

        // For tab indices 1 to 5 this holds a fresh list. The default case uses _listItem6 itself,
        // and since _listShopItems was just cleared in Init, the fold loop then adds nothing.
        List<Defines.STItems> listItem6 = new List<Defines.STItems>();
        switch( iShopIndex ) {
            case 1:
                AMiscGame.SetGameText(_dfontSubTitle, 541);

                for (int i = 0; i < _listItem1.Count; i++) {
                    _listShopItems.Add(_listItem1[i]);
                }
                break;
            case 2:
                AMiscGame.SetGameText(_dfontSubTitle, 542);

                for (int i = 0; i < _listItem2.Count; i++) {
                    _listShopItems.Add(_listItem2[i]);
                }
                break;
            case 3:
                AMiscGame.SetGameText(_dfontSubTitle, 543);

                for (int i = 0; i < _listItem3.Count; i++) {
                    _listShopItems.Add(_listItem3[i]);
                }
                break;
            case 4:
                AMiscGame.SetGameText(_dfontSubTitle, 544);

                for (int i = 0; i < _listItem4.Count; i++) {
                    _listShopItems.Add(_listItem4[i]);
                }
                break;
            case 5:
                AMiscGame.SetGameText(_dfontSubTitle, 545);

                for (int i = 0; i < _listItem5.Count; i++) {
                    _listShopItems.Add(_listItem5[i]);
                }
                break;
            default:
                listItem6 = _listItem6;
                break;
        }

        // Folds groups. An item with group type 0 is always added, and a grouped item is added
        // only if no item with its group type is already in the list. For example, group types 0,
        // 5, 5, 0, 7 give four entries: 0, 5, 0, 7.
        foreach(Defines.STItems item in _listShopItems) {
            Defines.STItems stItem = item;
            Defines.STItems stSelect = listItem6.Find(elenet => elenet._iGroupType == stItem._iGroupType);

            if( item._iGroupType == 0 || stSelect == null ) {
                listItem6.Add(item);
            }
        }

        // The cells show the folded list, while _listShopItems keeps every member so the popup can
        // later filter out a whole group.
        SetShopItems(listItem6, iShopIndex);

        AMisc.Progress(false);
    }

    /// <summary>
    /// Clears the old selection before the data is replaced, so no stale selected flag stays on an
    /// item that is no longer shown.
    /// </summary>
    private void SetShopItems(List<Defines.STItems> list, int iShopIDX) {
        if (_this._stSelectShopItem != null) {
            _this._stSelectShopItem._bSelected = false;
            _this._stSelectShopItem = null;
        }
        _adapter.SetData(list, iShopIDX);
        _adapter.notifyDataSetChanged(true);
    }

    /// <summary>
    /// Unchecks the previous cell and its data, then marks the touched cell and its data, so at
    /// most one item in the tab carries _bSelected.
    /// </summary>
    private void SelectItem(ShopItem shopitem) {
        if (_scrSelectShopItem != null) {
            _stSelectShopItem._bSelected = false;
            _scrSelectShopItem.SelectItem(0);
        }

        _scrSelectShopItem = shopitem;
        _stSelectShopItem = _scrSelectShopItem._stItem;
        _stSelectShopItem._bSelected = true;
        _scrSelectShopItem.SelectItem(1);

        Defines.STItems item = shopitem._stItem;

        AMisc.SetTextDynamic(_dfontDescript, item._strItemDescription2);
        // Grouped items show no price and a transparent icon, because their members are priced in
        // ShopListPopup.
        if( item._iGroupType != 0 ) {
            AMisc.SetTextDynamic(_dfontCurrencyValue, string.Empty);
            AMisc.SetImage(_sprCurrencyType, AMiscGame._texTrans);
        } else {
            // Tab 1 shows the currency mark followed by the raw value text, or blank for item type
            // 84. Other tabs parse the value as a float and format it with thousands separators,
            // so "12000" becomes "12,000".
            switch( item._iShopIndex ) {
                case 1:
                    if (item._iItemType == 84) {
                        AMisc.SetTextDynamic(_dfontCurrencyValue, string.Empty);
                    } else {
                        string unit = item._strCurrencyMark + item._strCurrencyValue;
                        AMisc.SetTextDynamic(_dfontCurrencyValue, unit);
                    }
                    break;
                default:
                    AMisc.SetTextDynamic(_dfontCurrencyValue, float.Parse(item._strCurrencyValue).ToString("n0"));
                    break;
            }

            // Puts the currency icon 10 units left of the text's local x minus its line width; for
            // example, text at x 200 with width 80 puts the icon at 110.
            float fX = _dfontCurrencyValue.transform.localPosition.x - _dfontCurrencyValue.GetLineWidth() - 10.0f;
            _sprCurrencyType.transform.localPosition = new Vector3(fX, _sprCurrencyType.transform.localPosition.y, _sprCurrencyType.transform.localPosition.z);
            // Currency types 1 to 4 map to the four bottom images; any other type gets the
            // transparent texture.
            switch( item._iCurrencyType ) {
                case 1:
                    AMisc.SetImage(_sprCurrencyType, StringData.FpBottomImgPath);
                    break;
                case 2:
                    AMisc.SetImage(_sprCurrencyType, StringData.DpBottomImgPath);
                    break;
                case 3:
                    AMisc.SetImage(_sprCurrencyType, StringData.GbBottomImgPath);
                    break;
                case 4:
                    AMisc.SetImage(_sprCurrencyType, StringData.SpBottomImgPath);
                    break;
                default:
                    AMisc.SetImage(_sprCurrencyType, AMiscGame._texTrans);
                    break;
            }
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        switch( button.iTag ) {
            // button._obj holds the ShopItem that the adapter's SetCell bound to this cell.
            case (int)Defines.Tag.SHOP_ITEM: {
                ShopItem shopitem = (ShopItem)button._obj;
                SelectItem(shopitem);
                break;
            }
            case (int)Defines.Tag.SHOP_LIST_BUY: {
                if( _stSelectShopItem != null ) {
                    if( _stSelectShopItem._iGroupType == 0 ) {
                        // Paid items go to a billing check with the store type chosen by platform;
                        // every platform except Android uses the app store type.
                        if( _stSelectShopItem._iItemType == (int)Defines.ItemType.Purchase ) {
                            if (Application.platform == RuntimePlatform.Android) {
                                SShop._this.RequestBillingCheck(_stSelectShopItem._iItemID, (int)ServerDefines.ServerPurchaseType.googlePlay, _stSelectShopItem._strCurrencyValue);
                            } else {
                                SShop._this.RequestBillingCheck(_stSelectShopItem._iItemID, (int)ServerDefines.ServerPurchaseType.appStore, _stSelectShopItem._strCurrencyValue);
                            }
                        } else if (_stSelectShopItem._iItemType == (int)Defines.ItemType.oneTimeEvent) {
                            // Ad items act only while Tapjoy is connected; otherwise the touch
                            // does nothing.
                            if (T3Tapjoy._Instance.bConnect) {
                                if (_stSelectShopItem._iItemID == (int)Defines.ItemID.OneTimeAdVideo) {
                                    Debug2.Log("video");
                                    AMisc.Progress(true, false);

                                    // Both handlers are added for each request and both are
                                    // removed by whichever one fires, so each request gets exactly
                                    // one callback and no handler piles up.
                                    T3Tapjoy.onReceiveSuccessEvent += TapjoyAdSuccess;
                                    T3Tapjoy.onReceiveFailedEvent += TapjoyAdFailed;
                                    T3Tapjoy._Instance.RequestContent(T3Tapjoy.TYPE.TPYE_VIDEO);
                                } else if (_stSelectShopItem._iItemID == (int)Defines.ItemID.OneTImeAdOfferWall) {
                                    Debug2.Log("offerwall");
                                    AMisc.Progress(true, false);

                                    T3Tapjoy.onReceiveSuccessEvent += TapjoyAdSuccess;
                                    T3Tapjoy.onReceiveFailedEvent += TapjoyAdFailed;
                                    T3Tapjoy._Instance.RequestContent(T3Tapjoy.TYPE.TPYE_OFFERWALL);

                                } else {
                                    Debug2.Log("알수없는 타입의 이벤트 : " + _stSelectShopItem._iItemID);
                                }
                            }
                            //일반, 프랜드 중 결제
                        } else {
                            // Remaining item types, paid with in-game currency, go straight to a
                            // buy request.
                            SShop._this.RequestBuyItem(_stSelectShopItem._iItemID);
                        }
                    } else {
                        // For a group, the back key is rerouted to BackAction so it closes the
                        // popup first; the popup receives the group type and the full tab list.
                        SMainMenu._this.SetBackAction(_this.BackAction);

                        _scrShopListPopup.MoveIn();
                        _scrShopListPopup.SetPopup(_stSelectShopItem._iGroupType, _listShopItems);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// First step of the ad chain: stops listening for content results, listens for the balance
    /// bonus, asks for the balance, and hides the progress shown by OnTouchUp.
    /// </summary>
    public void TapjoyAdSuccess() {
        Debug2.Log("shop TapjoyAdReceiveEnd");

        T3Tapjoy.onReceiveSuccessEvent -= TapjoyAdSuccess;
        T3Tapjoy.onReceiveFailedEvent -= TapjoyAdFailed;

        // The bonus handler is subscribed before GetCurrencyBalance is called, so it is in place
        // when the result comes back.
        T3Tapjoy.onBonusEvent += TapjoyBonus;

        T3Tapjoy._Instance.GetCurrencyBalance();

        AMisc.Progress(false, true);
    }

    public void TapjoyAdFailed() {
        Debug2.Log("shop TapjoyAdFailed");

        T3Tapjoy.onReceiveSuccessEvent -= TapjoyAdSuccess;
        T3Tapjoy.onReceiveFailedEvent -= TapjoyAdFailed;

        AMisc.Progress(false, true);
    }

    /// <summary>
    /// Removes itself after one call. On success it shows progress and spends the currency, with
    /// TapjoyBonusEnd waiting for the result; on failure the chain ends here.
    /// </summary>
    public void TapjoyBonus(bool success, int value) {
        Debug2.Log("shop TapjoyBonus : " + success + " : " + value);

        T3Tapjoy.onBonusEvent -= TapjoyBonus;

        if (success) {
            //포인트 차감 요청
            AMisc.Progress(true, false);

            T3Tapjoy.onBonusEndEvent += TapjoyBonusEnd;
            T3Tapjoy._Instance.SpendCurrency();
        }
    }

    /// <summary>
    /// Last step of the ad chain: removes itself and, on success, asks SShop to grant the reward
    /// using the returned value.
    /// </summary>
    public void TapjoyBonusEnd(bool success, int value) {
        Debug2.Log("shop TapjoyBonusEnd : " + success + " : " + value);

        T3Tapjoy.onBonusEndEvent -= TapjoyBonusEnd;

        if (success) {
            //보상 처리 요청
            SShop._this.RequestTapjoy(value);
        }
    }

    /// <summary>
    /// Slides the popup away and gives the back key back to SShop's handler; it always returns
    /// false.
    /// </summary>
    public bool BackAction()
    {
        if (null != _scrShopListPopup)
        {
            _scrShopListPopup.MoveOut();
            SMainMenu._this.SetBackAction(SShop._this.BackAction);
        }

        return false;
    }

    /// <summary>
    /// Shuttle adapter for the tab: it pools 7 cells, each 150 wide, moves one position per seek,
    /// and binds each visible position's STItems to a ShopItem cell.
    /// </summary>
    public class EfficientAdapter	:	T3BaseShuttleAdapter {
        List<Defines.STItems>					_listData;
        float _fPosX;
        int _iShopIDX;
        List<GameObject>		_listGo = new List<GameObject>();

        public void SetStartPos(float fX) {
            _fPosX = fX;
        }

        public void OnDestroy() {
            _listData.Clear();
        }

        public override void Complete() {
            
        }

        /// <summary>
        /// Stores the caller's list by reference rather than a copy, and forgets the previously
        /// cloned cells.
        /// </summary>
        public void SetData(List<Defines.STItems> listData, int iShopIDX) {
            _listData = listData;
            _iShopIDX = iShopIDX;
            _listGo.Clear();
        }

        public List<Defines.STItems> GetData() {
            return _listData;
        }

        public List<GameObject> GetListGo() {
            return _listGo;
        }

        public override int getCount() {
            return _listData.Count;
        }

        public override int getShuttleCount() {
            return 7;
        }

        public override int getShuttleSeekJump() {
            return 1;
        }

        public override int getShuttleWidth() {
            return 150;
        }

        /// <summary>
        /// The prototype is loaded only while the caller's reference is null, and writing it back
        /// through ref lets later calls reuse it. Tab 3 uses the player-card prefab.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx) {
            if (null == goProto) {
                if(_iShopIDX == 3) {
                    goProto = (GameObject)Resources.Load("prefab/Shop/ShopItemPlayerCard");
                } else {
                    goProto = (GameObject)Resources.Load("prefab/Shop/ShopItem");
                }
            }

            GameObject goClone = UnityEngine.Object.Instantiate(goProto) as GameObject;
            // Clones start at the x set by SetStartPos, which Init derives from the camera.
            goClone.transform.position = new Vector3(_fPosX, goClone.transform.position.y, goClone.transform.position.z);
            // The name "si" plus the shuttle index is what SetCell later finds by name.
            goClone.name = string.Format("si{0}", iShuttleIdx);
            _listGo.Add(goClone);
            return goClone;
        }

        /// <summary>
        /// Binds the item at list position iPosition to the cell that scrolls into view.
        /// </summary>
        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) {
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) {
            SetCellNull(spriteParent);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, Defines.STItems data, int iShuttleIdx) {
            // Finds the scene object with the same name as the cell sprite, so cell names must be
            // unique.
            GameObject goItem = GameObject.Find(spriteCell.name);

            T3BaseButton button = goItem.GetComponent<T3BaseButton>();
            ShopItem item = goItem.GetComponent<ShopItem>();;

            if (button != null) {
                button._obj = item;
                button.SetCollide(true);
                item._stItem = data;
                item.SetItem();
            } else {
                button.SetCollide(false);
                item.SetItemNull();
            }
        }

        private void SetCellNull(exSpriteBase spriteCell) {

        }
    }
}
