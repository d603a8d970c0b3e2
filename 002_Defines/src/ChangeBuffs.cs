/*
 * Lists the inventory rows of item type 32 that still have a count above zero, as cells under
 * _goList. A cell's use button stores its row in _stInvenUse and opens ChangeBuffsPopup. The
 * popup's OK sends RequestUseItem for that slot and clears the row, while close clears it without
 * sending. ResponseUseItemBuff, fed with the server's answer, updates or drops the slot, rebuilds
 * the list and asks for the inventory again. While _this is set, a second open is refused.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Club buff screen: lists the buff items of the inventory; using one asks ChangeBuffsPopup to
/// confirm and then sends the use-item request (answered through LoginNet use kind 32).
/// </summary>
public class ChangeBuffs : GameScene
{
	public const short	ITEM_TYPE_BUFF		= 32;
	public const int	TAG_BUFF_USE		= 5951;
	public const int	TAG_BUFF_OK			= 5952;
	public const int	TAG_BUFF_CLOSE		= 5953;

	public static ChangeBuffs	_this		= null;
	static GameObject			_goPrefab	= null;

	public T3DynamicFont		_dfontTitle;
	public T3DynamicFont		_dfontNone;
	public GameObject			_goList;

	List<GameObject>			_listCell	= new List<GameObject>();
	Defines.STInven				_stInvenUse	= null;

	public static void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}

	/// <summary>
	/// While a screen exists this returns null and opens nothing; the prefab is loaded once and
	/// kept until DeDestroy.
	/// </summary>
	public static ChangeBuffs InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this)
			return null;

		if (null == _goPrefab)
			_goPrefab = (GameObject)Resources.Load("Prefab/ClubInfo/ChangeBuffs");

		ChangeBuffs scr = (ChangeBuffs)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		scr.SetPreStartParams(aParam);
		return scr;
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		if (this == _this)
			_this = null;
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		TweenIn(gameObject.transform.parent.gameObject);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// Closes the loading indicator's default key (-1), so it stays up until the slide-in ends.
		AMisc.Progress(false, true);
	}

	public override void Start()
	{
		base.Start();
		AMisc.SetTextDynamic(_dfontTitle, SharedData.stTeamInfo.strTeamName);
		AMiscGame.SetGameText(_dfontNone, 392);
		InitBuff();
	}

	void InitBuff()
	{
		// Old cells go first, so rebuilding after a use leaves no duplicates.
		for (int i = 0; i < _listCell.Count; ++i)
			Destroy(_listCell[i]);
		_listCell.Clear();

		List<Defines.STInven> listBuff = SharedData.listInven.Where(row => ITEM_TYPE_BUFF == row.sItemType && 0 < row.sItemCount).ToList();
		_dfontNone.gameObject.SetActive(0 == listBuff.Count);

		Object objCell = Resources.Load("Prefab/ClubInfo/ChangeBuff");
		for (int i = 0; i < listBuff.Count; ++i)
		{
			GameObject go = (GameObject)Instantiate(objCell);
			go.name = "Buff" + i;
			// Cells stack 110 units apart: cell 2 sits at y -220.
			T3BaseObject.SetParent(go, _goList, new Vector3(0f, -110f * i, 0f));
			_listCell.Add(go);

			Defines.STItems stItem = SharedData.listItems.Find(row => row._iItemID == listBuff[i].iItemID);
			// An item id missing from listItems leaves the name blank.
			AMisc.SetTextDynamic(go.transform.Find("dfontName").GetComponent<T3DynamicFont>(), null == stItem ? string.Empty : stItem._strItemName);
			AMisc.SetTextDynamic(go.transform.Find("dfontCount").GetComponent<T3DynamicFont>(), "x" + listBuff[i].sItemCount);

			T3BaseButton button = go.transform.Find("btnUse").GetComponent<T3BaseButton>();
			button.iTag = TAG_BUFF_USE;
			// The row rides on the button, so the use tag knows which slot was picked.
			button._obj = listBuff[i];
			button.SetCollide(true);
		}
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case TAG_BUFF_USE:
			_stInvenUse = button._obj as Defines.STInven;
			if (null != _stInvenUse)
				ChangeBuffsPopup.InstantiatePrefab(gameObject, _stInvenUse);
			break;
		case TAG_BUFF_OK:
			ChangeBuffsPopup.Close();
			if (null != _stInvenUse)
			{
				_loginNet.SetScene(this);
				AMisc.Progress(true, true);
				// Clearing the row after sending means a later OK without a new pick sends
				// nothing.
				_loginNet._kProxyCache.RequestUseItem(Defines.E_SERVICE.CACHE, _stInvenUse.sInvenSlotID, 0, new byte[0]);
				_stInvenUse = null;
			}
			break;
		case TAG_BUFF_CLOSE:
			ChangeBuffsPopup.Close();
			_stInvenUse = null;
			break;
		}
	}

	// Use kind 32: the slot's remaining count and the buff now running on the team.
	public void ResponseUseItemBuff(short sInvenSlotID, short sCount, int iBuffID, int iBuffValue)
	{
		Defines.STInven stInven = SharedData.listInven.Find(row => row.sInvenSlotID == sInvenSlotID);
		if (null != stInven)
		{
			// A remaining count of 0 or less removes the slot, so the rebuilt list drops it.
			if (0 < sCount)
				stInven.sItemCount = sCount;
			else
				SharedData.listInven.Remove(stInven);
		}

		InitBuff();
		// The inventory again: the buff now running and its end (LoginNet.ResponseInven2), shown on the club page.
		_loginNet._kProxyCache.RequestInven2(Defines.E_SERVICE.CACHE);
		// Closes the indicator key opened when OK sent the request.
		AMisc.Progress(false, true);
		BaseScene.Toast(string.Format("{0} +{1}", StringData.GetStringFromGameText(T3Lua.GetString("CHANGE_BUFF", 1)), iBuffValue));
	}
}
