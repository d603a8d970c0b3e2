/*
 * Runs a popup that lists the player's squad items and shows the detail of one. MoveIn shows the
 * panels, does one-time setup and saves the current back action. After a 0.2 s tween,
 * MoveInTweenEnd places the panels, builds the grouped list and opens page 1. Tapping a list cell
 * (tag 7111) takes the group stored on that cell's button and opens page 2. The back key steps
 * from page 2 to 1, and from 1 to 0, where the saved back action is restored. SetItemGroupList
 * rebuilds the groups from SharedData and hands that same list to EfficientAdapter, which fills
 * the list cells from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SquadMenuItem : PopupScene 
{
	#region [SerializeField]
	public GameObject _goSquadMenuItem;
	public GameObject _goSquadMenuItemBGr;
	public GameObject _goSquadMenuItemBGr2;
	
	public GameObject _goBG;

	public GameObject _goUseItem1;
	public GameObject _goUseItem2;
	public GameObject _goUseItem3;
	
	public GameObject _goItemIcon;
	public GameObject _goList;
	public GameObject _goTilte;
	public GameObject _goItemNone;

	/// <summary>
	/// Current page: 1 shows the list, and 2 or 3 show the selected item with its use buttons.
	/// SetPage reads it to know what to slide out first, and SetUsePowerUpItem reads it to pick the
	/// first button's tag.
	/// </summary>
	public int	_iPage = 0;
	
	public T3ListViewShuttleVertical _listView;
	public exSprite _sprTitle;
	public exSprite _sprItemNone;
	public T3DynamicFont _dfontItemNone;

	public exSprite _sprItemIcon;
	public T3DynamicFont _dfontItemCount;
	/// <summary>
	/// SetPage indexes the first three buttons and SetUsePowerUpItem the first, so at least three
	/// are needed.
	/// </summary>
	public List<T3BaseButton> _btnUseItem;
	#endregion

	private List<Defines.STItemGroupList> _listItemGroupList = new List<Defines.STItemGroupList>();
	/// <summary>
	/// Re-matched by Response after each rebuild, because SetItemGroupList creates new group
	/// objects and an old reference would no longer be in the list.
	/// </summary>
	public Defines.STItemGroupList _stItemGroupListSelect = null;

	EfficientAdapter _adapter = new EfficientAdapter();

	/// <summary>
	/// The back action that was active before MoveIn; it is restored when the back key leaves page
	/// 1.
	/// </summary>
	private SMainMenu.BackAction _backactionPrev = null;

	public T3DynamicFont _dfontUseItemTitle = null;
	public List<T3DynamicFont> _listUseItemFont = null;

	private bool _bInit = false;

	/// <summary>
	/// Runs its body once per instance. Label i gets game text 485+i, the same text
	/// SetUsePowerUpItem gives label 0 below page 3.
	/// </summary>
	private void Init()
	{
		if( !_bInit )
		{
			_bInit = true;
			AMiscGame.SetGameText( _dfontUseItemTitle, 409 );
			for( int i = 0; i < _listUseItemFont.Count; ++i )
			{
				AMiscGame.SetGameText( _listUseItemFont[i], 485 + i );
			}
			
			_listView.SetAdapter( _adapter );
		}
	}

	public void MoveIn()
	{
		_goBG.SetActive( true );
		_goSquadMenuItem.SetActive( true );
		_goSquadMenuItemBGr.SetActive( true );
		_goSquadMenuItemBGr2.SetActive( true );
		_goUseItem1.SetActive( true );
		_goUseItem2.SetActive( true );
		_goUseItem3.SetActive( true );
		_goItemIcon.SetActive( true );
		_goList.SetActive( true );
		_goTilte.SetActive( true );
		_goItemNone.SetActive( true );

		Init();
		// Taken on each MoveIn, so the handler restored later is whichever one was active at the
		// latest opening.
		_backactionPrev = SMainMenu._this.GetBackAction();

		// The tween serves as a 0.2 s wait; iTween calls MoveInTweenEnd on this object when it
		// completes.
		iTween.UpdateTime( gameObject,
		   iTween.Hash("time", 0.2f,
		               "oncompletetarget", gameObject,
		               "oncomplete", "MoveInTweenEnd"));
	}
	
	void MoveInTweenEnd()
	{
		_goSquadMenuItem.transform.localPosition = new Vector3( -390f, _goSquadMenuItem.transform.localPosition.y, _goSquadMenuItem.transform.localPosition.z);
		_goSquadMenuItemBGr.transform.localPosition = new Vector3( 774f, _goSquadMenuItemBGr.transform.localPosition.y, _goSquadMenuItemBGr.transform.localPosition.z);
		_goSquadMenuItemBGr2.transform.localPosition = new Vector3( 710f, _goSquadMenuItemBGr2.transform.localPosition.y, _goSquadMenuItemBGr2.transform.localPosition.z);

		// The list is built before SetPage(1) so the list view already has data as it slides in.
		SetItemGroupList();
		SetPage(1);
	}
	
	public void MoveOut()
	{
		// Waits 0.6 s, then MoveOutTweenEnd puts the menu at x -800 and both backgrounds at x 0.
		iTween.UpdateTime( gameObject,
		   iTween.Hash("time", 0.6f,
		               "oncompletetarget", gameObject,
		               "oncomplete", "MoveOutTweenEnd"));
	}
	
	void MoveOutTweenEnd()
	{
		_goSquadMenuItemBGr.transform.localPosition = new Vector3( 0, _goSquadMenuItemBGr.transform.localPosition.y, _goSquadMenuItemBGr.transform.localPosition.z);
		_goSquadMenuItemBGr2.transform.localPosition = new Vector3( 0, _goSquadMenuItemBGr2.transform.localPosition.y, _goSquadMenuItemBGr2.transform.localPosition.z);
		_goSquadMenuItem.transform.localPosition = new Vector3( -800f, _goSquadMenuItem.transform.localPosition.y, _goSquadMenuItem.transform.localPosition.z);
	}
	
	public void Response()
	{
		SetItemGroupList();

		if( _stItemGroupListSelect != null )
		{
			int iParam2Select = _stItemGroupListSelect._iParam2Value;
			// The selection is matched by _iParam2Value, the key the items are grouped by. If that
			// group is gone, the count shows x0 and the selection is dropped.
			Defines.STItemGroupList stSelect = _listItemGroupList.Find( element => element._iParam2Value == iParam2Select );
			if( stSelect != null )
			{
				_stItemGroupListSelect = stSelect;
				AMisc.SetTextDynamic( _dfontItemCount, string.Format("x{0}", _stItemGroupListSelect._iItemCount));
			}
			else
			{
				_stItemGroupListSelect = null;
				AMisc.SetTextDynamic( _dfontItemCount, string.Format("x{0}", 0));
			}
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;
		switch( iTag )
		{
		case 7111:
			// The cell's button carries the group that SetCell stored on it; a null one leaves the
			// page unchanged.
			_stItemGroupListSelect = ( Defines.STItemGroupList ) button._obj;
			if( _stItemGroupListSelect != null )
			{
				SetPage( 2 );
			}

			break;
		}
	}

	private void SetPage( int iPage )
	{
		// First slides the current page's elements to x -300. Page 1 starts with no delay, while
		// page 2 or 3 staggers the icon and the buttons 0.1 s apart.
		switch( _iPage )
		{
		case 1:
			iTween.MoveTo( _sprTitle.gameObject, iTween.Hash("x", -300f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0f, "time", TWEEN_TIME ));
			iTween.MoveTo( _listView.gameObject, iTween.Hash("x", -300f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", TWEEN_TIME ));
			break;
		case 2:
		case 3:
			float fDelay2 = 0.1f;
			iTween.MoveTo( _sprItemIcon.gameObject, iTween.Hash("x", -300f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay2, "time", TWEEN_TIME ));
			fDelay2 += 0.1f;
			for( int i = 0; i < 3; ++i )
			{
				iTween.MoveTo( _btnUseItem[i].gameObject, iTween.Hash("x", -300f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay2, "time", 0.4f ));
				fDelay2 += 0.1f;
			}

			break;
		}

		// Page 0 matches no case below, so everything slides out and nothing slides in;
		// BackActionPage1 relies on this to close.
		_iPage = iPage;

		switch( _iPage )
		{
		case 1:
			iTween.MoveTo( _sprTitle.gameObject, iTween.Hash("x", 3f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.2f, "time", TWEEN_TIME ));
			iTween.MoveTo( _listView.gameObject, iTween.Hash("x", 2f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", TWEEN_TIME, "time", TWEEN_TIME ));

			SMainMenu._this.SetBackAction( BackActionPage1 );
			break;
		// Needs _stItemGroupListSelect to be set, since its image and count are read here.
		// In-delays start at 0.2 s for the icon, then 0.3, 0.4 and 0.5 s for the three buttons.
		case 2:
			AMisc.SetImageByWeb( _sprItemIcon.gameObject, string.Format("item{0}", _stItemGroupListSelect._iResImageID), "item" );
			AMisc.SetTextDynamic( _dfontItemCount, string.Format("x{0}", _stItemGroupListSelect._iItemCount));

			float fDelay = 0.2f;
			iTween.MoveTo( _sprItemIcon.gameObject, iTween.Hash("x", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", TWEEN_TIME ));
			fDelay += 0.1f;
			for( int i = 0; i < 3; ++i )
			{
				iTween.MoveTo( _btnUseItem[i].gameObject, iTween.Hash("x", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.4f ));
				fDelay += 0.1f;
			}
			
			SMainMenu._this.SetBackAction( BackActionPage2 );
			break;
		}

		// Runs on every page change so the first button's tag and label match the new page.
		SetUsePowerUpItem();
	}

	bool BackActionPage1()
	{
		SetPage(0);
		// Hands the back key back to the previous screen's handler; false keeps SMainMenu from
		// clearing it again.
		SMainMenu._this.SetBackAction( _backactionPrev );

		return false;
	}

	bool BackActionPage2()
	{
		// Rebuilt before returning to the list so the rows show the current inventory counts.
		SetItemGroupList();
		SetPage( 1 );

		return false;
	}

	private void SetItemGroupList()
	{
		// Cleared in place: the adapter holds this same list, so its data empties too until the
		// refresh below.
		_listItemGroupList.Clear();
		
		Dictionary<int, List<Defines.STInven>> dicTemp = new Dictionary<int, List<Defines.STInven>>();    
		// Only item types 20, 21, 24 and 27 pass this filter.
		List<Defines.STInven> listSquadItem = SharedData.listInven.Where( row => ( ( 20 <= row.sItemType ) && ( row.sItemType < 30 ) ) &&
			                                                          ( row.sItemType != 22 ) &&
			                                                          ( row.sItemType != 23 ) &&
			                                                          ( row.sItemType != 25 ) &&
			                                                          ( row.sItemType != 26 ) &&
			                                                          ( row.sItemType != 28 ) &&
			                                                          ( row.sItemType != 29 ) ).ToList();
		listSquadItem.Sort( (a, b) => a.sItemType.CompareTo( b.sItemType ));
		
		// Rows are grouped by iParam2Value, so rows of different types that share that value end
		// up in one group.
		for( int i = 0; i < listSquadItem.Count; ++i )
		{
			if( !dicTemp.ContainsKey( listSquadItem[i].iParam2Value ) )
			{
				dicTemp[ listSquadItem[i].iParam2Value ] = new List<Defines.STInven>();
			}
			
			dicTemp[ listSquadItem[i].iParam2Value ].Add( listSquadItem[i] );
		}
		
		foreach (KeyValuePair<int, List<Defines.STInven> > dic in dicTemp)
		{
			Defines.STItemGroupList stItemGroupList = _listItemGroupList.Find (element => element._iParam2Value == dic.Key);
			if (stItemGroupList == null)
			{
				stItemGroupList = new Defines.STItemGroupList();
				stItemGroupList._iParam2Value = dic.Key;
				stItemGroupList._listInven = new List<Defines.STInven>();
				stItemGroupList._iItemCount = 0;
				stItemGroupList._strDescription = string.Empty;
				stItemGroupList._strItemName = string.Empty;
				stItemGroupList._iResImageID = 0;
				stItemGroupList._iItemType = 0;
				_listItemGroupList.Add(stItemGroupList);
			}
			
			for (int i = 0; i < dic.Value.Count; i++)
			{
				// A row whose iItemID has no entry in SharedData.listItems is skipped and adds
				// nothing to the group's count.
				Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == dic.Value[i].iItemID);
				if (item != null)
				{
					// While _iResImageID is still 0, the name, image, type and Param1 come from
					// the lowest-ID item definition with the same type and Param2 as this row.
					if (stItemGroupList._iResImageID == 0)
					{
						List<Defines.STItems> listItems = SharedData.listItems.Where( row => ( row._iItemType == item._iItemType ) && ( row._iItemParam2 == item._iItemParam2 ) ).ToList();
						if( 0 < listItems.Count )
						{
							listItems.Sort( ( a, b ) => a._iItemID.CompareTo( b._iItemID ));
							
							stItemGroupList._strItemName = listItems[0]._strItemName;
							stItemGroupList._strDescription = listItems[0]._strItemName;
							stItemGroupList._iResImageID = listItems[0]._iResImageID;
							stItemGroupList._iItemType = listItems[0]._iItemType;
							stItemGroupList._iParam1Value = listItems[0]._iItemParam1;
						}
					}
					
					stItemGroupList._listInven.Add(dic.Value[i]);
					// Example: two rows of one group with counts 3 and 2 give an _iItemCount of 5,
					// shown as x5.
					stItemGroupList._iItemCount += dic.Value[i].sItemCount;
				}
			}
		}

		// An empty result shows the game-text 267 notice in place of list rows.
		SetItemNone( _listItemGroupList.Count );
		_adapter.SetData( _listItemGroupList );		
		_adapter.notifyDataSetChanged( true );
	}

	private void SetItemNone( int cnt )
	{
		if( null == _dfontItemNone )
		{
			return;
		}

		if( cnt <= 0 )
		{
			_dfontItemNone.gameObject.SetActive( true );
			AMiscGame.SetGameText( _dfontItemNone, 267 );
		}
		else
		{
			_dfontItemNone.gameObject.SetActive( false );
		}
	}

	public void SetUsePowerUpItem()
	{
		// Only the first button changes with the page; the other two keep the labels Init gave
		// them.
		if( _iPage >= 3 )
		{
			_btnUseItem[0].iTag = 8774;
			AMiscGame.SetGameText( _listUseItemFont[0], 391 );
		}
		else
		{
			_btnUseItem[0].iTag = 8771;
			AMiscGame.SetGameText( _listUseItemFont[0], 485 );
		}
	}
	
	//---------------------------------------------------------------------------------------------
	// ScrollView Adapter 
	//---------------------------------------------------------------------------------------------
	#region Adapter
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		/// <summary>
		/// Holds the list object passed to SetData, not a copy, so OnDestroy's Clear also empties
		/// the popup's group list.
		/// </summary>
		private List<Defines.STItemGroupList> _listData = new List<Defines.STItemGroupList>();
		
		public void OnDestroy()
		{
			_listData.Clear();
		}

		public void SetData( List<Defines.STItemGroupList> listData )
		{
			_listData = listData;
		}

		public List<Defines.STItemGroupList> GetData()
		{
			return _listData;
		}
		
		public override int getCount()
		{
			return _listData.Count;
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
			return 200;
		}
		
		public override void Complete()
		{
		}
		
		/// <summary>
		/// goProto is passed by ref so the prefab is loaded once and reused by later calls. The
		/// index suffix gives each cell a distinct name for the path lookups in SetCell.
		/// </summary>
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			if( null == goProto )
			{
				goProto = (GameObject)Resources.Load( "prefab/Squad/SquadItemList" );
			}
			GameObject goView = Object.Instantiate(goProto) as GameObject;
			goView.name = "SquadItemList" + iShuttleIdx;
			
			return goView;
		}
		
		public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			// Fills the cell for data position iPosition, which must lie within _listData.
			SetCell(spriteParent, _listData[iPosition]);
			
			yield return null;
		}
		
		public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			yield return null;
		}
		
		private void SetCell(exSpriteBase spriteCell, Defines.STItemGroupList stData)
		{
			T3BaseButton btnCell = spriteCell.GetComponent<T3BaseButton>();
			if( null != btnCell )
			{
				// Stored so that OnTouchUp can read the tapped group back from the button.
				btnCell._obj = stData;
			}
			
			if (stData != null)
			{
				// The cell name is kept on the data and used as the root of child paths such as
				// name/ItemIcon, which are resolved through GameObject.Find.
				stData._strGameObjectName = spriteCell.name;
				
				AMisc.SetImageByWeb( GameObject.Find(stData._strGameObjectName + "/ItemIcon"), string.Format("item{0}", stData._iResImageID), "item" );
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemCount", string.Format("x{0}", stData._iItemCount));
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemName", stData._strItemName);
				AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontDescription", stData._strDescription);
				// Type 22 groups show Param1 followed by game text 549 in the season label. Every
				// other type writes an empty string there, so the cell keeps no earlier text.
				if (stData._iItemType == 22)
				{
					string strValue = string.Format("{0}{1}", stData._iParam1Value, StringData.GetStringFromGameText(549));
					AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemSeason", strValue);
				}
				else
				{
					AMisc.SetTextDynamic(stData._strGameObjectName + "/dfontItemSeason", string.Empty);
				}
			}
			else
			{
				AMisc.SetImage(spriteCell.name + "/ItemIcon", AMiscGame._texTrans);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemCount", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontItemName", string.Empty);
				AMisc.SetTextDynamic(spriteCell.name + "/dfontDescription", string.Empty);
				AMisc.SetImage(spriteCell.name + "/Select", AMiscGame._texTrans);
			}
		}
		
		private void SetCellNull(exSpriteBase spriteCell)
		{
		}
	}
	#endregion

}
