/*
 * Shows the ranking event popup while the current local time lies inside a configured window, and
 * hides it for the rest of the day if the user leaves its checkbox set. IsEventPeriod parses the
 * window once and caches it in static fields. InstantiatePrefab builds the popup from the
 * EventRank prefab, and OnTouchUp writes or clears the day stamp when OK is pressed.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;

public class EventRank1 : T3Popup {
	private static bool _bOnce = false;
	private T3BaseButton _btnToday;
	private static DateTime _dateStart, _dateEnd;

	public EventRank1() {}

	public static bool IsEventPeriod()
	{
		// The bounds are parsed only on the first call; an unparsable string leaves
		// DateTime.MinValue, and with an end of MinValue no time is inside the window.
		if(false == _bOnce) {
			_bOnce = true;

			string strTimeStart = T3Lua.GetString("Event_idx", 1000006, 1);
			string strTimeEnd = T3Lua.GetString("Event_idx", 1000006, 2);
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

		if(false == IsEventPeriod())
			return null;

		// 오늘은 그만보기를 했는지 체크한다.
		int iEvent = PlayerPrefs.GetInt("EVENT_RANK", 0);
		// Only month and day of the stored server-time stamp are compared with the current server
		// time.
		if(iEvent != 0) {
			T3Time tEvent = new T3Time(iEvent);
			T3Time tCurr = new T3Time(SharedData.iServerTimeSec);
			if(tEvent.Month == tCurr.Month &&
				tEvent.Day == tCurr.Day)
			{
				return null;
			}
		}

		GameObject goPopup = (GameObject)(Instantiate(Resources.Load("Prefab/Event/EventRank")));
		goPopup.name = "EventRank1";
		T3BaseObject.SetParent(goPopup, goParent, goPopup.transform.localPosition, Vector3.one);
		EventRank1 _this = (EventRank1)goPopup.AddComponent("EventRank1");

		SMainMenu._this.AddPopup(_this);
		_this.InitFind();
		Texture2D texTitle = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("event_ranking");
		AMisc.SetImage(_this._icon, texTitle);

		_this._btnToday = GameObject.Find(_this.name + "/bg/btnToday").GetComponent<T3BaseButton>();
		// The checkbox starts checked, so pressing OK without touching it hides the popup for the
		// rest of the day.
		_this._btnToday.SetChecked(true);

		_this.SetType(eType);
		_this.SetButtonTag(1123, 1124);

		_this._btnToday.iTag = 1125;

		string strHead = StringData.dicPopupMsg[300010].GetName();
		string strBody = StringData.dicPopupMsg[300010].GetDesc();
		_this.SetText(strHead, strBody);

		iTween.ScaleTo(_this._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));

		return _this;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag) {
		case 1123:
			if(_btnToday.IsChecked) {
				PlayerPrefs.SetInt("EVENT_RANK", SharedData.iServerTimeSec);
			} else {
				// Clearing the stamp to 0 lets the popup show on the next call.
				PlayerPrefs.SetInt("EVENT_RANK", 0);
			}
			Invisible(null, string.Empty);

			break;
		case 1124:
			Invisible(null, string.Empty);

			break;

		case 1125:
			_btnToday.SetChecked(!_btnToday.IsChecked);
			break;
		}
	}
}
