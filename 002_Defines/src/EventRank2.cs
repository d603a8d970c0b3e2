/*
 * Builds a plain event popup from the EventNormal prefab, with an icon from the girl asset bundle,
 * a head and body chosen by iState, and a bar text; OK asks the server for the letter box count
 * before hiding.
 */
using UnityEngine;

public class EventRank2 : T3Popup {
	private GameObject _goBar;
	private T3DynamicFont _fontBar;

	public EventRank2() {}

	public static T3Popup InstantiatePrefab(GameObject goParent,
		T3Popup.E_TYPE eType = T3Popup.E_TYPE.OK,
		int iState = 0)
	{
		GameObject goPopup = (GameObject)(Instantiate(Resources.Load("Prefab/Event/EventNormal")));
		goPopup.name = "EventRank2";
		T3BaseObject.SetParent(goPopup, goParent, goPopup.transform.localPosition, Vector3.one);
		EventRank2 _this = (EventRank2)goPopup.AddComponent(goPopup.name);

		SMainMenu._this.AddPopup(_this);
		_this.InitFind();

		_this._goBar = GameObject.Find(goPopup.name + "/bg/bar");
		// The bar stays hidden, yet the font on its first child is still fetched so SetText can
		// fill it.
		_this._goBar.SetActive(false);
		_this._fontBar = _this._goBar.transform.GetChild(0).GetComponent<T3DynamicFont>();

		Texture2D texTitle = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_give");
		AMisc.SetImage(_this._icon, texTitle);

		_this.SetType(eType);
		_this.SetButtonTag(1123, 1124);

		// iState offsets the message id: the default 0 reads 300011, and 1 reads 300012.
		int iMsg = 300011 + iState;
		string strHead = StringData.dicPopupMsg[iMsg].GetName();
		string strBody = StringData.dicPopupMsg[iMsg].GetDesc();
		string strBar = StringData.dicPopupMsg[300009].GetDesc();
		_this.SetText(strHead, strBody, strBar);

		iTween.ScaleTo(_this._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));

		return _this;
	}

	public void SetText(string strHead, string strBody, string strBar)
	{
		// Adds the bar text on top of the base two-string SetText.
		SetText(strHead, strBody);
		AMisc.SetTextDynamic(_fontBar, strBar);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag) {
		case 1123:

			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);

			Invisible(null, string.Empty);
			break;
		case 1124:
			Invisible(null, string.Empty);
			break;
		}
	}
}
