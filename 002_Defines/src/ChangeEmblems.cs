/*
 * Lists the team's emblems in a vertical list and lets the player switch to an owned emblem or buy
 * a new one. Start creates the adapter, binds it to the list view and calls InitEmblem. InitEmblem
 * builds STEmblem entries from SharedData in a fixed order: the emblem in use, then the other
 * owned emblems, then the emblems for sale. It then splits them into rows of up to five. As rows
 * scroll in, the adapter calls back into the static _this instance's SetCell to fill each slot.
 * Action buttons send a use request or open the shop buy popup, and each server response rebuilds
 * the list from the updated shared data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class ChangeEmblems : GameScene
{
	/// <summary>
	/// State of one slot; SetCell picks the background, button image and whether the button takes
	/// touches from it.
	/// </summary>
	public enum E_EMBLEM_TYPE
	{
		E_BUY=0,
		E_USE,
		E_INUSE
	}

	/// <summary>
	/// Request switches on these codes to pick the cache proxy call, and sets _iRequestState back
	/// to 0 once the call is sent.
	/// </summary>
	private enum E_REQUEST_TYPE
	{
		BUYITEM = 1,
		USEITEM
	}

	/// <summary>
	/// Feeds rows to the shuttle list view, where each element of _listData is one row of up to
	/// five emblems.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter 
	{
		/// <summary>
		/// SetData stores the reference it is given, so this is the scene's own _listEmblems, which
		/// InitEmblem clears and refills in place.
		/// </summary>
		private List<List<STEmblem>> _listData = null;

		public EfficientAdapter()
		{
		}

		/// <summary>
		/// Because the list is shared by reference, this also empties the scene's _listEmblems.
		/// </summary>
		public void OnDestroy()
		{
			_listData.Clear();
		}

		public void SetData(List<List<STEmblem>> listData)
		{
			_listData = listData;
		}

		public List<List<STEmblem>> GetData()
		{
			return _listData;
		}

		public override void Complete()
		{
		}

		/// <summary>
		/// Counts rows, not emblems: 12 emblems make 3 rows.
		/// </summary>
		public override int getCount()
		{
			return _listData.Count;
		}

		public override int getShuttleCount()
		{
			return 4;
		}

		public override int getShuttleSeekJump()
		{
			return 1;
		}

		public override int getShuttleWidth()
		{
			return 300;
		}

		/// <summary>
		/// goProto is passed by ref, so the prefab is loaded only while the caller's reference is
		/// null and is reused afterwards; each view is a fresh instance named after its shuttle
		/// index.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if (null == goProto) {
				goProto = (GameObject)Resources.Load("prefab/ClubInfo/ChangeEmblem");
			}

			GameObject go = GameObject.Instantiate(goProto) as GameObject;
			go.name = "cice" + iShuttleIdx;
			return go;
		}

		/// <summary>
		/// Fills the shuttle view with the row at iPosition, then finishes after yielding one
		/// frame.
		/// </summary>
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCell(spriteParent, _listData[iPosition], iShuttleIdx);

			yield return null;
		}

		/// <summary>
		/// SetCellNull does nothing, so an outgoing row keeps its content until getShuttleIn
		/// refills it.
		/// </summary>
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCellNull(spriteParent);

			yield return null;
		}

		/// <summary>
		/// Slots are found by path "&lt;cell&gt;/Emblem1" to "Emblem5". With a row of 3, Emblem1 to
		/// Emblem3 get emblems and Emblem4 and Emblem5 are passed null so they are blanked. No
		/// button is passed, so the scene's SetCell looks up and binds each slot's btnAction
		/// itself.
		/// </summary>
		private void SetCell(exSpriteBase spriteCell, List<STEmblem> listData, int iShuttleIdx)
		{
			string strCell = spriteCell.name;

			int iIndex = 1;
			for (int i = 0; i < listData.Count; i++) {
				ChangeEmblems._this.SetCell( string.Format("{0}/Emblem{1}", strCell, iIndex++), listData[i], null );
			}
			for (; iIndex <= 5; iIndex++) {
				ChangeEmblems._this.SetCell( string.Format("{0}/Emblem{1}", strCell, iIndex), null, null );
			}
		}

		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}

	public class STEmblem
	{
		public int _iItemID;
		public int _iInvenSlotID;
		public string _strEmblemFileName;
		public string _strEmblemItemName;
		public E_EMBLEM_TYPE _eEmblemType;
		/// <summary>
		/// Set by the scene's SetCell to the slot path the emblem was last drawn into.
		/// </summary>
		public string _strGameObjectName;
		public string _strValue;
		public int _iCurrencyType; // 1=fp, 2=dp, 3=gb, 4=exchangpoint, 8=academyp, 9=teamp
		public string _strCurrencyValue;
		public int _iBonusFPoint;
		public int _iBonusDPoint;

		/// <summary>
		/// The image name is "emb" plus the emblem ID, so ID 7 gives "emb7". strCurrencyValue must
		/// parse as an Int32, or Int32.Parse throws; owned emblems pass "-1". The parsed value is
		/// stored with group separators from "n0", so "12000" becomes "12,000" under a culture that
		/// uses commas.
		/// </summary>
		public STEmblem(int iItemID, int iInvenSlotID, int iEmblemID, string strEmblemItemName, E_EMBLEM_TYPE eEmblemType, 
			int iCurrencyType, string strCurrencyValue, int iBonusFPoint, int iBonusDPoint)
		{
			_iItemID = iItemID;
			_iInvenSlotID = iInvenSlotID;
			_strEmblemFileName = string.Format("emb{0}", iEmblemID);
			_strEmblemItemName = strEmblemItemName;
			_eEmblemType = eEmblemType;
			_iCurrencyType = iCurrencyType;
			_strCurrencyValue = Int32.Parse(strCurrencyValue).ToString("n0");
			_iBonusFPoint = iBonusFPoint;
			_iBonusDPoint = iBonusDPoint;

			// _strValue uses the unparsed string with a suffix, so "500" with currency type 1
			// gives "500FP"; every other type leaves it empty.
			switch(iCurrencyType)
			{
			case 1:	// 1=FP
				_strValue = string.Format("{0}FP", strCurrencyValue);
				break;
			case 2:	// 2=DP
				_strValue = string.Format("{0}DP", strCurrencyValue);
				break;
			case 3:	// 3=GROUNDBALL
				_strValue = string.Format("{0}GB", strCurrencyValue);
				break;
			case 4:	// 4=std_exchangepoint
			case 9:	// 9=std_TeamPoint
				_strValue = string.Empty;
				break;
			default:
				_strValue = string.Empty;
				break;
			}
		}
	}

	/// <summary>
	/// Set in Awake and cleared by DeDestroy; InstantiatePrefab refuses to create a second scene
	/// while it is set, and the adapter calls SetCell through it.
	/// </summary>
	public static ChangeEmblems _this = null;
	public static GameObject _goPrefab = null;

	public T3DynamicFont _dfontTeamName = null;
	public T3ListViewShuttleVertical _listView = null;
	public ChangeEmblems.EfficientAdapter _adapter = null;
	public GameObject _goBack = null;

	/// <summary>
	/// Rows of up to five emblems; the adapter holds this same list object.
	/// </summary>
	List<List<STEmblem>> _listEmblems = new List<List<STEmblem>>();
	/// <summary>
	/// InitEmblem assigns this only when an owned emblem matches the team's current emblem; the use
	/// request reads its slot.
	/// </summary>
	STEmblem _stEmblemInuse = null;
	/// <summary>
	/// Emblem chosen for purchase, held between its action button and the popup's OK button, which
	/// clears it after sending.
	/// </summary>
	STEmblem _stEmblemBuy = null;
	SMainMenu.BackAction _BackAction = null;

	public static void DeDestroy()
	{
		_this = null;
	}

	/// <summary>
	/// Static, and InstantiatePrefab resets it to true each time, so SetTween only has an effect if
	/// it runs after that and before PreStart reads it.
	/// </summary>
	static bool _bTween = true;
	/// <summary>
	/// Returns null while an instance is registered in _this, so only one scene is open at a time.
	/// </summary>
	public static ChangeEmblems InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this) {
			return null;
		}

		if (null == _goPrefab) {
			_goPrefab = (GameObject)Resources.Load("Prefab/ClubInfo/ChangeEmblems");
		}

		ChangeEmblems ip = (ChangeEmblems)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		ip.SetPreStartParams(aParam);

		_bTween = true;

		return ip;
	}

	public void SetTween(bool bTween)
	{
		_bTween = bTween;
	}

	protected override void PreStart(System.Object[] aoParam) {
		base.PreStart(aoParam);

		if (_bTween) {
			TweenIn(gameObject.transform.parent.gameObject);
		}
	}

	/// <summary>
	/// Hides the progress indicator once the scene has finished tweening in.
	/// </summary>
	public override void OnTweenInComplete(bool bChild)
	{
		AMisc.Progress(false, true);
	}

	public override void Awake()
	{
		base.Awake();

		_this = this;
	}

	/// <summary>
	/// The adapter must exist before InitEmblem, which hands it the rows through SetData.
	/// </summary>
	public override void Start()
	{
		base.Start();

		SMainMenu._this._scrStatusBar.SetVisibleHelp(false);

		_adapter = new EfficientAdapter();
		_listView.SetAdapter(_adapter);

		InitEmblem();
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		case (int)ETag.BUTTON_EMBLEM_ACTION:
			// button._obj holds the STEmblem that SetCell bound to this slot; the in-use slot's
			// button has collision off, so only buy and use slots reach here.
			STEmblem stEmblem = (STEmblem)button._obj;
			if (null != stEmblem) {

				switch(stEmblem._eEmblemType)
				{
				case E_EMBLEM_TYPE.E_USE:
					{
						// The four-byte payload carries the slot ID of the emblem to switch to.
						COut kOut = new COut(4);
						kOut.AddInt(stEmblem._iInvenSlotID);
						// The second argument is the slot of the emblem currently in use, and it
						// is sent as a short. The new slot goes in the payload. When no emblem
						// matched the team's current emblem, the chosen emblem's own slot is sent.
						Request((int)E_REQUEST_TYPE.USEITEM, (short)(_stEmblemInuse != null ? _stEmblemInuse._iInvenSlotID : stEmblem._iInvenSlotID), kOut.Length, kOut.ToArray());
					}
					break;
				// Remembers the emblem and opens the buy popup for its shop item; if the item ID
				// is not in SharedData.listItems, nothing opens.
				case E_EMBLEM_TYPE.E_BUY:
					_stEmblemBuy = stEmblem;
					Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemID == _stEmblemBuy._iItemID);
					if (null != stItems) {
						ShopPopupBuy.InstantiatePrefab(gameObject, stItems);
					}
					break;
				}
			}
			break;
		case (int)ETag.BUTTON_CHEER_BACK:
			ShopPopupBuy._this.Back();
			break;
		// Sends the buy request with the item ID and a payload holding 0. Clearing _stEmblemBuy
		// keeps a second OK from sending again. The popup is closed either way.
		case (int)ETag.BUTTON_CHEER_OK:
			if (null != _stEmblemBuy) {
				COut kOut = new COut(4);
				kOut.AddInt(0);
				Request((int)E_REQUEST_TYPE.BUYITEM, _stEmblemBuy._iItemID, kOut.Length, kOut.ToArray());
				_stEmblemBuy = null;
			}

			if (null != ShopPopupBuy._this) {
				ShopPopupBuy._this.Back();
			}

			SMainMenu._this.ClearPopup();
			break;
		}
	}

	/// <summary>
	/// aParam is read by position: [0] is the item ID (int) or the slot ID (short), [1] the payload
	/// length, [2] the payload bytes. When the socket is not connected, nothing is sent and no
	/// progress indicator is shown; otherwise the indicator stays on until a Response method hides
	/// it.
	/// </summary>
	public override void Request(int iRequestState, params object[] aParam)
	{
		Debug2.Log(">>>> ChangeEmblems.Request >> " + (ChangeEmblems.E_REQUEST_TYPE)iRequestState);

		base.Request(iRequestState, aParam);

		if ( !_loginNet._socket.IsConnected() )	return;

		AMisc.Progress(true, true);

		// Registers this scene with the network layer so it can call ResponseBuyItem or
		// ResponseUseItemEmblem later.
		_loginNet.SetScene(this);

		switch(_iRequestState)
		{
		case (int)E_REQUEST_TYPE.BUYITEM:
			_loginNet._kProxyCache.RequestBuyItem(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (byte[])aParam[2]);
			break;
		case (int)E_REQUEST_TYPE.USEITEM:
			// Unboxing needs the exact type, so aParam[0] must already be a boxed short; OnTouchUp
			// casts before passing it.
			_loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, (short)aParam[0], (int)aParam[1], (byte[])aParam[2]);
			break;
		}

		_iRequestState = 0;
	}

	/// <summary>
	/// Rebuilds the list so the bought emblem appears as owned, then hides the progress indicator.
	/// </summary>
	public void ResponseBuyItem(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<object> listParam)
	{
		InitEmblem();

		AMisc.Progress(false, true);
	}

	/// <summary>
	/// Copies the new slot's emblem ID into the team info, so InitEmblem draws that emblem as in
	/// use. If the slot is not in the inventory, the team emblem stays as it was.
	/// </summary>
	public void ResponseUseItemEmblem(short sInvenSlotIDPrev, short sInvenSlotIDNext)
	{
		Defines.STInven stInven = SharedData.listInven.Find(element => element.sInvenSlotID == sInvenSlotIDNext);
		if (null != stInven) {
			SharedData.stTeamInfo.iEmblem = stInven.iParam1Value;
		}

		InitEmblem();

		AMisc.Progress(false, true);
	}

	/// <summary>
	/// The order decides which slots come first: the in-use emblem, then the other owned ones, then
	/// emblems for sale.
	/// </summary>
	private void InitEmblem()
	{
		AMisc.SetTextDynamic(_dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("CHANGE_EMBLEM", 1)), SharedData.stTeamInfo.strTeamName));

		List<STEmblem> listStEmblems = new List<STEmblem>();

		List<Defines.STInven> listInven = SharedData.listInven.Where(row => row.sItemType == (short)Defines.Define.INVENTORY_ITEM_TYPE.TYPE_EMBLEM).ToList();
		// Find takes only the first owned emblem whose ID equals the team's emblem ID.
		Defines.STInven stInven = listInven.Find(element => element.iParam1Value == SharedData.stTeamInfo.iEmblem);
		if (null != stInven) {
			string strItemName = string.Empty;
			Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemID == stInven.iItemID);
			if (null != stItems) {
				strItemName = stItems._strItemName;
			}
			_stEmblemInuse = new STEmblem(stInven.iItemID, stInven.sInvenSlotID, stInven.iParam1Value, strItemName, E_EMBLEM_TYPE.E_INUSE, -1, "-1", 0, 0);
			listStEmblems.Add(_stEmblemInuse);
		}
		// Every owned emblem with the current emblem ID is left out here, so an owned duplicate of
		// the current emblem gets no slot of its own.
		List<Defines.STInven> listInvenUse = listInven.Where(row => row.iParam1Value != SharedData.stTeamInfo.iEmblem).ToList();
		for (int i = 0; i < listInvenUse.Count; i++) {
				string strItemName = string.Empty;
				Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemID == listInvenUse[i].iItemID);
				if (null != stItems) {
					strItemName = stItems._strItemName;
				}
				listStEmblems.Add(new STEmblem(listInvenUse[i].iItemID, listInvenUse[i].sInvenSlotID, listInvenUse[i].iParam1Value, strItemName, E_EMBLEM_TYPE.E_USE, -1, "-1", 0, 0));
		}

		// Emblem items with a sell type above NONE are offered for purchase.
		List<Defines.STItems> listItems = SharedData.listItems.Where(row => (row._iSellType > (int)Defines.Define.CASH_ITEM_PAY_TYPE.NONE && row._iItemType == (int)Defines.Define.INVENTORY_ITEM_TYPE.TYPE_EMBLEM)).ToList();
		for (int i = 0; i < listItems.Count; i++) {
			// Matches by item ID, so an emblem item already listed as owned is not offered again.
			STEmblem stEmblem = listStEmblems.Find(element => element._iItemID == listItems[i]._iItemID);
			if (null == stEmblem) {
				listStEmblems.Add(new STEmblem(listItems[i]._iItemID, -1, listItems[i]._iItemParam1, listItems[i]._strItemName, E_EMBLEM_TYPE.E_BUY, 
					listItems[i]._iCurrencyType, listItems[i]._strCurrencyValue, listItems[i]._iBonusFPoint, listItems[i]._iBonusDPoint));
			}
		}

		// Cleared in place rather than replaced, so the adapter's stored reference sees the new
		// rows.
		_listEmblems.Clear();

		// List<STEmblem>을 List<List<STEmblem>>로 바꾸면서 5개씩 넣는 부분.
		int j = 0;	// _listEmblems
		// With 12 emblems the rows hold 5, 5 and 2: the default case takes five while more than
		// four remain, and the last case takes the rest.
		while(j < listStEmblems.Count) {
			int numLeft = listStEmblems.Count - j;
			switch(numLeft) {
			case 1:
				_listEmblems.Add(new List<STEmblem>()
				                 {
									listStEmblems[j++],
                 				});
				break;
			case 2:
				_listEmblems.Add(new List<STEmblem>()
				                 {
									listStEmblems[j++],
									listStEmblems[j++],
                 				});
				break;
			case 3:
				_listEmblems.Add(new List<STEmblem>()
				                 {
									listStEmblems[j++],
									listStEmblems[j++],
									listStEmblems[j++],
                 				});
				break;
			case 4:
				_listEmblems.Add(new List<STEmblem>()
				                 {
									listStEmblems[j++],
									listStEmblems[j++],
									listStEmblems[j++],
									listStEmblems[j++],
                 				});
				break;
			default:
				_listEmblems.Add(new List<STEmblem>()
				                 {
									listStEmblems[j++],
									listStEmblems[j++],
									listStEmblems[j++],
									listStEmblems[j++],
									listStEmblems[j++],
                 				});
				break;
			}
		}

		_adapter.SetData( _listEmblems );
		// Tells the list view to redraw from the new rows.
		_adapter.notifyDataSetChanged(true);
	}

	/// <summary>
	/// strName is a slot path such as "&lt;cell&gt;/Emblem2". When no button is passed, the slot's
	/// btnAction is looked up and the emblem is bound to its _obj for OnTouchUp; a button that is
	/// passed in is used without binding.
	/// </summary>
	public void SetCell(string strName, STEmblem stEmblem, T3BaseButton button = null)
	{
		if ( null != stEmblem) {
			stEmblem._strGameObjectName = strName;

			if (null == button) {
				button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
				button._obj = stEmblem;
			}

			AMisc.SetImageByWeb(GameObject.Find(strName + "/Emblem"), stEmblem._strEmblemFileName, "emblem");

			switch(stEmblem._eEmblemType) {
			case E_EMBLEM_TYPE.E_BUY:
				AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1", false, Vector3.zero);
				AMisc.SetTextDynamic(strName + "/Emblem/dfontName", stEmblem._strEmblemItemName);
				SetCellBonus(strName, stEmblem);

				// Only currency types 1 to 3 set a currency icon; any other type leaves the icon
				// as it was.
				switch(stEmblem._iCurrencyType) {
				case 1:
					AMisc.SetImage(strName + "/btnAction/FP", StringData.FpBottomImgPath);
					break;
				case 2:
					AMisc.SetImage(strName + "/btnAction/FP", StringData.DpBottomImgPath);
					break;
				case 3:
					AMisc.SetImage(strName + "/btnAction/FP", StringData.GbBottomImgPath);
					break;
				}
				AMisc.SetTextDynamic(strName + "/btnAction/dfont", stEmblem._strCurrencyValue);
				AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", string.Empty);
				button.SetImage("Images/Common/popup_btn_yellow", string.Empty, string.Empty);
				button.SetCollide(true);
				break;
			case E_EMBLEM_TYPE.E_USE:
				AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg1", false, Vector3.zero);
				AMisc.SetTextDynamic(strName + "/Emblem/dfontName", stEmblem._strEmblemItemName);
				SetCellBonus(strName, stEmblem);
				AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
				AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
				string strUse = string.Empty;
				// Game texts are read only when their ID is present, otherwise the label is left
				// empty.
				if (StringData.dicGameText.ContainsKey(391)) {
					strUse = StringData.dicGameText[391].GetDesc();
				}
				AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", strUse);
				button.SetImage("Images/Common/btn_ok", string.Empty, string.Empty);
				button.SetCollide(true);
				break;
			// The in-use slot gets a gray button with collision off, so it cannot be pressed.
			case E_EMBLEM_TYPE.E_INUSE:
				AMisc.SetImage(strName + "/BG", "Images/ClubInfo/clubinfo_shop_bg2", false, Vector3.zero);
				AMisc.SetTextDynamic(strName + "/Emblem/dfontName", stEmblem._strEmblemItemName);
				SetCellBonus(strName, stEmblem);
				AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
				AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
				string strInUse = string.Empty;
				if (StringData.dicGameText.ContainsKey(622)) {
					strInUse = StringData.dicGameText[622].GetDesc();
				}
				AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", strInUse);
				button.SetImage("Images/Common/popup_btn_gray", string.Empty, string.Empty);
				button.SetCollide(false);
				break;
			}
		}
		else
		{
			// Empty slot: hides the background, turns off the button and blanks every text and
			// image in the slot.
			GameObject.Find(strName + "/BG").renderer.enabled = false;

			button = GameObject.Find(strName + "/btnAction").GetComponent<T3BaseButton>();
			if (null != button) {
				button.SetCollide(false);
			}
			AMisc.SetImage(strName + "/btnAction", AMiscGame._texTrans);
			AMisc.SetTextDynamic(strName + "/btnAction/dfont", string.Empty);
			AMisc.SetTextDynamic(strName + "/btnAction/dfontAction", string.Empty);
			AMisc.SetImage(strName + "/btnAction/FP", AMiscGame._texTrans);
			AMisc.SetImage(strName + "/btnAction/Name", AMiscGame._texTrans);
			AMisc.SetImage(strName + "/Emblem", AMiscGame._texTrans);
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonusPlus", string.Empty);
			AMisc.SetTextDynamic(strName + "/Emblem/dfontName", string.Empty);
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonus", string.Empty);
			AMisc.SetImage(strName + "/Emblem/BonusGold", AMiscGame._texTrans);
		}
	}

	/// <summary>
	/// An FP bonus takes precedence. With FP 0 and DP 1500 the slot shows "+", "1,500" and the DP
	/// icon. Owned emblems are built with both bonuses at 0, so their bonus fields stay blank.
	/// </summary>
	void SetCellBonus(string strName, STEmblem stEmblem)
	{
		if (stEmblem._iBonusFPoint != 0) {
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonusPlus", "+");
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonus", stEmblem._iBonusFPoint.ToString("n0"));
			AMisc.SetImage(strName + "/Emblem/BonusGold", StringData.FpBottomImgPath);
		}
		else if (stEmblem._iBonusDPoint != 0) {
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonusPlus", "+");
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonus", stEmblem._iBonusDPoint.ToString("n0"));
			AMisc.SetImage(strName + "/Emblem/BonusGold", StringData.DpBottomImgPath);
		}
		else {
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonusPlus", string.Empty);
			AMisc.SetTextDynamic(strName + "/Emblem/dfontBonus", string.Empty);
			AMisc.SetImage(strName + "/Emblem/BonusGold", AMiscGame._texTrans);
		}
	}
}
