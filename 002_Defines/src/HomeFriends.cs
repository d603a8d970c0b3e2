/*
 * Runs the friends popup: it fetches the friend list through GlobalHome requests, filters the
 * cached list into four tabs, and hands the result to a nested shuttle adapter that recycles eight
 * row views. Button taps in OnTouchUp select a row through FriendSelect and send numbered
 * GlobalHome requests carrying that friend's team ID. The Response methods then update _listFriend
 * or _listFriendRecommand and redraw through ResponseListFriend or ResponseListRFriend. One live
 * instance is kept in _this, which the adapter also reads and writes. The loading indicator shown
 * in Awake stays up until both the tween-in and the list view have reported completion.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HomeFriends : PopupScene
{
	/// <summary>
	/// The one live instance; InstantiatePrefab refuses to create another while it is set, and
	/// DeDestroy clears it.
	/// </summary>
	public static HomeFriends _this;

	public static GameObject _goPrefab;
	public T3ListViewShuttleVertical _listView;
	public EfficientAdapter _adapter;
	public List<T3BaseButton> _listBottomOption;
	public exSprite _sprCount;
	public T3DynamicFont _dfontTodayMax;
	public T3DynamicFont _dfontCountFont;
	public T3DynamicFont _dfontCount;
	public T3DynamicFont _dfontCountMax;
	public T3GroupCheck _grpCheck;
	private PopupFSearch _popupFSearch;

	public Dictionary<uint, uint> _dicLast24h;

	public T3DynamicFont _dfontSPoint;
	public T3DynamicFont _dfontSCount;
	public T3DynamicFont _dfontSText;
	public T3DynamicFont _dfontSearchFriend;

	/// <summary>
	/// Counts the two completion signals, from OnTweenInComplete and CompleteList; the progress
	/// indicator is hidden once this reaches 2.
	/// </summary>
	public int _iLoadDoneCount;

	private List<Defines.STFriend> _listFriend;
	private List<Defines.STFriend> _listFriendRecommand;
	public Defines.STFriend _stFriendSelect;
	protected GlobalHome.E_REQUEST _eFriendListType;
	/// <summary>
	/// Number shown against the /10 limit on the friends tab. It changes only when a caller passes
	/// an iTopCount other than -1, and ResponseDelFriend raises it by one per deletion.
	/// </summary>
	private int _iAbleDel;
	/// <summary>
	/// Largest first output of GetTimeValue across real friends. The adapter recomputes it each
	/// time it receives LISTFRIEND data and resets it to 0 for any other list type.
	/// </summary>
	public int _iTypeMatch;

	/// <summary>
	/// Assigned only in ResponseLeagueSchedule and passed to the record popup, so it holds whatever
	/// that method last copied.
	/// </summary>
	private List<Defines.STSchedule> listSchedule;

	public static void DeDestroy()
	{
		HomeFriends._this = null;
		HomeFriends._goPrefab = null;
	}

	/// <summary>
	/// Returns null without creating anything while an instance exists; the prefab is loaded from
	/// Resources once and cached in the static field.
	/// </summary>
	public static HomeFriends InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != HomeFriends._this)
			return null;
		if (HomeFriends._goPrefab == null)
			HomeFriends._goPrefab = (Resources.Load("Prefab/Home/HomeFriends") as GameObject);
		HomeFriends homeFriends = SMainMenu._this.AddSubScene(goParent, HomeFriends._goPrefab, null) as HomeFriends;
		homeFriends.SetPreStartParams(aParam);
		return homeFriends;
	}

	public override void Awake()
	{
		base.Awake();

		// Hidden again by whichever of OnTweenInComplete or CompleteList brings _iLoadDoneCount to
		// 2.
		AMisc.Progress(true, true, -1);

		HomeFriends._this = this;
		this._dicLast24h = new Dictionary<uint, uint>();
		this._adapter = new EfficientAdapter();
		this._listView.SetAdapter(this._adapter);
		this._listFriend = new List<Defines.STFriend>();

		AMiscGame.SetGameText(this._dfontSearchFriend, 488);
	}

	public override void TweenIn(GameObject goParent)
	{
		base.TweenIn(goParent);

		if (GlobalHome._this != null)
			GlobalHome._this.ClickHomeOption();
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);

		float num = 0.1f;

		// Staggers the bottom buttons so each starts 0.1s after the previous one; with three
		// buttons the delays are 0.1, 0.2 and 0.3 seconds.
		for (int index = 0; index < this._listBottomOption.Count; ++index)
		{
			iTween.MoveTo(this._listBottomOption[index].gameObject, iTween.Hash(new object[]
			{
				"y",
				-2f,
				"islocal",
				true,
				"easeType",
				iTween.EaseType.easeOutExpo,
				"delay",
				num,
				"time",
				0.4f
			}));
			num += 0.1f;
		}

		AMisc.SetTextDynamic(this._dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));

		// Forces the first tab on when the popup finishes opening.
		if (!this._grpCheck._list[0]._bChecked)
		{
			this._grpCheck.SetCheck(this._grpCheck._list[0]);
		}

		_iLoadDoneCount++;
		if (2 <= _iLoadDoneCount)
		{
			AMisc.Progress(false, true, -1);
		}
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		// Drops the bottom buttons back to y -65 so the next OnTweenInComplete slides them up to
		// -2 again.
		for (int i = 0; i < this._listBottomOption.Count; i++)
			this._listBottomOption[i].gameObject.transform.localPosition = new Vector3(this._listBottomOption[i].gameObject.transform.localPosition.x, -65f, this._listBottomOption[i].gameObject.transform.localPosition.z);

		AMisc.SetTextDynamic(this._dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));

		if (null != GlobalHome._this)
			GlobalHome._this.ComeBackHome();

		base.TweenOut(goParent, bDestroy);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);

		// Binds the four tabs to consecutive request values starting at 11 and labels them from
		// FRIEND_TAB entries 1 to 4; OnTouchUp later casts each tab's _obj back to the list type.
		for (int i = 0; i < 4; ++i)
		{
			GlobalHome.E_REQUEST e_Request = (GlobalHome.E_REQUEST)(11 + i);

			this._grpCheck._list[i]._obj = e_Request;

			T3DynamicFont component = this._grpCheck._list[i].transform.GetChild(0).GetComponent<T3DynamicFont>();
			AMisc.SetTextDynamic(component, StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", i + 1)));
		}

		this._eFriendListType = GlobalHome.E_REQUEST.LISTFRIEND;
		GlobalHome._this.Request((int)this._eFriendListType);

		AMisc.SetTextDynamic(this._dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));

		BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(Defines.E_SERVICE.CACHE);

		gameObject.transform.localScale = Vector3.one;
		TweenIn(base.gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Sends request 22 with the selected friend's team ID, the same request the LISTFRIEND_REQUEST
	/// tab sends from button 6022; does nothing with no selection.
	/// </summary>
	public void DeleteFriend()
	{
		if (this._stFriendSelect != null)
			GlobalHome._this.Request(22, new object[]
			{
				this._stFriendSelect._iFriendTeamID
			});
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			// Tabs 6001 to 6003 switch locally: they redraw from the cached _listFriend without
			// asking the server, so the tab's filter in ResponseListFriend decides what is shown.
			case 6001:
			case 6002:
			case 6003:
				AMisc.Progress(true, true, -1);

				this._grpCheck.SetCheck(button);
				this._eFriendListType = (GlobalHome.E_REQUEST)((int)button._obj);
				this._adapter.GetScrollView().InitPos();

				if (button.iTag == 6001)
				{
					this.ResponseListFriend(this._listFriend);
				}
				else
				{
					this.ResponseListFriend(this._listFriend);
				}
				break;
			// Tab 6004 sends a new request, and only when it is not already the active list type,
			// so repeated taps do not refetch.
			case 6004:
				if (this._eFriendListType != (GlobalHome.E_REQUEST)((int)button._obj))
				{
					this._grpCheck.SetCheck(button);
					this._eFriendListType = (GlobalHome.E_REQUEST)((int)button._obj);
					GlobalHome._this.Request((int)this._eFriendListType);
				}
				break;
			// Opens the search popup in mode 1; ResponseSearchFriend and ResponseAddFriend later
			// work on this same instance through _popupFSearch.
			case 6017:
				this._popupFSearch = (PopupFSearch.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE) as PopupFSearch);
				this._popupFSearch.Init(1, null);
				break;
			// Row button 6021 acts on the tapped friend according to the active tab.
			case 6021:
				switch (this._eFriendListType)
				{
					case GlobalHome.E_REQUEST.LISTFRIEND:
						this.FriendSelect(button._obj as Defines.STFriend);
						if (this._stFriendSelect != null)
						{
							// Request 21 is sent only when no USERFRIENDLY schedule entry marked
							// HOME is in READY or PLAY state; otherwise a toast is shown instead.
							Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((Defines.STSchedule element) => element.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY && (element.eResult == Defines.E_RESULT.READY || element.eResult == Defines.E_RESULT.PLAY) && element.eHomeAway == Defines.E_HOMEAWAY.HOME);

							if (sTSchedule == null)
								GlobalHome._this.Request(21, new object[]
								{
									this._stFriendSelect._iFriendTeamID
								});
							else
								BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("SHOME_FRIEND", 1)), 3f);
						}
						break;
					case GlobalHome.E_REQUEST.LISTFRIEND_ACCEPT:
						this.FriendSelect(button._obj as Defines.STFriend);
						if (this._stFriendSelect != null)
							GlobalHome._this.Request(24, new object[]
							{
								this._stFriendSelect._iFriendTeamID
							});
						break;
				}
				break;
			// Row button 6022: the two friend tabs open the delete confirmation popup, while the
			// request and recommend tabs send request 22 or 23 directly.
			case 6022:
				switch (this._eFriendListType)
				{
					case GlobalHome.E_REQUEST.LISTFRIEND:
						this.FriendSelect(button._obj as Defines.STFriend);
						PopupFriendDelete.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE);
						break;
					case GlobalHome.E_REQUEST.LISTFRIEND_ACCEPT:
						this.FriendSelect(button._obj as Defines.STFriend);
						PopupFriendDelete.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE);
						break;
					case GlobalHome.E_REQUEST.LISTFRIEND_REQUEST:
						this.FriendSelect(button._obj as Defines.STFriend);
						if (this._stFriendSelect != null)
							GlobalHome._this.Request(22, new object[]
							{
								this._stFriendSelect._iFriendTeamID
							});
						break;
					case GlobalHome.E_REQUEST.LISTFRIEND_RECOMMAND:
						this.FriendSelect(button._obj as Defines.STFriend);
						if (this._stFriendSelect != null)
							GlobalHome._this.Request(23, new object[]
							{
								this._stFriendSelect._iFriendTeamID
							});
						break;
				}
				break;
			case 6023:
				switch (this._eFriendListType)
				{
					case GlobalHome.E_REQUEST.LISTFRIEND:
						this.FriendSelect(button._obj as Defines.STFriend);
						// Passes listSchedule as last set by ResponseLeagueSchedule.
						PopupFriendRecord.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, _stFriendSelect._strFriendTeamName, listSchedule);
						break;
				}
				break;
			case 6024:
				this.FriendSelect(button._obj as Defines.STFriend);
				// Request 91 carries both the user number and the team ID of the tapped friend.
				if (this._stFriendSelect != null)
					GlobalHome._this.Request(91, new object[]
					{
						this._stFriendSelect._iFriendUserNumber,
						this._stFriendSelect._iFriendTeamID
					});
				break;
			// Only moves the selection marker.
			case 6100:
				this.FriendSelect(button._obj as Defines.STFriend);
				if (this._stFriendSelect != null)
				{
				}
				break;
		}
	}

	/// <summary>
	/// Builds a lineup view of another team: it keeps players whose formation index under the
	/// team's friendly lineup is below 11, wraps each as a match player, opens MP2L, then hides the
	/// progress indicator.
	/// </summary>
	public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
	{
		// Emblem 7, for example, becomes the sprite name emb7.
		string strEMBFormat = String.Format("emb{0}", stOtherTeamInfo.iEmblem);
		Defines.E_LINEUP eLineUp = (Defines.E_LINEUP)stOtherTeamInfo.byFriendLineUp;
		List<Defines.STPlayer> list = stOtherTeamInfo.listPlayer.Where((Defines.STPlayer row) => row.GetTeamFormationIdx(eLineUp) < 11).ToList<Defines.STPlayer>();
		List<Defines.STLeagueMatch.STMatchPlayer> list2 = new List<Defines.STLeagueMatch.STMatchPlayer>();
		for (int j = 0; j < list.Count; j++)
		{
			Defines.STLeagueMatch.STMatchPlayer item = new Defines.STLeagueMatch.STMatchPlayer
			{
				stPlayer = list[j]
			};
			list2.Add(item);
		}
		MP2L.InstantiatePrefab(base.gameObject, Defines.E_GAMESTYPE.FRIENDLYRANKING, Defines.E_RESULT.NONE, stOtherTeamInfo.strTeamName, strEMBFormat, stOtherTeamInfo.GetFmtFormation(eLineUp), list2, false, Defines.E_MP_RES.OTHER_TEAMINFO, eLineUp);

		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// A null argument leaves the current selection untouched; otherwise the old row's _bSelect
	/// flag is cleared before the new row's is set.
	/// </summary>
	private void FriendSelect(Defines.STFriend stFriend)
	{
		if (stFriend != null)
		{
			if (this._stFriendSelect != null)
				this._stFriendSelect._bSelect = false;
			if (stFriend != null)
			{
				this._stFriendSelect = stFriend;
				this._stFriendSelect._bSelect = true;
			}
			else
				this._stFriendSelect = null;
		}
	}

	/// <summary>
	/// Redraws the active tab from friend data. Only the LISTFRIEND case stores the incoming list;
	/// the other tabs filter the cached _listFriend and ignore the argument. An iTopCount of -1
	/// keeps the previous _iAbleDel.
	/// </summary>
	public void ResponseListFriend(List<Defines.STFriend> listFriend, int iTopCount = -1)
	{
		AMisc.SetTextDynamic(this._dfontSPoint, string.Format("{0}", SharedData.stTeamInfo.iSocialPoint.ToString("n0")));
		AMiscGame.SetGameText(this._dfontSText, 127);

		List<Defines.STFriend> list = null;
		switch (this._eFriendListType)
		{
			case GlobalHome.E_REQUEST.LISTFRIEND:
				this._listFriend = listFriend;
				// Friends tab keeps entries with _byFriendAllow of 1; the tab label and
				// _dfontSCount show this count against iSocialTeamCount, so 12 friends with a
				// limit of 30 read 12/30.
				list = this._listFriend.Where((Defines.STFriend row) => 1 == row._byFriendAllow).ToList<Defines.STFriend>();

				if (iTopCount != -1)
					this._iAbleDel = iTopCount;

				this._sprCount.gameObject.SetActive(true);
				AMiscGame.SetGameText(this._dfontTodayMax, 677);
				AMiscGame.SetGameText(this._dfontCountFont, 489);
				AMisc.SetTextDynamic(this._dfontCount, string.Format("{0}", this._iAbleDel));
				AMisc.SetTextDynamic(this._dfontCountMax, string.Format("/{0}", 10));
				T3DynamicFont component = _this._grpCheck._list[0].transform.GetChild(0).GetComponent<T3DynamicFont>();
				AMisc.SetTextDynamic(component, string.Format("{0}\n<c:ffff00ff>{1}</c>/{2}", new object[]
				{
					StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", 1)),
					list.Count,
					SharedData.stTeamInfo.iSocialTeamCount
				}));

				AMisc.SetTextDynamic(this._dfontSCount, string.Format("{0}/{1}", new object[]
				{
					list.Count,
					SharedData.stTeamInfo.iSocialTeamCount
				}));
				break;
			case GlobalHome.E_REQUEST.LISTFRIEND_ACCEPT:
				// Accept tab keeps entries not yet allowed with _byFriendAllowType 1, and hides
				// the counter widgets.
				list = this._listFriend.Where((Defines.STFriend row) => row._byFriendAllow == 0 && 1 == row._byFriendAllowType).ToList<Defines.STFriend>();
				this._sprCount.gameObject.SetActive(false);
				AMisc.SetTextDynamic(this._dfontCountFont, string.Empty);
				AMisc.SetTextDynamic(this._dfontCount, string.Empty);
				AMisc.SetTextDynamic(this._dfontCountMax, string.Empty);
				break;
			case GlobalHome.E_REQUEST.LISTFRIEND_REQUEST:
			case GlobalHome.E_REQUEST.LISTFRIEND_RECOMMAND:
				// Request and recommend tabs share one filter, not allowed with _byFriendAllowType
				// 0, counted against a limit of 30.
				list = this._listFriend.Where((Defines.STFriend row) => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList<Defines.STFriend>();
				this._sprCount.gameObject.SetActive(true);
				AMiscGame.SetGameText(this._dfontTodayMax, 676);
				AMiscGame.SetGameText(this._dfontCountFont, 490);
				int num8 = list.Count;
				AMisc.SetTextDynamic(this._dfontCount, string.Format("{0}", num8));
				AMisc.SetTextDynamic(this._dfontCountMax, string.Format("/{0}", 30));
				break;
		}

		// Sorts by _iLastConnectTime descending, so times 100, 300, 200 become 300, 200, 100. It
		// selects the first entry and clears _bSelect on the rest.
		if (0 < list.Count)
		{
			list.Sort((Defines.STFriend s1, Defines.STFriend s2) => s2._iLastConnectTime.CompareTo(s1._iLastConnectTime));
			this._stFriendSelect = list[0];
			for (int i = 1; i < list.Count; i++)
				list[i]._bSelect = false;
		}
		else
		{
			this._stFriendSelect = null;
		}

		// Pads to at least five rows with empty STFriend entries, so 3 matches gain 2; with five
		// or more, j is zero or negative and nothing is added. The padding goes into the filtered
		// copy, never into _listFriend.
		int j = 5 - list.Count;
		for (int k = 0; k < j; k++)
			list.Add(new Defines.STFriend());

		this._adapter.SetData(list, _eFriendListType);
		this._adapter.notifyDataSetChanged(false);
	}

	/// <summary>
	/// Redraws the recommend list. The first call stores the list as given, while later calls first
	/// drop entries with team ID 0. Afterwards the stored and passed lists are the same object, so
	/// sorting one sorts both.
	/// </summary>
	public void ResponseListRFriend(List<Defines.STFriend> listFriend)
	{
		if (_listFriendRecommand == null)
		{
			_listFriendRecommand = listFriend;
		}
		else
		{
			// Stepping i back after RemoveAt keeps the element that shifted into slot i from being
			// skipped.
			for (int i = 0; i < listFriend.Count; i++)
			{
				if (listFriend[i]._iFriendTeamID == 0)
				{
					listFriend.RemoveAt(i);
					i--;
				}
			}
			_listFriendRecommand = listFriend;
		}

		if (0 < listFriend.Count)
		{
			listFriend.Sort((Defines.STFriend s1, Defines.STFriend s2) => s2._iLastConnectTime.CompareTo(s1._iLastConnectTime));
		}

		this._sprCount.gameObject.SetActive(true);
		AMiscGame.SetGameText(this._dfontTodayMax, 676);
		AMiscGame.SetGameText(this._dfontCountFont, 490);
		// The counter still counts _listFriend entries with allow 0 and type 0, not the recommend
		// list's length.
		int num = _listFriend.Where((Defines.STFriend row) => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList<Defines.STFriend>().Count;
		AMisc.SetTextDynamic(this._dfontCount, string.Format("{0}", num));
		AMisc.SetTextDynamic(this._dfontCountMax, string.Format("/{0}", 30));

		// Unlike ResponseListFriend, this does not move the selection to the first row; it only
		// clears the selection when the list is empty.
		if (0 < this._listFriendRecommand.Count)
		{
			for (int i = 1; i < this._listFriendRecommand.Count; i++)
				this._listFriendRecommand[i]._bSelect = false;
		}
		else
		{
			this._stFriendSelect = null;
		}

		// Pads the stored recommend list itself to five rows; later calls strip entries with team
		// ID 0 before padding again.
		int j = 5 - this._listFriendRecommand.Count;
		for (int k = 0; k < j; k++)
			this._listFriendRecommand.Add(new Defines.STFriend());

		this._adapter.SetData(this._listFriendRecommand, _eFriendListType);
		this._adapter.notifyDataSetChanged(false);
	}

	/// <summary>
	/// Records nTime as the friendly match date of the friend whose team ID is nTeamId2, then
	/// redraws; the adapter reads that date when computing _iTypeMatch.
	/// </summary>
	public void ResponseFriendMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
	{
		BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("FRIENDGAME")), 3f);
		Defines.STFriend sTFriend = this._listFriend.Find((Defines.STFriend element) => element._iFriendTeamID == nTeamId2);
		if (sTFriend != null)
			sTFriend._iFriendlyLeagueDate = nTime;
		ResponseListFriend(this._listFriend, -1);
	}

	public void ResponseLeagueSchedule()
	{
		this.listSchedule = SharedData.listSchedule;
	}

	/// <summary>
	/// Removes the friend from _listFriend. On the friends tab it raises _iAbleDel by one before
	/// showing it, so 3 becomes 4. The final ResponseListFriend passes _iAbleDel on so the raised
	/// value is kept, and it redraws even when no friend matched.
	/// </summary>
	public void ResponseDelFriend(int nFriendTeamId)
	{
		Defines.STFriend sTFriend = this._listFriend.Find((Defines.STFriend element) => element._iFriendTeamID == nFriendTeamId);

		if (sTFriend != null)
		{
			this._listFriend.Remove(sTFriend);
			switch (this._eFriendListType)
			{
				case GlobalHome.E_REQUEST.LISTFRIEND:
					AMisc.SetTextDynamic(this._dfontCount, string.Format("{0}", _iAbleDel += 1));
					AMisc.SetTextDynamic(this._dfontCountMax, string.Empty);
					break;
				case GlobalHome.E_REQUEST.LISTFRIEND_REQUEST:
					{
						int num2 = _listFriend.Where((Defines.STFriend row) => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList<Defines.STFriend>().Count;
						AMisc.SetTextDynamic(this._dfontCount, string.Format("{0}", num2));
						AMisc.SetTextDynamic(this._dfontCountMax, string.Empty);
						break;
					}
			}
		}
		this.ResponseListFriend(this._listFriend, this._iAbleDel);
	}

	/// <summary>
	/// With no search popup open, moves the friend from the recommend list into _listFriend and
	/// redraws the recommend list. Otherwise it adds the popup's searched friend, redraws the
	/// active tab and hides the popup.
	/// </summary>
	public void ResponseAddFriend(int nFriendTeamId)
	{
		if (null == this._popupFSearch)
		{
			Defines.STFriend item = this._listFriendRecommand.Find((Defines.STFriend element) => element._iFriendTeamID == nFriendTeamId);
			if (item != null)
			{
				this._listFriend.Add(item);
				this._listFriendRecommand.Remove(item);

				int num = _listFriend.Where((Defines.STFriend row) => row._byFriendAllow == 0 && 0 == row._byFriendAllowType).ToList<Defines.STFriend>().Count;
				AMisc.SetTextDynamic(this._dfontCount, string.Format("{0}", num));
				AMisc.SetTextDynamic(this._dfontCountMax, string.Empty);
			}
			this.ResponseListRFriend(this._listFriendRecommand);
		}
		else
		{
			this._listFriend.Add(this._popupFSearch._stFriend);
			this.ResponseListFriend(this._listFriend, -1);
			this._popupFSearch.Invisible(null, string.Empty);
		}
	}

	public void ResponseAllowFriend(int nFriendTeamId)
	{
		Defines.STFriend sTFriend = this._listFriend.Find((Defines.STFriend element) => element._iFriendTeamID == nFriendTeamId);
		if (sTFriend != null)
		{
			sTFriend._byFriendAllow = 1;
		}

		int num = _listFriend.Where((Defines.STFriend row) => 1 == row._byFriendAllow).ToList<Defines.STFriend>().Count;

		T3DynamicFont component = _this._grpCheck._list[0].transform.GetChild(0).GetComponent<T3DynamicFont>();
		AMisc.SetTextDynamic(component, string.Format("{0}\n<c:ffff00ff>{1}</c>/{2}", new object[]
		{
			StringData.GetStringFromGameText(T3Lua.GetString("FRIEND_TAB", 1)),
			num,
			SharedData.stTeamInfo.iSocialTeamCount
		}));

		this.ResponseListFriend(this._listFriend);
	}

	public void ResponseSendFriendPoint(int nFriendTeamId)
	{
	}

	/// <summary>
	/// Maps _byIsFriend values 0, 1 and 2 to popup modes 2, 3 and 5, and a null result to mode 4;
	/// any other value leaves the popup unchanged. Needs the popup opened by button 6017.
	/// </summary>
	public void ResponseSearchFriend(Defines.STFriend stFriend)
	{
		if (stFriend != null)
		{
			switch (stFriend._byIsFriend)
			{
				case 0:
					this._popupFSearch.Init(2, stFriend);
					break;
				case 1:
					this._popupFSearch.Init(3, stFriend);
					break;
				case 2:
					this._popupFSearch.Init(5, stFriend);
					break;
			}
		}
		else
		{
			this._popupFSearch.Init(4, null);
		}
	}

	/// <summary>
	/// Called from the adapter's Complete and shares its counter with OnTweenInComplete.
	/// </summary>
	public void CompleteList()
	{
		this._iLoadDoneCount++;
		if (2 <= _iLoadDoneCount)
		{
			AMisc.Progress(false, true, -1);
		}
	}

	/// <summary>
	/// Adapter for the shuttle list view: it holds the rows passed to SetData and binds a row into
	/// one of eight recycled cell views each time the view scrolls a position in.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STFriend> _listData;
		private GlobalHome.E_REQUEST _eRequestType;

		/// <summary>
		/// The list is the reference handed to SetData, not a copy, so this also empties that
		/// caller's list, such as _listFriendRecommand.
		/// </summary>
		public void OnDestroy()
		{
			this._listData.Clear();
		}

		public void SetData(List<Defines.STFriend> listData, GlobalHome.E_REQUEST eRequestType)
		{
			this._listData = listData;
			this._eRequestType = eRequestType;
			// Resets the shared _iTypeMatch. Only LISTFRIEND data raises it, taking the largest
			// first output of GetTimeValue over each friend's match date plus 43200 minus server
			// time, and skipping entries whose team ID is 0.
			HomeFriends._this._iTypeMatch = 0;

			if (this._eRequestType == GlobalHome.E_REQUEST.LISTFRIEND)
			{
				for (int i = 0; i < listData.Count; i++)
				{
					int iTypeMatch = 0;
					int iMinSec = 0;
					if (listData[i]._iFriendTeamID != 0)
					{
						AMisc.GetTimeValue(listData[i]._iFriendlyLeagueDate + 43200 - SharedData.iServerTimeSec, ref iTypeMatch, ref iMinSec);
						if (iTypeMatch > HomeFriends._this._iTypeMatch)
							HomeFriends._this._iTypeMatch = iTypeMatch;
					}
				}
			}
		}

		public List<Defines.STFriend> GetData()
		{
			return this._listData;
		}

		public override void Complete()
		{
			HomeFriends._this.CompleteList();
		}

		public override int getCount()
		{
			return this._listData.Count;
		}

		/// <summary>
		/// Eight pooled row views are reused while scrolling.
		/// </summary>
		public override int getShuttleCount()
		{
			return 8;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 200;
		}

		/// <summary>
		/// The prototype is loaded once into goProto by reference and cloned per shuttle, named
		/// homefriend0, homefriend1 and so on.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
				goProto = (Resources.Load("prefab/Home/HomeFriend") as GameObject);

			GameObject gameObject = UnityEngine.Object.Instantiate(goProto) as GameObject;
			gameObject.name = "homefriend" + iShuttleIdx;
			return gameObject;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// iPosition indexes _listData, so it must be below getCount().
			SetCell(spriteParent, this._listData[iPosition], iShuttleIdx);
			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCellNull(spriteParent);
			yield return null;
		}

		private void SetCell(exSpriteBase spriteCell, Defines.STFriend stData, int iShuttleIdx)
		{
			// GameObject.Find searches the whole scene, so this path resolves to the right row
			// only while the cell's name is unique there.
			string path = spriteCell.name + "/Fcmm";
			GameObject gameObject = GameObject.Find(path);
			HomeFriend homeFriend = gameObject.GetComponent<HomeFriend>();

			if (null != homeFriend)
			{
				homeFriend.SetHomeFriend(stData, _eRequestType);
			}
		}

		private void SetCellNull(exSpriteBase spriteCell)
		{

		}
	}
}
