/*
 * Shows a purchase popup for one flat item and sends the billing request when OK is pressed. A
 * FlatEvent slot calls InstantiatePrefab with an STFlatInfo, which the popup receives in PreStart.
 * Setting looks the item up in SharedData.listItems and fills the title, description, background,
 * icon and price, keeping the found item in a field. OnTouchUp later reads that field to build a
 * market-specific billing-check request through Request. RequestBuyItem is a second entry point
 * that sends a buy request for a given store item id.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlatBuyPop : T3Popup
{
    public enum E_REQUEST_TYPE
    {
        BUYITEM = 1,
        BILLINGCHECK
    }
    //----------------------------------------------------------------------------------------

    public static GameObject _goPrefab;
    public T3DynamicFont _fontPopTitle;

    public T3DynamicFont _fontPopDesc;

    public T3DynamicFont _fontItemDesc;
    public T3DynamicFont _fontItemCurrencyValue;
    public exSprite _sprItemBack;
    public exSprite _sprItemIcon;
    public T3DynamicFont _fontItemName;

    public T3BaseButton _btnOK;
    public T3BaseButton _btnCancel;

    /// <summary>
    /// Set by Setting and read by OnTouchUp; stays null if the flat item id was not found in
    /// listItems.
    /// </summary>
    Defines.STItems item;
    public static FlatBuyPop _this = null;
    T3Popup _popup;

    //--------------------------------------------------------------------------------------------
    // Static functions
    //--------------------------------------------------------------------------------------------
    public static void DeDestroy()
    {
        // Clears both statics so the next InstantiatePrefab loads the prefab again.
        _this = null;
        _goPrefab = null;
    }

    public static void InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null == _goPrefab)
        {
            _goPrefab = (GameObject)Instantiate(Resources.Load("Prefab/Flat/FlatItemBuyPop"));
        }

        // 붙일 곳 있으면 붙임.
        SetParent(_goPrefab, goParent);
        // The parameters are stored here and arrive later as aoParam in PreStart, so aoParam[0]
        // must be a Defines.STFlatInfo or the cast there throws.
        _goPrefab.GetComponent<FlatBuyPop>().SetPreStartParams(aParam);
    }

    //-------------------------------------------------------------------------------------------------
    // Initialize
    //-------------------------------------------------------------------------------------------------
    public override void Awake()
    {
        base.Awake();
           
        _this = this;
        // Registers with the main menu's popup list on creation, before PreStart fills the
        // content.
        SMainMenu._this.AddPopup(_this);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        string popTitle = StringData.GetStringFromGameText(8003) + " " + StringData.GetStringFromGameText(3);
        AMisc.SetTextDynamic(_fontPopTitle, popTitle);
        AMisc.SetTextDynamic(_fontPopDesc, StringData.GetStringFromGameText(4));

        _btnCancel.SetText("font", StringData.GetStringFromGameText(654));
        Defines.STFlatInfo flatinfo = (Defines.STFlatInfo)aoParam[0];
        Setting(flatinfo);
    }

    private void Setting(Defines.STFlatInfo flatinfo)
    {
        // Clearing first keeps a previous item from surviving a failed lookup, since the early
        // return below leaves the fields and texts untouched.
        item = null;
        item = SharedData.listItems.Find(element => element._iItemID == flatinfo.iItemID);
        if (item == null)
        {
            Debug2.Log("itemID not found : " + flatinfo.iItemID);
            return;
        }
        else
        {
            Debug2.Log("itemID : " + item._iItemID);
        }

        string firstItemStr = getItemDetails(flatinfo.listFirstItem);
        string dailyItemStr = getItemDetails(flatinfo.listDailyItem);
        // The item's second description is a format string: {0} takes the first-purchase rewards
        // and {1} the daily rewards built by getItemDetails.
        string str = string.Format(item._strItemDescription2, firstItemStr, dailyItemStr);
        AMisc.SetTextDynamic(_fontItemDesc, str);
       
        // Needs a live FlatEvent, and iIdx must index its texture array, which holds three paths
        // (0 to 2).
        AMisc.SetImage(_sprItemBack, FlatEvent._this._arrTexture[flatinfo.iIdx]);
        AMisc.SetTextDynamic(_fontItemName, item._strItemName);

        // The web image key is "item" plus the resource id, e.g. resource id 12 loads "item12"
        // from the "item" group.
        AMisc.SetImageByWeb(_sprItemIcon.gameObject, string.Format("item{0}", item._iResImageID), "item");
        AMisc.SetTextureTiling(_sprItemIcon, new Vector2(156,180), 1f);

        // Mark and value are joined with no space, e.g. "$" and "4.99" give "$4.99".
        string strTemp = item._strCurrencyMark + item._strCurrencyValue;       
        AMisc.SetTextDynamic(_fontItemCurrencyValue, strTemp);
    }

    /// <summary>
    /// Joins the entries with "+": type 1 adds an item name; types 2, 3 and 4 add a currency label
    /// and the amount in "n0" format. For example, [type 2 with 15000, type 1] gives "&lt;gold
    /// label&gt; 15,000+&lt;item name&gt;". An empty list gives an empty string, and an unknown
    /// type adds nothing but still gets a "+" before the next entry.
    /// </summary>
    string getItemDetails(List<Defines.STFlatDetail> listItem)
    {
        string str_ = string.Empty;
        for (int i = 0; i < listItem.Count; i++)
        {
            if (i != 0)
                str_ += "+";
            Defines.STFlatDetail sub = listItem[i];
            switch (sub.iType)
            {
                case 1:
                    {
                        Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == sub.iValue);

                        str_ += item._strItemName;
                        break;
                    }
                case 2:
                    {
                        string strGold = StringData.GetStringFromGameText(154);
                        str_ += string.Format("{0} {1:n0}", strGold, sub.iValue);
                        break;
                    }
                case 3:
                    {
                        string strDiamond = StringData.GetStringFromGameText(155);
                        str_ += string.Format("{0} {1:n0}", strDiamond, sub.iValue);
                        break;
                    }
                case 4:
                    {
                        string strDream = StringData.GetStringFromGameText(541);
                        str_ += string.Format("{0} {1:n0}", strDream, sub.iValue);
                        break;
                    }
            }

        }
        return str_;
    }

   
    //-------------------------------------------------------------------------------------------------
    // 뒤로가기 버튼 입력 처리
    //-------------------------------------------------------------------------------------------------
    public override void Back()
    {
        DestroyImmediate(gameObject);
    }


    //-------------------------------------------------------------------------------------------------
    // 팝업 외 영역을 터치해도 닫히지 않음.
    //-------------------------------------------------------------------------------------------------
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Touches are ignored while the loading screen runs.
        if (T3Loading.IsRun() == true) return;

        switch (button.iTag)
        {
            // OK
            case 5558:
                // Android and iOS send the billing check with different byte codes; any other
                // market sends nothing but still closes the scene below.
                switch (LoginNet.GetMarket())
                {
                    case (int)LoginNet.E_OS.ANDROID:
                        Request((int)E_REQUEST_TYPE.BILLINGCHECK, item._iItemID, (byte)29);
                        break;
                    case (int)LoginNet.E_OS.IOS:
                        Request((int)E_REQUEST_TYPE.BILLINGCHECK, item._iItemID, (byte)30);
                        break;
                }
                SMainMenu._this.BackScene(false,false);
                break;
        }
    }

    //------------------------------------------------------------------------------------------------
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        // When the socket is down it returns before turning on the progress indicator, so nothing
        // is sent and no progress is shown.
        if (BaseScene._loginNet._socket.IsConnected() == false)
        {
            return;
        }

        AMisc.Progress(true, true);

        BaseScene._loginNet.SetScene(GlobalHome._this);

        // The switch reads the _iRequestState field rather than the iRequestState parameter.
        switch ((E_REQUEST_TYPE)_iRequestState)
        {
            case E_REQUEST_TYPE.BUYITEM: BaseScene._loginNet._kProxyCache.RequestBuyItem(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte[])aParam[2]); break;
            case E_REQUEST_TYPE.BILLINGCHECK: BaseScene._loginNet._kProxyCache.RequestBillingCheck(Defines.E_SERVICE.CACHE, (int)aParam[0], (byte)aParam[1]); break;
            default:
                {
                    // No request went out, so the progress indicator turned on above is turned off
                    // again.
                    AMisc.Progress(false, true);
                    break;
                }
        }
        // 셋팅값 리셋
        _iRequestState = 0;
    }

    public void RequestBuyItem(int nStoreItemID)
    {
        Defines.STItems targetItem = SharedData.listItems.Find(element => element._iItemID == nStoreItemID);
        if (targetItem != null)
        {
            // The request body is a single int holding 0; its byte length and its bytes are passed
            // as aParam[1] and aParam[2].
            COut reqBuffer = new COut(sizeof(int));
            reqBuffer.AddInt(0);

            Request((int)E_REQUEST_TYPE.BUYITEM, nStoreItemID, reqBuffer.Length, reqBuffer.ToArray());
        }
        else
        {
            // Unknown store item: shows an OK/close message popup as a child of this popup, with
            // buttons tagged 5556.
            _popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup" , true);
            _popup.transform.localPosition = new Vector3(1300, _popup.transform.localPosition.y, _popup.transform.localPosition.z);
            _popup.name = "Popup";
            _popup.SetText(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 3)), StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4)));
            _popup.SetButtonTag(5556, 5556);
        }
    }
}
