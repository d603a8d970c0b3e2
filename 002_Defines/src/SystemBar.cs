/*
 * Notification bar reachable through the static _this, hidden after Start. AddNoti picks the text
 * for the current language, shows the bar and slides it in. A delayed tween slides it back up
 * after 15 s, while a tap calls MoveOut, whose completion callback deactivates it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SystemBar : PopupScene 
{
	public static SystemBar _this;
	public T3DynamicFont _font;

	public SystemBar()
	{
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy ();

		_this = null;
	}
	
	// Use this for initialization
	public override void Start()
	{
		// _this is set in Start, so AddNoti called through _this before Start sees null.
		_this = this;

		base.Start();
		
		gameObject.SetActive(false);
	}

	public override void Update()
	{
		base.Update();
	}

	public override void OnTouchDown( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch (button.iTag)
		{
		case (int)E_BUTTON_TAG.NOTI_BAR:
			{
				// Stops all running tweens, including the pending 15 s slide-out, before the
				// tap-triggered move out.
				if (iTween.IsPlaying(gameObject))
				{
					iTween.Stop(gameObject);
				}

				MoveOut();

			}
			break;
		}
	}

	/// <summary>
	/// The string is split on '_'. Token 0 is skipped and the rest are read as language and text
	/// pairs, so "X_a_t1_b_t2" maps a to t1 and b to t2. Texts cannot contain '_'. An odd pair
	/// count runs past the array, and a repeated language throws in Dictionary.Add. An unmatched
	/// language shows empty text.
	/// </summary>
	public void AddNoti(string strNoti)
	{
		string[] strLanguageArray = strNoti.Split('_');

		Dictionary<string, string> stLanguageText	= new Dictionary<string, string>();

		int index = 1;
		while (index < strLanguageArray.Length)
		{
			string strLanguage = strLanguageArray[index++];
			string strText	= strLanguageArray[index++];
			stLanguageText.Add(strLanguage, strText);
		}

		string strChangeLanguage = SharedData.GetStrLanguage( SharedData.GetCurrLanguage() );

		string strResult		= string.Empty;
		if (stLanguageText.ContainsKey(strChangeLanguage))
		{
			strResult = stLanguageText[strChangeLanguage];
		}

		AMisc.SetTextDynamic(_font, strResult);

		gameObject.SetActive(true);
		MoveIn();
	}

	public void MoveIn()
	{
		// Starts at y 380 and tweens to 271. A second tween is queued 15 s later to return to y
		// 380; it does not deactivate the bar.
		transform.localPosition = new Vector3(transform.localPosition.x, 380, transform.localPosition.z);

		iTween.Stop(gameObject);

		iTween.MoveTo(gameObject, iTween.Hash("y", 271f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME));
		iTween.MoveTo(gameObject, iTween.Hash("y", 380f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 15f, "time", TWEEN_TIME));
	}

	public void MoveOut()
	{
		// Only this slide-out deactivates the bar, through OnTweenOutComplete.
		iTween.MoveTo(gameObject, iTween.Hash("y", 380f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete"));
	}

	private void OnTweenOutComplete()
	{
		gameObject.SetActive(false);
	}
}
