using UnityEngine;

/// <summary>
/// The guide girl's speech popup over the team-creation pages: one object under SRoot, showing a
/// tutorial text by id. The extra arguments of Visible are not used.
/// </summary>
public static class PopupGirl
{
	private static GameObject _goPopup;

	public static void Visible(int iTextId, bool bDark, params object[] aoParam)
	{
		if (null == _goPopup)
		{
			_goPopup = (GameObject)Object.Instantiate(Resources.Load("Prefab/Popup/PopupGirl"));
			_goPopup.name = "PopupGirl";
			T3BaseObject.SetParent(_goPopup, GameObject.Find("SRoot"), new Vector3(0, 0, -900));
		}

		_goPopup.SetActive(true);
		AMisc.SetVisibleGo(AMisc.GetChild(_goPopup, "dark"), bDark);
		AMisc.SetTextDynamic(AMisc.GetChild(_goPopup, "font"),
			StringData.dicTutorial.ContainsKey(iTextId) ? StringData.dicTutorial[iTextId].GetDesc() : string.Empty);
	}

	public static void Invisible()
	{
		if (null != _goPopup)
		{ _goPopup.SetActive(false); }
	}

	public static void DeDestroy()
	{
		_goPopup = null;
	}
}
