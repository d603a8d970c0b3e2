/*
 * Opens the first step of the review event and, for state 1, chains to EventReview2 when OK is
 * pressed. It is skipped for good once EVENT_REVIEW is 1, which EventReview2 writes. IsEventPeriod
 * parses a configured window once and reports whether local time lies inside it.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;

public class EventReview1 : T3Popup {
	private GameObject _goBar;
	private T3DynamicFont _fontBar;
	private static bool _bOnce = false;
	private static DateTime _dateStart, _dateEnd;
	private int _iState;

	public EventReview1() {}

	public static bool IsEventPeriod()
	{
		// Bounds are parsed only on the first call; an unparsable end stays DateTime.MinValue and
		// makes every check false.
		if(false == _bOnce) {
			_bOnce = true;

			string strTimeStart = T3Lua.GetString("Event_idx", 1000011, 1);
			string strTimeEnd = T3Lua.GetString("Event_idx", 1000011, 2);
			string strDateForm = "yyyy.MM.dd HH:mm:ss";
			DateTime.TryParseExact(strTimeStart, strDateForm, null, System.Globalization.DateTimeStyles.None, out _dateStart);
			DateTime.TryParseExact(strTimeEnd, strDateForm, null, System.Globalization.DateTimeStyles.None, out _dateEnd);
		}

		DateTime dateNow = DateTime.Now.ToLocalTime();
		if(_dateStart.Ticks <= dateNow.Ticks && dateNow.Ticks <= _dateEnd.Ticks) {
			return true;
		}
		return false;
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType, int iState = 1)
	{
		if(GlobalTutorial._this != null)
			return null;

		// 한번만 표시하기 위해 저장해둠..
		int iEvent = PlayerPrefs.GetInt("EVENT_REVIEW", 0);
		// The value 1 is written by EventReview2 when its OK is pressed.
		if(iEvent == 1) {
			return null;
		}

		GameObject goPopup = (GameObject)(Instantiate(Resources.Load("Prefab/Event/EventNormal")));
		goPopup.name = "EventRewview1";
		T3BaseObject.SetParent(goPopup, goParent, goPopup.transform.localPosition, Vector3.one);
		EventReview1 _this = (EventReview1)goPopup.AddComponent("EventReview1");

		SMainMenu._this.AddPopup(_this);
		_this._iState = iState;
		_this.InitFind();
		_this._goBar = GameObject.Find(goPopup.name + "/bg/bar");
		_this._goBar.SetActive(false);

		// . 1 = 처음 예약하기
		// . 2 = 플레이 한 번도 안 한 유저
		// . 3 = 플레이 한 번 한 유저

		_this.SetType(eType);
		_this.SetButtonTag(1123, 1124);

		string strHead = string.Empty;
		string strBody = string.Empty;
		// States other than 1 and 3 leave both texts empty.
		switch(iState) {
		case 1:
			strHead = StringData.dicPopupMsg[300001].GetName();
			strBody = StringData.dicPopupMsg[300001].GetDesc();
			break;
		case 3:
			strHead = StringData.dicPopupMsg[300004].GetName();
			strBody = StringData.dicPopupMsg[300004].GetDesc();
			break;
		}
		_this.SetText(strHead, strBody);

		iTween.ScaleTo(_this._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));

		return _this;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag) {
		case 1123:
			// State 1 hides with OnTweenComplete as the callback, which opens EventReview2 on the
			// same parent; state 3 just hides; any other state ignores OK.
			switch(_iState) {
			case 1:
				Invisible(gameObject, "OnTweenComplete");
				break;
			case 3:
				Invisible(null, string.Empty);
				break;
			}

			break;
		case 1124:
			Invisible(null, string.Empty);
			// Close also turns off the progress indicator.
			AMisc.Progress(false);
			break;
		}
	}

	private void OnTweenComplete()
	{
		// Runs when the hide tween for state 1 ends.
		EventReview2.InstantiatePrefab(transform.parent.gameObject, E_TYPE.OK_CLOSE);
		OnComplete();
	}
}
