/*
 * Shows a confirmation popup before buying one shop item. InstantiatePrefab refuses while an
 * instance exists; otherwise it clears the main-menu popups, spawns and parents the prefab, and
 * parks the item in the static _stItems. Awake registers the instance and caches the children
 * under ItemIcon. PreStart reads _stItems through Init, labels the buy and cancel buttons and
 * scales the panel in. Init writes the title, description and price, and SetItem decorates the
 * icon by item type and shop index. Back closes at once through OnTweenOutComplete.
 */
using UnityEngine;
using System.Text;

public class ShopPopupBuy : T3Popup
{
    public static ShopPopupBuy _this = null;
    public static GameObject _goPrefab = null;
    /// <summary>
    /// Static so that InstantiatePrefab can pass the item to PreStart, which runs later on the new
    /// instance.
    /// </summary>
    static private Defines.STItems _stItems = null;

    public GameObject _goPopup = null;
    public T3DynamicFont _dfontTitle = null;
    public T3DynamicFont _dfontDescription = null;
    public exSprite _sprGold = null;
    public T3DynamicFont _dfontGold = null;
    public T3DynamicFont _dfontBuy = null;
    public T3DynamicFont _dfontCancel = null;
    public bool _bTweenOut = false;

    /// <summary>
    /// Cached in Awake and used only by SetItem. They stay null when _goPopup was not assigned.
    /// </summary>
    Transform itemIcon;
    GameObject countSpr;
    GameObject emblemSpr;
    GameObject uniformSpr_1;
    GameObject uniformSpr_2;
    T3DynamicFont itemName;
    T3DynamicFont itemSeason;

    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    public static ShopPopupBuy InstantiatePrefab(GameObject goParent, Defines.STItems stItem, params object[] aParam)
    {
        // Only one buy popup at a time; a second request returns null. Once the instance is
        // destroyed, Unity's == treats _this as null and opening is allowed again.
        if (null != ShopPopupBuy._this)
            return null;

        if (null == ShopPopupBuy._goPrefab)
        {
            // Other main-menu popups are cleared only when a new buy popup is about to be created.
            SMainMenu._this.ClearPopup();
            _goPrefab = (GameObject)Object.Instantiate(Resources.Load("Prefab/Shop/ShopPopupBuy"));
        }
        if (null == ShopPopupBuy._goPrefab)
            return null;

        T3BaseObject.SetParent(ShopPopupBuy._goPrefab, goParent);
        _stItems = stItem;
        
        ShopPopupBuy scr = ShopPopupBuy._goPrefab.GetComponent<ShopPopupBuy>();
        scr.SetPreStartParams(aParam);
        return scr;
    }

    public override void Awake()
    {
        base.Awake();
        _this = this;
        SMainMenu._this.AddPopup(_this);

        _bTweenOut = false;

        // The prefab must contain ItemIcon with children Count, Emblem, Uniform1, Uniform2,
        // dfontItemName and dfontItemSeason. Transform.Find returns null for a missing child, and
        // the following .gameObject or GetComponent throws.
        if(_goPopup)
        {
            itemIcon = _goPopup.transform.Find("ItemIcon");
            countSpr = itemIcon.Find("Count").gameObject;
            emblemSpr = itemIcon.Find("Emblem").gameObject;
            uniformSpr_1 = itemIcon.Find("Uniform1").gameObject;
            uniformSpr_2 = itemIcon.Find("Uniform2").gameObject;
            itemName = itemIcon.Find("dfontItemName").GetComponent<T3DynamicFont>();
            itemSeason = itemIcon.Find("dfontItemSeason").GetComponent<T3DynamicFont>();
        }
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        // Uses the item stored by InstantiatePrefab. A null item throws in Init at the first field
        // access.
        Init(_stItems);

        AMiscGame.SetGameText(_dfontBuy, 54);
        AMiscGame.SetGameText(_dfontCancel, 654);

        // TweenIn below does not read its argument, so the parent passed here has no effect.
        TweenIn(this.gameObject.transform.parent.gameObject);
    }

    public void Init(Defines.STItems stItem)
    {
        AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 7)), stItem._strItemName));
		string description = string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 8)), stItem._strItemDescription);
		// Adds the second description in grey parentheses on its own line, the same way ShopPopup
		// does. The field must not be null.
		if (0 < stItem._strItemDescription2.Length)
		{
			description = string.Format("{0}<c:888888ff>\n({1})</c>", description, stItem._strItemDescription2);
		}
		AMisc.SetTextDynamic(_dfontDescription, description);

        // Currency types 1 to 4 each pick their own bottom icon and show the plain value. Type 9
        // blanks the icon with the transparent texture and prefixes the currency mark, so mark "$"
        // and value "0.99" read "$0.99". Any other type disables the icon sprite.
        switch (stItem._iCurrencyType)
        {
            case 1:
                AMisc.SetImage(_sprGold, StringData.FpBottomImgPath);
                AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItem._strCurrencyValue));
                break;
            case 2:
                AMisc.SetImage(_sprGold, StringData.DpBottomImgPath);
                AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItem._strCurrencyValue));
                break;
            case 3:
                AMisc.SetImage(_sprGold, StringData.GbBottomImgPath);
                AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItem._strCurrencyValue));
                break;
            case 4:
                AMisc.SetImage(_sprGold, StringData.SpBottomImgPath);
                AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItem._strCurrencyValue));
                break;
            case 9:
                AMisc.SetImage(_sprGold, AMiscGame._texTrans);
                var value = stItem._strCurrencyMark + stItem._strCurrencyValue;
                AMisc.SetTextDynamic(_dfontGold, value);
                break;
            default:
                _sprGold.enabled = false;
                AMisc.SetTextDynamic(_dfontGold, string.Format("{0}", stItem._strCurrencyValue));
                break;
        }

        SetItem(stItem);
    }

    /// <summary>
    /// First sets the icon background and overlays by item type, then resets the count badge and
    /// places it by shop index. Several shop-index cases rewrite or blank the name set in the first
    /// step.
    /// </summary>
    private void SetItem(Defines.STItems stitem)
    {
        if(stitem != null)
        {
            // Returns without changes when Awake could not cache the icon children.
            if(null == itemIcon) return;

            itemIcon.localScale = Vector3.one;
            GameObject goIcon = itemIcon.gameObject;

            // Type 33 shows a web emblem keyed by the first item parameter, so parameter 5 gives
            // "emb5". It hides both uniform sprites and writes the name in white.
            if(stitem._iItemType == 33)
            {
                AMisc.SetImage(goIcon, "Images/ClubInfo/clubinfo_shop_bg3");
                AMisc.SetImageByWeb(emblemSpr, string.Format("emb{0}",stitem._iItemParam1), "Emblem");
                AMisc.SetImage(uniformSpr_1, AMiscGame._texTrans);
                AMisc.SetImage(uniformSpr_2, AMiscGame._texTrans);
                AMisc.SetTextDynamic(itemName, string.Format("{0}",stitem._strItemName), Color.white);
            }
            else if(stitem._iItemType == 34)
            {
                // Type 34 looks up the uniform record for the first parameter and loads two
                // uniform images from its iUniformHP and iUniformAP IDs. Without a record, both
                // are blanked.
                if(SharedData.dicUniformInfo.ContainsKey(stitem._iItemParam1))
                {
                    Defines.STUniformInfo unif = SharedData.dicUniformInfo[stitem._iItemParam1];
                    AMisc.SetImageByWeb(uniformSpr_1, string.Format("uni{0}",unif.iUniformHP), "uniform");
                    AMisc.SetImageByWeb(uniformSpr_2, string.Format("uni{0}",unif.iUniformAP), "uniform");
                }
                else
                {
                    AMisc.SetImage(uniformSpr_1, AMiscGame._texTrans);
                    AMisc.SetImage(uniformSpr_2, AMiscGame._texTrans);
                }
                AMisc.SetImage(goIcon, "Images/ClubInfo/clubinfo_shop_bg3");
                AMisc.SetImage(emblemSpr, AMiscGame._texTrans);
                AMisc.SetTextDynamic(itemName, string.Format("{0}",stitem._strItemName), Color.white);
            }
            else if(stitem._iItemType == 22)
            {
                AMisc.SetImageByWeb(goIcon, string.Format("item{0}",stitem._iResImageID), "item");
                AMisc.SetImage(emblemSpr, AMiscGame._texTrans);
                AMisc.SetImage(uniformSpr_1, AMiscGame._texTrans);
                AMisc.SetImage(uniformSpr_2, AMiscGame._texTrans);
                AMisc.SetTextDynamic(itemName, string.Format("{0}",stitem._strItemName), Color.black);
                // Type 22 also fills the season text: the first parameter followed by game text
                // 549.
                AMisc.SetTextDynamic(itemSeason, string.Format("{0}"+StringData.GetStringFromGameText(549),stitem._iItemParam1));
            }
            else
            {
                AMisc.SetImageByWeb(goIcon, string.Format("item{0}",stitem._iResImageID), "item");
                AMisc.SetImage(emblemSpr, AMiscGame._texTrans);
                AMisc.SetImage(uniformSpr_1, AMiscGame._texTrans);
                AMisc.SetImage(uniformSpr_2, AMiscGame._texTrans);
                AMisc.SetTextDynamic(itemName, string.Format("{0}",stitem._strItemName), Color.black);
            }

            // The count badge starts out transparent, so it only shows when a case below assigns
            // an image.
            AMisc.SetImage(countSpr, AMiscGame._texTrans);
            switch(stitem._iShopIndex)
            {
                case 1:// 팀
                    // In shop index 1, these six item IDs have their name cleared; every other
                    // item keeps its name.
                    if (stitem._iItemID == 91042 
                        || stitem._iItemID == 91043
                        || stitem._iItemID == 91044 
                        || stitem._iItemID == 91045
                        || stitem._iItemID == 91047
                        || stitem._iItemID == 91048)
                        AMisc.SetTextDynamic(itemName, string.Empty);
                break;
                // Index 2 leaves both the name and the badge as set above, unlike the default
                // case, which clears the name.
                case 2:// 팬
                    break;
                case 3:// 장비
                    // Badge raised to y = 15. Images exist only for counts 1, 5, 10 and 20: count
                    // 5 loads "Images/Shop/shop_item_x5", while count 3 keeps the badge
                    // transparent.
                    countSpr.transform.localPosition = new Vector3(countSpr.transform.localPosition.x, 15 ,countSpr.transform.localPosition.z);
                    if(stitem._iItemCount == 1 || stitem._iItemCount == 5 || stitem._iItemCount == 10 || stitem._iItemCount == 20)
                        AMisc.SetImage(countSpr,string.Format("Images/Shop/shop_item_x{0}",stitem._iItemCount), false);
                    break;
                case 4:// 용품
                case 6:// 코치
                    // Item types 21 and 23 to 26 put the badge at y = -30 and accept counts 1, 3,
                    // 5, 7, 10, 14, 20 and 30. Unlisted counts stay blank.
                    if(stitem._iItemType == 21||stitem._iItemType == 23||stitem._iItemType == 24||stitem._iItemType == 25||stitem._iItemType == 26)
                    {
                        countSpr.transform.localPosition = new Vector3(countSpr.transform.localPosition.x, -30 ,countSpr.transform.localPosition.z);
                        switch(stitem._iItemCount)
                        {
                            case 1:
                            case 3:
                            case 5:
                            case 7:
                            case 10:
                            case 14:
                            case 20:
                            case 30:
                                AMisc.SetImage(countSpr,string.Format("Images/Shop/shop_item_x{0}",stitem._iItemCount), false);
                                break;
                        }
                    }
					else if(stitem._iItemType == 37)
					{
                        countSpr.transform.localPosition = new Vector3(countSpr.transform.localPosition.x, -30 ,countSpr.transform.localPosition.z);
                        // Type 37 picks its badge from the first parameter rather than the count:
                        // 10 gives "shop_item_p10", and any value other than 10 or 20 gives no
                        // badge.
                        if(stitem._iItemParam1 == 10 || stitem._iItemParam1 == 20)
						    AMisc.SetImage(countSpr,string.Format("Images/Shop/shop_item_p{0}",stitem._iItemParam1), false);
					}
                    break;
                case 5:// 스태프
                    // Ticket items put the badge at y = -20 and show it only for counts 1, 5 and
                    // 10.
                    if(stitem._iItemType == (int)Defines.E_ITEMTYPE.TICKET)
                    {
                        countSpr.transform.localPosition = new Vector3(countSpr.transform.localPosition.x, -20 ,countSpr.transform.localPosition.z);
                        if(stitem._iItemCount == 1 || stitem._iItemCount == 5 || stitem._iItemCount == 10)
                            AMisc.SetImage(countSpr,string.Format("Images/Shop/shop_item_x{0}",stitem._iItemCount), false);
                    }
                    break;
                case 7:// 랜덤
                    // In shop index 7, type 11 hides the name, while types 20 to 29 show it scaled
                    // 1.1 × 1.3. Every other type shows it scaled 1.75. Both shown variants move
                    // it to y = -95.
                    if(stitem._iItemType == 11)
                    {
                        AMisc.SetTextDynamic(itemName, string.Empty);
                    }
                    else if(20 <= stitem._iItemType && stitem._iItemType < 30)
                    {
                        AMisc.SetTextDynamic(itemName, stitem._strItemName, Color.black);
                        itemName.transform.localScale = new Vector3(1.1f, 1.3f, 1.0f);
                        itemName.transform.localPosition = new Vector3(itemName.transform.localPosition.x, -95.0f, itemName.transform.localPosition.z);
                    }
                    else if(null != itemName)
                    {
                        AMisc.SetTextDynamic(itemName, stitem._strItemName, Color.black);
                        itemName.transform.localScale = new Vector3(1.75f, 1.75f, 1.0f);
                        itemName.transform.localPosition = new Vector3(itemName.transform.localPosition.x, -95.0f, itemName.transform.localPosition.z);
                    }
                    
                    break;
                default:
                    AMisc.SetTextDynamic(itemName, string.Empty);
                    break;

            }

        }
        else
        {
            // Without an item, every icon layer is set to the transparent texture and the name is
            // cleared.
            GameObject goIcon = itemIcon.gameObject;
            goIcon.transform.localScale = Vector3.one;
            AMisc.SetImage(goIcon, AMiscGame._texTrans);
            AMisc.SetImage(countSpr, AMiscGame._texTrans);
            AMisc.SetImage(emblemSpr, AMiscGame._texTrans);
            AMisc.SetImage(uniformSpr_1, AMiscGame._texTrans);
            AMisc.SetImage(uniformSpr_1, AMiscGame._texTrans);
            AMisc.SetTextDynamic(itemName, string.Empty);
        }
    }

    /// <summary>
    /// goParent is not read. The panel scales from 20% to full size with an overshooting ease over
    /// 0.5 s.
    /// </summary>
    public override void TweenIn(GameObject goParent)
    {
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f));
    }

    public override void Back()
    {
        TweenOut( this.gameObject.transform.parent.gameObject, true);
    }

    /// <summary>
    /// No outgoing animation runs: the completion handler is called at once with true, and
    /// _bTweenOut is set afterwards.
    /// </summary>
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        OnTweenOutComplete(true);
        _bTweenOut = true;
    }


    public override void OnTweenOutComplete(bool bDestroy)
    {
        base.OnTweenOutComplete(bDestroy);
    }
}
