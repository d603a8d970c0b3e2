using UnityEngine;

/// <summary>
/// Confirms using a buff item on ChangeBuffs: OK and close carry ChangeBuffs' tags, which that
/// screen handles.
/// </summary>
public class ChangeBuffsPopup : T3Popup
{
	public static ChangeBuffsPopup _this = null;

	public static void DeDestroy()
	{
		_this = null;
	}

	public static ChangeBuffsPopup InstantiatePrefab(GameObject goParent, Defines.STInven stInven)
	{
		Close();

		_this = T3Popup.InstantiatePrefab(goParent, E_TYPE.OK_CLOSE, "ChangeBuffsPopup") as ChangeBuffsPopup;
		Defines.STItems stItem = SharedData.listItems.Find(row => row._iItemID == stInven.iItemID);
		if (null != stItem)
			_this.SetText(stItem._strItemName, stItem._strItemDescription);
		_this.SetButtonTag(ChangeBuffs.TAG_BUFF_OK, ChangeBuffs.TAG_BUFF_CLOSE);
		return _this;
	}

	public static void Close()
	{
		if (null != _this)
		{
			if (null != SMainMenu._this)
				SMainMenu._this.ClearPopup();
			DestroyImmediate(_this.gameObject);
			_this = null;
		}
	}

}
