/*
 * Shows the members of one item group in a vertical list. SetPopup filters the tab list down to
 * one group type, clears every item's selection flag, shows the first member's icon and name, and
 * passes the members to the nested adapter. When the adapter reports completion, the first cell is
 * selected, and selecting a cell shows its price and currency icon. Buying sends the selected
 * item's ID and moves the popup off screen. MoveIn and MoveOut only move the popup between y 0 and
 * 1000.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopListPopup : PopupScene {
    static public ShopListPopup _this = null;

    public T3ListViewShuttleVertical _listView;
    EfficientAdapter			_adapter;
    public T3DynamicFont		_dfontItemName;
    public T3DynamicFont		_dfontBuy;
    public exSprite				_sprIcon;
    public exSprite				_sprCurrencyType;
    public T3DynamicFont		_dfontCurrencyValue;

    public Defines.STItems		_stSelectPopItem;
    ShopPopItem					_scrSelectPopItem;

    public static void DeDestroy() {
        _this = null;
    }

    public override void Awake()
    {
        base.Awake();

        _this				= this;
        _adapter			= new EfficientAdapter();
    }

    public override void Start()
    {
        base.Start();

        // The adapter exists from Awake, so it can be attached here before any SetPopup call.
        _listView.SetAdapter(_adapter);
        _adapter.SetScrollView(_listView);
    }

    public void SetPopup(int groupType, List<Defines.STItems> listShopItems) {
        // Members are kept in tab order, and the header is taken from listSaleItem[0], so the
        // group must have at least one member.
        List<Defines.STItems> listSaleItem = listShopItems.Where(row => row._iGroupType == groupType).ToList<Defines.STItems>();

        foreach (Defines.STItems item in listShopItems) {
            item._bSelected = false;
        }

        AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", listSaleItem[0]._iResImageID), "item");
        AMisc.SetTextureTiling(_sprIcon, new Vector2(190.0f, 190.0f), 0.8f);
        // The group name is used when it is set, otherwise the first member's own name.
        string strItemName = string.IsNullOrEmpty(listSaleItem[0]._strItemGroupName) ? listSaleItem[0]._strItemName : listSaleItem[0]._strItemGroupName;
        AMisc.SetTextDynamic(_dfontItemName, string.Format("{0}", strItemName));

        AMisc.SetTextDynamic(_dfontBuy, StringData.GetStringFromGameText(3));

        SetList(listSaleItem);
    }

    private void SetList(List<Defines.STItems> list) {
        _adapter.SetData(list);
        _adapter.notifyDataSetChanged(true);
    }

    public void MoveIn() {
        transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
    }

    public void MoveOut() {
        transform.localPosition = new Vector3(transform.localPosition.x, 1000.0f, transform.localPosition.z);
    }

    /// <summary>
    /// Unchecks the previous cell and marks the touched one, so only one member carries _bSelected.
    /// </summary>
    private void SelectItem(ShopPopItem popitem) {
        if (_stSelectPopItem != null) {
            _stSelectPopItem._bSelected = false;
            _scrSelectPopItem.SelectItem(0);
        }

        _scrSelectPopItem = popitem;
        _stSelectPopItem = _scrSelectPopItem._stItem;
        _stSelectPopItem._bSelected = true;
        _scrSelectPopItem.SelectItem(1);

        Defines.STItems item = popitem._stItem;

        // Tab 1 appends game text 268 after the formatted number; other tabs show only the number
        // with thousands separators.
        switch( item._iShopIndex ) {
            case 1:
                AMisc.SetTextDynamic(_dfontCurrencyValue, string.Format("{0}{1}", float.Parse(item._strCurrencyValue).ToString("n0"), AMiscGame.GetGameText(268)));
                break;
            default:
                AMisc.SetTextDynamic(_dfontCurrencyValue, float.Parse(item._strCurrencyValue).ToString("n0"));
                break;
        }

        // Same placement as the shop tab, but with a 30-unit gap. An unknown currency type keeps
        // the previous icon.
        float fX = _dfontCurrencyValue.transform.localPosition.x - _dfontCurrencyValue.GetLineWidth() - 30.0f;
        _sprCurrencyType.transform.localPosition = new Vector3(fX, _sprCurrencyType.transform.localPosition.y, _sprCurrencyType.transform.localPosition.z);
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
                break;
        }
    }

    /// <summary>
    /// Sets the fields to the first cell before calling SelectItem, so the deselect step acts on
    /// that same cell and it ends up checked.
    /// </summary>
    public void AdapterComplete(GameObject go) {
        _scrSelectPopItem = go.GetComponent<ShopPopItem>();
        _stSelectPopItem = _scrSelectPopItem._stItem;
        SelectItem(_scrSelectPopItem);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        switch( button.iTag ) {
            case (int)Defines.Tag.SHOP_POP_ITEM: {
                ShopPopItem popitem = (ShopPopItem)button._obj;
                SelectItem(popitem);
                break;
            }
            case (int)Defines.Tag.SHOP_POP_BUY: {
                // Buys the selected member, which AdapterComplete has already set once the list
                // was built.
                SShop._this.RequestBuyItem(_stSelectPopItem._iItemID);
                MoveOut();
                break;
            }
            case (int)Defines.Tag.SHOP_POP_CLOSE: {
                SMainMenu._this.BackScene(true);
                break;
            }
        }
    }

    public class EfficientAdapter	:	T3BaseShuttleAdapter {
        List<Defines.STItems> _listData;
        List<GameObject>		_listGo = new List<GameObject>();

        public void OnDestroy() {
            _listData.Clear();
        }

        /// <summary>
        /// Joins multi-line names into one line by replacing each line break with a space and
        /// trimming, so "10\nGems" becomes "10 Gems". The item objects are shared with ShopList's
        /// lists, so their names change there as well.
        /// </summary>
        public void SetData(List<Defines.STItems> listData)
        {
            _listData = listData;

            for (int i = 0; i < _listData.Count; i++ )
            {
                string[] strs = _listData[i]._strItemName.Split('\n');
                _listData[i]._strItemName = string.Empty;
                for (int j = 0; j < strs.Count(); j++ )
                    _listData[i]._strItemName = _listData[i]._strItemName + strs[j] + " ";

                _listData[i]._strItemName = _listData[i]._strItemName.Trim();
            }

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

        /// <summary>
        /// Pools 5 cells, each 70 tall, moving one position per seek.
        /// </summary>
        public override int getShuttleCount() {
            return 5;
        }

        public override int getShuttleSeekJump() {
            return 1;
        }

        public override int getShuttleWidth() {
            return 70;
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx) {
            if (null == goProto) {
                goProto = (GameObject)Resources.Load("prefab/Shop/btnItemCount");
            }

            GameObject goClone = UnityEngine.Object.Instantiate(goProto) as GameObject;
            goClone.name = string.Format("pi{0}", iShuttleIdx);
            _listGo.Add(goClone);
            return goClone;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) {
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) {
            SetCellNull(spriteParent);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, Defines.STItems data, int iShuttleIdx) {
            GameObject goItem = GameObject.Find(spriteCell.name);

            T3BaseButton button = goItem.GetComponent<T3BaseButton>();
            ShopPopItem item = goItem.GetComponent<ShopPopItem>();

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

        /// <summary>
        /// After the cells are built, selects the first pooled cell through the popup singleton; at
        /// least one cell must have been cloned.
        /// </summary>
        public override void Complete() {
            ShopListPopup._this.AdapterComplete(_listGo[0]);
        }
    }
}
