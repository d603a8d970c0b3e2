/*
 * Builds a friend-event notice popup from the normal event prefab. Its heading and body come from
 * message 300006 + iState, and a bar line comes from message 300009. Confirming asks the server
 * for the letter box count and closes the popup; the other button closes it and hides the progress
 * indicator.
 */
using UnityEngine;

public class EventFriend2 : T3Popup
{
	private GameObject _goBar;

	private T3DynamicFont _fontBar;

	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType = E_TYPE.OK, int iState = 0)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(Resources.Load("Prefab/Event/EventNormal"));
		gameObject.name = "EventFriend2";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventFriend2 eventFriend = (EventFriend2)gameObject.AddComponent(gameObject.name);
		SMainMenu._this.AddPopup(eventFriend);
		eventFriend.InitFind();
		eventFriend._goBar = GameObject.Find(gameObject.name + "/bg/bar");
		eventFriend._goBar.SetActive(false);
		// The bar's text comes from the first child's T3DynamicFont.
		eventFriend._fontBar = eventFriend._goBar.transform.GetChild(0).GetComponent<T3DynamicFont>();
		Texture2D image = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("girl_give");
		AMisc.SetImage(eventFriend._icon, image);
		eventFriend.SetType(eType);
		eventFriend.SetButtonTag(1123, 1124);
		// iState chooses the message: 0 gives 300006 and 2 gives 300008.
		int iMsgID = 300006 + iState;
		string name = StringData.dicPopupMsg[iMsgID].GetName();
		string desc = StringData.dicPopupMsg[iMsgID].GetDesc();
		string desc2 = StringData.dicPopupMsg[300009].GetDesc();
		// The bar text is set even though the bar was hidden above.
		eventFriend.SetText(name, desc, desc2);
		iTween.ScaleTo(eventFriend._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));
		return eventFriend;
	}

	public void SetText(string strHead, string strBody, string strBar)
	{
		base.SetText(strHead, strBody);
		AMisc.SetTextDynamic(_fontBar, strBar);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1123:
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			Invisible(null, string.Empty);
			break;
		case 1124:
			Invisible(null, string.Empty);
			AMisc.Progress(false);
			break;
		}
	}

	protected override void OnComplete()
	{
		base.OnComplete();
	}
}
