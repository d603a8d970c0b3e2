/*
 * Chat popup that keeps up to 1000 messages in a list displayed through a pooled vertical list
 * view, and turns on-screen keyboard input into chat, golden-ball notice or channel-change
 * requests. Incoming messages arrive through NotifyChatMsg, NotifyBoardMsg and AddNotify. Each
 * trims the list, appends a typed STChatMsg and refreshes the adapter while the popup is active.
 * Keyboard text is polled in Update and routed by ProcessInputMsg. Channel numbers go to Chatting;
 * other text is truncated and filtered, and Request then packs team name and text into a
 * length-prefixed UTF-8 buffer for the chat or cache proxy. The nested EfficientAdapter shares the
 * message list and fills rows through ChatMsgList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class ChatBox : PopupScene
{
    /// <summary>
    /// Values double as STChatMsg.iMsgType for received rows (chat 0, board 1, notify 2) and as
    /// indices into _listMsgType when choosing the send type.
    /// </summary>
    public enum E_MSG_TYPE
    {
        E_MSG_NORMAL        = 0,
        E_MSG_GOLDENBALL    = 1,
        E_MSG_NOTIFY        = 2,
    }

    private enum E_REQUEST_TYPE
    {
        E_REQUEST_CHAT_MSG      = 0,
        E_REQUEST_CHAT_NOTIFY   = 1,
    }

    #region class
    public class STChatMsg
    {
        public int      iMsgType;
        public string   strID;
        public string   strMsg;
    }
    #endregion

    public T3ListViewShuttleVertical    _vertMsg;
    public T3DynamicFont                _fontMsgEdit;
    public T3DynamicFont                _fontNowChannel;
    public T3BaseButton                 _btnChannel;
    public List<T3BaseButton>           _listMsgType;
    public List<GameObject>             _listNowMsgType;
    public List<T3DynamicFont>          _listNormalText;
    public List<T3DynamicFont>          _listNotifyText;
    public List<T3DynamicFont>          _listGPoint;
    public T3DynamicFont                _fontChannel;

    private EfficientAdapter           _adapterMsg     = null;
    private TouchScreenKeyboard         _touchKeyboard  = null;

    /// <summary>
    /// Outgoing text is cut to this many characters before filtering.
    /// </summary>
    private int                         _iTextMaxLength = 30;

    /// <summary>
    /// The same list instance is handed to the adapter by SetData, so appended messages are what
    /// the list view reads on refresh.
    /// </summary>
    private List<STChatMsg>             _listMsg                        = new List<STChatMsg>();

    private E_MSG_TYPE                  _eMsgType                       = E_MSG_TYPE.E_MSG_NORMAL;
    private bool                        _bTypeButtonMove                = false;
    private bool                        _bOpenTouchScreenChattingMsg    = false;
    /// <summary>
    /// Read by Update to decide whether finished keyboard text is a channel number or a chat
    /// message.
    /// </summary>
    private bool                        _bOpenTouchScreenChannelChange  = false;

    public override void Awake()
    {
        _touchKeyboard = null;
        _adapterMsg = new EfficientAdapter();
        // View and adapter are linked both ways so the adapter's Complete can scroll the view.
        _vertMsg.SetAdapter(_adapterMsg);
        _adapterMsg.SetScrollView(_vertMsg);

        for (int i = 0; i < _listGPoint.Count; i++)
        {
            AMisc.SetTextDynamic(_listGPoint[i], "1");
        }

        string strNotice = " " + AMiscGame.GetGameText(5068);
        for (int i = 0; i < _listNormalText.Count; i++)
        {
            AMisc.SetTextDynamic(_listNormalText[i], strNotice);
        }

        string strGPNotice = AMiscGame.GetGameText(1548);
        for (int i = 0; i < _listNotifyText.Count; i++)
        {
            AMisc.SetTextDynamic(_listNotifyText[i], strGPNotice);
        }

        string strNowChannel = StringData.GetStringFromGameText(5077);
        AMisc.SetTextDynamic(_fontNowChannel, strNowChannel);

        // Shows the current channel number from Chatting followed by game text.
        string strChannel = Chatting._this._iNowChannel.ToString() + " " + AMiscGame.GetGameText(5067);
        AMisc.SetTextDynamic(_fontChannel, strChannel);
        // The second send-type button starts hidden.
        _listMsgType[1].gameObject.SetActive(false);

        _bOpenTouchScreenChattingMsg = false;
        _bOpenTouchScreenChannelChange = false;

        // Base Awake runs last, stripping the clone suffix and registering with the button
        // manager.
        base.Awake();
    }

    public void SetActive(bool bActive)
    {
        gameObject.SetActive(bActive);

        _vertMsg.bVisible = bActive;

        if (bActive)
        {
            _bTypeButtonMove = false;
            // On reactivation the send-type panel is reset to hidden and its move flag to closed.
            _listNowMsgType[0].transform.parent.gameObject.SetActive(false);

            // Reapplies the stored send type so the check marks match after the popup was hidden.
            SetMsgSendType(_eMsgType);

            _adapterMsg.SetData(_listMsg);
            _adapterMsg.notifyDataSetChanged(true);
        }
    }

    public void ResponseEnterChannel(int nChannelID)
    {
        int nCurChannel = Chatting._this._iNowChannel;
        string strChannel = nCurChannel.ToString() + " " + AMiscGame.GetGameText(5067);
        AMisc.SetTextDynamic(_fontChannel, strChannel);

        // Persists the channel Chatting reports as current, not the argument, under
        // "CHATTING_CHANNEL".
        PlayerPrefs.SetInt("CHATTING_CHANNEL", nCurChannel);

        if (_listMsg != null)
        {
            string strMsg = " " + AMiscGame.GetGameText(5069);

            // The notice starts with the nChannelID argument followed by game text.
            AddNotify(nChannelID + strMsg);
        }
    }

    public void NotifyBoardMsg(string strID, string strNoti)
    {
        // Trimming happens before appending, so the list never exceeds 1000 entries: at 1000 the
        // oldest goes, then the new one brings it back to 1000.
        CheckMsgCount();

        STChatMsg stMsg = new STChatMsg();

        // Board messages are type 1 with ID and text wrapped in color tags.
        stMsg.iMsgType = 1;
        stMsg.strID = "<c:00ff9cff>" + strID + " : </c>";
        stMsg.strMsg = "<c:00ff9cff>" + strNoti + "</c>";
        _listMsg.Add(stMsg);

        if (gameObject.activeInHierarchy)
        {
            _adapterMsg.SetData(_listMsg);
            _adapterMsg.notifyDataSetChanged(true);
        }
    }

    public void NotifyChatMsg(string ID, string Msg)
    {
        CheckMsgCount();

        STChatMsg stMsg = new STChatMsg();

        // Ordinary chat is type 0 and refreshes with notifyDataSetChanged(false), where board
        // messages and notices pass true.
        stMsg.iMsgType = 0;
        stMsg.strID = "<c:00deffff>" + ID + " : </c>";
        stMsg.strMsg = "<c:bbbcbeff>" + Msg + "</c>";
        _listMsg.Add(stMsg);

        if (gameObject.activeInHierarchy)
        {
            _adapterMsg.SetData(_listMsg);
            _adapterMsg.notifyDataSetChanged(false);
        }
    }

    public void AddNotify(string strNoti)
    {
        CheckMsgCount();       

        STChatMsg stMsg = new STChatMsg();

        stMsg.iMsgType = 2;
        // An empty ID makes ChatMsgList show only the notice text.
        stMsg.strID = string.Empty;
        stMsg.strMsg = strNoti;
        _listMsg.Add(stMsg);

        if (gameObject.activeInHierarchy)
        {
            _adapterMsg.notifyDataSetChanged(true);
        }
    }

    void Update()
    {
        // The keyboard is polled each frame; once done its text is processed exactly once and the
        // reference dropped.
        if (_touchKeyboard != null && _touchKeyboard.done)
        {
            ProcessInputMsg(_touchKeyboard.text, _bOpenTouchScreenChannelChange);
            // Reset so the next keyboard opened from the chat button sends a chat message.
            _bOpenTouchScreenChannelChange = false;

            _touchKeyboard = null;
        }
    }

    private void ProcessInputMsg(string strInputMsg, bool bChannelChange = false)
    {
        Debug2.Log(string.Format("[ChatBox.ProcessInputMsg][Msg:{0}][Length:{1}][ChannelChange:{2}]",strInputMsg,strInputMsg.Length,bChannelChange));

        #region condition
        // Empty text returns without clearing the edit field.
        if (0 >= strInputMsg.Length)
            return;
        #endregion

        if (bChannelChange == true)
        {
            string strFormat = StringData.GetStringFromGameText(5075);
            int iMin = 1;
            int iMax = 50;
            string strNotice = string.Format(strFormat, iMin, iMax);
            
            int sendChannel = 0;
            // Accepts 1 up to SharedData.listChatChannel.Count; with 5 channels "3" requests room
            // 3, while "0", "9" or "abc" only show the range toast.
            if (int.TryParse(strInputMsg, out sendChannel) == true)
            {
                if (sendChannel >= 1 && sendChannel <= SharedData.listChatChannel.Count)
                {
                    if (Chatting._this)
                        Chatting._this.Request((int)Chatting.E_REQUEST_TYPE.E_REQUEST_CHAT_ROOM, sendChannel);
                }
                else
                {
                    BaseScene.Toast(strNotice);
                }
            }
            else
            {
                BaseScene.Toast(strNotice);
            }

            // The edit field is cleared whether or not the channel change was sent.
            _fontMsgEdit.text = string.Empty;
            _fontMsgEdit.Commit();
            return;
        }

        strInputMsg = CheckChatTextFilter(strInputMsg);

        if (_eMsgType == E_MSG_TYPE.E_MSG_GOLDENBALL)
        {
            // Golden-ball notices need at least one point; with none a toast is shown and the edit
            // text is kept.
            if (SharedData.stTeamInfo.iGPoint <= 0)
            {
                string strGPNotice = AMiscGame.GetGameText(1549);
                BaseScene.Toast(strGPNotice);
                return;
            }
            Request(E_REQUEST_TYPE.E_REQUEST_CHAT_NOTIFY, strInputMsg);
        }
        else
        {
            Request(E_REQUEST_TYPE.E_REQUEST_CHAT_MSG, strInputMsg);
        }

        _fontMsgEdit.text = string.Empty;
        _fontMsgEdit.Commit();
    }

    private void SetMsgSendType(E_MSG_TYPE eType)
    {
        _eMsgType = eType;
        for (int i = 0; i < _listMsgType.Count; i++)
        {
            // Only the button whose index equals the enum value is checked, e.g. E_MSG_GOLDENBALL
            // checks index 1.
            bool bCheck = i == (int)eType ? true : false;
            _listMsgType[i].SetChecked(bCheck);
        }
    }

    //----------------------------------------------------------------
    #region net
    public override void Request(int iRequestState, params object[] aParam)
    {
        // Maps the base integer state onto the private enum so outside callers reach the same
        // handling.
        Request((E_REQUEST_TYPE)iRequestState, aParam);
    }

    private void Request(E_REQUEST_TYPE eRequestState, params object[] aParam)
    {
        // Records state and parameters in the base before sending.
        base.Request((int)eRequestState, aParam);

        switch (eRequestState)
        {
            case E_REQUEST_TYPE.E_REQUEST_CHAT_MSG:
            case E_REQUEST_TYPE.E_REQUEST_CHAT_NOTIFY:
                {
                    string strID = SharedData.stTeamInfo.strTeamName;
                    // aParam[0] must be a string; null or empty text sends nothing.
                    string strMsg = (string)aParam[0];

                    if (strMsg == null || strMsg == string.Empty)
                        break;

                    COut kCout = new COut();
                    UTF8Encoding encode = new UTF8Encoding();

                    // Buffer layout: int byte length of the UTF-8 team name, its bytes, then int
                    // byte length of the UTF-8 message and its bytes; a 4-byte name and 6-byte
                    // message give two ints plus 10 bytes.
                    byte[] cTop = encode.GetBytes(strID);
                    kCout.AddInt(cTop.Length);
                    kCout.AddBytes(cTop);

                    byte[] btMsg = encode.GetBytes(strMsg);
                    kCout.AddInt(btMsg.Length);
                    kCout.AddBytes(btMsg);

                    // Chat goes to the chat service; the notice goes to the cache service as a
                    // buy-item request with id 95001 carrying the same buffer.
                    if (eRequestState == E_REQUEST_TYPE.E_REQUEST_CHAT_MSG)
                    {
                        _loginNet._kProxyChat.RequestChatMsg(Defines.E_SERVICE.CHAT, kCout.Length, kCout.ToArray());
                    }
                    else
                    {
                        _loginNet._kProxyCache.RequestBuyItem(Defines.E_SERVICE.CACHE, 95001, kCout.Length, kCout.ToArray());
                    }
                    break;
                }
        }
    }
    #endregion

    //----------------------------------------------------------------
    #region override scene function
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case 2111:
                {
                    // Opens the keyboard without setting the channel flag, which Update leaves
                    // false, so the text is handled as chat.
                    _touchKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
                    break;
                }
            case 2115:
                {
                    // msg type change
                    E_MSG_TYPE eMsgType = (_eMsgType == E_MSG_TYPE.E_MSG_NORMAL) ? E_MSG_TYPE.E_MSG_GOLDENBALL : E_MSG_TYPE.E_MSG_NORMAL;
                    // Normal switches to golden-ball sending; any other current type switches to
                    // normal.
                    SetMsgSendType(eMsgType);
                    break;
                }
            case 2117:
                break;
            case 2118:
                break;
        }

        // Base handling runs after the tag switch for every button.
        base.OnTouchUp(button, iTouchIdx, vec2Hit);
    }
    #endregion

    //----------------------------------------------------------------
    #region tween function
    private void MsgTypeMoveIn()
    {
        // The flag turns repeated calls into no-ops until MsgTypeMoveOut runs.
        if (_bTypeButtonMove)
            return;

        _bTypeButtonMove = true;
		for(int i = 0; i < _listMsgType.Count; ++i)
		{
			// Buttons fan upward with lower indices higher: with 2 buttons, index 0 goes to y 110
			// after 0.1 s and index 1 to y 55 after 0.2 s.
			float fMoveY = (_listMsgType.Count - i) * 55;
            float fDelay = i * 0.1f + 0.1f;
            iTween.MoveTo(_listMsgType[i].gameObject, iTween.Hash("y", fMoveY, "islocal", true, "easeType", iTween.EaseType.easeOutQuart,
                 "delay", fDelay, "time", 0.4f));
		}
    }

    private void MsgTypeMoveOut()
    {
        if (!_bTypeButtonMove)
            return;

        _bTypeButtonMove = false;
        int nMaxListIndex = _listMsgType.Count - 1;
        for (int i = nMaxListIndex; i >= 0; --i )
        {
            // Collapses in reverse: the last button starts at once and each earlier one 0.1 s
            // later, all returning to y 0.
            float fDelay = (nMaxListIndex - i) * 0.1f;
            iTween.MoveTo(_listMsgType[i].gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f));
        }
    }
    #endregion
    private void CheckMsgCount()
    {
        if (_listMsg == null || _listMsg.Count < 1000)
            return;

        // 1000개 넘어가면 먼저 걸 지운다.
        _listMsg.RemoveAt(0);
    }

    //----------------------------------------------------------------
    #region privat function
    private string CheckChatTextFilter(string strText)
    {
        string strInputMsg = strText;
        if (strInputMsg.Length > _iTextMaxLength)
        {
            // A 40-character message keeps its first 30 characters.
            strInputMsg = strInputMsg.Substring(0, _iTextMaxLength);
        }

        // Detection uses a lowercase copy taken once, while replacements are applied to the
        // working text.
        string strLower = strInputMsg.ToLower();
        foreach (var item in StringData.dicFilteringText)
        {
            Defines.STFilteringText filterText = item.Value;
            string strFilter = filterText.GetFilter().ToLower();
            // Entries whose filter is a single space are skipped.
            if(strFilter == " ")
                continue;

            int index = strLower.IndexOf(strFilter);
            if (index >= 0)
            {
                string strChange = string.Empty;
                for (int i = 0; i < strFilter.Length; i++)
                {
                    strChange += "*";
                }
                
                // The filter is escaped to match literally, and every case-insensitive occurrence
                // becomes as many asterisks as it has characters, e.g. "Bad" for filter "bad"
                // becomes "***".
                strInputMsg = Regex.Replace(strInputMsg, Regex.Escape(strFilter), strChange, RegexOptions.IgnoreCase);
            }
        }

        return strInputMsg;
    }

    public void ProcessChangeChannel()
    {
        OpenTouchScreen();
    }

    private void OpenTouchScreen()
    {
        string strFormat = StringData.GetStringFromGameText(5075);
        int iMin = 1;
        int iMax = 50;
        string strNotice = string.Format(strFormat, iMin, iMax);

        _fontMsgEdit.text = string.Empty;

        // Marks the next finished keyboard text as a channel number; the range notice is passed as
        // the keyboard's placeholder.
        _bOpenTouchScreenChannelChange = true;
        _touchKeyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, strNotice);
    }

    private void OpenInputKeyboard(bool bChangeChannel = false)
    {
        // Only sets the two mode flags; no keyboard is opened here.
        if (bChangeChannel == true)
        {
            _bOpenTouchScreenChannelChange = true;
            _bOpenTouchScreenChattingMsg = false;
        }
        else
        {
            _bOpenTouchScreenChannelChange = false;
            _bOpenTouchScreenChattingMsg = true;
        }
    }
    #endregion

    #region shuttle adapter
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private List<STChatMsg> _listData;

        public void OnDestroy()
        {
            _listData.Clear();
        }

        public List<STChatMsg> GetData()
        {
            return _listData;
        }

        public override void Complete()
        {
            base.Complete();
            // Scrolls so the last 12 rows are in view: 20 messages give position 8, and fewer than
            // 12 give 0.
            int iCnt = Mathf.Max(0, _listData.Count - 12);
            GetScrollView().SetPosition(iCnt);
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        public override int getShuttleCount()
        {
            // Fifteen pooled row views are used, moving one row per seek step.
            return 15;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 25;
        }

        public void SetData(List<STChatMsg> listData)
        {
            _listData = listData;
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                // The prefab is loaded only while the caller's prototype is null and stored back
                // through ref, so later rows just instantiate copies named "Msg" plus the index.
                goProto = Resources.Load("prefab/Chatting/ChatMsgList") as GameObject;
            }

            GameObject goObj = UnityEngine.Object.Instantiate(goProto) as GameObject;
            goObj.name = "Msg" + iShuttleIdx;

            return goObj;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Fills the pooled row with the message at that list position; leaving a position
            // needs no cleanup.
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, STChatMsg stData, int iShuttleIdx)
        {
            // The row component is located through a scene-wide search by the sprite's object
            // name.
            GameObject goMsg = GameObject.Find(spriteCell.name);
            ChatMsgList msgInfo = goMsg.GetComponent<ChatMsgList>();

            msgInfo.SetChatMsg(stData.iMsgType, stData.strID, stData.strMsg);
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
    #endregion
}
