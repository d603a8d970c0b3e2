/*
 * Second review step: OK requests the event cache and the letter box count, marks EVENT_REVIEW as
 * 1 so the first step is never shown again, and opens the store. While the app is away,
 * OnApplicationPause and Update together close the popup once the app returns.
 */
using UnityEngine;

public class EventReview2 : T3Popup {
	private GameObject _goBar;
	private T3DynamicFont _fontBar;
	/// <summary>
	/// 0 = idle, 1 = paused, 2 = resumed after a pause, 3 = close already started.
	/// </summary>
	private int _iLoseApp = 0;

	public EventReview2() {}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType)
	{
		GameObject goPopup = (GameObject)(Instantiate(Resources.Load("Prefab/Event/EventNormal")));
		goPopup.name = "EventReview2";
		T3BaseObject.SetParent(goPopup, goParent, goPopup.transform.localPosition, Vector3.one);
		EventReview2 _this = (EventReview2)goPopup.AddComponent("EventReview2");

		SMainMenu._this.AddPopup(_this);
		_this.InitFind();
		_this._goBar = GameObject.Find(goPopup.name + "/bg/bar");
		_this._fontBar = _this._goBar.transform.GetChild(0).GetComponent<T3DynamicFont>();

		_this.SetType(eType);
		_this.SetButtonTag(1123, 1124);

		// 300002 = 쿠키리뷰 남기기
		// 300003 = 플루트 받기

		string strHead = StringData.dicPopupMsg[300002].GetName();
		string strBody = StringData.dicPopupMsg[300002].GetDesc();
		string strBar = StringData.dicPopupMsg[300003].GetDesc();
		_this.SetText(strHead, strBody, strBar);

		iTween.ScaleTo(_this._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));

		return _this;
	}

	public void SetText(string strHead, string strBody, string strBar)
	{
		SetText(strHead, strBody);
		AMisc.SetTextDynamic(_fontBar, strBar);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		Debug.Log("review2  " + button.iTag);
		switch(button.iTag) {
		case 1123:
			// 이벤트 캐시를 요청
			BaseScene._loginNet._kProxyCache.RequestCheckScene(Defines.E_SERVICE.CACHE, 10060);

			// 확인 버튼을 누르면, 편지잇
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
			PlayerPrefs.SetInt("EVENT_REVIEW", 1);

			AMiscGame.GotoStore();
			break;
		case 1124:
			Invisible(null, string.Empty);
			break;
		}
	}

	// 리뷰 버튼을 누른 후 다시 대기중
	public override void OnApplicationPause(bool bPause)
	{
		Debug2.Log(name + " - OnApplicationPause - " + bPause);
		// Any pause and resume pair while the popup is open moves the state to 2, whether or not
		// OK was pressed.
		if(bPause) 
			_iLoseApp = 1; 
		else if(_iLoseApp == 1) 
			_iLoseApp = 2;
	}

	public override void Update ()
	{
		if(_iLoseApp == 2) {
			// Waits until the login connection exists before hiding; moving to 3 first stops a
			// second hide on the next frame.
			if(BaseScene._loginNet == null) {
				return;
			}
			_iLoseApp = 3;
			Invisible(gameObject, "OnTweenComplete");
		}
	}

	private void OnTweenComplete()
	{
		OnComplete();
	}
}
