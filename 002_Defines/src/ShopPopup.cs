/*
 * Shows the result popup for a shop purchase, kept as a single live instance. InstantiatePrefab
 * creates and parents the prefab only when none exists, then hands its parameters to PreStart,
 * which places the popup at the Vector3 given first. Awake records the instance in _this and
 * registers it with the main menu's popup list. MoveIn and the three Init methods look an item up
 * by ID in SharedData.listItems and fill the icon, title and description from SSHOP_POPUP string
 * entries. Closing runs the stored buy-response delegate, or the shop's own back action, and then
 * destroys the popup.
 */
using UnityEngine;

public class ShopPopup : T3Popup
{
    public static GameObject _goPrefab = null;
    public static ShopPopup _this = null;
    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    public static void InstantiatePrefab(params object[] aParam)
    {
        // _goPrefab holds the spawned instance rather than the asset. After Object.Destroy,
        // Unity's overloaded == reports it as null, so the next call spawns a fresh popup.
        if (_goPrefab == null)
        {
            _goPrefab = (GameObject)Object.Instantiate(Resources.Load("Prefab/Shop/ShopPopup"));
            T3BaseObject.SetParent(_goPrefab, SRoot._this.gameObject);
            _goPrefab.name = "ShopPopup";
        }

        ShopPopup scr = _goPrefab.GetComponent<ShopPopup>();
        scr._bAbleHardBackButton = true;
        scr.SetPreStartParams(aParam);
    }

    /// <summary>
    /// aoParam[0] must be a boxed Vector3. A missing first element, or one of another type, throws
    /// here.
    /// </summary>
    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);
        Vector3 vecPos = (Vector3)aoParam[0];
        transform.localPosition = vecPos;
    }

    public override void Awake()
    {
        base.Awake();
        // Static handle that other code reaches the popup through. DeDestroy resets it together
        // with _goPrefab.
        _this = this;
        SMainMenu._this.AddPopup(_this);
    }

    /// <summary>
    /// Hardware or menu back closes the popup straight away; no outgoing tween plays.
    /// </summary>
    public override void Back()
    {
        MoveOut();
    }
    
    // Base Dynamic
    public T3DynamicFont _dfontTitle;
    public T3DynamicFont _dfontDescription;
    public T3DynamicFont _dfontDescription2;
    public T3DynamicFont _dfontConform;
    public exSprite _sprIcon = null;

    // Data
    private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems = null;
    public GameObject _goPopup;
    
    /// <summary>
    /// The delegate is kept for MoveOutTweenEnd, which decides from its result whether the shop's
    /// own back action must also run.
    /// </summary>
    public void MoveIn(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        _delRunResponseBuyItems = delRunResponseBuyItems;

        // List.Find returns null when no item has this ID, so each use below is guarded. The
        // tiling call still runs on the old or default sprite.
        Defines.STItems stitem = SharedData.listItems.Find(element=>element._iItemID == nStoreItemID);
        if (stitem != null)
            AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", stitem._iResImageID), "item");
        AMisc.SetTextureTiling(_sprIcon, new Vector2(190, 210));

        if (stitem != null)
        {
			string description = string.Empty;
			// A pending free-roulette result switches the title and body to SSHOP_POPUP entries 15
			// and 16 instead of 1 and 2. MoveOut clears the flag again.
			if (SShop._this != null && SShop._this._scrShopList._bFreeRoulette == true)
			{
				AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 15)), stitem._strItemName));
				description = string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 16)), stitem._strItemDescription);
			}
			else
			{
				AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 1)), stitem._strItemName));
				description = string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 2)), stitem._strItemDescription);
			}

			// A non-empty second description is appended on a new line, in parentheses and inside
			// a grey colour tag. "A" with "B" becomes "A<c:888888ff>\n(B)</c>".
			// _strItemDescription2 must not be null, or Length throws.
			if(0 < stitem._strItemDescription2.Length)
			{
				description = string.Format("{0}<c:888888ff>\n({1})</c>", description, stitem._strItemDescription2);
			}

			AMisc.SetTextDynamic(_dfontDescription, description);
		}
        else
        {
            // Unknown item: a generic title and body, entries 3 and 4, with no item name formatted
            // in.
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 3))));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4))));
        }

        AMiscGame.SetGameText(_dfontConform, 572);

        // Pops in from 20% to full size over 0.5 s. easeOutBack briefly overshoots past 1 before
        // it settles.
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f));
    }
    public bool MoveOut()
    {
        // Clearing the free-roulette flag makes the next MoveIn use the normal text. SShop._this
        // must exist here, since it is not null-checked.
        if (SShop._this._scrShopList._bFreeRoulette == true)
        {
            SShop._this._scrShopList._bFreeRoulette = false;
        }
        MoveOutTweenEnd();
        return false;
    }

    private void MoveOutTweenEnd()
    {
        // A delegate returning true means it handled the follow-up itself. A false result, or no
        // delegate at all, falls back to the shop's BackActionShopPopup.
        if (_delRunResponseBuyItems != null)
		{
			bool resBuy = _delRunResponseBuyItems();
			if(!resBuy) SShop._this.BackActionShopPopup();
		}
        else SShop._this.BackActionShopPopup();

        // Destroy takes effect at the end of the frame, after the callbacks above have run.
        Object.Destroy(this.gameObject);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Tags 9801 and 9802 share one path back to the previous main-menu scene. Any other tag is
        // ignored.
        switch (button.iTag)
        {
            case 9801:
            case 9802: // 무료샵
                if (SMainMenu._this != null)
                {
                    SMainMenu._this.BackScene(true, false);
                }
                break;
        }
    }

    private int _iPopupType = 0;
    public void SetPopupType(int iPopupType)
    {
        _iPopupType = iPopupType;
    }

    /// <summary>
    /// Unlike MoveIn, the three Init methods also recentre the panel and store no delegate. They
    /// also ignore the free-roulette flag and the second description.
    /// </summary>
    public void InitSuccess(int nStoreItemID)
    {
        
        // Only x and y are reset; z is kept as it was.
        _goPopup.transform.localPosition = new Vector3(0.0f, 0.0f, _goPopup.transform.localPosition.z);
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f));

        Debug.Log("ShopPopup InitSuccess");

        Defines.STItems stitem = SharedData.listItems.Find(element=>element._iItemID == nStoreItemID);
        if (stitem != null)
            AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", stitem._iResImageID), "item");
        AMisc.SetTextureTiling(_sprIcon, new Vector2(190, 210));

        if (stitem != null)
        {
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 1)), stitem._strItemName));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 2)), stitem._strItemDescription));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 3))));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4))));
        }

        AMiscGame.SetGameText(_dfontConform, 572);
    }

    /// <summary>
    /// Same layout as InitSuccess, but with SSHOP_POPUP entries 5 and 6 for the title and body.
    /// </summary>
    public void InitFailded(int nStoreItemID)
    {
        _goPopup.transform.localPosition = new Vector3(0.0f, 0.0f, _goPopup.transform.localPosition.z);
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f));

        Debug.Log("ShopPopup InitFailded");

        Defines.STItems stitem = SharedData.listItems.Find(element=>element._iItemID == nStoreItemID);
        if (stitem != null)
            AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", stitem._iResImageID), "item");
        AMisc.SetTextureTiling(_sprIcon, new Vector2(190, 210));

        if (stitem != null)
        {
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 5)), stitem._strItemName));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 6)), stitem._strItemDescription));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 3))));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4))));
        }

        AMiscGame.SetGameText(_dfontConform, 572);
    }

    /// <summary>
    /// Fills the panel exactly as InitFailded does, using entries 5 and 6, and writes no log line.
    /// </summary>
    public void InitError(int nStoreItemID, int enumResult)
    {
        _goPopup.transform.localPosition = new Vector3(0.0f, 0.0f, _goPopup.transform.localPosition.z);
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f));

        Defines.STItems stitem = SharedData.listItems.Find(element=>element._iItemID == nStoreItemID);
        if (stitem != null)
            AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", stitem._iResImageID), "item");
        AMisc.SetTextureTiling(_sprIcon, new Vector2(190, 210));

        if (stitem != null)
        {
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 5)), stitem._strItemName));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 6)), stitem._strItemDescription));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontTitle, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 3))));
            AMisc.SetTextDynamic(_dfontDescription, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4))));
        }

        AMiscGame.SetGameText(_dfontConform, 572);
    }
}
