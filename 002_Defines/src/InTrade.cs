/*
 * Runs a popup screen where the user picks players whose iMaxCostLevel is 6 to 8 and who sit in
 * none of the three lineups, moves them from a scrolling list into fixed slot views, and sends a
 * trade request to the server. The request can carry a chosen inventory item. The nested adapter
 * filters the shared player list and groups it into rows of three for the shuttle list view.
 * OnTouchUp dispatches on button tags, and each selection change updates two things: the slot
 * state in _SelectPlayerList and the iSelectType flag on the STPlayer record. It then redraws the
 * list, the summed cost and the probability. ResponseTradeCard applies the server result to
 * SharedData. The static _this holds the one live instance: Awake sets it, DeDestroy clears it,
 * and InstantiatePrefab refuses to create another while it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Defines;
using UnityEngine;

public class InTrade : PopupScene
{
	/// <summary>
	/// One row of the list as built by SetData: _iType 11 is the leading entry, 12 is a row of up
	/// to three players, and 21 is the trailing entry. The leading and trailing entries carry a
	/// null player list.
	/// </summary>
	public class STTradeSelect
	{
		public STTradeSelect(int iType, List<STPlayer> listPlayer)
		{
			this._iType = iType;
			this._listPlayer = listPlayer;
			this._strGameObjectName = string.Empty;
		}

		public int _iType;

		public List<STPlayer> _listPlayer;

		public string _strGameObjectName;
	}

	/// <summary>
	/// Pairs one slot view with whether it currently holds a chosen player. Callers pass
	/// gameObject.activeSelf as the flag right after showing or hiding the slot, so the flag
	/// follows slot visibility.
	/// </summary>
	private class SelectPlayerList
	{
		public void SetPlayerListState(SquadPlayer playerlist, bool selectplayer)
		{
			this._PlayerList = playerlist;
			this._SelectPlayer = selectplayer;
		}

		public SquadPlayer _PlayerList;

		public bool _SelectPlayer;
	}

	/// <summary>
	/// Adapter for the shuttle list view. InitData stores the player list and creates the sorter,
	/// SetData rebuilds the row list, and the overrides report the row count and pool 8 cell views
	/// of width 150.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		public EfficientAdapter()
		{
		}

		/// <summary>
		/// Clears only the row list; the stored player list reference is kept.
		/// </summary>
		public void OnDestroy()
		{
			this._listCardMenuSelect.Clear();
		}

		/// <summary>
		/// Must run before SetData, which calls the sorter created here; later calls reuse the same
		/// sorter. SetData takes its sort key as an argument rather than reading _iSort.
		/// </summary>
		public void InitData(List<STPlayer> listPlayer)
		{
			this._iSort = 1;
			this._listPlayer = listPlayer;
			if (this._scrPlayerListSort == null)
			{
				this._scrPlayerListSort = new PlayerListSort();
			}
		}

		/// <summary>
		/// Sorts _listPlayer in place (passed by ref), then rebuilds the rows from players with
		/// cost level 6 to 8 and formation index 100 in all three lineups. Example: 7 eligible
		/// players give [11], [12:3], [12:3], [12:1], [21], which is 5 entries.
		/// </summary>
		public void SetData(int iSort)
		{
			this._scrPlayerListSort.Sort(ref this._listPlayer, iSort);
			this._listCardMenuSelect.Clear();
			this._listCardMenuSelect.Add(new InTrade.STTradeSelect(11, null));
			List<STPlayer> list = (from row in this._listPlayer
			where row.iMaxCostLevel >= 6 && row.iMaxCostLevel < 9 && row.GetTeamFormationIdx(E_LINEUP.FIRST) == 100 && row.GetTeamFormationIdx(E_LINEUP.SECOND) == 100 && 100 == row.GetTeamFormationIdx(E_LINEUP.THIRD)
			select row).ToList<STPlayer>();
			int num = list.Count<STPlayer>();
			int num2 = 0;
			// Each pass takes min(3, remaining) players. num2 advances inside the inner loop, so
			// the outer loop ends exactly when every filtered player has been placed.
			while (num2 < num)
			{
				List<STPlayer> list2 = new List<STPlayer>();
				int num3 = num - num2;
				if (3 < num3)
				{
					num3 = 3;
				}
				for (int i = 0; i < num3; i++)
				{
					list2.Add(list[num2++]);
				}
				this._listCardMenuSelect.Add(new InTrade.STTradeSelect(12, list2));
			}
			this._listCardMenuSelect.Add(new InTrade.STTradeSelect(21, null));
		}

		public List<InTrade.STTradeSelect> GetData()
		{
			return this._listCardMenuSelect;
		}

		/// <summary>
		/// Counts the leading and trailing entries too, so with no eligible player this returns 2.
		/// </summary>
		public override int getCount()
		{
			return this._listCardMenuSelect.Count;
		}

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
			return 150;
		}

		public override void Complete()
		{
			AMisc.Progress(false, true, -1);
		}

		/// <summary>
		/// The prefab is loaded once into the caller's goProto reference, and every call
		/// instantiates a fresh copy named with the shuttle index.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto)
			{
				goProto = (Resources.Load("prefab/Trade/TradeMenuSelectList") as GameObject);
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(goProto) as GameObject;
			gameObject.name = "TradeMenuSelectList" + iShuttleIdx;
			return gameObject;
		}

		/// <summary>
		/// Fills the pooled cell with the row at iPosition, which must be below getCount.
		/// </summary>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			this.SetCell(spriteParent, this._listCardMenuSelect[iPosition]);
			yield return null;
			yield break;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
			yield break;
		}

		/// <summary>
		/// Passes the row to the cell's CardMenuSelectList, then sets a level image on every slot
		/// that has a player. Level 6 yields the path "Images/Card/card_level06".
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, InTrade.STTradeSelect stData)
		{
			CardMenuSelectList component = spriteCell.GetComponent<CardMenuSelectList>();
			component.SetCardMenuSelect(spriteCell.name, stData);
			for (int i = 0; i < component._listSquadPlayer.Count<SquadPlayer>(); i++)
			{
				if (component._listSquadPlayer[i]._stPlayer != null)
				{
					AMisc.SetImage(component._listSquadPlayer[i]._sprLevel, string.Format("Images/Card/card_level0{0}", component._listSquadPlayer[i]._stPlayer.iMaxCostLevel), false);
				}
			}
		}

		private void SetCellNull(exSpriteBase spriteCell)
		{
		}

		private int _iSort;

		private PlayerListSort _scrPlayerListSort;

		private List<STPlayer> _listPlayer;

		private List<InTrade.STTradeSelect> _listCardMenuSelect = new List<InTrade.STTradeSelect>();
	}

	/// <summary>
	/// Clears the static instance so InstantiatePrefab can create a new screen; OnDestroy does not
	/// clear _this.
	/// </summary>
	public static void DeDestroy()
	{
		InTrade._this = null;
	}



	/// <summary>
	/// Returns null while an instance is registered. The prefab is cached in the static _goPrefab,
	/// and the scene is added through SMainMenu with aParam passed to SetPreStartParams.
	/// </summary>
	public static InTrade InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != InTrade._this)
		{
			return null;
		}
		if (InTrade._goPrefab == null)
		{
			InTrade._goPrefab = (Resources.Load("Prefab/Trade/InTrade") as GameObject);
		}
		InTrade inTrade = (InTrade)SMainMenu._this.AddSubScene(goParent, InTrade._goPrefab, null);
		inTrade.SetPreStartParams(aParam);
		return inTrade;
	}

	/// <summary>
	/// The filter ui64PlayerID &gt;= 0 on an unsigned value matches every row. Because _listPlayer
	/// is SharedData.stTeamInfo.listPlayer after SetPlayerList, this resets the selection flag on
	/// the shared player records.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy();
		List<STPlayer> list = (from row in this._listPlayer
		where row.ui64PlayerID >= 0uL
		select row).ToList<STPlayer>();
		for (int i = 0; i < list.Count; i++)
		{
			list[i].iSelectType = 0;
		}
	}

	public override void Awake()
	{
		base.Awake();
		// Registers the instance that InstantiatePrefab and the response paths check.
		InTrade._this = this;
	}

	/// <summary>
	/// Builds one hidden, unselected SelectPlayerList per slot view, in the same order as
	/// _PlayerList. It then sets labels, disables the trade button with identical normal and
	/// pressed images, and loads the data through SetPlayerList.
	/// </summary>
	public override void Start()
	{
		base.Start();
		base.transform.localScale = Vector3.one;
		this._SelectPlayerList = new List<InTrade.SelectPlayerList>();
		for (int i = 0; i < this._PlayerList.Count; i++)
		{
			InTrade.SelectPlayerList selectPlayerList = new InTrade.SelectPlayerList();
			this._PlayerList[i].gameObject.SetActive(false);
			selectPlayerList.SetPlayerListState(this._PlayerList[i], false);
			this._SelectPlayerList.Add(selectPlayerList);
		}
		this._scrTradeitem.Init();
		this._btnBottom.iTag = 5913;
		this._scrTradeitem.ItemGroupListSelect(null);
		AMiscGame.SetGameText(this._dfontPName, 6000);
		AMiscGame.SetGameText(this._dfontItemSlot, 6001);
		AMiscGame.SetGameText(this._dfontbtnItem, 6002);
		AMiscGame.SetGameText(this._dfontbtnTrade, 6003);
		AMiscGame.SetGameText(this._dfontTradeTitle, 6003);
		AMiscGame.SetGameText(this._dfontbtnPlayerList, 6004);
		AMiscGame.SetGameText(this._dfontGuide, 6007);
		AMiscGame.SetGameText(this._dfontStandard, 6013);
		AMiscGame.SetGameText(this._dfontbtnUseItem, 391);
		AMisc.SetTextDynamic(this._dfontProbability, "0%");
		AMisc.SetTextDynamic(this._dfontFP, "0");
		AMisc.SetTextDynamic(this._dfontDP, "0");
		this.SetActiveCardFrame(false);
		this._btnTrade.SetCollide(false);
		this._btnTrade.SetImage("Images/Button/card_growth_stat_m", "Images/Button/card_growth_stat_m", string.Empty);
		// Stores the unscaled list size so each SetList can multiply it by the root scale without
		// compounding an earlier scaling.
		this._fListHeight = this._listView.height;
		this._fListWidth = this._listView.width;
		// CheckPotential is still 0 here, so this shows the level-0 image, and the icon is hidden
		// right after.
		AMisc.SetImage(this._atlas_Level, string.Format("Images/Card/card_level0{0}", this.CheckPotential), false);
		this._atlas_Level.gameObject.SetActive(false);
		this._StartState = false;
		this.SetPlayerList();
		AMisc.Progress(false, true, -1);
	}

	/// <summary>
	/// While _ChangeStart is set, PotenChange pulses the alpha of _PotenChange; otherwise its alpha
	/// is held at 0.
	/// </summary>
	public override void Update()
	{
		if (this._ChangeStart)
		{
			this.PotenChange();
		}
		else
		{
			this._ColorAlpha.a = 0f;
			this._PotenChange.color = this._ColorAlpha;
		}
	}

	public void SetSubScene(GameObject goParent)
	{
		SMainMenu._this.SetSubScene(goParent, base.gameObject, null);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		SMainMenu._this._scrStatusBar.Up();
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		// The base call always receives false, whatever the caller passed.
		bDestroy = false;
		STrade._this.PageState = false;
		iTween.Stop(base.gameObject);
		// Moves STrade back to x 0 and parks this popup at x 1500, keeping the current y and z.
		STrade._this.gameObject.transform.position = new Vector3(0f, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		STrade._this._stTradeList.gameObject.transform.localPosition = new Vector3(0f, STrade._this._stTradeList.gameObject.transform.position.y, STrade._this._stTradeList.gameObject.transform.position.z);
		base.gameObject.transform.localPosition = new Vector3(1500f, base.gameObject.transform.position.y, base.gameObject.transform.position.z);
		SMainMenu._this._scrStatusBar.Down();
		base.OnTweenOutComplete(bDestroy);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// All touches are ignored while loading runs or _bLockTouch is set.
		if (T3Loading.IsRun() || this._bLockTouch)
		{
			return;
		}
		switch (button.iTag)
		{
		// Touch on a filled slot view. This happens only if a selected slot holds the same player
		// ID; the slot is emptied and the matching STPlayer flag is cleared. Then the list, level
		// icon, trade button, cost and probability are refreshed.
		case 5582:
		{
			SquadPlayer squadPlayer = (SquadPlayer)button._obj;
			if (squadPlayer._stPlayer == null)
			{
				break;
			}
			InTrade.SelectPlayerList selectPlayerList = this._SelectPlayerList.Find((InTrade.SelectPlayerList row) => row._SelectPlayer && squadPlayer._stPlayer.ui64PlayerID == row._PlayerList._stPlayer.ui64PlayerID);
			if (selectPlayerList == null)
			{
				break;
			}
			squadPlayer._iSelectType = 0;
			squadPlayer.SelectSquadPlayer(squadPlayer._stPlayer.iSelectType);
			STPlayer stplayer = this._listPlayer.Find((STPlayer row) => row.ui64PlayerID == squadPlayer._stPlayer.ui64PlayerID);
			stplayer.iSelectType = 0;
			SquadPlayer playerList = selectPlayerList._PlayerList;
			playerList.SetPlayer(playerList.gameObject.name, null);
			playerList.gameObject.SetActive(false);
			selectPlayerList.SetPlayerListState(playerList, playerList.gameObject.activeSelf);
			this.SetList(this._scrMemberSorts._iSort);
			List<InTrade.SelectPlayerList> list = (from row in this._SelectPlayerList
			where row._SelectPlayer == true
			select row).ToList<InTrade.SelectPlayerList>();
			if (0 < list.Count)
			{
				this._atlas_Level.gameObject.SetActive(true);
			}
			else if (0 >= list.Count)
			{
				this._atlas_Level.gameObject.SetActive(false);
			}
			// The trade button is enabled, with distinct normal and pressed images, only when
			// three or more slots are selected.
			if (3 <= list.Count)
			{
				this._btnTrade.SetImage("Images/Button/card_growth_stat_n", "Images/Button/card_growth_stat_p", string.Empty);
				this._btnTrade.SetCollide(true);
			}
			else
			{
				this._btnTrade.SetImage("Images/Button/card_growth_stat_m", "Images/Button/card_growth_stat_m", string.Empty);
				this._btnTrade.SetCollide(false);
			}
			this.SetPrice();
			this.SetProbability();
			break;
		}
		// Touch on a player in the list. SelectTradePlayer toggles it into or out of a slot, and
		// the same refresh as for a slot touch follows.
		case 5864:
		{
			SquadPlayer squadPlayer2 = (SquadPlayer)button._obj;
			if (squadPlayer2._stPlayer == null)
			{
				break;
			}
			this.SelectTradePlayer(squadPlayer2);
			List<InTrade.SelectPlayerList> list2 = (from row in this._SelectPlayerList
			where row._SelectPlayer == true
			select row).ToList<InTrade.SelectPlayerList>();
			if (0 < list2.Count)
			{
				this._atlas_Level.gameObject.SetActive(true);
			}
			else if (0 >= list2.Count)
			{
				this._atlas_Level.gameObject.SetActive(false);
			}
			this._bOneTouch = true;
			if (3 <= list2.Count)
			{
				this._btnTrade.SetImage("Images/Button/card_growth_stat_n", "Images/Button/card_growth_stat_p", string.Empty);
				this._btnTrade.SetCollide(true);
			}
			else
			{
				this._btnTrade.SetImage("Images/Button/card_growth_stat_m", "Images/Button/card_growth_stat_m", string.Empty);
				this._btnTrade.SetCollide(false);
			}
			this.SetPrice();
			this.SetProbability();
			break;
		}
		// If an item is already chosen, the item is deselected and its bonus is subtracted from
		// the shown percentage. Otherwise the item list opens, the button switches to tag 5914,
		// and the trade panel slides to x 800 while the item panel slides to x 300.
		case 5913:
			if (this._scrTradeitem._stItemGroupListSelect != null)
			{
				this._scrTradeitem.ItemGroupListSelect(null);
				this.SetTradeItemProbability(this._Probability, false);
				AMiscGame.SetGameText(this._dfontbtnItem, 6002);
			}
			else
			{
				this._scrTradeitem.SetItemGroupList();
				AMiscGame.SetGameText(this._dfontbtnItem, 6014);
				this._btnBottom.iTag = 5914;
				this._goTrade.transform.localPosition = new Vector3(800f, this._goTrade.transform.localPosition.y, this._goTrade.transform.localPosition.z);
				this._goTradeItem.transform.localPosition = new Vector3(300f, this._goTradeItem.transform.localPosition.y, this._goTradeItem.transform.localPosition.z);
			}
			break;
		// Swaps the panels back and restores tag 5913. If an item remains chosen, its bonus is
		// added back to the shown percentage.
		case 5914:
			AMiscGame.SetGameText(this._dfontbtnItem, 6002);
			this._btnBottom.iTag = 5913;
			this._goTrade.transform.localPosition = new Vector3(300f, this._goTrade.transform.localPosition.y, this._goTrade.transform.localPosition.z);
			this._goTradeItem.transform.localPosition = new Vector3(800f, this._goTradeItem.transform.localPosition.y, this._goTradeItem.transform.localPosition.z);
			if (this._scrTradeitem._stItemGroupListSelect != null)
			{
				AMiscGame.SetGameText(this._dfontbtnItem, 6015);
				this.SetTradeItemProbability(this._Probability, true);
			}
			break;
		// Opens a confirmation popup, hiding any earlier one first. Its buttons report back here
		// as tags 7804 and 7801.
		case 5921:
			if (null != this._popup)
			{
				this._popup.Invisible(null, string.Empty);
			}
			this._popup = T3Popup.InstantiatePrefab(base.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
			this._popup.SetText(AMiscGame.GetGameText(6003), AMiscGame.GetGameText(6016));
			this._popup.SetButtonTag(7804, 7801);
			break;
		case 7801:
			if (null != this._popup)
			{
				this._popup.Invisible(null, string.Empty);
				this._popup = null;
			}
			break;
		// The item trade request is chosen when GetSelectInven finds an inventory entry; otherwise
		// the plain trade request is used. The trade panels are hidden after the popup closes.
		case 7804:
			if (null != this._popup)
			{
				STInven selectInven = this.GetSelectInven();
				if (selectInven != null)
				{
					this._popup.SetComplete(new T3Popup.Complete(this.E_REQUEST_TRADE_ITEM));
				}
				else
				{
					this._popup.SetComplete(new T3Popup.Complete(this.E_REQUEST_TRADE));
				}
				this._popup.Invisible(null, string.Empty);
				this._popup = null;
				if (InTrade._this != null)
				{
					this.SetTradeObjectActive(false);
				}
			}
			break;
		case 8002:
			if (this._scrCardPlayerRotation != null)
			{
				this.SetActiveCardFrame(false);
			}
			break;
		case 8181:
		case 999999:
			// Acts only while a GameObject named "NotifyError" exists. It restores the panels,
			// resets the buttons, clears the flags of selected eligible players, empties every
			// slot and redraws the list.
			if (InTrade._this != null && UnityEngine.GameObject.Find("NotifyError") != null)
			{
				this.SetTradeObjectActive(true);
				this.SetbuttonReSet();
				List<STPlayer> list3 = (from row in this._listPlayer
				where row.iMaxCostLevel >= 6 && row.iMaxCostLevel < 9 && 1 == row.iSelectType
				select row).ToList<STPlayer>();
				for (int i = 0; i < list3.Count; i++)
				{
					list3[i].iSelectType = 0;
				}
				for (int j = 0; j < this._SelectPlayerList.Count; j++)
				{
					this._SelectPlayerList[j]._PlayerList.SetPlayer(this._SelectPlayerList[j]._PlayerList.gameObject.name, null);
					this._SelectPlayerList[j]._PlayerList.gameObject.SetActive(false);
					this._SelectPlayerList[j]._SelectPlayer = false;
				}
				this.SetList(this._scrMemberSorts._iSort);
			}
			break;
		// Tags 8706 and 8707 rotate the enlarged card in opposite directions.
		case 8706:
			this._scrCardPlayerRotation.Rotation(false);
			break;
		case 8707:
			this._scrCardPlayerRotation.Rotation(true);
			break;
		}
	}

	/// <summary>
	/// Accumulates deltaTime × 3 and, once at least 0.01, moves alpha by the whole accumulated
	/// amount. At 60 fps that is about 0.05 per frame, so roughly 20 frames span 0 to 1. When alpha
	/// goes below 0 the direction turns to fading in, and above 1 it turns to fading out. A
	/// fade-out that reaches 0 after some fade-in (_StartState) stops the effect.
	/// </summary>
	private void PotenChange()
	{
		this._fTimeTick += Time.deltaTime * 3f;
		if (0.01f <= this._fTimeTick)
		{
			if (!this._bbotton)
			{
				this._ColorAlpha.a += this._fTimeTick;
				this._fTimeTick = 0f;
				this._PotenChange.color = this._ColorAlpha;
				this._StartState = true;
			}
			else
			{
				this._ColorAlpha.a -= this._fTimeTick;
				this._fTimeTick = 0f;
				this._PotenChange.color = this._ColorAlpha;
				if (0f >= this._ColorAlpha.a && this._StartState)
				{
					this._ChangeStart = false;
				}
			}
		}
		if (0f > this._ColorAlpha.a)
		{
			this._bbotton = false;
		}
		else if (1f < this._ColorAlpha.a)
		{
			this._bbotton = true;
		}
	}

	/// <summary>
	/// True shows the status bar and places the back button at x -477. False hides the bar and
	/// moves the button to x -1300.
	/// </summary>
	private void StatusBarHide(bool StatusBarshow)
	{
		if (StatusBarshow)
		{
			SMainMenu._this._scrStatusBar.Up();
			SMainMenu._this._goButtonBack.transform.localPosition = new Vector3(-477f, SMainMenu._this._goButtonBack.transform.localPosition.y, SMainMenu._this._goButtonBack.transform.localPosition.z);
		}
		else
		{
			SMainMenu._this._scrStatusBar.Down();
			SMainMenu._this._goButtonBack.transform.localPosition = new Vector3(-1300f, SMainMenu._this._goButtonBack.transform.localPosition.y, SMainMenu._this._goButtonBack.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Branches on the STPlayer flag. Flag 0 places the player in the first free slot and sets the
	/// flag to 1; if no slot is free, nothing happens. Flag 1 looks for the slot that holds this
	/// player.
	/// </summary>
	public void SelectTradePlayer(SquadPlayer scrSquadPlayer)
	{
		switch (scrSquadPlayer._stPlayer.iSelectType)
		{
		case 0:
		{
			InTrade.SelectPlayerList selectPlayerList = this._SelectPlayerList.Find((InTrade.SelectPlayerList row) => !row._SelectPlayer);
			if (selectPlayerList == null)
			{
				break;
			}
			scrSquadPlayer._stPlayer.iSelectType = 1;
			scrSquadPlayer.SelectSquadPlayer(scrSquadPlayer._stPlayer.iSelectType);
			SquadPlayer playerList = selectPlayerList._PlayerList;
			// Fills the slot using the slot's parent name, then sets its level image from the
			// player now held in that slot.
			playerList.SetTradePossibleGetPlayer(playerList.gameObject.transform.parent.name, scrSquadPlayer._stPlayer, false);
			AMisc.SetImage(playerList._sprLevel, string.Format("Images/Card/card_level0{0}", playerList._stPlayer.iMaxCostLevel), false);
			playerList.gameObject.SetActive(true);
			selectPlayerList.SetPlayerListState(playerList, playerList.gameObject.activeSelf);
			this._bOneTouch = false;
			break;
		}
		case 1:
		{
			InTrade.SelectPlayerList selectPlayerList = this._SelectPlayerList.Find((InTrade.SelectPlayerList row) => row._SelectPlayer && scrSquadPlayer._stPlayer.ui64PlayerID == row._PlayerList._stPlayer.ui64PlayerID);
			if (selectPlayerList == null)
			{
				break;
			}
			scrSquadPlayer._iSelectType = 0;
			scrSquadPlayer.SelectSquadPlayer(scrSquadPlayer._stPlayer.iSelectType);
			// A touch on a selected player first opens its enlarged card when none is showing and
			// the player is not the last one previewed. A later touch takes the else branch, which
			// removes the player and resets _preUiPlayerID to 0.
			if (!this._ShowBigCard && this._preUiPlayerID != scrSquadPlayer._stPlayer.ui64PlayerID)
			{
				if (!this._goCardFrame.activeSelf)
				{
					scrSquadPlayer._iSelectType = 1;
					this._preUiPlayerID = scrSquadPlayer._stPlayer.ui64PlayerID;
					this.SetActiveCardFrame(true);
					this._scrCardPlayerRotation.SetPlayer(scrSquadPlayer._stPlayer, "Cards/Card", false, null, null, E_LINEUP.THIRD);
					this._ShowBigCard = true;
					this._scrCardPlayerRotation.MoveY(0f);
					this.StatusBarHide(false);
				}
			}
			else
			{
				STPlayer stplayer = this._listPlayer.Find((STPlayer row) => row.ui64PlayerID == scrSquadPlayer._stPlayer.ui64PlayerID);
				stplayer.iSelectType = 0;
				this._preUiPlayerID = 0uL;
				SquadPlayer playerList = selectPlayerList._PlayerList;
				playerList.SetTradePossibleGetPlayer(playerList.gameObject.name, null, true);
				playerList.gameObject.SetActive(false);
				selectPlayerList.SetPlayerListState(playerList, playerList.gameObject.activeSelf);
				this.SetList(this._scrMemberSorts._iSort);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Shows or hides the trade panel, the list view and the rate panel together.
	/// </summary>
	public void SetTradeObjectActive(bool active)
	{
		this._goTrade.gameObject.SetActive(active);
		this._listView.gameObject.SetActive(active);
		this._goRate.gameObject.SetActive(active);
	}

	/// <summary>
	/// Binds _listPlayer to the shared team list, so flag changes reach the shared records. It then
	/// wires the sorter callbacks (SetList, GetList) and the adapter before the first fill.
	/// </summary>
	public void SetPlayerList()
	{
		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
		base.gameObject.SetActive(true);
		this._listPlayer = SharedData.stTeamInfo.listPlayer;
		this._adapter.InitData(this._listPlayer);
		this._scrMemberSorts.SetActive();
		this._scrMemberSorts.Init(new MemberSorts.MemberSort(this.SetList), new MemberSorts.GetPlayer(this.GetList));
		this._listView.SetAdapter(this._adapter);
		this._adapter.SetScrollView(this._listView);
		this.SetItemGroupList();
	}

	/// <summary>
	/// Resets the flags of every cost-6-to-8 player, including those in lineups, or shows the
	/// empty-list text when there are none. Then it builds the list.
	/// </summary>
	public void SetItemGroupList()
	{
		List<STPlayer> list = (from row in this._listPlayer
		where row.iMaxCostLevel >= 6 && row.iMaxCostLevel < 9
		select row).ToList<STPlayer>();
		if (list.Count<STPlayer>() == 0)
		{
			AMiscGame.SetGameText(this._dfontNonePlayer, 6006);
		}
		else
		{
			for (int i = 0; i < list.Count; i++)
			{
				list[i].iSelectType = 0;
			}
		}
		this.SetList(this._scrMemberSorts._iSort);
		this._bOneTouch = false;
	}

	/// <summary>
	/// Rebuilds the rows and resets the scroll bar position. With 3 or fewer rows, for example
	/// leading entry, one player row and trailing entry, the bar gets length 0 and an empty rect.
	/// Otherwise the list is rescaled by the root scale and the bar gets length 440 and a 100×406
	/// rect offset from its parent.
	/// </summary>
	public void SetList(int iSort)
	{
		this._adapter.SetData(iSort);
		this._adapter.notifyDataSetChanged(true);
		this._goScroll.transform.localPosition = this._vecScroll;
		if (3 >= this._adapter.getCount())
		{
			this._listView.SetCustomScrollBar(this._goScroll, 0f, default(Rect));
			return;
		}
		Vector3 localScale = BaseScene._goRoot.transform.localScale;
		this._listView.height = this._fListHeight * localScale.y;
		this._listView.width = this._fListWidth * localScale.x;
		Vector3 position = this._goScroll.transform.parent.position;
		this._listView.SetCustomScrollBar(this._goScroll, 440f, new Rect(position.x - 13f, position.y + 200f, 100f, 406f));
	}

	/// <summary>
	/// Sums fund and D-point costs over the selected slots, using _tradeprice index level minus 6:
	/// 6→0, 7→1, 8→2. The labels are rewritten for each slot, so the last write shows the total.
	/// Example: two level-7 players and one level-8 player show 2×price[1] + price[2]. Slot levels
	/// outside 6 to 8 add nothing.
	/// </summary>
	private void SetPrice()
	{
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < this._SelectPlayerList.Count<InTrade.SelectPlayerList>(); i++)
		{
			if (this._SelectPlayerList[i]._PlayerList != null)
			{
				if (this._SelectPlayerList[i]._SelectPlayer)
				{
					switch (this._SelectPlayerList[i]._PlayerList._stPlayer.iMaxCostLevel)
					{
					case 6:
						num += SharedData.stTradeData._tradeprice[0].iPriceFund;
						AMisc.SetTextDynamic(this._dfontFP, num.ToString());
						num2 += SharedData.stTradeData._tradeprice[0].iPriceDPoint;
						AMisc.SetTextDynamic(this._dfontDP, num2.ToString());
						break;
					case 7:
						num += SharedData.stTradeData._tradeprice[1].iPriceFund;
						AMisc.SetTextDynamic(this._dfontFP, num.ToString());
						num2 += SharedData.stTradeData._tradeprice[1].iPriceDPoint;
						AMisc.SetTextDynamic(this._dfontDP, num2.ToString());
						break;
					case 8:
						num += SharedData.stTradeData._tradeprice[2].iPriceFund;
						AMisc.SetTextDynamic(this._dfontFP, num.ToString());
						num2 += SharedData.stTradeData._tradeprice[2].iPriceDPoint;
						AMisc.SetTextDynamic(this._dfontDP, num2.ToString());
						break;
					}
				}
				else
				{
					AMisc.SetTextDynamic(this._dfontFP, num.ToString());
					AMisc.SetTextDynamic(this._dfontDP, num2.ToString());
				}
			}
		}
	}

	/// <summary>
	/// num becomes the lowest cost level among the selected slots, or 0 when none are selected.
	/// Example: levels 8, 6, 7 give num 8, then 6, and it stays 6.
	/// </summary>
	private void SetProbability()
	{
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		List<STPlayer> list = new List<STPlayer>();
		for (int i = 0; i < this._SelectPlayerList.Count<InTrade.SelectPlayerList>(); i++)
		{
			if (this._SelectPlayerList[i]._PlayerList != null)
			{
				if (!(this._SelectPlayerList[i]._PlayerList._stPlayer == null))
				{
					if (this._SelectPlayerList[i]._SelectPlayer)
					{
						// Only players with a nonzero iLicenseNumber contribute table bonuses;
						// every selected player still counts toward the lowest level.
						if (this._SelectPlayerList[i]._PlayerList._stPlayer.iLicenseNumber != 0)
						{
							list.Add(this._SelectPlayerList[i]._PlayerList._stPlayer);
						}
						if (num == 0 || num > this._SelectPlayerList[i]._PlayerList._stPlayer.iMaxCostLevel)
						{
							num = this._SelectPlayerList[i]._PlayerList._stPlayer.iMaxCostLevel;
							num2++;
						}
					}
				}
			}
		}
		// A change in the lowest level starts the alpha pulse in Update, and an unchanged level
		// stops it.
		if (this.CheckPotential != num)
		{
			this.CheckPotential = num;
			this._ChangeStart = true;
		}
		else
		{
			this._ChangeStart = false;
		}
		AMisc.SetImage(this._atlas_Level, string.Format("Images/Card/card_level0{0}", num), false);
		int num4 = 100;
		num4 += num;
		// Adds the table entries keyed 200 + cost level and 300 + enchant level for each licensed
		// player. Example: a level-7 player with enchant 2 adds the rows keyed 207 and 302.
		for (int j = 0; j < list.Count<STPlayer>(); j++)
		{
			int basespotential = 200 + list[j].iMaxCostLevel;
			int num5 = num3;
			STTradeData.TradeProbability tradeProbability = SharedData.stTradeData._tradeprobability.Find((STTradeData.TradeProbability row) => row.iAttribute == basespotential);
			num3 = num5 + tradeProbability.iProbability;
		}
		for (int k = 0; k < list.Count<STPlayer>(); k++)
		{
			int enchantcount = 300 + list[k].iEnchantLevel;
			STTradeData.TradeProbability tradeProbability2 = SharedData.stTradeData._tradeprobability.Find((STTradeData.TradeProbability row) => row.iAttribute == enchantcount);
			num3 += tradeProbability2.iProbability;
		}
		// Only when exactly five licensed players are selected, the row keyed 100 + lowest level
		// is also added; lowest level 6 uses key 106.
		if (list.Count == 5)
		{
			STTradeData.TradeProbability tradeProbability3 = SharedData.stTradeData._tradeprobability.Find((STTradeData.TradeProbability row) => row.iAttribute == num4);
			num3 += tradeProbability3.iProbability;
		}
		this._Probability = num3;
		this.SetTradeItemProbability(this._Probability, true);
	}

	/// <summary>
	/// Adds (useitem) or subtracts the table bonus keyed by the chosen item's _iParam1Value, then
	/// integer-divides by 100 for display. Example: 4550 is shown as "45%". _Probability itself is
	/// not changed here.
	/// </summary>
	private void SetTradeItemProbability(int probability, bool useitem = true)
	{
		if (this._scrTradeitem._stItemGroupListSelect != null)
		{
			STTradeData.TradeProbability tradeProbability = SharedData.stTradeData._tradeprobability.Find((STTradeData.TradeProbability row) => row.iAttribute == this._scrTradeitem._stItemGroupListSelect._iParam1Value);
			int iAttribute = tradeProbability.iAttribute;
			if (this._scrTradeitem._stItemGroupListSelect._iParam1Value == iAttribute)
			{
				if (useitem)
				{
					probability += SharedData.stTradeData._tradeprobability.Find((STTradeData.TradeProbability row) => row.iAttribute == iAttribute).iProbability;
				}
				else
				{
					probability -= SharedData.stTradeData._tradeprobability.Find((STTradeData.TradeProbability row) => row.iAttribute == iAttribute).iProbability;
				}
			}
		}
		probability /= 100;
		AMisc.SetTextDynamic(this._dfontProbability, probability.ToString() + "%");
	}

	/// <summary>
	/// Pushes a placeholder count byte and remembers its offset. It appends the 64-bit ID of each
	/// selected slot, then writes the real count at that offset. Example: three selections give
	/// byte 3 followed by three IDs.
	/// </summary>
	public void E_REQUEST_TRADE()
	{
		COut cout = new COut(this._PlayerList.Count);
		byte b = 0;
		int num = 0;
		cout.Push(b, out num);
		for (int i = 0; i < this._SelectPlayerList.Count; i++)
		{
			if (this._SelectPlayerList[i]._SelectPlayer)
			{
				cout.AddUint64(this._SelectPlayerList[i]._PlayerList._stPlayer.ui64PlayerID);
				b += 1;
				this._btnTrade.SetCollide(false);
			}
		}
		cout.Replace(num, b);
		InTrade._loginNet._kProxyCache.RequestTrade(E_SERVICE.CACHE, cout.Length, cout.ToArray());
	}

	/// <summary>
	/// Same layout as E_REQUEST_TRADE, but it selects slots by activeSelf, which the slot flags
	/// mirror, and also sends the inventory slot ID. It is only registered when GetSelectInven
	/// returned an entry.
	/// </summary>
	public void E_REQUEST_TRADE_ITEM()
	{
		COut cout = new COut(16);
		STInven selectInven = this.GetSelectInven();
		byte b = 0;
		int num = 0;
		cout.Push(b, out num);
		for (int i = 0; i < this._SelectPlayerList.Count; i++)
		{
			if (this._SelectPlayerList[i]._PlayerList.gameObject.activeSelf)
			{
				cout.AddUint64(this._SelectPlayerList[i]._PlayerList._stPlayer.ui64PlayerID);
				b += 1;
				this._btnTrade.SetCollide(false);
			}
		}
		cout.Replace(num, b);
		InTrade._loginNet._kProxyCache.RequestUseItem(E_SERVICE.CACHE, selectInven.sInvenSlotID, cout.Length, cout.ToArray());
	}

	/// <summary>
	/// Replaces any earlier result card with a new giant card for stPlayer and adds stPlayer to the
	/// shared team list.
	/// </summary>
	public void ResponseTradeCard(STPlayer stPlayer, short sInvenSlotID = 0, short sItemCount = 0)
	{
		if (null != this._goItemPlayerCardGiant)
		{
			UnityEngine.Object.Destroy(this._goItemPlayerCardGiant);
		}
		List<STPlayer> list = new List<STPlayer>();
		list.Add(stPlayer);
		this._goItemPlayerCardGiant = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/Shop/ShopUseItemPlayerCardGiant")) as GameObject);
		this._goItemPlayerCardGiant.name = "ShopUseItemPlayerCardGiant";
		T3BaseObject.SetParent(this._goItemPlayerCardGiant, base.gameObject);
		ShopUseItemPlayerCardGiant component = this._goItemPlayerCardGiant.GetComponent<ShopUseItemPlayerCardGiant>();
		component.Init(base.gameObject, stPlayer, InTrade._this, this._goItemPlayerCardGiant);
		SharedData.stTeamInfo.listPlayer.Add(stPlayer);
		// Each shown slot's player is removed from the shared list, and the adapter and list are
		// rebuilt once per removed player before the slot is emptied.
		for (int i = 0; i < this._SelectPlayerList.Count; i++)
		{
			if (this._SelectPlayerList[i]._PlayerList.gameObject.activeSelf)
			{
				SharedData.stTeamInfo.listPlayer.Remove(this._SelectPlayerList[i]._PlayerList._stPlayer);
				this._adapter.InitData(SharedData.stTeamInfo.listPlayer);
				this.SetList(this._scrMemberSorts._iSort);
				this._SelectPlayerList[i]._PlayerList.gameObject.SetActive(false);
				this._SelectPlayerList[i]._SelectPlayer = false;
			}
		}
		this._listPlayer = SharedData.stTeamInfo.listPlayer;
		// A nonzero slot ID updates that inventory entry's count, or removes the entry when the
		// new count is 0 or less, then refreshes the item list with no item chosen.
		if (sInvenSlotID != 0)
		{
			STInven stInven = SharedData.listInven.Find((STInven element) => element.sInvenSlotID == sInvenSlotID);
			if (stInven != null)
			{
				if (0 < sItemCount)
				{
					stInven.sItemCount = sItemCount;
				}
				else
				{
					SharedData.listInven.Remove(stInven);
				}
				this._scrTradeitem.SetItemGroupList();
                this._scrTradeitem.ItemGroupListSelect(null);
			}
		}
		this.SetbuttonReSet();
	}

	/// <summary>
	/// Returns the trade button, level icon, CheckPotential, _Probability, bottom tag and labels to
	/// their starting values, and refreshes the status bar assets from team info.
	/// </summary>
	private void SetbuttonReSet()
	{
		this._btnTrade.SetImage("Images/Button/card_growth_stat_m", "Images/Button/card_growth_stat_m", string.Empty);
		this._btnTrade.SetCollide(false);
		this._atlas_Level.gameObject.SetActive(false);
		this.CheckPotential = 0;
		this._Probability = 0;
		this._btnBottom.iTag = 5913;
		this.SetList(this._scrMemberSorts._iSort);
		AMisc.SetTextDynamic(this._dfontFP, "0");
		AMisc.SetTextDynamic(this._dfontDP, "0");
		AMisc.SetTextDynamic(this._dfontProbability, this._Probability.ToString() + "%");
		AMiscGame.SetGameText(this._dfontbtnItem, 6002);
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
	}

	public List<STPlayer> GetList()
	{
		return this._listPlayer;
	}

	/// <summary>
	/// Returns the first inventory entry of the chosen item group, or null when no group is chosen
	/// or the group is empty.
	/// </summary>
	public STInven GetSelectInven()
	{
		if (this._scrTradeitem._stItemGroupListSelect != null && 0 < this._scrTradeitem._stItemGroupListSelect._listInven.Count)
		{
			return this._scrTradeitem._stItemGroupListSelect._listInven[0];
		}
		return null;
	}

	/// <summary>
	/// On show, ClosedCard2 becomes the back action only if none is set. On hide, the back action
	/// is cleared, the card moves to y -300 and is reset, and the status bar returns.
	/// </summary>
	private void SetActiveCardFrame(bool bActive)
	{
		this._goCardFrame.SetActive(bActive);
		if (bActive)
		{
			if (SMainMenu._this.GetBackAction() == null)
			{
				SMainMenu._this.SetBackAction(new SMainMenu.BackAction(this.ClosedCard2));
			}
		}
		else
		{
			SMainMenu._this.SetBackAction(null);
			this._scrCardPlayerRotation.MoveY(-300f);
			this._scrCardPlayerRotation.Init();
			this._ShowBigCard = false;
			this._bOneTouch = false;
			this.StatusBarHide(true);
		}
	}

	/// <summary>
	/// Serves as the back action: returns true when it closed a visible card, false otherwise. It
	/// does not clear the registered back action itself.
	/// </summary>
	public bool ClosedCard2()
	{
		if (this._goCardFrame.activeSelf)
		{
			this._scrCardPlayerRotation.MoveY(-300f);
			this._scrCardPlayerRotation.Init();
			this._goCardFrame.SetActive(false);
			this._ShowBigCard = false;
			this._bOneTouch = false;
			this.StatusBarHide(true);
			return true;
		}
		return false;
	}

	public static InTrade _this;

	private InTrade.EfficientAdapter _adapter = new InTrade.EfficientAdapter();

	public TradeItem _scrTradeitem;

	public static GameObject _goPrefab;

	public GameObject _goTrade;

	public GameObject _goTradeItem;

	public GameObject _goRate;

	private GameObject _goItemPlayerCardGiant;

	/// <summary>
	/// Parallel to _PlayerList: entry i always wraps slot view i.
	/// </summary>
	private List<InTrade.SelectPlayerList> _SelectPlayerList;

	public T3ListViewShuttleVertical _listView;

	public List<SquadPlayer> _PlayerList;

	public MemberSorts _scrMemberSorts;

	public GameObject _goScroll;

	public Vector3 _vecScroll;

	/// <summary>
	/// The last player whose enlarged card was opened; 0 means none.
	/// </summary>
	private ulong _preUiPlayerID;

	private List<STPlayer> _listPlayer;

	public exSprite _PotenChange;

	public GameObject _goCard;

	public GameObject _goCardFrame;

	public CardPlayerRotation _scrCardPlayerRotation;

	public T3DynamicFont _dfontFP;

	public T3DynamicFont _dfontDP;

	public T3DynamicFont _dfontItemSlot;

	public T3DynamicFont _dfontGuide;

	public T3DynamicFont _dfontProbability;

	public T3DynamicFont _dfontPName;

	public T3DynamicFont _dfontbtnPlayerList;

	public T3DynamicFont _dfontbtnTrade;

	public T3DynamicFont _dfontTradeTitle;

	public T3DynamicFont _dfontStandard;

	public T3DynamicFont _dfontbtnItem;

	public T3DynamicFont _dfontbtnUseItem;

	public T3DynamicFont _dfontNonePlayer;

	public exSprite _sprTradeRateItemIcon;

	public exSprite _atlas_Level;

	public T3BaseButton _btnBottom;

	public T3BaseButton _btnTrade;

	private bool _StartState;

	private bool _ChangeStart;

	private Color _ColorAlpha = new Color(1f, 1f, 1f, 0f);

	private float _fTimeTick;

	/// <summary>
	/// The lowest selected cost level from the last SetProbability, compared there to detect a
	/// change.
	/// </summary>
	private int CheckPotential;

	private int Attribute;

	/// <summary>
	/// The raw probability sum before division by 100 and without the item bonus.
	/// </summary>
	private int _Probability;

	public bool _ShowBigCard;

	private bool _bOneTouch;

	/// <summary>
	/// True means PotenChange fades alpha down, and false means it fades up.
	/// </summary>
	private bool _bbotton = true;

	/// <summary>
	/// Stays 1 until Start stores the list view's real size.
	/// </summary>
	private float _fListWidth = 1f;

	private float _fListHeight = 1f;

	private T3Popup _popup;
}
