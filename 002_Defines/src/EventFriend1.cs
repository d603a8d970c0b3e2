/*
 * Shows a once-a-day friend event popup, but only inside an event window read from a Lua table and
 * only when no tutorial is running. A "don't show today" checkbox stores the server time in
 * PlayerPrefs when the popup is confirmed. InstantiatePrefab compares that stored time with the
 * current server time to skip repeat showings on the same day.
 */
using System;
using System.Globalization;
using UnityEngine;

public class EventFriend1 : T3Popup
{
	private T3BaseButton _btnToday;

	/// <summary>
	/// Makes the window dates parse only once per run. Later calls reuse the cached _dateStart and
	/// _dateEnd.
	/// </summary>
	private static bool _bOnce;

	private static DateTime _dateStart;

	private static DateTime _dateEnd;

	public static bool IsEventPeriod()
	{
		if (!_bOnce)
		{
			_bOnce = true;
			string strStart = T3Lua.GetString("Event_idx", 1000002, 1);
			string strEnd = T3Lua.GetString("Event_idx", 1000002, 2);
			string format = "yyyy.MM.dd HH:mm:ss";
			// If parsing fails, TryParseExact leaves DateTime.MinValue. A failed end date
			// therefore makes the window never match.
			DateTime.TryParseExact(strStart, format, null, DateTimeStyles.None, out _dateStart);
			DateTime.TryParseExact(strEnd, format, null, DateTimeStyles.None, out _dateEnd);
		}
		DateTime now = DateTime.Now;
		// Both bounds are inclusive.
		if (_dateStart.Ticks <= now.ToLocalTime().Ticks && now.ToLocalTime().Ticks <= _dateEnd.Ticks)
		{
			return true;
		}
		return false;
	}

	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType, int iState = 1)
	{
		if (GlobalTutorial._this != null)
		{
			return null;
		}
		if (!IsEventPeriod())
		{
			return null;
		}
		int iSavedTime = PlayerPrefs.GetInt("EVENT_FRIEND", 0);
		if (iSavedTime != 0)
		{
			T3Time t3Time = new T3Time(iSavedTime);
			T3Time t3Time2 = new T3Time(SharedData.iServerTimeSec);
			// Only month and day are compared, so a stored time on the same calendar day
			// suppresses the popup.
			if (t3Time.Month == t3Time2.Month && t3Time.Day == t3Time2.Day)
			{
				return null;
			}
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Event/EventRank"));
		gameObject.name = "EventFriend1";
		T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);
		EventFriend1 eventFriend = (EventFriend1)gameObject.AddComponent("EventFriend1");
		SMainMenu._this.AddPopup(eventFriend);
		eventFriend.InitFind();
		Texture2D image = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("event_friend");
		AMisc.SetImage(eventFriend._icon, image);
		eventFriend._btnToday = GameObject.Find(eventFriend.name + "/bg/btnToday").GetComponent<T3BaseButton>();
		// The "today" checkbox starts checked, so confirming without touching it suppresses the
		// popup for the rest of the day.
		eventFriend._btnToday.SetChecked(true);
		eventFriend.SetType(eType);
		eventFriend.SetButtonTag(1123, 1124);
		eventFriend._btnToday.iTag = 1125;
		string name = StringData.dicPopupMsg[300005].GetName();
		string desc = StringData.dicPopupMsg[300005].GetDesc();
		eventFriend.SetText(name, desc);
		iTween.ScaleTo(eventFriend._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));
		return eventFriend;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 1123:
			if (_btnToday.IsChecked)
			{
				// A checked box records the current server time. An unchecked box resets the key
				// to 0, which re-enables the popup.
				PlayerPrefs.SetInt("EVENT_FRIEND", SharedData.iServerTimeSec);
			}
			else
			{
				PlayerPrefs.SetInt("EVENT_FRIEND", 0);
			}
			Invisible(null, string.Empty);
			break;
		case 1124:
			// Closes without touching the saved "EVENT_FRIEND" value.
			Invisible(null, string.Empty);
			break;
		case 1125:
			_btnToday.SetChecked(!_btnToday.IsChecked);
			break;
		}
	}
}
