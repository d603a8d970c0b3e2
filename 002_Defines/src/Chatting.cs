using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Chat holder made under SRoot when home opens (SRoot.GoHome). It owns the chat box, asks the
/// chat service for its channels once connected, enters the saved channel and hands incoming
/// chat, board and notice lines to the chat box.
/// </summary>
public class Chatting : PopupScene
{
	public class STChannelList
	{
		public List<int>	listChannel	= new List<int>();
	}

	public enum E_REQUEST_TYPE
	{
		E_REQUEST_CHANNEL_LIST	= 0,
		E_REQUEST_CHAT_ROOM		= 1,
	}

	public const int	TAG_CHAT_OPEN		= 2110;
	public const int	TAG_CHANNEL_CHANGE	= 2117;
	public const int	TAG_CHAT_CLOSE		= 2118;
	public const int	TAG_CHANNEL			= 2119;

	public static Chatting	_this			= null;
	// Set when the chat service reports its connection before this holder exists.
	public static bool		_bConnectServer	= false;

	[HideInInspector]
	public ChatBox			pChatBox;
	public ChatChannelList	_scrChannelList;

	[HideInInspector]
	public int				_iNowChannel;
	bool					_bEntered;

	public static void InstantiatePrefab(GameObject goParent)
	{
		if (null != _this)
			return;

		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/Chatting/Chatting"));
		go.name = "Chatting";
		T3BaseObject.SetParent(go, goParent, go.transform.localPosition);
	}

	public override void Awake()
	{
		_this = this;
		_iNowChannel = PlayerPrefs.GetInt("CHATTING_CHANNEL", 1);
		base.Awake();

		GameObject go = (GameObject)Instantiate(Resources.Load("Prefab/Chatting/ChatBox"));
		go.name = "ChatBox";
		T3BaseObject.SetParent(go, gameObject, go.transform.localPosition);
		pChatBox = go.GetComponent<ChatBox>();
		pChatBox.SetActive(false);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (this == _this)
			_this = null;
	}

	public override void Start()
	{
		base.Start();
		if (_bConnectServer)
		{
			_bConnectServer = false;
			Request((int)E_REQUEST_TYPE.E_REQUEST_CHANNEL_LIST);
		}
	}

	public bool IsOpenChatBox()
	{
		return null != pChatBox && pChatBox.gameObject.activeSelf;
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		if (null == _loginNet || !_loginNet._socket.IsConnected())
			return;

		switch ((E_REQUEST_TYPE)iRequestState)
		{
		case E_REQUEST_TYPE.E_REQUEST_CHANNEL_LIST:
			SharedData.listChatChannel.Clear();
			_loginNet._kProxyChat.RequestChannelList(Defines.E_SERVICE.CHAT);
			break;
		case E_REQUEST_TYPE.E_REQUEST_CHAT_ROOM:
			_loginNet._kProxyChat.RequestEnterChannel(Defines.E_SERVICE.CHAT, (int)aParam[0]);
			break;
		}
	}

	// The channel list has arrived in SharedData; the first time, the saved channel is entered.
	public void ResponseChannelList()
	{
		ShowChannelList();

		if (!_bEntered && 0 < SharedData.listChatChannel.Count)
		{
			int iChannel = _iNowChannel;
			if (null == SharedData.listChatChannel.Find(row => row.iID == iChannel))
				iChannel = SharedData.listChatChannel[0].iID;
			Request((int)E_REQUEST_TYPE.E_REQUEST_CHAT_ROOM, iChannel);
		}
	}

	public void ResponseEnterChannel(int nChannelID)
	{
		_bEntered = true;
		_iNowChannel = nChannelID;
		pChatBox.ResponseEnterChannel(nChannelID);
		ShowChannelList();
	}

	void ShowChannelList()
	{
		STChannelList stChannelList = new STChannelList();
		for (int i = 0; i < SharedData.listChatChannel.Count; ++i)
			stChannelList.listChannel.Add(SharedData.listChatChannel[i].iID);
		_scrChannelList.SetChannelList(stChannelList);
	}

	// A notice as the system bar reads it (KEY_language_text...): the text of the game's language; a card notice comes formatted.
	public void AddNotify(string strNotify)
	{
		string[] astrNoti = strNotify.Split('_');
		string strLan = SharedData.GetStrLanguage(SharedData.GetCurrLanguage());
		for (int i = 1; i + 1 < astrNoti.Length; i += 2)
			if (astrNoti[i] == strLan) strNotify = astrNoti[i + 1];
		pChatBox.AddNotify(strNotify);
	}

	public void NotifyBoardMsg(string strID, string strMsg)
	{
		pChatBox.NotifyBoardMsg(strID, strMsg);
	}

	public void NotifyChatMsg(string strID, string strMsg)
	{
		pChatBox.NotifyChatMsg(strID, strMsg);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case TAG_CHAT_OPEN:
			pChatBox.SetActive(true);
			break;
		case TAG_CHAT_CLOSE:
			pChatBox.SetActive(false);
			break;
		case TAG_CHANNEL_CHANGE:
			pChatBox.ProcessChangeChannel();
			break;
		case TAG_CHANNEL:
			if (button._obj is int && (int)button._obj != _iNowChannel)
				Request((int)E_REQUEST_TYPE.E_REQUEST_CHAT_ROOM, (int)button._obj);
			break;
		}
	}
}
