/*
 * Drives a pop-up mailbox scene that lists team letterbox messages, lets the player claim one or
 * all of them, and plays the reward presentation for any item that comes with a claim. PreStart
 * asks GlobalHome for the letterbox contents; ResponseGetInfoTeamLetterBox stores the list,
 * updates the header and hands the same list object to the nested EfficientAdapter, which fills
 * the reused list cells. Claim buttons in OnTouchUp build request packets from that list, and the
 * pop responses remove claimed messages and redraw. The progress indicator opened in Awake is
 * closed by OnTweenInComplete and, through the _iProgress count, by CompleteList once the list
 * view reports completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HomeMessages : PopupScene
{
    /// <summary>
    /// Single live instance, set in Awake and cleared by DeDestroy; InstantiatePrefab refuses to
    /// open a second scene while it is set, and the adapter reaches back through it.
    /// </summary>
    public static HomeMessages _this = null;

    /// <summary>
    /// Cached scene prefab, loaded from Resources on first open and reused until DeDestroy clears
    /// it.
    /// </summary>
    public static GameObject _goPrefab = null;

    public T3DynamicFont _dfontTopTeamName = null;
    public exSprite _sprTopPerBar = null;
    public T3DynamicFont _dfontTopPer = null;
    public List<T3BaseButton> _listBottomOption = null;
    public T3ListViewShuttleVertical _listView = null;
    public T3DynamicFont _dfontNotification = null;
    public T3DynamicFont _dfontGetAll = null;

    /// <summary>
    /// Counts tween-in completions; only from the second one on does OnTweenInComplete also advance
    /// _iProgress.
    /// </summary>
    public int _iLoadDoneCount = 0;
    private EfficientAdapter _adapter = null;
    /// <summary>
    /// Messages currently shown; the adapter holds the same list object, so removals here are what
    /// the list view redraws after notifyDataSetChanged.
    /// </summary>
    private List<Defines.STMessage> _listMessage = null;
    private bool _bTouchLock = false;
    private T3Popup _popup = null;

    /// <summary>
    /// Counts loading steps since the last TweenIn reset; CompleteList closes the progress
    /// indicator when it reaches exactly 2.
    /// </summary>
    private int _iProgress = 0;

    /// <summary>
    /// Reward presentation objects, each kept so that a new reward of the same kind destroys the
    /// previous one before loading a new one.
    /// </summary>
    private GameObject _goItemLucky = null;
    private GameObject _goItemPlayerCard = null;
    private GameObject _goItemPlayerCardGiant = null;

    /// <summary>
    /// Clears both statics so the next InstantiatePrefab reloads the prefab and is allowed to
    /// create a new scene.
    /// </summary>
    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    /// <summary>
    /// Returns null when a scene is already open, so callers must handle a null result; otherwise
    /// adds the cached prefab as a sub scene of goParent and passes aParam on to PreStart.
    /// </summary>
    public static HomeMessages InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null != _this)
        {
            return null;
        }

        if (_goPrefab == null)
        {
            _goPrefab = (GameObject)Resources.Load("Prefab/Home/HomeMessages");
        }

        // The cast relies on the prefab's root carrying a HomeMessages component.
        HomeMessages scrReturn = (HomeMessages)SMainMenu._this.AddSubScene(goParent, _goPrefab);
        scrReturn.SetPreStartParams(aParam);

        return scrReturn;
    }

    /// <summary>
    /// Sends the letterbox info request before the tween-in starts; the reply arrives later in
    /// ResponseGetInfoTeamLetterBox, so the list is empty until then.
    /// </summary>
    protected override void PreStart(params object[] aoParam)
    {
        base.PreStart(aoParam);

        GlobalHome._this.Request((int)Defines.RequestType.GETINFOTEAMLETTERBOX);

        // Resets the scale before TweenIn animates the parent.
        gameObject.transform.localScale = Vector3.one;
        TweenIn(transform.parent.gameObject);
    }

    /// <summary>
    /// Sets _this before anything else in this scene uses it, since the adapter's Complete callback
    /// calls back through the static.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        // Opens the progress indicator; OnTweenInComplete and CompleteList later call Progress
        // with false.
        AMisc.Progress(true, true, -1);

        _this = this;
        _adapter = new EfficientAdapter();
        _listView.SetAdapter(_adapter);
        // Starts with an empty list so Clear in the info response and a Get All pressed before any
        // data both work, the latter sending a count of zero.
        _listMessage = new List<Defines.STMessage>();
        AMiscGame.SetGameText(_dfontGetAll, 558);
    }

    public override void Start()
    {
        base.Start();
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
    }

    public override void TweenIn(GameObject goParent)
    {
        base.TweenIn(goParent);

        // Restarts the loading-step count for this appearance, so CompleteList's check for 2
        // counts only steps taken after this tween-in.
        _iProgress = 0;

        if (GlobalHome._this)
        {
            GlobalHome._this.ClickHomeOption();
        }
    }

    /// <summary>
    /// Unlocks touches, advances the load counters and slides the bottom option buttons into place
    /// one after another.
    /// </summary>
    public override void OnTweenInComplete(bool bChild)
    {
        _bTouchLock = false;

        ++_iLoadDoneCount;
        // On the first completion only _iLoadDoneCount grows; from the second, _iProgress also
        // advances and the indicator is closed while it is at most 2.
        if (_iLoadDoneCount > 1)
        {
            ++_iProgress;
            if (2 >= _iProgress)
            {
                AMisc.Progress(false, true, -1);
            }
        }

        AMisc.Progress(false, true, -1);

        // Staggers the slide-ins: with three buttons the delays are 0.1, 0.2 and 0.3 seconds, each
        // moving to local x 472 over 0.4 seconds.
        float fDelay = 0.1f;
        for (int i = 0; i < _listBottomOption.Count; ++i)
        {
            iTween.MoveTo(_listBottomOption[i].gameObject,
                iTween.Hash("x", 472.0f,
                                "islocal", true,
                                "easeType", iTween.EaseType.easeOutExpo,
                                "delay", fDelay,
                                "time", 0.4f
                    ));
            fDelay = fDelay + 0.1f;
        }

        SMainMenu._this._scrStatusBar.Up();
    }

    /// <summary>
    /// Puts the bottom options back at local x 650, keeping y and z, so the next OnTweenInComplete
    /// slides them in again from the same start.
    /// </summary>
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        for(int i=0; i<_listBottomOption.Count; ++i)
        {
            _listBottomOption[i].gameObject.transform.localPosition = new Vector3(650.0f, (_listBottomOption[i].gameObject.transform.localPosition).y, (_listBottomOption[i].gameObject.transform.localPosition).z);
        }

        if (null != GlobalHome._this)
        {
            GlobalHome._this.ComeBackHome();
        }

        GlobalHome._this.ComeBackHome();
        base.TweenOut(goParent, bDestroy);
    }

    /// <summary>
    /// Ignores all buttons while _bTouchLock is set; tags select the action, and unknown tags do
    /// nothing.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (!_bTouchLock)
        {
            switch (button.iTag)
            {
                // Claim one message: the packet holds a count of 1 followed by one message index.
                case 6031:
                    // Get 
                    if (GlobalTutorial._this != null)
                    {
                        // During the tutorial the index sent is the fixed value 1 rather than one
                        // taken from a row.
                        COut cOut = new COut((int)Defines.CSCommonHeader.SIZE_26_36);
                        cOut.AddInt(1);

                        cOut.AddInt(1);

                        GlobalHome._this.Request((int)Defines.RequestType.POPLETTERTEAMLETTERBOX, cOut.Length, cOut.ToArray());
                    }
                    else
                    {
                        // SetCell stores each row's message in its action button's _obj, so the
                        // pressed row identifies which message to claim.
                        Defines.STMessage stMessage = (Defines.STMessage)button._obj;

                        if (stMessage != null)
                        {
                            COut cOut = new COut((int)Defines.CSCommonHeader.SIZE_26_36);
                            cOut.AddInt(1);

                            cOut.AddInt(stMessage.iIndex);

                            GlobalHome._this.Request((int)Defines.RequestType.POPLETTERTEAMLETTERBOX, cOut.Length, cOut.ToArray());
                        }
                    }
                    break;

                // Claim all: builds one packet with a count slot at the front followed by message
                // indexes, and sends it even when no index was added.
                case 6032:
                    // Get All.
                    int iCountPos = 0;
                    COut cOut1 = new COut(4);
                    // Reserves a zero placeholder for the count and records its position so
                    // Replace can write the real count after the loop.
                    cOut1.Push(0, out iCountPos);

                    int iCountCount = 0;
                    bool bKeepSomething = false;

                    for (int i = 0; i < _listMessage.Count; i++)
                    {
                        Defines.STMessage stMessage = _listMessage[i];

                        // Messages with no item ID, such as point rewards, are always claimed;
                        // messages with an item are claimed only if the item is in category 9.
                        if (stMessage.iItemID != 0)
                        {
                            // Find returns null when the item ID is not in SharedData.listItems;
                            // such a message is left in the mailbox like any item outside
                            // category 9.
                            Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == stMessage.iItemID);
                            if (item == null || item._iItemCategory != 9)
                            {
                                bKeepSomething = true;

                                continue;
                            }
                        }

                        // Example: with messages A (no item), B (category 9 item) and C (category
                        // 2 item), A and B are pushed, C is kept, the count becomes 2 and the
                        // toast is shown.
                        ++iCountCount;
                        cOut1.Push(stMessage.iIndex);
                    }

                    cOut1.Replace(iCountPos, iCountCount);

                    GlobalHome._this.Request((int)Defines.RequestType.POPLETTERTEAMLETTERBOX, cOut1.Length, cOut1.ToArray());

                    // Tells the player that some messages stayed in the mailbox, using game text
                    // 113 for 3 seconds.
                    if (bKeepSomething == true)
                    {
                        Toast(StringData.GetStringFromGameText(113), 3.0f);
                    }
                    break;

                // Hides the open popup and drops the reference so a repeated touch does nothing.
                case 7779:
                    if (null != _popup)
                    {
                        _popup.Invisible(null, string.Empty);
                        _popup = null;
                    }
                    break;
            }
        }
    }

    // Response.
    public void ResponseGetInfoTeamLetterBox(List<Defines.STMessage> listMessage)
    {
        // Empties the list object held until now, which the adapter also points at, before
        // switching to the newly received list.
        _listMessage.Clear();
        _listMessage = listMessage;

        // Header title is the team name followed by localized text looked up through the
        // SHOME_MESSAGE key.
        AMisc.SetTextDynamic(_dfontTopTeamName,
        SharedData.stTeamInfo.strTeamName + StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 1)));

        int iTotalLetterCount = _listMessage.Count();
        int iTotalUnDrawLetterCount = _listMessage.Count();

        int iPercent = 0;
        if (iTotalLetterCount != 0)
        {
            // Guarded by the count check so an empty mailbox leaves iPercent at 0 instead of
            // dividing by zero.
            iPercent = (iTotalUnDrawLetterCount * 100) / iTotalLetterCount;
        }

        // Clips the bar sprite, whose full size is 278 by 33, to iPercent horizontally and 100
        // vertically.
        AMisc.SetClip(_sprTopPerBar, new Vector2(278, 33), new Vector2(iPercent, 100), false);

        AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iTotalUnDrawLetterCount, iTotalLetterCount, iPercent));

        // An empty mailbox shows the localized empty notice; otherwise the notice text is cleared.
        if (0 >= iTotalLetterCount)
        {
            AMisc.SetTextDynamic(_dfontNotification,
                        StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 2)));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontNotification,
                        string.Empty);
        }

        // Rebinds the adapter to the new list object and refreshes the list view, which later
        // calls Complete and so CompleteList.
        _adapter.SetData(_listMessage);
        _adapter.notifyDataSetChanged(false);
    }

    // Response.
    public void ResponsePopLetterTeamLetterBox(int iErrorRet, int iMessageIndex, int iItemIndex, int iFund, int iDPoint, int nLenBuyInfo, byte[] pchBuyInfo)
    {
        // Does nothing when iErrorRet is non-zero; the message list and header stay as they were.
        if (iErrorRet == 0)
        {
            // A message is matched by iIndex; if none matches, for example after it was already
            // removed, the list and header are left alone but a reward can still be handled below.
            Defines.STMessage stMessage = _listMessage.Find(element => element.iIndex == iMessageIndex);

            if (stMessage != null)
            {
                // Removes the claimed message from the list that the adapter shares, then redraws
                // the header and rows with the same rules as the info response.
                _listMessage.Remove(stMessage);

                int iTotalLetterCount = _listMessage.Count();
                int iTotalUnDrawLetterCount = _listMessage.Count();

                int iPercent = 0;
                if (iTotalLetterCount != 0)
                {
                    iPercent = (iTotalUnDrawLetterCount * 100) / iTotalLetterCount;
                }

                AMisc.SetClip(_sprTopPerBar, new Vector2(278, 33), new Vector2(iPercent, 100), false);

                AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iTotalUnDrawLetterCount, iTotalLetterCount, iPercent));

                if (0 >= iTotalLetterCount)
                {
                    AMisc.SetTextDynamic(_dfontNotification,
                                StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 2)));
                }
                else
                {
                    AMisc.SetTextDynamic(_dfontNotification,
                                string.Empty);
                }

                _adapter.SetData(_listMessage);
                _adapter.notifyDataSetChanged(false);
            }

            // A reward is handed on only if an item kind other than EK_NONE came back with
            // non-empty buy data; LoginNet then works with GlobalHome as its scene and is given
            // the team's current FPoint and DPoint values.
            if (iItemIndex != (int)Defines.E_ITEM_KIND.EK_NONE && nLenBuyInfo != 0 && pchBuyInfo != null)
            {
                LoginNet._this.SetScene(GlobalHome._this);
                LoginNet._this.ResponseBuyItem2(iItemIndex, nLenBuyInfo, pchBuyInfo, 0, SharedData.stTeamInfo.iFPoint, 0, SharedData.stTeamInfo.iDPoint, 0, 0, null, 0);
            }
        }
    }

    // Response.
    public void ResponsePopLetterTeamLetterBox2(int iErrorRet, int iMessageIndex, int iItemIndex, int iFund, int iDPoint, int nLenBuyInfo, byte[] pchBuyInfo)
    {
        // Takes the same steps as ResponsePopLetterTeamLetterBox: on success it removes the
        // matching message, redraws, and passes any item reward to LoginNet.
        if (iErrorRet == 0)
        {
            Defines.STMessage stMessage = _listMessage.Find(element => element.iIndex == iMessageIndex);

            if (stMessage != null)
            {
                _listMessage.Remove(stMessage);

                int iTotalLetterCount = _listMessage.Count();
                int iTotalUnDrawLetterCount = _listMessage.Count();

                int iPercent = 0;
                if (iTotalLetterCount != 0)
                {
                    iPercent = (iTotalUnDrawLetterCount * 100) / iTotalLetterCount;
                }

                AMisc.SetClip(_sprTopPerBar, new Vector2(278, 33), new Vector2(iPercent, 100), false);

                AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iTotalUnDrawLetterCount, iTotalLetterCount, iPercent));

                if (0 >= iTotalLetterCount)
                {
                    AMisc.SetTextDynamic(_dfontNotification,
                                StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 2)));
                }
                else
                {
                    AMisc.SetTextDynamic(_dfontNotification,
                                string.Empty);
                }

                _adapter.SetData(_listMessage);
                _adapter.notifyDataSetChanged(false);
            }

            if (iItemIndex != (int)Defines.E_ITEM_KIND.EK_NONE && nLenBuyInfo != 0 && pchBuyInfo != null)
            {
                LoginNet._this.SetScene(GlobalHome._this);
                LoginNet._this.ResponseBuyItem2(iItemIndex, nLenBuyInfo, pchBuyInfo, 0, SharedData.stTeamInfo.iFPoint, 0, SharedData.stTeamInfo.iDPoint, 0, 0, null, 0);
            }
        }
    }

    // Response.
    public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
    {
        // The enum cast means listParam[0] must be boxed as that enum type or as its underlying
        // type; a reward type with no case here only reaches the Progress call below.
        Defines.E_ITEM_RESPONSE_TYPE eType = (Defines.E_ITEM_RESPONSE_TYPE)listParam[0];
        switch (eType)
        {
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY:
                ResponseBuyItemLucky(delRunResponseBuyItems, (int)listParam[1], (List<int>)listParam[2], (int)listParam[3]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARD:
                ResponseBuyItemPlayerCard(delRunResponseBuyItems, (int)listParam[1], (List<Defines.STPlayer>)listParam[2]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERITEM:
                ResponseBuyItemPlayerItem(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM:
                ResponseBuyItemEmblemUniform(delRunResponseBuyItems, (int)listParam[1], (Defines.STInven)listParam[2]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFUND:
                ResponseBuyItemFund(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMDPOINT:
                ResponseBuyItemDPoint(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMGPOINT:
                ResponseBuyItemGPoint(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMTICKET:
                ResponseBuyItemTicket(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMCHANGENAME:
                ResponseBuyItemChangeName(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDSLOT:
                ResponseBuyItemPlayerCardSlot(delRunResponseBuyItems, (int)listParam[1]);
                break;
            case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT:
                ResponseBuyItemPlayerCardGiant(delRunResponseBuyItems, (int)listParam[1], (List<Defines.STPlayer>)listParam[2]);
                break;
        }

        // Closes the progress indicator after any reward type, whether or not a case matched.
        AMisc.Progress(false, true, -1);
    }

    /// <summary>
    /// Replaces any earlier lucky-item presentation with a new one, parented to this scene at local
    /// z -200 with its prefab's x and y kept.
    /// </summary>
    private void ResponseBuyItemLucky(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID)
    {
        AMisc.Progress(false, true, -1);

        if (null != _goItemLucky) Destroy(_goItemLucky);

        _goItemLucky = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemLucky"));
        _goItemLucky.name = "ShopUseItemLucky";
        _goItemLucky.SetParent(base.gameObject, new Vector3(_goItemLucky.transform.localPosition.x, _goItemLucky.transform.localPosition.y, -200));

        _goItemLucky.GetComponent<ShopUseItemLucky>().Init(0, delRunResponseBuyItems, nStoreItemID, listItemID, iItemID);
    }


    /// <summary>
    /// Creates a new player card presentation in place of any earlier one and gives it the release
    /// callback, which forwards a player ID to GlobalHome.
    /// </summary>
    private void ResponseBuyItemPlayerCard(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer)
    {
        if (null != _goItemPlayerCard) Destroy(_goItemPlayerCard);

        _goItemPlayerCard = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCard"));
        _goItemPlayerCard.name = "ShopUseItemPlayerCard";
        _goItemPlayerCard.SetParent(base.gameObject);

        ShopUseItemPlayerCard shopUseItemPlayerCard = _goItemPlayerCard.GetComponent<ShopUseItemPlayerCard>();
        shopUseItemPlayerCard.CardOpen1(delRunResponseBuyItems, nStoreItemID, listPlayer, 0, false);
        shopUseItemPlayerCard.SetRequestReleasePlayer(RequestReleasePlayer);
    }

    /// <summary>
    /// Same pattern as the player card case, but with the giant card prefab, which is also passed
    /// this scene's object in Init.
    /// </summary>
    private void ResponseBuyItemPlayerCardGiant(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<Defines.STPlayer> listPlayer)
    {
        if (null != _goItemPlayerCardGiant) Destroy(_goItemPlayerCardGiant);

        _goItemPlayerCardGiant = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCardGiant"));
        _goItemPlayerCardGiant.name = "ShopUseItemPlayerCardGiant";
        _goItemPlayerCardGiant.SetParent(base.gameObject);

        ShopUseItemPlayerCardGiant shopUseItemPlayerCardGiant = _goItemPlayerCardGiant.GetComponent<ShopUseItemPlayerCardGiant>();
        shopUseItemPlayerCardGiant.Init(this.gameObject, delRunResponseBuyItems, nStoreItemID, listPlayer, 0, false);
        shopUseItemPlayerCardGiant.SetRequestReleasePlayer(RequestReleasePlayer);
    }

    public void RequestReleasePlayer(Int64 ui64PlayerId)
    {
        GlobalHome._this.RequestReleasePlayer(ui64PlayerId);
    }

    /// <summary>
    /// The remaining reward types, including emblem or uniform where stInven is not used, all go
    /// through ShopPopup with only the callback and store item ID.
    /// </summary>
    private void ResponseBuyItemPlayerItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemEmblemUniform(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, Defines.STInven stInven)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemFund(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemDPoint(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemGPoint(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemTicket(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemChangeName(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    private void ResponseBuyItemPlayerCardSlot(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
        ShopPopup(delRunResponseBuyItems, nStoreItemID);
    }

    public void ShopPopup(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID)
    {
    }

    /// <summary>
    /// Called by the adapter once the list view reports completion; unlocks touches and counts one
    /// loading step.
    /// </summary>
    public void CompleteList()
    {
        _bTouchLock = false;

        // Tutorial.
        if (GlobalTutorial._this != null)
        {
            // In the tutorial, scrolls the list to the first message whose letterbox ID matches
            // the scout-agent research step, so that row is visible.
            for (int i = 0; i < _listMessage.Count; ++i)
            {
                Defines.STMessage stMessage = _listMessage[i];
                if (stMessage.iLetterBoxID == (int)Defines.GlobalTutorialCommonID.RESEARCHGETSCOUTAGENT)
                {
                    _adapter.GetScrollView().SetPosition(i);

                    break;
                }
            }
        }

        ++_iProgress;
        // Closes the progress indicator only when this step brings the count to exactly 2.
        if (_iProgress == 2)
        {
            AMisc.Progress(false, true, -1);
        }
    }

    /// <summary>
    /// Feeds the message list to the shuttle list view, which reuses a fixed set of cell objects
    /// and asks for rows by position as they scroll in and out.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        /// <summary>
        /// Same list object as HomeMessages._listMessage once SetData has run; getCount and
        /// getShuttleIn fail if it is still null.
        /// </summary>
        private List<Defines.STMessage> _listData = null;

        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<Defines.STMessage> listData)
        {
            _listData = listData;
        }

        public List<Defines.STMessage> GetData()
        {
            return _listData;
        }

        // Complete.
        public override void Complete()
        {
            // Relies on HomeMessages._this being set, which Awake does before the adapter is
            // attached.
            HomeMessages._this.CompleteList();
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        /// <summary>
        /// Eight cell objects are created and reused while the list scrolls.
        /// </summary>
        public override int getShuttleCount()
        {
            return 8;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        /// <summary>
        /// Row spacing used by the list view for each cell.
        /// </summary>
        public override int getShuttleWidth()
        {
            return 111;
        }

        /// <summary>
        /// Loads the cell prefab into goProto only when it is null; since goProto is passed by
        /// reference, later calls reuse the loaded prefab.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                goProto = (GameObject)Resources.Load("prefab/Home/HomeMessage");
            }

            GameObject goReturn = Instantiate(goProto) as GameObject;
            // Numbers each cell object with its shuttle index so that each one gets its own name.
            goReturn.name = "homemessage" + iShuttleIdx;

            return goReturn;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Fills the cell for the row at iPosition; iPosition must be within _listData.
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);

            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);

            yield return null;
        }

        /// <summary>
        /// Finds child objects by path from the cell name, so the cell name must lead
        /// GameObject.Find to this cell's children only.
        /// </summary>
        private void SetCell(exSpriteBase spriteCell, Defines.STMessage stData, int iShuttleIdx)
        {
            if (stData != null)
            {
                T3BaseButton btnAction = GameObject.Find(spriteCell.name + "/btnAction").GetComponent<T3BaseButton>();
                btnAction._obj = stData;

                string strPath = spriteCell.name;
                
                // Looks up the message's item in SharedData.listItems; a null result selects the
                // FPoint, DPoint or fallback branches below.
                Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == stData.iItemID);
                T3DynamicFont dfontActionText = GameObject.Find(string.Format("{0}/btnAction/dfont", spriteCell.name)).GetComponent<T3DynamicFont>();
                AMiscGame.SetGameText(dfontActionText, 557);
                // Language key used to choose the message text in each branch; a message without
                // that key shows "-".
                string strLan = SharedData.GetStrLanguage(SharedData.GetCurrLanguage());

                // Items.
                if (item != null)
                {
                    string strCount = string.Empty;
                    string strIconpath = string.Empty;

                    // Picks the row icon by item category; only IC_NORMAL items show a count, for
                    // example "X3" for an item count of 3.
                    switch (item._iItemCategory)
                    {
                        case (int)Defines.E_ITEM_CATEGORY.IC_NORMAL:  // Item.
                            {
                                strIconpath = "Images/Home/home_message_items";
                                strCount = string.Format("X{0}", item._iItemCount);
                            }
                            break;

                        case (int)Defines.E_ITEM_CATEGORY.IC_FINANCE_GP:    // GP
                            {
                                strIconpath = "Images/Home/home_message_point";
                            }
                            break;

                        default:
                            {
                                strIconpath = "Images/Home/home_message_default";
                            }
                            break;
                    }

                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), strIconpath);
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), "Images/GlobalCommon/home_top_msg");

                    if (stData.dicLetterBoxMessage.ContainsKey(strLan))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strLan]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", item._strItemDescription));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), strCount);
                }
                // Bonus.
                else if (stData.iFPoint != 0)
                {
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), "Images/Home/home_message_point");
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), StringData.FpBottomImgPath);

                    if (stData.dicLetterBoxMessage.ContainsKey(strLan))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strLan]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    // The "n0" format adds group separators of the current culture and no
                    // decimals, so 12345 shows as 12,345 in an English culture.
                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stData.iFPoint.ToString("n0")));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), string.Empty);
                }
                // Bonus.
                else if (stData.iDPoint != 0)
                {
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), "Images/Home/home_message_point");
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), StringData.DpBottomImgPath);

                    if (stData.dicLetterBoxMessage.ContainsKey(strLan))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strLan]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stData.iDPoint.ToString("n0")));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), string.Empty);
                }
                else
                {
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Icon", strPath)), "Images/Common/home_message_items");
                    AMisc.SetImage(GameObject.Find(string.Format("{0}/Point", strPath)), AMiscGame._texTrans);

                    if (stData.dicLetterBoxMessage.ContainsKey(strLan))
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", stData.dicLetterBoxMessage[strLan]));
                    }
                    else
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfont1", spriteCell.name), string.Format("{0}", "-"));
                    }

                    AMisc.SetTextDynamic(string.Format("{0}/dfont2", spriteCell.name), string.Format("{0}", stData.iItemID));
                    AMisc.SetTextDynamic(string.Format("{0}/dfontCount", spriteCell.name), string.Empty);
                }

                // The expiry line is localized text, a line break, then the date in the pattern
                // yyyy/M/d H:m, which does not pad, so 9 hours 5 minutes prints as 9:5.
                AMisc.SetTextDynamic(string.Format("{0}/btnAction/dfontTime", spriteCell.name),
                string.Format("{0}\n{1}",StringData.GetStringFromGameText(T3Lua.GetString("SHOME_MESSAGE", 3)),
                stData.timeExpireDate.GetDate(true).ToString("yyyy/M/d H:m")));
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
}
