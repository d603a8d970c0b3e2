/*
 * Runs a continent challenge screen. PreStart requests continent info. ResponseWcContinentInfo
 * maps each known server continent to a slot, stores it on that slot's button, finds the highest
 * unlocked slot and requests nation info for each continent. ResponseWcNationInfo forwards each
 * reply to its continent view and calls TweenIn once the pending count goes below zero. TweenIn
 * greys and locks the continents past the unlocked one and sets the progress bar, and
 * OnTweenInComplete shows the current continent. Picking a continent fades a cover in, swaps the
 * view and fades out; a just-cleared continent plays a slide-in banner and then a reward popup.
 */
using UnityEngine;
using System.Collections.Generic;

public		class	SChallenge	:	GameScene
{
	public	static	SChallenge		_this;
	private	static	GameObject		_goPrefab;

	/// <summary>
	/// One continent view per slot. _listContinentNum gives the server continent number for the
	/// same slot index, and _listFontContinent and _listBtnContinent are indexed the same way.
	/// </summary>
	public	List<SChallengeContinent>	_listContinent;
	public	List<int>					_listContinentNum;
	public	HomeTopTicket				_scrTicket;
	public	exSprite					sprProgress;
	public	exSprite					sprFade;
	public	GameObject					goClearReward;
	public	T3DynamicFont				dfontRewardCount;
	public	GameObject					goRewardText;
	public	GameObject					goRewardGet;
	public	GameObject					goClearEffect;
	public	T3DynamicFont				dfontClearText;
	public	List<T3DynamicFont>			_listFontContinent;
	public	List<T3BaseButton>			_listBtnContinent;
	public	GameObject					goSelect;

	private	exSprite				sprProgressBar;
	private	T3Popup					_RewardPopup;

	/// <summary>
	/// The number of nation-info requests still awaited; it goes up once per continent in
	/// ResponseWcContinentInfo and down once per nation reply.
	/// </summary>
	private	int						_iAllPacketRecv;

	private int	iNowContinent;
	/// <summary>
	/// The highest unlocked slot index; it stays -1 until the continent reply sets it.
	/// </summary>
	private int	iMaxClearContinent = -1;
	/// <summary>
	/// The server continent number whose clear banner should play once; it is reset to -1 after the
	/// banner plays.
	/// </summary>
	private	int	_iClearEffect = -1;

	/// <summary>
	/// Maps a server continent number to its slot index. The continent reply fills it and the
	/// nation replies read it.
	/// </summary>
	Dictionary<int, int>	_dicContinent = new Dictionary<int, int>();

	/// <summary>
	/// Clears the static instance and the prefab so the next InstatiatePrefab reloads them.
	/// </summary>
	public	static	void	DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}

	public	static	SChallenge	InstatiatePrefab(GameObject goParent, params	object[]		aParam)
	{
		// Only one instance is allowed at a time; a second call returns null.
		if(null != _this)
			return	null;
		
		if(null == _goPrefab)
			_goPrefab = Resources.Load("Prefab/Challenge/SChallenge") as GameObject;
		
		SChallenge	scene = SMainMenu._this.AddSubScene(goParent, _goPrefab) as SChallenge;
		
		scene.SetPreStartParams(aParam);
		
		return	scene;
	}

	protected override void PreStart(object[] aoParam)
	{
		// The scene starts 1300 units to the right, set before the base setup runs.
		gameObject.transform.localPosition = new Vector3(1300f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);

		base.PreStart(aoParam);

		// State 0 is E_REQUEST_WC_CONTINENT_INFO.
		Request(0);
	}

	void InitChallenge(int iMax)
	{
		iMaxClearContinent = iMax;
		iNowContinent = iMaxClearContinent;

		for (int i = 0; i < _listFontContinent.Count; i++)
		{
			// Slots up to and including iMax show as unlocked and later ones are greyed. The label
			// texts come from game text ids starting at 1530, one per slot.
			bool bSelect = iMaxClearContinent >= i ? true : false;
			if (!bSelect)
				_listFontContinent[i]._Color = Color.grey;
			AMisc.SetTextDynamic(_listFontContinent[i], AMiscGame.GetGameText(1530 + i));
		}

		//대륙에 소속된 국가를 잠근다.
		for (int i = 0; i < _listBtnContinent.Count; i++)
		{
			// Needs each button's _obj to be set by ResponseWcContinentInfo; continents past the
			// unlocked slot have all their nations locked.
			STContinent stContinent = (STContinent)_listBtnContinent[i]._obj;
			if (i > iMaxClearContinent)
				stContinent.pContinet.AllNationLock();
		}
		
		goClearEffect.SetActive(false);
		
		// The bar fill is the unlocked slot as a percentage of the slot count, capped at 100; for
		// example, slot 2 of 5 gives 40.
		float fProgressWidth = iMaxClearContinent * 100f / _listFontContinent.Count;
		if (fProgressWidth >= 100)
			fProgressWidth = 100f;
		
		AMisc.SetClip(sprProgress, new Vector2(21, 577), new Vector2(100, fProgressWidth), false);
	}

	public override void TweenIn(GameObject goParent)
	{
		// Applies the unlocked state worked out by the responses before the base tween starts.
		InitChallenge(iMaxClearContinent);
		
		base.TweenIn(goParent);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		if(SMainMenu._this != null)
			SMainMenu._this._scrStatusBar.Down();

		// Shows the unlocked continent, which InitChallenge set as the current one.
		SelectContinent(iNowContinent);
		AMisc.Progress(false);

		base.OnTweenInComplete(bChild);
	}
	
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		SMainMenu._this._scrStatusBar.Up();

		base.TweenOut(goParent, bDestroy);

		// The background is set after the base tween-out begins.
		SRoot._this.SetBG("bg_green");
	}

	public override void Awake()
	{
		base.Awake();
		
		_this = this;
		sprProgressBar = transform.Find("Progress").GetComponent<exSprite>();

		// The bar's background and fill textures come from the shared asset bundle, so the bundle
		// must be loaded before this scene wakes.
		sprProgressBar.renderer.material.mainTexture = SharedData.wwwAssetGirl.assetBundle.Load("world_ba") as Texture2D;
		sprProgressBar.Commit();

		sprProgress.renderer.material.mainTexture = SharedData.wwwAssetGirl.assetBundle.Load("world_ba1") as Texture2D;
		sprProgress.Commit();
	}

	public override void	OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			// A continent button fades to its slot, using the index stored on its STContinent.
			case 9800:
				{
					STContinent pTouchBtnInfo = (STContinent)button._obj;
					if (pTouchBtnInfo != null)
						ContinentFadeIn(pTouchBtnInfo.iListIndex);
				}
				break;
			case 9804:
				// The popup's OK button; Invisible calls CloseRewardPopup on this object by name.
				if (_RewardPopup != null)
					_RewardPopup.Invisible(gameObject, "CloseRewardPopup");
				break;
				
			case 2104:
				// Opens the shop on type 4.
				SMainMenu._this.ChangeScene("SShop", false, false, null);
				SShop.SetType( 4 );
				break;
		}

		// The base handling runs for every tag, after the cases above.
		base.OnTouchUp(button, iTouchIdx, vec2Hit);
	}

	void ContinentFadeIn(int iChange)
	{
		// Picking the slot already shown does nothing.
		if (iNowContinent == iChange)
			return;
		
		// Covers the screen over 0.2 s, then iTween calls ContinentFadeOut with the target slot,
		// so the swap happens under the cover.
		iTween.FadeTo(sprFade.gameObject, iTween.Hash
		              (
					"alpha", 1.0f,
					"time", 0.2f,
					"oncompletetarget", gameObject,
					"oncomplete", "ContinentFadeOut",
					"oncompleteparams", iChange
					));
	}

	void ContinentFadeOut(int iChange)
	{
		SelectContinent(iChange);
		iTween.FadeTo(sprFade.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.2f));
	}

	void SelectContinent(int iChange)
	{
		for (int i = 0; i < _listContinent.Count; i++)
		{
			// Only the chosen view stays active. Labels are yellow when selected, white when
			// unlocked and grey otherwise, and the marker moves to the selected label's row.
			bool bSelect = (i == iChange) ? true : false;
			_listContinent[i].gameObject.SetActive(bSelect);
			if (bSelect)
			{
				goSelect.transform.localPosition = new Vector3(goSelect.transform.localPosition.x, _listFontContinent[i].transform.parent.localPosition.y, goSelect.transform.localPosition.z);
				_listFontContinent[i]._Color = Color.yellow;
			}
			else if (i <= iMaxClearContinent)
				_listFontContinent[i]._Color = Color.white;
			else
				_listFontContinent[i]._Color = Color.grey;

			_listFontContinent[i].Commit();
		}

		// Reward details need a valid slot; an out-of-range index only recolors the labels.
		if(iChange >=0 && iChange < _listContinent.Count)
		{
			Defines.STWCContinent stContinent = (Defines.STWCContinent)_listBtnContinent[iChange]._obj;

			if(stContinent != null)
			{
				// The reward item is found by id in the shared item list; if none matches, the
				// reward image and text are left as they were.
				Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == stContinent.iRewardItemID);
				if (item != null)
				{
					AMisc.SetImageByWeb(goClearReward, string.Format("item{0}", item._iResImageID), "item");
					exSprite sprClearReward = goClearReward.GetComponent<exSprite>();

					AMisc.SetTextDynamic(dfontRewardCount, item._strItemName);

					AMisc.SetClip(sprClearReward, new Vector2(130, 170), new Vector2(98, 75), true);

					// The reward-got stamp shows only for cleared continents.
					goRewardGet.SetActive(stContinent.bClear);
				
				}
			
				// The banner plays when this continent is the one the server just reported
				// cleared. The stamp is hidden so that CloseRewardPopup can pop it in later.
				if(stContinent.iContinentNum == _iClearEffect)
				{
					goRewardGet.SetActive(false);
					string strClearMessage = string.Format(AMiscGame.GetGameText(1537),  _listFontContinent[iChange].text);
					AMisc.SetTextDynamic(dfontClearText, strClearMessage);
					goClearEffect.SetActive(true);

					goClearEffect.transform.localPosition = new Vector3(1300f, 0f, -100f);
					float fTime = 0.5f;
					iTween.MoveTo(goClearEffect , iTween.Hash("x", 0, "easeType", iTween.EaseType.easeInOutQuad, "time", fTime));

					// Waits 2 s in all (a 0.5 s slide plus a 1.5 s hold), then calls
					// MoveEndClearEffect with the slot.
					iTween.UpdateTime(gameObject , iTween.Hash("time", fTime + 1.5f,
					                                             "oncompletetarget", gameObject,
					                                             "oncomplete", "MoveEndClearEffect",
					                                             "oncompleteparams", iChange));
					// Cleared so the banner plays only once.
					_iClearEffect = -1;
				}
				
			}
		}

		// This is set even when the index is out of range.
		iNowContinent = iChange;
	}

	void MoveEndClearEffect(int index)
	{
		goClearEffect.SetActive(false);

		string strContinent = _listFontContinent[index].text;

		// The popup text comes from message 400024, with its description formatted using the
		// continent's label text.
		_RewardPopup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, "T3Popup", true);
		string strTitle = StringData.dicPopupMsg[400024].GetName();
		string strMessage = StringData.dicPopupMsg[400024].GetDesc();
		
		strMessage =  string.Format(strMessage,  strContinent);	
		
		Texture tex = SharedData.wwwAssetGirl.assetBundle.Load("man_1") as Texture2D;
					
		_RewardPopup._icon.transform.localPosition = new Vector3(-270f ,0f , -1f);
		AMisc.SetImage(_RewardPopup._icon, tex);			
		_RewardPopup.SetText(strTitle, strMessage);
		// Both button tags are 9804, so either button closes the popup through OnTouchUp.
		_RewardPopup.SetButtonTag(9804, 9804);
	}

	void CloseRewardPopup()
	{
		if (_RewardPopup != null)
			DestroyImmediate(_RewardPopup.gameObject);
		_RewardPopup = null;

		// The stamp appears at 0.7 scale and springs to full size with the easeInOutBack
		// overshoot.
		goRewardGet.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
		goRewardGet.SetActive(true);
		iTween.RotateTo(goRewardGet, iTween.Hash("z", 0f, "islocal", true, "time", 0.2f));
		iTween.ScaleTo(goRewardGet, iTween.Hash("x", 1f, "y", 1f , "easeType", iTween.EaseType.easeInOutBack, "islocal", true, "time", TWEEN_TIME));
	}

	public	override	void	Request(int iRequestState, params	object[]	aParam)
	{
		base.Request (iRequestState, aParam);

		// With no connection, nothing is sent and no progress is shown.
		if(!_loginNet._socket.IsConnected())
			return;

		// Registers this scene with the connection object before sending.
		_loginNet.SetScene(this);

		// Switches on _iRequestState, not on the argument directly.
		switch(_iRequestState)
		{
			case (int)E_REQUEST_TYPE.E_REQUEST_WC_CONTINENT_INFO:
				AMisc.Progress(true);
				_loginNet._kProxyCache.RequestWcContinentInfo(Defines.E_SERVICE.CACHE);
				break;
			case (int)E_REQUEST_TYPE.E_REQUEST_WC_NATION_INFO:
				AMisc.Progress(true);
				// aParam[0] must be an int continent number.
				_loginNet._kProxyCache.RequestWcNationInfo(Defines.E_SERVICE.CACHE, (int)aParam[0]);
				break;
			default:
				break;
		}
	}
	
	private enum E_REQUEST_TYPE : int
	{
		E_REQUEST_WC_CONTINENT_INFO = 0,
		E_REQUEST_WC_NATION_INFO,
	}

	/// <summary>
	/// A server continent record plus the view it drives and its slot index; it is stored on the
	/// slot's button _obj.
	/// </summary>
	public	class	STContinent : Defines.STWCContinent
	{
		public SChallengeContinent pContinet;
		public int iListIndex = -1;

		public STContinent()
		{}

		public void SetServerData(Defines.STWCContinent Data)
		{
			iContinentNum = Data.iContinentNum;
			iRewardItemID = Data.iRewardItemID;
			bClear = Data.bClear;
		}
	}

	public void ResponseWcContinentInfo(int iClearContinent, List<Defines.STWCContinent> list, System.Collections.BitArray WcInfo)
	{
		_iClearEffect = iClearContinent;

		for(int i = 0; i < list.Count; i++)
		{
			// 대륙 인덱스 찾기.
			int iIndex = -1;
			for(int j = 0; j < _listContinentNum.Count; j++)
			{
				// Finds the slot whose continent number matches; if several match, the last one
				// wins.
				if(list[i].iContinentNum == _listContinentNum[j])
					iIndex = j;
			}
			// Continents with no slot are skipped and get no nation request.
			if(iIndex < 0)
				continue;

			// 대륙 정보
			STContinent	ItemData = new STContinent();
			// 리스트 인덱스.
			ItemData.iListIndex = iIndex;

			ItemData.SetServerData(list[i]);
			// 연결대륙 찾기.
			ItemData.pContinet = _listContinent[iIndex];
			
			_listBtnContinent[iIndex]._obj = ItemData;
			

			//클리어된 대륙 번호를 준다.
			if (ItemData.bClear && iMaxClearContinent < iIndex)
				iMaxClearContinent = iIndex;

			// Dictionary.Add throws if the server sends the same continent number twice.
			_dicContinent.Add(list[i].iContinentNum, iIndex);
			// One nation request is sent per mapped continent, and the counter tracks how many are
			// pending.
			Request((int)E_REQUEST_TYPE.E_REQUEST_WC_NATION_INFO, ItemData.iContinentNum);
			// 패킷 카운팅.
			++_iAllPacketRecv;
		}

		// Unlocks the slot after the highest cleared one unless that would reach list.Count. For
		// example, with 5 continents a highest cleared slot of 1 gives 2, none cleared gives 0,
		// and 4 stays 4.
		iMaxClearContinent = iMaxClearContinent + 1 < list.Count ? iMaxClearContinent + 1 : iMaxClearContinent;
	}

	public void ResponseWcNationInfo(int iContinent, int iRewardID, int iNationCount, 
	                                 Dictionary<int, Defines.STWCNation> dic, System.Collections.BitArray arrayProcess)
	{
		// Replies for continents the continent reply did not map are dropped without touching the
		// counter.
		if(!_dicContinent.ContainsKey(iContinent))
			return;
		// 국가 정보
		int	iListIndex = _dicContinent[iContinent];
		STContinent ItemData = (STContinent)_listBtnContinent[iListIndex]._obj;

		if(ItemData.pContinet != null)
			ItemData.pContinet.ResponseWcNationInfo(iRewardID, iNationCount, dic, arrayProcess);

		// The scene tweens in once the count goes below zero.
		--_iAllPacketRecv;
		if(_iAllPacketRecv < 0)
			TweenIn(gameObject.transform.parent.gameObject);
	}
}
