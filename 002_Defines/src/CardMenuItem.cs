/*
 * Shows the player's inventory items of types 20 to 29 (except 25, 28 and 29) as a vertical
 * scrolling list, one row per group of items that share the same iParam2Value, with icon, total
 * count, name, description and an optional season label. SetItemGroupList builds the groups from
 * SharedData.listInven, takes each group's display fields from the item definitions in
 * SharedData.listItems, then hands the list to the nested adapter and asks the list view to
 * refresh. The adapter fills each row view in SetCell and writes the row's GameObject name back
 * into its data entry, which is what lets SelectCell find that row's "Select" sprite by path.
 * Awake must run first: it sets the static _this that the adapter uses to call back into
 * SelectCell, and it attaches the adapter to the list view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//문양석 보유 목록 리스트
public class CardMenuItem : CardMenu
{
	/// <summary>
	/// Set in Awake and cleared by DeDestroy; the adapter's Complete and SetCell call through it,
	/// so they need a live menu instance.
	/// </summary>
	public static CardMenuItem _this;
	public T3ListViewShuttleVertical _listView;
	
	//List
	public Defines.STItemGroupList _stItemGroupListSelect = null;
	List<Defines.STItemGroupList> _listItemGroupList = new List<Defines.STItemGroupList>();
	
	public T3BaseButton _btnItemUse;
	public T3DynamicFont _dfontItemNone;
	public T3DynamicFont _dfontItemUse;
	
	/// <summary>
	/// Attached to _listView in Awake; SetItemGroupList passes it _listItemGroupList itself, so
	/// adapter and menu hold the same list object.
	/// </summary>
	EfficientAdapter _adapter = new CardMenuItem.EfficientAdapter();

	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		List<Defines.STItemGroupList> _listData = new List<Defines.STItemGroupList>();

		public EfficientAdapter()
		{
		}
		
		public void OnDestroy(){
			_listData.Clear();
		}
		
		public void SetData(List<Defines.STItemGroupList> listData){
			_listData = listData;
		}
		
		public List<Defines.STItemGroupList> GetData(){
			return _listData;
		}
		
		public override int getCount()
		{
			return _listData.Count;
		}
		
		public override int getShuttleCount()
		{
			return 5;
		}
		
		public override int getShuttleSeekJump()
		{
			return 1;
		}
		
		public override int getShuttleWidth()
		{
			return 200;
		}
		
		public override void Complete()
		{
			if( 0 < _listData.Count() )
			{
				// Highlights the first group and makes it the current selection; an empty list
				// leaves the selection unchanged.
				_this.SelectCell(_listData[0], true);
				_this._stItemGroupListSelect = _listData[0];
			}
		}
		
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab is loaded only while the ref slot is null, so later calls that pass the
			// same slot back reuse it instead of loading it again.
			if( null == goProto )
				goProto = Resources.Load("prefab/Card/CardMenuItemList") as GameObject;
			
			GameObject go = GameObject.Instantiate(goProto) as GameObject;			
			// Names carry the shuttle index so that each row has its own name, which the
			// name-based GameObject.Find paths in SetCell and SelectCell depend on.
			go.name = "CardMenuItemList" + iShuttleIdx;
			return go;
		}
		
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{		
			// iPosition indexes _listData directly, so the position must be below getCount().
			SetCell(spriteParent, _listData[iPosition]);
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}
		
		void SetCell(exSpriteBase spriteCell, Defines.STItemGroupList stData)
		{
			T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();
			if( null != btn )
				btn._obj = stData;
			
			if( null != stData )
			{
				// Recorded so that SelectCell can later find this row's "/Select" child by name.
				stData._strGameObjectName = spriteCell.name;
				
				AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName +"/ItemIcon"), 
					string.Format("item{0}", stData._iResImageID), "item");
	            AMisc.SetTextDynamic(stData._strGameObjectName +"/dfontItemCount", string.Format("x{0}", stData._iItemCount));
				AMisc.SetTextDynamic(stData._strGameObjectName +"/dfontItemName", stData._strItemName);
				AMisc.SetTextDynamic(stData._strGameObjectName +"/dfontDescription", stData._strDescription);
				
				//if any season item.
				if(stData._iItemType == 22)
				{
					string season = stData._iParam1Value + StringData.GetStringFromGameText(549);
					AMisc.SetTextDynamic(stData._strGameObjectName +"/dfontItemSeason", season );
				}
				else{
					AMisc.SetTextDynamic(stData._strGameObjectName +"/dfontItemSeason", string.Empty );
				}
				
				// Reapplies the stored selection flag, so a view that is refilled with another
				// entry shows that entry's highlight and not the previous one.
				_this.SelectCell( stData, stData._bSelect );
			}
			else
			{
				// A null entry clears the icon, texts and highlight of the row.
				AMisc.SetImage(spriteCell.name +"/ItemIcon", AMiscGame._texTrans, false);
	            AMisc.SetTextDynamic(spriteCell.name +"/dfontItemCount", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name +"/dfontItemName", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name +"/dfontDescription", string.Empty);
				AMisc.SetImage(spriteCell.name +"/Select", AMiscGame._texTrans, false);
			}
		}
		
		void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}

	public static void DeDestroy()
	{
		_this = null;
	}
	
	// Use this for initialization
	public override void Awake () {
		base.Awake();
		_this = this;
		_listView.SetAdapter(_adapter);
	}
	
	public override void Start () {
		base.Start();
	}
	
	public override void MoveIn(Defines.STPlayer stPlayer)
	{
		base.MoveIn(stPlayer);

		AMiscGame.SetGameText(_dfontTab1, 401);
		AMiscGame.SetGameText(_dfontTab2, 402);
		AMiscGame.SetGameText(_dfontItemUse, 391);
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
			case 5940:
			{
				//이전에 선택 되어 있는건 선택 해제하고
				SelectCell(_stItemGroupListSelect, false);
				
				//새롭게 선택한 값을 선택 한다
				_stItemGroupListSelect = (Defines.STItemGroupList)button._obj;
				SelectCell(_stItemGroupListSelect, true);
				
				//앞 쪽 화면으로 회전 한다
				SCard._this._scrCardPlayerRotation.Rotation(Defines.E_CARD_ROTATION.FRONT);	
			}
			break;
			
			case 5911:
			{
			}
			break;
			
			case 5912:
			{
			}
			break;
		}
	}
	
	public override void Response()
	{
		SetItemGroupList();
	}
	
	public override void SetItemGroupList()
	{
		// Switches to the player currently selected on the card screen.
		_stPlayer = SCard._this._stSelectPlayer;	
		
		_listItemGroupList.Clear();
		
        Dictionary<int, List<Defines.STInven>> dicAccountList = new Dictionary<int, List<Defines.STInven>>();
		
		// Keeps only item types 20 to 29 except 25, 28 and 29; for example 22 and 27 pass, while
		// 25 and 30 are dropped.
		List<Defines.STInven> listInven = SharedData.listInven.Where(row => (20 <= row.sItemType && row.sItemType < 30)
			&& row.sItemType != 25 && row.sItemType != 28 && row.sItemType != 29).ToList();;
		// Sorting by type orders the rows added to each group's inventory list.
		listInven.Sort((Defines.STInven a, Defines.STInven b) => a.sItemType.CompareTo(b.sItemType));

		for(int i = 0; i < listInven.Count; i++)
		{
			// Groups rows by iParam2Value, so every row with the same value ends up in one list
			// entry.
			if( dicAccountList.ContainsKey(listInven[i].iParam2Value) == false )
				dicAccountList[listInven[i].iParam2Value] = new List<Defines.STInven>();
			
			dicAccountList[listInven[i].iParam2Value].Add( listInven[i] );
		}
		
		foreach(KeyValuePair<int, List<Defines.STInven>> dic in dicAccountList)
		{
			Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find(element => element._iParam2Value == dic.Key);
			if( null == stItemGroupList )
			{
				stItemGroupList = new Defines.STItemGroupList();
				stItemGroupList._iParam2Value = dic.Key;
				stItemGroupList._listInven = new List<Defines.STInven>();
				stItemGroupList._iItemCount = 0;
				stItemGroupList._strDescription = string.Empty;
				stItemGroupList._strItemName = string.Empty;
				stItemGroupList._iResImageID = 0;
								
				_listItemGroupList.Add(stItemGroupList);
			}
			
			for(int i = 0; i < dic.Value.Count; i++)
			{
				// Inventory rows that have no item definition are skipped: they are neither added
				// nor counted.
				Defines.STItems find = SharedData.listItems.Find(element => element._iItemID == dic.Value[i].iItemID);
				if( null != find )
				{
					// An image ID of 0 marks a group whose display fields are still unset, so only
					// the first row with a definition fills them, unless the chosen definition
					// itself has image 0.
					if( stItemGroupList._iResImageID == 0 )
					{
						// Among all definitions with the same type and param2, the one with the
						// lowest ID supplies the display fields; for IDs 305, 301 and 310 the
						// fields come from 301.
						List<Defines.STItems> list = SharedData.listItems.Where(row => row._iItemType == find._iItemType && row._iItemParam2 == find._iItemParam2).ToList();

						if( 0 < list.Count )
						{
							list.Sort((Defines.STItems a, Defines.STItems b) => a._iItemID.CompareTo(b._iItemID));
							
							stItemGroupList._strItemName = list[0]._strItemName;
							stItemGroupList._strDescription = list[0]._strItemName;
							stItemGroupList._iResImageID = list[0]._iResImageID;
							stItemGroupList._iItemType = list[0]._iItemType;
							
							//for season
							stItemGroupList._iParam1Value = list[0]._iItemParam1;
						}
					}
					
					stItemGroupList._listInven.Add(dic.Value[i]);
					// The shown count is the sum of all rows in the group; rows with counts 2 and
					// 3 display as "x5".
					stItemGroupList._iItemCount += dic.Value[i].sItemCount;
				}
			}
			
		}
		
		// With no groups the use button is turned off and cannot be hit, and the empty-list text
		// is shown.
		if( 0 == _listItemGroupList.Count )
		{
			_btnItemUse.SetChecked(true);
			_btnItemUse.SetCollide(false);
			_btnItemUse.SetImage("Images/Card/card_item_bt_m", 
				"Images/Card/card_item_bt_m", string.Empty);
			AMiscGame.SetGameText(_dfontItemNone, 392);
		}
		else
		{
			_btnItemUse.SetChecked(false);
			_btnItemUse.SetCollide(true);
			_btnItemUse.SetImage("Images/Card/card_item_bt_n", 
				"Images/Card/card_item_bt_p", string.Empty);
			AMisc.SetTextDynamic(_dfontItemNone, string.Empty);
		}
		
		// The adapter now holds the rebuilt list, and the list view is told to redraw its rows.
		_adapter.SetData(_listItemGroupList);
		_adapter.notifyDataSetChanged(true);		
	}
	
	/// <summary>
	/// Null is ignored. The flag is stored on the entry so SetCell can reapply it when the row is
	/// refilled, and the highlight sprite is found through the row name that SetCell recorded.
	/// </summary>
	public void SelectCell(Defines.STItemGroupList stItemGroupList, bool bSelect)
	{
		if( null != stItemGroupList )
		{
			stItemGroupList._bSelect = bSelect;
	
			if( stItemGroupList._bSelect )
			{
				AMisc.SetImage(stItemGroupList._strGameObjectName +"/Select", 
					"Images/Card/card_item_list_select", false);	
			}
			else
			{
				AMisc.SetImage(stItemGroupList._strGameObjectName +"/Select", 
					AMiscGame._texTrans, false);	
			}
		}
	}
}
