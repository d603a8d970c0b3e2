/*
 * Shows the shop advertisement panel at most once per day during a configured window.
 * InstantiatePrefab checks the PlayerPrefs day stamp, then IsEventPeriod, writes the stamp and
 * opens the sub-scene, calling TweenIn itself. The panel slides in from above and slides out
 * downward, destroying itself when the slide ends.
 */
using UnityEngine;
using System;
using System.Text;

public class EventShop : PopupScene
{
	public exSprite _bg;
	private static bool _bPeriodOnce = false;
	private static DateTime _dateStart, _dateEnd;
	public T3DynamicFont _dfontOKFont;		// 하단 Ok

	public static void InstantiatePrefab()
	{
		// 한번만 표시하기 위해 저장해둠..
		int iEvent = PlayerPrefs.GetInt("EVENT_SHOP", 0);
		if(iEvent != 0) {
			T3Time tEvent = new T3Time(iEvent);
			T3Time tCurr = new T3Time(SharedData.iServerTimeSec);
			// Only month and day are compared; a stamp from the same day returns early.
			if(tEvent.Month == tCurr.Month &&
				tEvent.Day == tCurr.Day)
			{
				return;
			}
		}

		// 시간비교한다.
		if(false == IsEventPeriod())
			return;

		// The stamp is written before the panel opens, so it counts as shown even if it is closed
		// at once.
		PlayerPrefs.SetInt("EVENT_SHOP", SharedData.iServerTimeSec);

		// 이벤트 추가
		BaseScene script = SMainMenu._this.AddSubScene(SRoot._this.gameObject, "Prefab/Event/EventShop");
		script.TweenIn(SRoot._this.gameObject);
	}

	public static bool IsEventPeriod()
	{
		if(false == _bPeriodOnce) {
			_bPeriodOnce = true;

			// Both bounds are config keys resolved through game text; an unparsable end stays
			// DateTime.MinValue, so no time is inside the window.
			string strTimeStart = StringData.GetStringFromGameText(T3Lua.GetString("EVENT_SHOP", 1));
			string strTimeEnd = StringData.GetStringFromGameText(T3Lua.GetString("EVENT_SHOP", 2));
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

	public override void Start()
	{
		base.Start();

		AMiscGame.SetGameText(_dfontOKFont, 572);
	}


	public override void TweenIn(GameObject goParent)
	{
		// Starts the background 900 units up, then moves it to 0 over 0.6 seconds after
		// TWEEN_DELAY, and locks touch.
		_bg.transform.localPosition = new Vector3(_bg.transform.localPosition.x, 900.0f, _bg.transform.localPosition.z);
		iTween.MoveTo(_bg.gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.6f, "delay", TWEEN_DELAY));
		_bLockTouch = true;
	}
	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
	}
	public override void TweenOut(GameObject goParent, bool bDestroy=true)
	{
		// Moves down to -900 and passes bDestroy on to OnTweenOutComplete, which here destroys
		// regardless.
		iTween.MoveTo(_bg.gameObject, iTween.Hash("y", -900, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.6f, "delay", TWEEN_DELAY,
			"oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));
	}
	public override void OnTweenOutComplete(bool bDestroy)
	{
		Destroy(gameObject);
	}

	// 초기 값 세팅
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);

		Texture2D texTitle = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("shop_ad");
		AMisc.SetImage(_bg, texTitle);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag) {
		case 9999:
			TweenOut(null);
			break;
		}

	}
}
