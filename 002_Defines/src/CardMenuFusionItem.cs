/*
 * Builds the list of owned inventory rows with item type 25, grouped by iParam2Value, and shows
 * each group as a cell in a shuttle list view. The chosen group drives the rate icon and "+N%"
 * text on CardMenuFusion._this. Awake creates the adapter, Init creates the list and attaches the
 * adapter, and only then can SetItemGroupList fill the list. Taps on a cell read the group back
 * from the button's _obj, which SetCell stores. The group list object is shared with the adapter
 * by reference.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Defines;

public class CardMenuFusionItem : PopupScene
{
	/// <summary>
	/// Groups shown in the list view, sorted by _iParam1Value from high to low. After SetData this
	/// is the same list object the adapter reads.
	/// </summary>
	List<STItemGroupList>	_listItemGroupList;
	EfficientAdapter		_adapter;

	public T3ListViewShuttleVertical	_listView;
	public STItemGroupList				_stItemGroupListSelect;
	public T3BaseButton					_btnCardMenuFusionItemUse;

	/// <summary>
	/// Static handle set in Awake so other scenes can reach this popup. DeDestroy resets it to
	/// null.
	/// </summary>
	public static CardMenuFusionItem _this = null;
	public static void DeDestroy()
	{
		_this = null;
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;

		_adapter	= new EfficientAdapter();
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;

		switch (iTag)
		{
		// Finds the tapped group by _iIndex, so it relies on the indices SetItemGroupList gives
		// out after sorting. Exactly one group is flagged selected, then the adapter redraws.
		case (int)SceneEx.UiButtonEvent.CARD_MENU_FUSION_ITEM_SELECT:
			{
				STItemGroupList selectItem = (STItemGroupList)button._obj;

				if (null != selectItem)
				{
					for(int i = 0; i < _listItemGroupList.Count; i++)
					{
						if (_listItemGroupList[i]._iIndex == selectItem._iIndex)
						{
							_listItemGroupList[i]._bSelect = true;
							ItemGroupListSelect(_listItemGroupList[i]);
						}
						else
						{
							_listItemGroupList[i]._bSelect = false;
						}
					}
					_adapter.SetData(_listItemGroupList);
					_adapter.notifyDataSetChanged(false);
				}
			}
			break;
		}
	}

	public void Init()
	{
		// Must run before SetItemGroupList, which calls Clear on this list and would fail on null.
		_listItemGroupList = new List<STItemGroupList>();
		_listView.SetAdapter(_adapter);
	}

	public void SetItemGroupList()
	{
		_listItemGroupList.Clear();
		Dictionary<int, List<STInven>> dic = new Dictionary<int, List<STInven>>();

		// The Sort call below compares sItemType, which is 25 on every row here, so it sets no
		// order. Grouping depends only on iParam2Value.
		List<STInven> listData = SharedData.listInven.Where(row => ( 25 == row.sItemType )).ToList();
		listData.Sort((a, b) => a.sItemType.CompareTo(b.sItemType));

		for (int i = 0; i < listData.Count; i++)
		{
			if (false == dic.ContainsKey(listData[i].iParam2Value))
				dic[listData[i].iParam2Value] = new List<STInven>();
			dic[listData[i].iParam2Value].Add(listData[i]);
		}

		{
			foreach (KeyValuePair<int, List<Defines.STInven>> dict in dic)
			{
				// The group list was cleared above and each dictionary key comes up once, so this
				// lookup always misses and a fresh group is made per key.
				Defines.STItemGroupList groupList = _listItemGroupList.Find(element => element._iParam2Value == dict.Key);

				if (null == groupList)
				{
					groupList = new Defines.STItemGroupList();
					groupList._iParam2Value = dict.Key;
					groupList._listInven = new List<Defines.STInven>();
					groupList._iItemCount = 0;
					groupList._strDescription = string.Empty;
					groupList._strItemName = string.Empty;
					groupList._iResImageID = 0;
					groupList._iItemType = 0;
					_listItemGroupList.Add(groupList);
				}

				for (int i = 0; i < dict.Value.Count; i++)
				{
					// Inventory rows with no matching master item are skipped. They add nothing to
					// the group, so a group can end up with an empty _listInven and a count of 0.
					Defines.STItems stItems = SharedData.listItems.Find(element => ( element._iItemID == dict.Value[i].iItemID ));

					if (null != stItems)
					{
						// Display data is filled once per group. The master item with the lowest
						// _iItemID of the same type and param2 supplies the name, description,
						// image, type and param1. If that image ID is 0, the lookup runs again for
						// the next row.
						if (0 == groupList._iResImageID)
						{
							List<Defines.STItems> listItems = SharedData.listItems.Where(row => ( row._iItemType == stItems._iItemType && row._iItemParam2 == stItems._iItemParam2 ) ).ToList();

							if (0 < listItems.Count)
							{
								listItems.Sort((a, b) => a._iItemID.CompareTo(b._iItemID));

								groupList._strItemName = listItems[0]._strItemName;
								groupList._strDescription = listItems[0]._strItemDescription;
								groupList._iResImageID = listItems[0]._iResImageID;
								groupList._iItemType = listItems[0]._iItemType;
								groupList._iParam1Value = listItems[0]._iItemParam1;
							}
						}
						groupList._listInven.Add(dict.Value[i]);
						groupList._iItemCount += dict.Value[i].sItemCount;
					}
				}
			}
		}

		// Sorts in descending order: groups with _iParam1Value 10, 30 and 20 come out as 30, 20,
		// 10.
		_listItemGroupList.Sort((a, b) => b._iParam1Value.CompareTo(a._iParam1Value));

		// With no earlier selection, index 0 is selected. Each group's _iIndex is set to its
		// sorted position in both branches.
		if (null == _stItemGroupListSelect)
		{
			for (int i = 0; i < _listItemGroupList.Count; i++)
			{
				_listItemGroupList[i]._iIndex = i;

				if (0 == i)
				{
					_listItemGroupList[0]._bSelect = true;
					ItemGroupListSelect(_listItemGroupList[0]);
				}
				else
				{
					_listItemGroupList[i]._bSelect = false;
				}
			}
		}
		else
		{
			// Keeps the earlier choice across a rebuild by matching the item ID of the first
			// inventory row. Only the first match is selected. If nothing matches, the selection
			// is cleared through ItemGroupListSelect(null).
			bool bChange = false;

			for (int i = 0; i < _listItemGroupList.Count; i++)
			{
				_listItemGroupList[i]._iIndex = i;

				// This line reads _listInven[0] on both groups. A group whose rows were all
				// dropped has an empty list, so it is not compared.
				if (( false == bChange ) && ( 0 < _stItemGroupListSelect._listInven.Count ) && ( 0 < _listItemGroupList[i]._listInven.Count ) && ( _stItemGroupListSelect._listInven[0].iItemID == _listItemGroupList[i]._listInven[0].iItemID ) )
				{
					bChange = true;
					_listItemGroupList[i]._bSelect = true;
					ItemGroupListSelect(_listItemGroupList[i]);
				}
				else
				{
					_listItemGroupList[i]._bSelect = false;
				}
			}

			if (false == bChange)
				ItemGroupListSelect(null);
		}

		_adapter.SetData(_listItemGroupList);
		_adapter.notifyDataSetChanged(true);

		// With no groups the use button stops taking touches and is drawn at half brightness.
		if (0 < _listItemGroupList.Count)
		{
			_btnCardMenuFusionItemUse.SetCollide(true);
			_btnCardMenuFusionItemUse.sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			_btnCardMenuFusionItemUse.SetCollide(false);
			_btnCardMenuFusionItemUse.sprite.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
		}
		_btnCardMenuFusionItemUse.sprite.Commit();
	}

	/// <summary>
	/// Passing a group stores it and shows its image and "+param1%" on the fusion screen. Passing
	/// null resets to a transparent icon and "+0%". Either way CardMenuFusion._this must already be
	/// set.
	/// </summary>
	public void ItemGroupListSelect(STItemGroupList stItemGroupList)
	{
		if (null != stItemGroupList)
		{
			_stItemGroupListSelect = stItemGroupList;
			AMisc.SetImageByWeb(CardMenuFusion._this._sprFusionRateItemIcon.gameObject, string.Format("item{0}", stItemGroupList._iResImageID), "item");
			AMisc.SetTextDynamic(CardMenuFusion._this._dfontFusionRateItem, string.Format("+{0}%", stItemGroupList._iParam1Value));
			CardMenuFusion._this.SetItemBack(true);
		}
		else
		{
			// Selection flags are cleared and the view redrawn only if something was selected
			// before.
			if (null != _stItemGroupListSelect)
			{
				for (int i = 0; i < _listItemGroupList.Count; i++)
				{
					_listItemGroupList[i]._bSelect = false;
				}

				_adapter.SetData(_listItemGroupList);
				_adapter.notifyDataSetChanged(true);
			}
			_stItemGroupListSelect = null;

			AMisc.SetImage(CardMenuFusion._this._sprFusionRateItemIcon, AMiscGame._texTrans, false);
			AMisc.SetTextDynamic(CardMenuFusion._this._dfontFusionRateItem, "+0%");
			CardMenuFusion._this.SetItemBack(false);
		}
	}


	/// <summary>
	/// Feeds the group list to the shuttle list view. It keeps a reference to the list it is given,
	/// not a copy.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		List<STItemGroupList>		_listData = new List<STItemGroupList>();

		public EfficientAdapter()
		{
		}

		public void OnDestroy()
		{
			// After SetData this clears the popup's own _listItemGroupList, since both names refer
			// to one list.
			_listData.Clear();
		}

		public void SetData(List<STItemGroupList> listData)
		{
			_listData = listData;
		}

		public List<STItemGroupList> GetData()
		{
			return _listData;
		}


		public override int getCount() { return _listData.Count; }
		public override int getShuttleCount() { return 7; }
		public override int getShuttleSeekJump() { return 1; }
		public override int getShuttleWidth() { return 200; }

		public override void Complete()
		{

		}

		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab is loaded only on the first call. The ref parameter hands it back so
			// later calls reuse it.
			if (null == goProto)
				goProto = (GameObject)Resources.Load("prefab/Card/PowerUpItemList");

			GameObject goCell = Instantiate(goProto) as GameObject;
			// Each cell gets a unique name because SetCell finds the cell's children by name path
			// with GameObject.Find.
			goCell.name = "PowerUpItemList" + iShuttleIdx;
			return goCell;
		}

		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// Fills the recycled cell with the group at iPosition in the data list.
			SetCell(spriteParent, _listData[iPosition]);
			yield return null;
		}

		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}

		void SetCell(exSpriteBase spriteCell, STItemGroupList stData)
		{
			T3BaseButton btn = spriteCell.GetComponent<T3BaseButton>();

			if (null != btn)
			{
				// The tap handler in OnTouchUp reads the group back from _obj.
				btn._obj = stData;
			}

			if (null != stData)
			{
				// The cell name is saved on the group so the child paths below point into this
				// cell.
				stData._strGameObjectName = spriteCell.name;

				AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item");
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}", stData._iItemCount));
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);

				// The highlight overlay shows only for the group whose _bSelect is set. Other
				// cells get the transparent texture.
				if (true == stData._bSelect)
				{
					AMisc.SetImage(spriteCell.name + "/Select", "Images/Card/card_powerup_item_select", false);
				}
				else
				{
					AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans, false);
				}
			}
			else
			{
				// A null group blanks every field, so a reused cell shows none of its old content.
				AMisc.SetImage(spriteCell.name + "/ItemIcon", AMiscGame._texTrans, false);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
				AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans, false);
			}
		}

		void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
}
