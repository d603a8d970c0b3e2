/*
 * Popup that lists the player's inventory entries of item type 29, grouped by iParam2Value, in a
 * scrolling shuttle list. It tracks one selected group, whose icon is shown on the InTrade screen.
 * Init must run before any touch, since it creates the group list, attaches the adapter, builds
 * the groups and sets _bNotitem. SetItemGroupList rebuilds the groups and restores the selection,
 * and ItemGroupListSelect updates the selected icon. The nested adapter fills each visible cell
 * and stores its group on the cell's button, which lets OnTouchUp tell which group was touched.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Defines;

public class TradeItem : PopupScene
{
	/// <summary>
	/// Null until Init runs. OnTouchUp and SetItemGroupList use it without a check.
	/// </summary>
	private List<STItemGroupList> _listItemGroupList;
	private EfficientAdapter _adapter;
	public T3ListViewShuttleVertical _listView;
	public STItemGroupList _stItemGroupListSelect = null;
	public T3BaseButton _btnCardMenuFusionItemUse;
	public T3DynamicFont _dfontItemNone;
	public bool _bNotitem = false;

	public static TradeItem _this = null;
	public static void DeDestroy()
	{
		_this = null;
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;
		_adapter = new EfficientAdapter();
	}
	public override void OnTouchUp(  T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		int 				i;

		switch( button.iTag )
		{
		// The button carries the group that SetCell stored on it. Groups are matched by _iIndex,
		// each group's position after the last rebuild, so exactly one group ends up selected
		// before the list is redrawn.
		case 5915:
			STItemGroupList stItemGruopList = (STItemGroupList)button._obj;
			if( stItemGruopList != null )
			{
				for( i = 0; i < _listItemGroupList.Count; i++ )
				{
					if( _listItemGroupList[i]._iIndex == stItemGruopList._iIndex )
					{
						_listItemGroupList[i]._bSelect = true;
						ItemGroupListSelect( _listItemGroupList[i] );
					}else{
						_listItemGroupList[i]._bSelect = false;
					}
				}
				_adapter.SetData( _listItemGroupList );
				_adapter.notifyDataSetChanged( false );
			}
			break;
		}
	}
	public void Init()
	{
		_listItemGroupList = new List<STItemGroupList>();
		_listView.SetAdapter (_adapter);
		SetItemGroupList();
		ItemListCount ();
	}

	/// <summary>
	/// _bNotitem becomes true when any type 29 entry has a positive count, and false when there are
	/// no such entries. If entries exist but every count is zero, it keeps its previous value.
	/// </summary>
	public void ItemListCount ()
	{
		Dictionary<int, List<STInven>> dicItemGroupData = new Dictionary<int, List<STInven>>();
		List<STInven> listStInven = SharedData.listInven.Where(row => 29 == row.sItemType).ToList();

		for( int i = 0 ; i < listStInven.Count() ; ++i )
		{
			if( 0 < listStInven[i].sItemCount )
			{
				_bNotitem = true;
			}
		}
		if (listStInven.Count() == 0 ) {
			_bNotitem = false;
		}
	}

	public void SetItemGroupList()
	{
		_listItemGroupList.Clear();
		Dictionary<int, List<STInven>> dicItemGroupData = new Dictionary<int, List<STInven>>();
		List<STInven> listStInven = SharedData.listInven.Where(row => 29 == row.sItemType).ToList();

		listStInven.Sort((STInven a, STInven b) => { return a.sItemType.CompareTo(b.sItemType); });

		for( int i = 0 ; i < listStInven.Count() ; ++i )
		{
			if(false == dicItemGroupData.ContainsKey(listStInven[i].iParam2Value))
			{
				dicItemGroupData[listStInven[i].iParam2Value] = new List<STInven>();
			}
			dicItemGroupData[listStInven[i].iParam2Value].Add(listStInven[i]);
		}

		foreach(KeyValuePair<int, List<STInven>> dic in dicItemGroupData)
		{
			STItemGroupList stItemGroupList = _listItemGroupList.Find(element => element._iParam2Value == dic.Key);
			if(null == stItemGroupList)
			{
				stItemGroupList = new STItemGroupList();
				stItemGroupList._iParam2Value = dic.Key;
				stItemGroupList._listInven = new List<STInven>();
				stItemGroupList._iItemCount = 0;
				stItemGroupList._strDescription = string.Empty;
				stItemGroupList._strItemName = string.Empty;
				stItemGroupList._iResImageID = 0;
				stItemGroupList._iItemType = 0;
				_listItemGroupList.Add(stItemGroupList);
			}
			// Only entries whose item ID exists in SharedData.listItems are counted. The first
			// counted entry fills the display fields from the lowest-ID item with the same item
			// type and param2. A zero _iResImageID marks those fields as not yet filled, so the
			// lookup repeats until a non-zero image ID is found. Counts add up: entries with
			// counts 3 and 2 give 5.
			for(int i = 0 ; i < dic.Value.Count ; ++i)
			{
				STItems item = SharedData.listItems.Find(element => element._iItemID == dic.Value[i].iItemID);
				if(null != item)
				{
					if(0 == stItemGroupList._iResImageID)
					{
						List<STItems> listItem = SharedData.listItems.Where(row => row._iItemType == item._iItemType && row._iItemParam2 == item._iItemParam2 ).ToList();
						if( 0 < listItem.Count )
						{
							listItem.Sort((STItems a, STItems b) => { return a._iItemID.CompareTo(b._iItemID); });
							stItemGroupList._strItemName = listItem[0]._strItemName;
							stItemGroupList._strDescription = listItem[0]._strItemDescription;
							stItemGroupList._iResImageID = listItem[0]._iResImageID;
							stItemGroupList._iItemType = listItem[0]._iItemType;
							stItemGroupList._iParam1Value = listItem[0]._iItemParam1;
						}
					}
					stItemGroupList._listInven.Add(dic.Value[i]);
					stItemGroupList._iItemCount += dic.Value[i].sItemCount;
				}
			}
		}

		// Groups are ordered by _iParam1Value, highest first, for example 5, 3, 1.
		_listItemGroupList.Sort( (STItemGroupList a, STItemGroupList b) => { return b._iParam1Value.CompareTo(a._iParam1Value);});

		// With no previous selection, the first group is selected. Otherwise the group whose first
		// inventory entry has the same item ID as the previous selection's first entry is selected
		// again. If none matches, the first group is selected, or nothing when the list is empty.
		// Both paths reset _iIndex to the sorted position.
		if(null == _stItemGroupListSelect)
		{
			for(int i = 0 ; i < _listItemGroupList.Count ; ++i)
			{
				_listItemGroupList[i]._iIndex = i;
				if(0 == i)
				{
					_listItemGroupList[0]._bSelect = true;
					ItemGroupListSelect(_listItemGroupList[0]);
				}else{
					_listItemGroupList[i]._bSelect = false;
				}
			}
		}else{
			bool select = false;
			for(int i = 0 ; i < _listItemGroupList.Count ; ++i)
			{
				_listItemGroupList[i]._iIndex = i;
				// Compares only the first inventory entry of each group, so groups with no entry
				// never match; the first match wins.
				if(false == select && 0 < _stItemGroupListSelect._listInven.Count && 0 < _listItemGroupList[i]._listInven.Count && _stItemGroupListSelect._listInven[0].iItemID == _listItemGroupList[i]._listInven[0].iItemID)
				{
					select = true;
					_listItemGroupList[i]._bSelect = true;
					ItemGroupListSelect(_listItemGroupList[i]);
				}else{
					_listItemGroupList[i]._bSelect = false;
				}
			}
			if(false == select)
			{
				if(0 < _listItemGroupList.Count)
				{
					_listItemGroupList[0]._bSelect = true;
					ItemGroupListSelect(_listItemGroupList[0]);
				}else{
					ItemGroupListSelect(null);
				}
			}
		}

		_adapter.SetData( _listItemGroupList );
		_adapter.notifyDataSetChanged( true );

		// The use button is clickable and at full colour only when at least one group exists.
		// Otherwise it is greyed to half brightness, and the empty text is shown if game text 6008
		// exists.
		if( 0 < _listItemGroupList.Count )
		{
			_btnCardMenuFusionItemUse.SetCollide( true );
			_btnCardMenuFusionItemUse.sprite.color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		}else{
			_btnCardMenuFusionItemUse.SetCollide( false );
			_btnCardMenuFusionItemUse.sprite.color = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
			if( StringData.dicGameText.ContainsKey( 6008 ) )
			{
				AMiscGame.SetGameText( _dfontItemNone, 6008 );
			}
		}
		_btnCardMenuFusionItemUse.sprite.Commit();
	}

	/// <summary>
	/// A non-null group becomes the selection, and its web image "item{ID}" is loaded onto the
	/// InTrade icon. Null clears every select flag, redraws the list only if something was selected
	/// before, and blanks the icon with the transparent texture. Both paths need InTrade._this to
	/// be set.
	/// </summary>
	public void ItemGroupListSelect( STItemGroupList stItemGroupList )
	{
		if( stItemGroupList != null )
		{
			_stItemGroupListSelect = stItemGroupList;
			AMisc.SetImageByWeb(InTrade._this._sprTradeRateItemIcon.gameObject, string.Format("item{0}", stItemGroupList._iResImageID), "item");
			AMisc.SetClip(InTrade._this._sprTradeRateItemIcon, new Vector2(156, 203), new Vector2(100, 75), new Vector2(0, TWEEN_DELAY));
		}else{
			if( _stItemGroupListSelect != null )
			{
				for( int i = 0; i < _listItemGroupList.Count; i++ )
				{
						_listItemGroupList[i]._bSelect = false;
				}
				_adapter.SetData( _listItemGroupList );
				_adapter.notifyDataSetChanged( true );
			}
			_stItemGroupListSelect = null;
			AMisc.SetImage(InTrade._this._sprTradeRateItemIcon, AMiscGame._texTrans, false);
			AMisc.SetClip(InTrade._this._sprTradeRateItemIcon, new Vector2(156, 203), new Vector2(100, 75), new Vector2(0, TWEEN_DELAY));
		}
	}

	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		private List<STItemGroupList> _listData = new List<STItemGroupList>();

		public void OnDestroy()
		{
			_listData.Clear();
		}

		/// <summary>
		/// Keeps a reference to the caller's list, not a copy. TradeItem's later changes to that
		/// list show on the next notify, and OnDestroy's Clear empties that same list.
		/// </summary>
		public void SetData( List<STItemGroupList> listData )
		{
			_listData = listData;
		}

		public List<STItemGroupList> GetData()
		{
			return _listData;
		}


		public override int getCount ()
		{
			return _listData.Count;
		}

		public override int getShuttleCount ()
		{
			return 7;
		}

		public override int getShuttleSeekJump ()
		{
			return 1;
		}

		public override int getShuttleWidth ()
		{
			return 200;
		}

		public override void Complete ()
		{
		}

		/// <summary>
		/// goProto is passed by reference, so the prefab is loaded once and then reused. Each clone
		/// is named with its shuttle index, such as "PowerUpItemList3", and SetCell uses that name
		/// to find child objects by path.
		/// </summary>
		public override GameObject getShuttleView (ref GameObject goProto, int iShuttleIdx)
		{
			if( null == goProto )
			{
				goProto = (GameObject) Resources.Load("prefab/Card/PowerUpItemList");
			}

			GameObject o = GameObject.Instantiate(goProto) as GameObject;
			o.name = "PowerUpItemList" + iShuttleIdx;

			return o;
		}

		public override System.Collections.IEnumerator getShuttleIn (exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			SetCell( spriteParent, _listData[iPosition] );
			yield return null;
		}

		public override System.Collections.IEnumerator getShuttleOut (exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}

		/// <summary>
		/// Stores the group on the cell's button for OnTouchUp. It then fills the icon, the count
		/// text ("x5" for a count of 5), the name, the description and the select overlay, finding
		/// each child by a path under the cell's name, so cell names must be unique in the scene. A
		/// null group blanks every field.
		/// </summary>
		private void SetCell( exSpriteBase spriteCell, STItemGroupList stData )
		{
			T3BaseButton component = spriteCell.GetComponent< T3BaseButton >();
			if( null != component )
			{
				component._obj = stData;
			}

			if( stData != null )
			{
				stData._strGameObjectName = spriteCell.name;
				AMisc.SetImageByWeb(GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item");
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}", stData._iItemCount));
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);

				if(true == stData._bSelect)
				{
					AMisc.SetImage( spriteCell.name + "/Select", "Images/Card/card_powerup_item_select", false );
				}else{
					AMisc.SetImage( spriteCell.name + "/Select", AMiscGame._texTrans, false );
				}
			}else{
				AMisc.SetImage(spriteCell.name + "/ItemIcon", AMiscGame._texTrans, false);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
				AMisc.SetImage( spriteCell.name + "/Select", AMiscGame._texTrans, false );
			}
		}

		private void SetCellNull( exSpriteBase spriteCell )
		{
		}
	}
}
