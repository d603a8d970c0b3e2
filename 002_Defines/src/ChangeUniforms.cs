/*
 * Builds and runs the uniform-change screen. It gathers the team's owned uniform items and the
 * uniforms on sale into STUniform entries, groups them into rows of up to five, and hands the rows
 * to a shuttle list view through EfficientAdapter. The adapter calls back through the static _this
 * to draw each slot with SetCell. A tap on a slot either sends a use request or opens
 * ShopPopupBuy, whose confirm button sends a buy request for the remembered entry. Request shows a
 * progress indicator and dispatches to _loginNet, and ResponseBuyItem and ResponseUseItemEmblem
 * rebuild the list with InitUniform and hide the indicator again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ChangeUniforms : GameScene
{
    /// <summary>
    /// Set in Awake and cleared by DeDestroy. InstantiatePrefab refuses to create a second screen
    /// while it is non-null, and the adapter's cells call back through it.
    /// </summary>
    public static ChangeUniforms _this;
    /// <summary>
    /// Prefab loaded from Resources on the first InstantiatePrefab and reused until DeDestroy
    /// clears it.
    /// </summary>
    public static GameObject _goPrefab;

    public T3DynamicFont _dfontTeamName;
    public T3ListViewShuttleVertical _listView;

    public EfficientAdapter _adapter;

    public GameObject _goBack;

    /// <summary>
    /// Rows of at most five entries, built by InitUniform. The adapter holds this same list object,
    /// so EfficientAdapter.OnDestroy clearing its data also clears this list.
    /// </summary>
    private List<List<STUniform>> _listUniforms = new List<List<STUniform>>();

    /// <summary>
    /// When set by InitUniform, this entry is always added first, so the worn uniform leads the
    /// first row.
    /// </summary>
    private STUniform _stUniformInuse;
    /// <summary>
    /// Entry chosen by a buy tap. It is kept until the popup's confirm button sends the buy request
    /// and clears it.
    /// </summary>
    private STUniform _stUniformBuy;

    /// <summary>
    /// One slot of the list: an owned uniform (worn or usable) or one on sale. It carries the image
    /// names, display name, price and bonus values that SetCell needs.
    /// </summary>
    public class STUniform
    {
        public int _iItemID;
        public int _iInvenSlotID;
        
        public string _strUniformNameF;
        public string _strUniformNameR;

        public E_UNIFORM_TYPE _eUniformType;
        public string _strGameObjectName;
        public string _strValue;

        public int _iCurrencyType;
        public string _strCurrencyValue;

        public string _strUniformName;

        public int _iBonusFPoint;
        public int _iBonusDPoint;

        /// <summary>
        /// Callers check dicUniformInfo for iUniformID first, so the type and price text are always
        /// set on the paths shown. Owned items pass currency -1 and "-1", which fall to the default
        /// case and give an empty _strValue.
        /// </summary>
        public STUniform(int iItemID, int iInvenSlotID, string strUniformName, int iUniformID, E_UNIFORM_TYPE eUniformType, int iCurrencyType, string strCurrencyValue, int iBonusFPoint, int iBonusDPoint)
        {
            _iItemID = iItemID;
            _iInvenSlotID = iInvenSlotID;
            _strUniformName = strUniformName;

            _iCurrencyType = iCurrencyType;
            // Formats with group separators, so "12000" becomes "12,000" under an English culture.
            // int.Parse throws if the string is not an integer.
            _strCurrencyValue = int.Parse(strCurrencyValue).ToString("n0");

            _iBonusFPoint = iBonusFPoint;
            _iBonusDPoint = iBonusDPoint;

            if (SharedData.dicUniformInfo.ContainsKey(iUniformID) == true)
            {
                Defines.STUniformInfo stUniformInfo = SharedData.dicUniformInfo[iUniformID];
                if (stUniformInfo != null)
                {
                    // These are the front and back image names that SetCell loads by web. For
                    // example, an iUniformHP of 7 gives "uni7".
                    _strUniformNameF = string.Format("uni{0}", stUniformInfo.iUniformHP);
                    _strUniformNameR = string.Format("uni{0}", stUniformInfo.iUniformAP);
                }

                _eUniformType = eUniformType;
                // _strValue is built from the raw string, so "12000" with type 1 gives "12000FP",
                // unlike the separated _strCurrencyValue.
                switch(iCurrencyType)
                {
                    case 1:         // FP
                        _strValue = string.Format("{0}FP", strCurrencyValue);
                        break;

                    case 2:         // DP
                        _strValue = string.Format("{0}DP", strCurrencyValue);
                        break;

                    case 3:         // GB
                        _strValue = string.Format("{0}GB", strCurrencyValue);
                        break;

                    case 4:
                        _strValue = string.Empty;
                        break;

                    case 9:
                        _strValue = string.Empty;
                        break;

                    default:
                        _strValue = string.Empty;
                        break;
                }

            }
        }
    }

    /// <summary>
    /// The type drives both how SetCell draws a slot and what OnTouchUp does. E_BUY opens the
    /// purchase popup, E_USE sends a use request, and E_INUSE matches no case in OnTouchUp and has
    /// its button collision turned off.
    /// </summary>
    public enum E_UNIFORM_TYPE
    {
        E_BUY,
        E_USE,
        E_INUSE,
    };

    private SMainMenu.BackAction _BackAction = null;

    /// <summary>
    /// This flag is static. SetPreStartParams reads it during InstantiatePrefab, and
    /// InstantiatePrefab sets it back to true right after, so a false from SetTween skips TweenIn
    /// only until the next InstantiatePrefab completes.
    /// </summary>
    private static bool _bTween = true;

    /// <summary>
    /// These values are passed to Request and read back from _iRequestState. USEITEM is 2 because
    /// it follows BUYITEM = 1.
    /// </summary>
    private enum E_REQUEST_TYPE
    {
        BUYITEM = 1,
        USEITEM,
    };

    /// <summary>
    /// Clearing both statics lets a later InstantiatePrefab create a new screen and reload the
    /// prefab.
    /// </summary>
    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    public static ChangeUniforms InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        // Only one screen exists at a time: this returns null while an instance is registered in
        // _this.
        if (null != _this) return null;
        if (null == _goPrefab)
        {
            _goPrefab = (GameObject)Resources.Load("Prefab/ClubInfo/ChangeUniforms");
        }
        ChangeUniforms scene = (ChangeUniforms)SMainMenu._this.AddSubScene(goParent, _goPrefab);
        scene.SetPreStartParams(aParam);
        _bTween = true;
        return scene;
    }

    public void SetTween(bool bTween)
    {
        _bTween = bTween;
    }

    public override void SetPreStartParams(params object[] aParam)
    {
        base.SetPreStartParams(aParam);
        if (_bTween == true)
        {
            TweenIn(this.gameObject.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// Hides the progress indicator once the slide-in tween on the parent object finishes.
    /// </summary>
    public override void OnTweenInComplete(bool bChild)
    {
        AMisc.Progress(false, true, -1);
    }

	public override void Awake()
	{
        base.Awake();
        _this = this;
	}

	public override void Start ()
    {
        base.Start();
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
        // The adapter must exist and be attached before InitUniform runs, because InitUniform
        // passes it the rows and calls notifyDataSetChanged.
        _adapter = new EfficientAdapter();
        _listView.SetAdapter(_adapter);

        InitUniform();
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // Slot buttons carry their STUniform in _obj, which SetCell sets when it looks the
            // button up. Only E_USE and E_BUY entries act here.
            case 5912:
                STUniform stUniform = (STUniform)button._obj;
                if (stUniform != null)
                {
                    switch(stUniform._eUniformType)
                    {
                        case E_UNIFORM_TYPE.E_USE:
                            COut SvrMsg = new COut(4);
                            SvrMsg.AddInt(stUniform._iInvenSlotID);
                            // The server is sent the slot of the kit now worn as the request key
                            // and the chosen kit's slot in the body. InitUniform only sets
                            // _stUniformInuse when a worn kit is found in the inventory; otherwise
                            // the chosen kit's own slot is the key.
                            Request((int)E_REQUEST_TYPE.USEITEM, (short)(_stUniformInuse != null ? _stUniformInuse._iInvenSlotID : stUniform._iInvenSlotID), SvrMsg.Length, SvrMsg.ToArray());
                            break;

                        case E_UNIFORM_TYPE.E_BUY:
                            // The entry is remembered so the popup's confirm tap (tag 5561) knows
                            // which item to buy. The popup opens only if the item ID is found in
                            // SharedData.listItems.
                            _stUniformBuy = stUniform;
                            Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemID == _stUniformBuy._iItemID);
                            if (stItems != null)
                            {
                                ShopPopupBuy.InstantiatePrefab(gameObject, stItems);
                            }
                            break;
                    }
                }
                break;

            // Closes the purchase popup without buying. _stUniformBuy stays set until the next buy
            // tap replaces it.
            case 5552:
                ShopPopupBuy._this.Back();
                break;
            case 5561:
                // Sends the buy for the remembered item, with a body holding a single int 0, then
                // clears the entry so a repeated confirm sends nothing.
                if(_stUniformBuy != null)
                {
                    COut SvrMsg = new COut(4);
                    SvrMsg.AddInt(0);
                    Request((int)E_REQUEST_TYPE.BUYITEM, _stUniformBuy._iItemID, SvrMsg.Length, SvrMsg.ToArray());
                    _stUniformBuy = null;
                }
                // The popup is closed whether or not a request was sent, and the main menu's
                // popups are cleared after it.
                if (null != ShopPopupBuy._this)
                {
                    ShopPopupBuy._this.Back();
                }
                SMainMenu._this.ClearPopup();
                break;
        }
    }

    /// <summary>
    /// aParam is unboxed by exact type: BUYITEM expects (int item ID, int length, byte[] body) and
    /// USEITEM expects (short slot, int length, byte[] body). OnTouchUp casts the slot to short
    /// because unboxing a boxed int as short throws.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        Debug2.Log(">>>> ChangeUniforms.Request >> " + (E_REQUEST_TYPE)iRequestState);
        base.Request(iRequestState, aParam);

        // Without a connection the request is dropped before the progress indicator is shown.
        if (_loginNet._socket.IsConnected() == false)
        {
            return;
        }

        // The indicator stays up until ResponseBuyItem or ResponseUseItemEmblem turns it off after
        // rebuilding the list.
        AMisc.Progress(true, true, -1);
        _loginNet.SetScene(this);

        // The switch dispatches on _iRequestState rather than on the iRequestState argument, and
        // resets it to 0 once the call is made.
        switch(_iRequestState)
        {
            case (int)E_REQUEST_TYPE.BUYITEM:
                _loginNet._kProxyCache.RequestBuyItem( Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte[])aParam[2] );
                break;

            case (int)E_REQUEST_TYPE.USEITEM:
                _loginNet._kProxyCache.RequestUseItem( Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2] );
                break;
        }
        _iRequestState = 0;
    }

    /// <summary>
    /// Rebuilds the list from the current SharedData inventory and shop lists, then hides the
    /// indicator that Request showed.
    /// </summary>
    public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
    {
        InitUniform();
        AMisc.Progress(false, true, -1);
    }

    public void ResponseUseItemEmblem(short sInvenSlotIDPrev, short sInvenSlotIDNext)
    {
        // Finds the newly worn slot and copies its iParam1Value into the team's iUniform.
        // InitUniform then matches that value to mark the entry E_INUSE and place it first. If the
        // slot is not found, iUniform keeps its old value.
        Defines.STInven stInven = SharedData.listInven.Find(element => element.sInvenSlotID == sInvenSlotIDNext);
        if (stInven != null)
        {
            SharedData.stTeamInfo.iUniform = stInven.iParam1Value;
        }

        InitUniform();
        AMisc.Progress(false, true, -1);
    }

    private void InitUniform()
    {
        // The heading is a game-text format string with the team name put in place of {0}.
        AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("CHANGE_UNIFORM", 1)), SharedData.stTeamInfo.strTeamName));

        List<STUniform> listUniforms = new List<STUniform>();

        // Owned uniforms are the inventory rows of item type 34. Rows whose iParam1Value has no
        // dicUniformInfo entry are left out below.
        List<Defines.STInven> listUniformItem = SharedData.listInven.Where(row => row.sItemType == 34).ToList();

        // The worn entry is the first row whose iParam1Value equals the team's iUniform. If
        // several rows share that value, the next filter excludes them all, so only one of them
        // appears.
        Defines.STInven stInvenInuse = listUniformItem.Find(element => element.iParam1Value == SharedData.stTeamInfo.iUniform);
        if (stInvenInuse != null && SharedData.dicUniformInfo.ContainsKey(stInvenInuse.iParam1Value))
        {
            _stUniformInuse = new STUniform(stInvenInuse.iItemID, stInvenInuse.sInvenSlotID, string.Empty, stInvenInuse.iParam1Value, E_UNIFORM_TYPE.E_INUSE, -1, "-1", 0, 0);
            listUniforms.Add(_stUniformInuse);
        }

        List<Defines.STInven> listInven = listUniformItem.Where(row => row.iParam1Value != SharedData.stTeamInfo.iUniform).ToList();
        for (int i = 0; i < listInven.Count; ++i)
        {
            if (SharedData.dicUniformInfo.ContainsKey(listInven[i].iParam1Value))
            {
                listUniforms.Add(new STUniform(listInven[i].iItemID, listInven[i].sInvenSlotID, string.Empty, listInven[i].iParam1Value, E_UNIFORM_TYPE.E_USE, -1, "-1", 0, 0));
            }
        }

        // Uniforms on sale have _iSellType above 0 and item type 34. One whose item ID matches an
        // entry already listed is not added again; instead it gives that entry its shop name,
        // since owned entries are built with an empty name.
        List<Defines.STItems> listItems = SharedData.listItems.Where(row => row._iSellType > 0 && row._iItemType == 34).ToList();
        for (int i = 0; i < listItems.Count; ++i)
        {
            STUniform stUniform = listUniforms.Find(element => element._iItemID == listItems[i]._iItemID);
            if (stUniform == null)
            {
                if (SharedData.dicUniformInfo.ContainsKey(listItems[i]._iItemParam1))
                {
                    listUniforms.Add(new STUniform(listItems[i]._iItemID, -1, listItems[i]._strItemName, listItems[i]._iItemParam1, E_UNIFORM_TYPE.E_BUY, listItems[i]._iCurrencyType, listItems[i]._strCurrencyValue, listItems[i]._iBonusFPoint, listItems[i]._iBonusDPoint));
                }
            }
            else
            {
                stUniform._strUniformName = listItems[i]._strItemName;
            }
        }

        _listUniforms.Clear();

        // Splits the entries into rows of five, with the last row taking whatever remains. For
        // example, 12 entries give rows of 5, 5 and 2, and 0 entries give no rows. Initializers
        // run left to right, so the j++ indexes keep the entries in order.
        int j = 0;
        while(j < listUniforms.Count)
        {
            int remainCount = listUniforms.Count - j;
            switch (remainCount)
            {
                case 1:
                    _listUniforms.Add(new List<STUniform> { listUniforms[j++] });
                    break;
                case 2:
                    _listUniforms.Add(new List<STUniform> { listUniforms[j++], listUniforms[j++] });
                    break;
                case 3:
                    _listUniforms.Add(new List<STUniform> { listUniforms[j++], listUniforms[j++], listUniforms[j++] });
                    break;
                case 4:
                    _listUniforms.Add(new List<STUniform> { listUniforms[j++], listUniforms[j++], listUniforms[j++], listUniforms[j++] });
                    break;
                default:
                    _listUniforms.Add(new List<STUniform> { listUniforms[j++], listUniforms[j++], listUniforms[j++], listUniforms[j++], listUniforms[j++] });
                    break;
            };
        }

        _adapter.SetData(_listUniforms);
        _adapter.notifyDataSetChanged(true);
    }

    /// <summary>
    /// Draws the slot at GameObject path strName, or blanks it when stUniform is null. Without a
    /// button argument, the slot's btnAction child is looked up and given the entry in _obj, which
    /// OnTouchUp reads back. The entry also records strName.
    /// </summary>
    public void SetCell(string strName, STUniform stUniform, T3BaseButton button = null)
    {
        if (stUniform != null)
        {
            stUniform._strGameObjectName = strName;

            if (button == null)
            {
                button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
                button._obj = stUniform;
            }

            // The back image uses the AP-based name and the front image uses the HP-based name.
            AMisc.SetImageByWeb(GameObject.Find(strName + "/Uniform/UniformR"), stUniform._strUniformNameR, "uniform");
            AMisc.SetImageByWeb(GameObject.Find(strName + "/Uniform/UniformF"), stUniform._strUniformNameF, "uniform");
            AMisc.SetTextDynamic(strName + "/Uniform/dfontName", stUniform._strUniformName);

            this.SetCellBonus(strName, stUniform);

            switch (stUniform._eUniformType)
            {
                case E_UNIFORM_TYPE.E_BUY:
                    AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1");

                    // Only currency types 1 to 3 change this icon. Other types leave whatever
                    // image the slot last had.
                    switch(stUniform._iCurrencyType)
                    {
                        case 1:         // FP
                            AMisc.SetImage(strName + "/btnAction/FP", StringData.FpBottomImgPath);
                            break;

                        case 2:         // DP
                            AMisc.SetImage(strName + "/btnAction/FP", StringData.DpBottomImgPath);
                            break;

                        case 3:         // GB
                            AMisc.SetImage(strName + "/btnAction/FP", StringData.GbBottomImgPath);
                            break;
                    }
                    // The price label shows the group-separated value, not _strValue.
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", stUniform._strCurrencyValue);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", string.Empty);
                    button.SetImage("Images/Button/btn_buy_nor", string.Empty, string.Empty);
                    button.SetCollide(true);
                    break;

                case E_UNIFORM_TYPE.E_USE:
                    AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1");
                    AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
                    string strUse = string.Empty;
                    // The use label is game text 391 when present, otherwise empty; the worn label
                    // below works the same way with 622.
                    if (StringData.dicGameText.ContainsKey(391) == true)
                    {
                        strUse = StringData.dicGameText[391].GetDesc();
                    }
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", strUse);
                    button.SetImage("Images/Button/btn_buy_pre", string.Empty, string.Empty);
                    button.SetCollide(true);
                    break;

                case E_UNIFORM_TYPE.E_INUSE:
                    AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg2");
                    AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
                    AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
                    string strInuse = string.Empty;
                    if( StringData.dicGameText.ContainsKey(622) == true)
                    {
                        strInuse = StringData.dicGameText[622].GetDesc();
                    }
                    AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", strInuse);
                    button.SetImage("Images/Button/btn_use_pre", string.Empty, string.Empty);
                    button.SetCollide(false);
                    break;
            }
        }
        else
        {
            // Empty slots fill out a row of fewer than five. The button is hidden with a
            // transparent image when its sprite is not from an atlas, or by disabling its renderer
            // when it is, and its collision is turned off.
            button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
            if( button.sprite.useAtlas == false )
            {
                button.SetImage("Images/Common/transparence", "Images/Common/transparence", string.Empty);  
            }
            else
            {
                button.renderer.enabled = false;
            }

            button.SetCollide(false);

            AMisc.SetImage(strName + "/Uniform/UniformR", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/Uniform/UniformF", AMiscGame._texTrans);
            AMisc.SetTextDynamic(strName + "/Uniform/dfontName", string.Empty);

            this.SetCellBonus(strName, null);

			GameObject.Find(strName + "/BG").renderer.enabled = false;

            AMisc.SetImage(strName + "/Uniform/BG", AMiscGame._texTrans);
            AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);

            AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
            AMisc.SetImage(strName + "/btnAction/Name", AMiscGame._texTrans);
        }
    }

    /// <summary>
    /// The FP bonus takes precedence over the DP bonus. With F 0 and D 500 the slot shows "+",
    /// "500" and the DP icon; with both non-zero only the F value shows. With both 0, or no entry,
    /// the text is cleared and the icon is transparent.
    /// </summary>
    private void SetCellBonus(string strName, STUniform stUniform)
    {
        if(stUniform != null)
        {
            if (stUniform._iBonusFPoint != 0)
            {
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", "+");
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", stUniform._iBonusFPoint.ToString("n0"));
                AMisc.SetImage(strName + "/Uniform/BonusGold", StringData.FpBottomImgPath);
            }
            else if (stUniform._iBonusDPoint != 0)
            {
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", "+");
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", stUniform._iBonusDPoint.ToString("n0"));
                AMisc.SetImage(strName + "/Uniform/BonusGold", StringData.DpBottomImgPath);
            }
            else
            {
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", string.Empty);
                AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", string.Empty);
                AMisc.SetImage(strName + "/Uniform/BonusGold", "Images/Common/transparence");
            }
        }
        else
        {
            AMisc.SetTextDynamic(strName + "/Uniform/dfontBonusPlus", string.Empty);
            AMisc.SetTextDynamic(strName + "/Uniform/dfontBonus", string.Empty);
            AMisc.SetImage(strName + "/Uniform/BonusGold", "Images/Common/transparence");
        }
    }

    /// <summary>
    /// Feeds the shuttle list view. getCount is the number of rows, each shuttle view is one row of
    /// up to five slots built from the ChangeUniform prefab, and getShuttleIn fills a view from row
    /// iPosition through the screen's SetCell.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private List<List<STUniform>> _listData;

        public EfficientAdapter()
        {
        }

        /// <summary>
        /// Clears the list passed to SetData, which for this screen is _listUniforms itself.
        /// </summary>
        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<List<STUniform>> listData)
        {
            _listData = listData;
        }

        public List<List<STUniform>> GetData()
        {
            return _listData;
        }

        public override void Complete()
        {
        }

        /// <summary>
        /// Counts rows, not uniforms, so 12 uniforms give 3.
        /// </summary>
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
            return 300;
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            // The prototype is loaded once and handed back through the ref parameter, so later
            // calls reuse it.
            if (null == goProto)
            {
                goProto = (GameObject)Resources.Load("prefab/ClubInfo/ChangeUniform");
            }
            GameObject goCell = GameObject.Instantiate(goProto) as GameObject;
            // Each view is named from its shuttle index. The GameObject.Find paths built in
            // SetCell start from the name of the sprite passed in, so distinct names keep the
            // lookups apart.
            goCell.name = "cice" + iShuttleIdx;
            return goCell;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);
            yield return null;
        }

        /// <summary>
        /// Fills Uniform1 to UniformN with the row's N entries, then blanks the rest up to
        /// Uniform5. For example, a row of 2 fills Uniform1 and Uniform2 and clears Uniform3 to
        /// Uniform5.
        /// </summary>
        private void SetCell(exSpriteBase spriteCell, List<STUniform> listData, int iShuttleIdx)
        {
            string strNameParent = spriteCell.name;
            int i = 1;
            for (int j = 0; j < listData.Count; ++j)
            {
                // This nested adapter holds no reference to the screen, so it calls back through
                // the static _this, which must still be set while the view scrolls.
                _this.SetCell(string.Format("{0}/Uniform{1}", strNameParent, i++), listData[j]);
            }

            for (; i <= 5; ++i)
            {
                _this.SetCell(string.Format("{0}/Uniform{1}", strNameParent, i), null);
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
}
