using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Team creation level (loaded when game login answers 16). Page 1 takes the team name and
/// reserves it; the reply brings the star players and the player packs. Page 2 (TCP2) picks two
/// stars, page 3 (TCP3) a pack, after which the pre-creation request builds the eighteen players
/// shown on page 4 (TCP4, which can ask for new ones). Page 5 (TCP5) sends the creation request;
/// once created the game goes home. The pages sit side by side under "Pages", 1300 apart.
/// </summary>
public class STeamCreate : GameScene
{
	public const int	TAG_PREV		= 7001;
	public const int	TAG_NEXT		= 7002;
	public const int	TAG_NAME		= 7005;
	public const int	TEAMNAME_MAX	= 12;

	const float			PAGE_WIDTH		= 1300f;

	public static STeamCreate	_this	= null;

	[HideInInspector]
	public int						_iPage					= 1;
	[HideInInspector]
	public Defines.STPlayerPack		_stPlayerPackSelect		= new Defines.STPlayerPack();

	public GameObject		_goP1;
	public T3DynamicFont	_dfontTeamName;
	public T3BaseButton		_btnName;
	public GameObject		_goBottomBar;
	public T3BaseButton		_btnPrev;
	public T3BaseButton		_btnNext;
	public T3BaseButton		_btnCreate;
	public GameObject		_goFinger;

	GameObject				_goPages;
	TCP2					_scrTCP2;
	TCP3					_scrTCP3;
	TCP4					_scrTCP4;
	TCP5					_scrTCP5;

	bool					_bTCP2Built;
	TouchScreenKeyboard		_touchKeyboard;
	string					_strTeamName			= string.Empty;
	List<Defines.STPlayer>	_listPlayer6			= new List<Defines.STPlayer>();
	List<Defines.STPlayer>	_listPlayer6Select		= new List<Defines.STPlayer>();
	List<Defines.STPlayerPack>	_listPlayerPack		= new List<Defines.STPlayerPack>();
	List<Defines.STPlayer>	_listPlayer18			= new List<Defines.STPlayer>();

	public override void Awake()
	{
		_this = this;
		base.Awake();

		_stPlayerPackSelect._iIndex = -1;

		// TCP4 and TCP5 find their fields by the path STeamCreate/Pages/P4 (P5).
		_goPages = transform.Find("Pages").gameObject;
		_scrTCP2 = transform.Find("Pages/P2").GetComponent<TCP2>();
		_scrTCP3 = transform.Find("Pages/P3").GetComponent<TCP3>();
		_scrTCP4 = transform.Find("Pages/P4").GetComponent<TCP4>();
		_scrTCP5 = transform.Find("Pages/P5").GetComponent<TCP5>();
		_btnName.iTag = TAG_NAME;
		_btnPrev.iTag = TAG_PREV;
		_btnNext.iTag = TAG_NEXT;
		_btnCreate.iTag = 7003;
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
		_goFinger.SetActive(false);
		ShowPage(1);
		AMisc.Progress(false, true);
	}

	public override void Update()
	{
		if (null != _touchKeyboard && _touchKeyboard.done)
		{
			_strTeamName = _touchKeyboard.text.Trim();
			_touchKeyboard = null;
			AMisc.SetTextDynamic(_dfontTeamName, _strTeamName);
			SetBottomBar(true, 0 < _strTeamName.Length, false);
		}
	}

	#region page
	void ShowPage(int iPage)
	{
		_iPage = iPage;
		_goPages.transform.localPosition = new Vector3(-PAGE_WIDTH * (iPage - 1), _goPages.transform.localPosition.y, _goPages.transform.localPosition.z);

		switch (iPage)
		{
		case 1:
			_goP1.SetActive(true);
			_btnName.gameObject.SetActive(true);
			PopupGirl.Invisible();
			AMisc.SetTextDynamic(_dfontTeamName, _strTeamName);
			SetBottomBar(true, 0 < _strTeamName.Length, false);
			break;
		case 2:
			_goP1.SetActive(false);
			_btnName.gameObject.SetActive(false);
			// TCP2 builds its list on the first Visible, which it knows by _listView being unset.
			if (!_bTCP2Built)
			{
				_bTCP2Built = true;
				_scrTCP2._listView = null;
			}
			_scrTCP2.Visible(ref _listPlayer6, ref _listPlayer6Select);
			break;
		case 3:
			_scrTCP3.SetPlayerPack(ref _listPlayerPack);
			_scrTCP3.Visible();
			break;
		case 4:
			_scrTCP4.SetPlayer(_listPlayer6Select, _listPlayer18);
			_scrTCP4.Visible();
			break;
		case 5:
			_scrTCP5.SetPlayer(_strTeamName, _listPlayer6Select, _listPlayer18);
			_scrTCP5.Visible();
			break;
		}
	}

	// The bar under the pages: back, next (enabled by bNext) and, on the last page, create.
	public void SetBottomBar(bool bVisible, bool bNext, bool bCreate)
	{
		_goBottomBar.SetActive(bVisible);
		_btnPrev.gameObject.SetActive(bVisible && 1 < _iPage);
		_btnNext.gameObject.SetActive(bVisible && !bCreate);
		_btnNext.SetEnable(bNext);
		_btnCreate.gameObject.SetActive(bVisible && bCreate);
		_btnCreate.SetEnable(bCreate);
	}

	// The pointing finger of the guide, put on goParent at the given place, or hidden.
	public void SetFinger(bool bVisible, GameObject goParent, Vector3 vecPosition, Quaternion quatRotation)
	{
		if (bVisible)
		{
			T3BaseObject.SetParent(_goFinger, goParent, vecPosition);
			_goFinger.transform.localRotation = quatRotation;
		}
		_goFinger.SetActive(bVisible);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (T3Loading.IsRun())
			return;

		switch (button.iTag)
		{
		case TAG_NAME:
			if (1 == _iPage)
				_touchKeyboard = TouchScreenKeyboard.Open(_strTeamName, TouchScreenKeyboardType.Default);
			break;
		case TAG_NEXT:
			Next();
			break;
		case TAG_PREV:
			if (1 < _iPage)
				ShowPage(_iPage - 1);
			break;
		}
	}

	void Next()
	{
		switch (_iPage)
		{
		case 1:
			RequestReserveTeamName();
			break;
		case 2:
			if (2 == _listPlayer6Select.Count)
				ShowPage(3);
			break;
		case 3:
			if (-1 != _stPlayerPackSelect._iIndex)
				RequestPage4();
			break;
		case 4:
			ShowPage(5);
			break;
		}
	}
	#endregion

	#region request
	void RequestReserveTeamName()
	{
		if (0 == _strTeamName.Length || TEAMNAME_MAX < _strTeamName.Length)
		{
			PopupTeamCreate.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK);
			return;
		}
		if (!_loginNet._socket.IsConnected())
			return;

		AMisc.Progress(true, true);
		_loginNet.SetScene(this);
		byte[] abyName = AMisc.UTF8ToByte(_strTeamName);
		_loginNet._kProxyCache.RequestReserveTeamName(Defines.E_SERVICE.CACHE, abyName.Length, abyName);
	}

	// The chosen pack and stars: pack index, star count, then each star's license number.
	byte[] GetPlayerPackInfo()
	{
		COut cOut = new COut();
		cOut.AddInt(_stPlayerPackSelect._iIndex);
		cOut.AddInt(_listPlayer6Select.Count);
		for (int i = 0; i < _listPlayer6Select.Count; ++i)
			cOut.AddInt(_listPlayer6Select[i].iLicenseNumber);
		return cOut.ToArray();
	}

	// Asks the server for the eighteen players of the chosen pack and stars (again on page 4).
	public void RequestPage4()
	{
		if (!_loginNet._socket.IsConnected())
			return;

		AMisc.Progress(true, true);
		_loginNet.SetScene(this);
		byte[] abyInfo = GetPlayerPackInfo();
		_loginNet._kProxyCache.RequestPreCreateTeam(Defines.E_SERVICE.CACHE, abyInfo.Length, abyInfo);
	}

	// Creates the team with the reserved name and the players last built.
	public void RequestPage5()
	{
		if (!_loginNet._socket.IsConnected())
		{
			AMisc.Progress(false, true);
			return;
		}

		_loginNet.SetScene(this);
		byte[] abyName = AMisc.UTF8ToByte(_strTeamName);
		byte[] abyInfo = GetPlayerPackInfo();
		_loginNet._kProxyCache.RequestCreateTeam(Defines.E_SERVICE.CACHE, abyName.Length, abyName, abyInfo.Length, abyInfo);
	}
	#endregion

	#region response
	public void ResponseReserveTeamName(int lResult, List<Defines.STPlayer> listPlayer, List<Defines.STPlayerPack> listPlayerPack)
	{
		AMisc.Progress(false, true);
		if (0 != lResult)
			return;

		_listPlayer6.Clear();
		_listPlayer6.AddRange(listPlayer);
		for (int i = 0; i < _listPlayer6.Count; ++i)
			_listPlayer6[i].bEnableTouch = true;
		_listPlayer6Select.Clear();
		_listPlayerPack.Clear();
		_listPlayerPack.AddRange(listPlayerPack);
		_stPlayerPackSelect = new Defines.STPlayerPack();
		_stPlayerPackSelect._iIndex = -1;

		ShowPage(2);
	}

	public void ResponsePreCreateTeam(int lResult, List<Defines.STPlayer> listPlayer)
	{
		AMisc.Progress(false, true);
		if (0 != lResult)
			return;

		_listPlayer18.Clear();
		_listPlayer18.AddRange(listPlayer);

		if (4 == _iPage)
		{
			_scrTCP4.SetPlayer(_listPlayer6Select, _listPlayer18);
			_scrTCP4.PlayAni();
		}
		else
		{
			ShowPage(4);
		}
	}

	public void ResponseCreateTeam(int lResult, int nFund, int nDpoint)
	{
		AMisc.Progress(false, true);
		if (0 != lResult)
		{
			PopupError popup = PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK) as PopupError;
			popup.SetError(lResult);
			SetBottomBar(true, true, true);
			return;
		}

		SharedData.stTeamInfo.strTeamName = _strTeamName;
		SharedData.stTeamInfo.iFPoint = nFund;
		SharedData.stTeamInfo.iDPoint = nDpoint;
		_scrTCP5.Visible();
	}

	// The confirm popup of page 5 was closed: home opens with the new team.
	public void TeamCreateComplete()
	{
		_goFinger.SetActive(false);
		PopupGirl.Invisible();
		SRoot._this.GoHome();
	}
	#endregion
}
