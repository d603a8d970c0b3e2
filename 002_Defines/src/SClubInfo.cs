/*
 * Runs the club info screen. On Start it optionally jumps straight into the emblem or uniform
 * changer, counts team-name-change items and fills the info panels from SharedData. Touches are
 * dispatched by button tag to sub-scenes, popups or server requests. Request sends each call
 * through the login proxies and shows the progress indicator until a Response method or a no-op
 * branch turns it off. Renaming a team moves a popup through modes 1, 2 and 4, or 3 when no items
 * are held. Buy and use callbacks are stored as one-shot delegates that the matching response
 * invokes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class SClubInfo : GameScene
{
	/// <summary>
	/// These numeric values line up with the request states handled in Request.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		BUYITEM = 1, 
		USEITEM = 2, 
		SEARCHFRIEND = 31, 
		CHANGETEAMNAME = 41
	}

	/// <summary>
	/// A one-shot callback for a buy request. It is stored by RequestBuyItem and cleared after
	/// ResponseBuyItemEmblemUniform calls it.
	/// </summary>
	public delegate void DelResponseBuyItemEmblemUniform(int nStoreItemID, Defines.STInven stInven);

	public delegate void DelResponseUseItemEmblemUniform(short sInvenSlotIDPrev, short sInvenSlotIDNext);

	/// <summary>
	/// Set in Awake and cleared by DeDestroy.
	/// </summary>
	public static SClubInfo _this;

	public T3DynamicFont _dfontTeamName;

	public ClubInfoInfo1 _scrClubInfoInfo1;

	public ClubInfoInfo2 _scrClubInfoInfo2;

	public ClubInfoInfo3 _scrClubInfoInfo3;

	public ClubInfoInfo4 _scrClubInfoInfo4;

	public ClubInfoAsset _scrClubInfoAsset;

	public List<T3BaseButton> _listBottomOption;

	public List<T3DynamicFont> _listBottomOptionFont;

	public string _strChangeTeamName = string.Empty;

	private Defines.STTeamInfo _stTeamInfo;

	/// <summary>
	/// Set through SetType before the screen starts. Start reads it and resets it to 0, so it
	/// affects only the next Start.
	/// </summary>
	private static int _iType;

	/// <summary>
	/// Sum of sItemCount over every inventory row with item type 35.
	/// </summary>
	public int _iInvenChangeTeamNameCount;

	/// <summary>
	/// The first type-35 inventory row. Its slot ID is sent with the rename request, and null
	/// blocks RequestChangeTeamName.
	/// </summary>
	private Defines.STInven _stInvenChangeTeamName;

	private PopupError _goPopupError;

	private ChangeTeamNamePopup _popupChangeTeamName;

	/// <summary>
	/// Rename popup mode: 1 when items are held, 2 after ChangeTeamName, 3 when none are held, 4
	/// after a successful response. It is 0 before any popup opens.
	/// </summary>
	private int _iChangeTeamNameType;

	private DelResponseBuyItemEmblemUniform _delResponseBuyItemEmblemUniform;

	private DelResponseUseItemEmblemUniform _delResponseUseItemEmblemUniform;

	public static void SetType(int iType)
	{
		_iType = iType;
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		AMisc.Progress(false);
		SMainMenu._this._scrStatusBar.Down();
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		base.OnTweenOutComplete(bDestroy);
		AMisc.Progress(false);
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;
		AMiscGame.SetGameText(_listBottomOptionFont[0], 548);
		AMiscGame.SetGameText(_listBottomOptionFont[1], 547);
	}

	public override void Start()
	{
		base.Start();
		SRoot._this.SetBG("bg_login");
		// StartDelay turns off the progress indicator after TWEEN_TIME.
		Invoke("StartDelay", TWEEN_TIME);
		if (_iType != 0)
		{
			AMisc.Progress(true);
			SMainMenu._this._scrStatusBar.Up();
			// Moves the screen off to the left while the emblem or uniform changer opens directly.
			// SetTween(false) skips that changer's own tween.
			base.gameObject.transform.localPosition = new Vector3(-1300f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
			switch (_iType)
			{
			case 1:
			{
				ChangeEmblems changeEmblems = ChangeEmblems.InstantiatePrefab(base.gameObject);
				changeEmblems.SetTween(false);
				break;
			}
			case 2:
			{
				ChangeUniforms changeUniforms = ChangeUniforms.InstantiatePrefab(base.gameObject);
				changeUniforms.SetTween(false);
				break;
			}
			}
			_iType = 0;
		}
		else
		{
			SMainMenu._this._scrStatusBar.Down();
		}
		// The item count must be current before InitClubInfo builds the panels.
		CountChangeTeamName();
		InitClubInfo();
	}

	private void CountChangeTeamName()
	{
		_iInvenChangeTeamNameCount = 0;
		// For example, two type-35 rows with counts 2 and 3 give a count of 5.
		List<Defines.STInven> list = (from row in SharedData.listInven
			where 35 == row.sItemType
			select row).ToList();
		for (int i = 0; i < list.Count; i++)
		{
			_iInvenChangeTeamNameCount += list[i].sItemCount;
		}
		_stInvenChangeTeamName = SharedData.listInven.Find((Defines.STInven element) => 35 == element.sItemType);
	}

	public void RequestChangeTeamName()
	{
		if (_stInvenChangeTeamName != null)
		{
			// The length is counted in UTF-16 characters, not bytes. A 4-character name whose
			// characters are 3 bytes each passes and encodes to 12 bytes.
			if (_strChangeTeamName == string.Empty || _strChangeTeamName == string.Empty || 3 > _strChangeTeamName.Length || 10 < _strChangeTeamName.Length)
			{
				string strMessage = AMiscGame.GetGameText(101);
				Toast(strMessage, 3f);
			}
			else
			{
				UTF8Encoding utf8Encoding = new UTF8Encoding();
				byte[] bytes = utf8Encoding.GetBytes(_strChangeTeamName);
				COut cOut = new COut();
				// Payload: the UTF-8 byte count, then the bytes. Request 41 forwards the slot ID,
				// length and payload to RequestUseItem.
				cOut.AddInt(bytes.Length);
				cOut.AddBytes(bytes);
				Request(41, _stInvenChangeTeamName.sInvenSlotID, cOut.Length, cOut.ToArray());
			}
		}
	}

	public void ResponseChangeTeamName(short sInvenSlotID, short sInvenSlotCount, string strTeamName)
	{
		// A null name means failure, and sInvenSlotID then carries the error passed to SetError.
		if (strTeamName != null)
		{
			// Stored as a pending change. Panel 1 receives both the current name and the new one.
			SharedData.stTeamInfo.strTeamNameChange = strTeamName;
			SharedData.stTeamInfo.bTeamNameChange = true;
			// Recounted so the panel shows the item count after the change.
			CountChangeTeamName();
			_scrClubInfoInfo1.SetTeamName(SharedData.stTeamInfo.strTeamName, _iInvenChangeTeamNameCount, strTeamName);
			_iChangeTeamNameType = 4;
			_popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(base.gameObject, _iChangeTeamNameType);
		}
		else
		{
			_goPopupError = (PopupError)PopupError.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK_CLOSE);
			_goPopupError.transform.name = "ResponseChangeTeamNameError";
			_goPopupError.SetError(sInvenSlotID);
		}
		AMisc.Progress(false);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
	}

	private void StartDelay()
	{
		AMisc.Progress(false);
	}

	public override void BackStart()
	{
		base.BackStart();
		// On return to this screen, assets, emblem and uniform are refreshed from SharedData,
		// since the changers may have altered them.
		_scrClubInfoAsset.SetAsset(SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		_scrClubInfoInfo1.SetEmblem(SharedData.stTeamInfo);
		_scrClubInfoInfo2.SetUniform(SharedData.stTeamInfo);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while loading or while touch is locked.
		if (T3Loading.IsRun() || _bLockTouch)
		{
			return;
		}
		switch (button.iTag)
		{
		case 5501:
			ASound.PlaySelectButton();
			break;
		case 5511:
			// Copies the own team's name, emblem key (iEmblem 7 becomes "emb7"), user number and
			// team ID into SharedData before opening the result scene.
			SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
			SharedData.strEmblem = $"emb{SharedData.stTeamInfo.iEmblem}";
			SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
			SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;
			BaseScene baseScene2 = SMainMenu._this.AddSubScene(base.gameObject, "prefab/ResultInfo/SResultInfo");
			baseScene2.TweenIn(base.gameObject);
			AMisc.Progress(true);
			break;
		case 5512:
			SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
			SharedData.strEmblem = $"emb{SharedData.stTeamInfo.iEmblem}";
			SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
			SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;
			BaseScene baseScene = SMainMenu._this.AddSubScene(base.gameObject, "prefab/RecordInfo/SRecordInfo");
			baseScene.TweenIn(base.gameObject);
			AMisc.Progress(true);
			break;
		case 5513:
			// Sends an add-friend request. Request case 31 decides whether anything is actually
			// sent.
			Request(31);
			break;
		case 5911:
			AMisc.Progress(true);
			SMainMenu._this._scrStatusBar.Up();
			ChangeEmblems.InstantiatePrefab(base.gameObject);
			break;
		case 5921:
			AMisc.Progress(true);
			SMainMenu._this._scrStatusBar.Up();
			ChangeUniforms.InstantiatePrefab(base.gameObject);
			break;
		case 5901:
			SMainMenu._this.ChangeScene("SCard", false, false, null);
			break;
		case 5902:
		case 5903:
			AMisc.Progress(true);
			SMainMenu._this._scrStatusBar.Up();
			ChangeBuffs.InstantiatePrefab(base.gameObject);
			break;
		case 5904:
			// With items held, mode 1 opens with ChangeTeamName as its action. Otherwise mode 3
			// opens without an action.
			if (0 < _iInvenChangeTeamNameCount)
			{
				_iChangeTeamNameType = 1;
				_popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(base.gameObject, _iChangeTeamNameType);
				_popupChangeTeamName.SetAction(ChangeTeamName);
			}
			else
			{
				_iChangeTeamNameType = 3;
				_popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(base.gameObject, _iChangeTeamNameType);
			}
			break;
		case 5931:
			switch (_iChangeTeamNameType)
			{
			case 1:
			case 2:
			case 3:
			case 4:
				// Clears the action before closing, so the popup's action does not run.
				_popupChangeTeamName.SetAction(null);
				_popupChangeTeamName.Back();
				break;
			}
			break;
		case 5932:
			switch (_iChangeTeamNameType)
			{
			case 1:
			case 2:
			case 3:
			case 4:
				// Closes while keeping any action set on the popup.
				_popupChangeTeamName.Back();
				break;
			}
			break;
		}
	}

	private void ChangeTeamName()
	{
		int iChangeTeamNameType = _iChangeTeamNameType;
		// Only mode 1 with a held item advances to mode 2, whose action sends the rename request.
		if (iChangeTeamNameType == 1 && _stInvenChangeTeamName != null)
		{
			_iChangeTeamNameType = 2;
			_popupChangeTeamName = ChangeTeamNamePopup.InstantiatePrefab(base.gameObject, _iChangeTeamNameType);
			_popupChangeTeamName.SetAction(RequestChangeTeamName);
		}
	}

	private void InitClubInfo()
	{
		for (int i = 0; i < SharedData.listInven.Count; i++)
		{
			Defines.STInven stInven = SharedData.listInven[i];
			Defines.STItems stItem = SharedData.listItems.Find((Defines.STItems element) => element._iItemID == stInven.iItemID);
			// Only in-use inventory rows whose item type is 32 set buffs. iParam1Value 1 selects
			// the FP buff and 2 selects the DP buff.
			if (stItem == null || stItem._iItemType != 32 || stInven.byIsuse != 1)
			{
				continue;
			}
			if (stInven.iParam1Value == 1)
			{
				SharedData.iBuffFP = stItem._iResImageID;
				// Remaining time is rounded up to whole days. 86400 s left gives 1, and 86401 s
				// gives 2. The result is then capped at the item's full duration in days from
				// _iItemParam3.
				SharedData.iBuffFPLeftDay = (stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / 86400 + 1;
				SharedData.iBuffFPLeftDayMax = stItem._iItemParam3 / 86400;
				if (SharedData.iBuffFPLeftDayMax < SharedData.iBuffFPLeftDay)
				{
					SharedData.iBuffFPLeftDay = SharedData.iBuffFPLeftDayMax;
				}
			}
			else if (stInven.iParam1Value == 2)
			{
				SharedData.iBuffDP = stItem._iResImageID;
				SharedData.iBuffDPLeftDay = (stInven.iItemUseEndDate - SharedData.iServerTimeSec - 1) / 86400 + 1;
				SharedData.iBuffDPLeftDayMax = stItem._iItemParam3 / 86400;
				if (SharedData.iBuffDPLeftDayMax < SharedData.iBuffDPLeftDay)
				{
					SharedData.iBuffDPLeftDay = SharedData.iBuffDPLeftDayMax;
				}
			}
		}
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO", 1)), SharedData.stTeamInfo.strTeamName));
		_scrClubInfoAsset.SetAsset(SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
		_scrClubInfoInfo1.MoveIn(SharedData.stTeamInfo, SharedData.listLeagueResult);
		_scrClubInfoInfo2.MoveIn(SharedData.stTeamInfo);
		_scrClubInfoInfo3.MoveIn(SharedData.stTeamInfo);
		_scrClubInfoInfo4.MoveIn(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel);
		float delay = 0.5f;
		// Bottom buttons slide to y 0 with start delays of 0.5, 0.6, 0.7 s and so on.
		for (int j = 0; j < _listBottomOption.Count; j++)
		{
			iTween.MoveTo(_listBottomOption[j].gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", delay, "time", 0.5f));
			delay += 0.1f;
		}
	}

	public override void Request(int iRequestState, params object[] aParam)
	{
		base.Request(iRequestState, aParam);
		// When the socket is disconnected, nothing is sent and the progress indicator is not
		// shown.
		if (!BaseScene._loginNet._socket.IsConnected())
		{
			return;
		}
		AMisc.Progress(true);
		BaseScene._loginNet.SetScene(this);
		// The switch reads the _iRequestState field after base.Request and resets it to 0 at the
		// end. Branches that send nothing turn the progress indicator off themselves.
		switch (_iRequestState)
		{
		case 1:
			// aParam holds the item ID or slot ID, the payload length and the payload bytes, in
			// that order.
			BaseScene._loginNet._kProxyCache.RequestBuyItem(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte[])aParam[2]);
			break;
		case 2:
			BaseScene._loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2]);
			break;
		case 3:
		{
			// Reads the team ID and number from _aoParam, not from aParam.
			int iTeamID = (int)_aoParam[0];
			int iTeamNumber = (int)_aoParam[1];
			BaseScene._loginNet._kProxyCache.RequestOtherTeamInfo(Defines.E_SERVICE.CACHE, iTeamID, iTeamNumber);
			break;
		}
		case 31:
			if (_stTeamInfo != null)
			{
				// A friend request is sent only when a team is stored and its name differs from
				// the own team's name.
				if (_stTeamInfo.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName) != 0)
				{
					BaseScene._loginNet._kProxyCache.RequestAddFriend(Defines.E_SERVICE.CACHE, _stTeamInfo.iTeamID);
				}
				else
				{
					AMisc.Progress(false);
				}
			}
			else
			{
				AMisc.Progress(false);
			}
			break;
		case 41:
			BaseScene._loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2]);
			break;
		default:
			AMisc.Progress(false);
			break;
		}
		_iRequestState = 0;
	}

	public void ResponseOtherTeamInfo(Defines.STTeamInfo stTeamInfo)
	{
		AMisc.Progress(false);
	}

	public void ResponseAddFriend(int nFriendTeamId)
	{
		AMisc.Progress(false);
	}

	public void RequestBuyItem(int iItemID, DelResponseBuyItemEmblemUniform delResponseEmblemUniform)
	{
		_delResponseBuyItemEmblemUniform = delResponseEmblemUniform;
		// The payload is a single int 0.
		COut cOut = new COut(4);
		cOut.AddInt(0);
		Request(1, iItemID, cOut.Length, cOut.ToArray());
	}

	public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
	{
		// listParam[0] selects the response kind. For the emblem/uniform kind, [1] is the item ID
		// and [2] is the new inventory row.
		switch ((Defines.E_ITEM_RESPONSE_TYPE)(int)listParam[0])
		{
		case Defines.E_ITEM_RESPONSE_TYPE.BUYITEMEMBLEMUNIFORM:
			ResponseBuyItemEmblemUniform(delRunResponseBuyItems, (int)listParam[1], (Defines.STInven)listParam[2]);
			break;
		}
		AMisc.Progress(false);
	}

	public void ResponseBuyItemEmblemUniform(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int iItemID, Defines.STInven stInven)
	{
		if (_delResponseBuyItemEmblemUniform != null)
		{
			// Cleared after the call, so a later response does not run the same callback again.
			_delResponseBuyItemEmblemUniform(iItemID, stInven);
			_delResponseBuyItemEmblemUniform = null;
		}
		AMisc.Progress(false);
	}

	public void RequestUseItem(int iInvenSlotIDPrev, int iInvenSlotIDNext, DelResponseUseItemEmblemUniform delResponseUseItemEmblemUniform)
	{
		_delResponseUseItemEmblemUniform = delResponseUseItemEmblemUniform;
		COut cOut = new COut(4);
		cOut.AddInt(iInvenSlotIDNext);
		// The previous slot travels as a short argument, and the next slot is sent in the 4-byte
		// payload.
		Request(2, (short)iInvenSlotIDPrev, cOut.ToArray().Length, cOut.ToArray());
	}

	public void ResponseUseItemEmblemUniform(short sInvenSlotIDPrev, short sInvenSlotIDNext)
	{
		if (_delResponseUseItemEmblemUniform != null)
		{
			_delResponseUseItemEmblemUniform(sInvenSlotIDPrev, sInvenSlotIDNext);
			_delResponseUseItemEmblemUniform = null;
		}
		// After the callback, this only turns the progress indicator off.
		ResponseOtherTeamInfo(_stTeamInfo);
		AMisc.Progress(false);
	}

	public new static void DeDestroy()
	{
		_this = null;
	}
}
