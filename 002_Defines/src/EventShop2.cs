/*
 * Offers one item, id 91046, in a sliding panel built on EventShop, with a cooldown of _DelayHour
 * hours per trigger type and no further offers once a purchase flag is set. Closing asks for
 * confirmation in a popup while the panel slides out without being destroyed; the popup either
 * destroys the panel or slides it back. The buy button sends a billing check through whichever of
 * SShop, GlobalHome or SCard is open.
 */
using UnityEngine;
using System;
using System.Text;
using System.Linq;

public class EventShop2 : EventShop
{
	public T3DynamicFont _dfontBuyFont;
	private const int _iItemID = 91046;
	private Defines.STItems _stItem;
	private T3Popup _popup;
	private const int _DelayHour = 3;

	public static void InstantiatePrefab(int iType)
	{
		if(GlobalTutorial._this != null)
			return;

		string strKey = string.Empty;
		switch(iType) {
		case 1:
			strKey = "EVENT_SHOP2";
			break;
		case 2:
			strKey = "EVENT_SHOP2_FAIL";
			break;
		}

		// 3 시간 지났는지 체크한다.
		int iPrefTime = PlayerPrefs.GetInt(strKey, 0);
		if(iPrefTime != 0) {
			T3Time tPrefTime = new T3Time(iPrefTime);
			T3Time tCurrTime = new T3Time(SharedData.iServerTimeSec);
			TimeSpan tsElasped = tCurrTime.GetDate(false) - tPrefTime.GetDate(false);
			// Example: a stamp at 10:00 and a current time of 12:30 give 2.5 hours, below 3, so
			// nothing opens; at 13:00 it opens.
			if(tsElasped.TotalHours < _DelayHour) {
				return;
			}
		}

		if(PlayerPrefs.GetInt("BOUGHT_EVENT_SHOP2", 0) != 0)
			return;

		PlayerPrefs.SetInt(strKey, SharedData.iServerTimeSec);

		SMainMenu._this.AddSubScene(SRoot._this.gameObject, "Prefab/Event/EventShop2");
	}

	public override void Awake()
	{
		base.Awake();

		AMiscGame.SetGameText(_dfontBuyFont, 54);
		AMiscGame.SetGameText(_dfontOKFont, 572);
	}

	// 초기 값 세팅
	protected override void PreStart(object[] aoParam)
	{
		// Base PreStart sets the shop_ad image first; it is replaced right after.
		base.PreStart(aoParam);

		Texture2D texTitle = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("event_perfect");
		AMisc.SetImage(_bg, texTitle);

		// 아이템 정보를 savedata 에서 읽는다.
		var item = SharedData.listItems.Where(row => row._iItemID == _iItemID).ToList();

		// If the item is not in listItems, _stItem stays null and the buy button shows the
		// fallback message.
		if(item.Count > 0)
			_stItem = item[0];

		// TweenIn is started here because this InstantiatePrefab does not call it.
		TweenIn(gameObject.transform.parent.gameObject);
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		// Unlike EventShop, a slide-out with bDestroy false keeps the panel alive for the
		// confirmation popup.
		if(bDestroy)
			Destroy(gameObject);
	}

	// 모든 버튼 터치 이벤트.
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag) {
		case 7801:
			// Close button of the confirmation popup: slides the panel back in.
			Destroy(_popup.gameObject);
			SMainMenu._this.ClearPopup();
			TweenIn(null);
			break;

		case 7802:
			Destroy(_popup.gameObject);
			SMainMenu._this.ClearPopup();
			OnTweenOutComplete(true);
			break;

		case 7803:
			Destroy(_popup.gameObject);
			SMainMenu._this.ClearPopup();
			break;

		case 9999:
			TweenOut(null, false);
			_popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE);
			_popup.transform.localPosition = new Vector3(
				_popup.transform.localPosition.x,
				_popup.transform.localPosition.y,
				-100.0f);
			_popup.SetText(string.Empty, StringData.dicPopupMsg[400001].GetDesc());
			_popup.SetButtonTag(7802, 7801);
			break;

		case 9998:
			if(_stItem == null) {
				ShowPopupMessage(string.Empty, string.Empty);
				return;
			}

			if(null != SShop._this) {
				if(Application.platform == RuntimePlatform.Android) {
					// On Android the request is sent only when the market is ANDROID; otherwise
					// the tap does nothing. 29 is passed on Android and 30 elsewhere, and only
					// SShop also gets the currency value.
					if(LoginNet.GetMarket() != (int)LoginNet.E_OS.ANDROID)
						return;
					SShop._this.RequestBillingCheck(_stItem._iItemID, 29, _stItem._strCurrencyValue);
				}
				else
					SShop._this.RequestBillingCheck(_stItem._iItemID, 30, _stItem._strCurrencyValue);
			}
			else if(null != GlobalHome._this) {
				if(Application.platform == RuntimePlatform.Android) {
					if(LoginNet.GetMarket() != (int)LoginNet.E_OS.ANDROID)
						return;
					GlobalHome._this.RequestBillingCheck(_stItem._iItemID, 29);
				}
				else
					GlobalHome._this.RequestBillingCheck(_stItem._iItemID, 30);
			}
			else if(null != SCard._this) {
				if(Application.platform == RuntimePlatform.Android) {
					if(LoginNet.GetMarket() != (int)LoginNet.E_OS.ANDROID)
						return;
					SCard._this.RequestBillingCheck(_stItem._iItemID, 29);
				}
				else
					SCard._this.RequestBillingCheck(_stItem._iItemID, 30);
			}
			break;
		}
	}

	public void ShowPopupMessage(string strTitle, string strMessage)
	{
		_popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK);
		_popup.transform.localPosition = new Vector3(
			_popup.transform.localPosition.x,
			_popup.transform.localPosition.y,
			-100.0f);
		// Title and message act as format strings, with the item name and description as {0}.
		if(_stItem != null) {
			_popup.SetText(
				string.Format(strTitle, _stItem._strItemName),
				string.Format(strMessage, _stItem._strItemDescription));
		}
		else {
			_popup.SetText(T3Lua.GetString("SSHOP_POPUP", 3), StringData.GetStringFromGameText(T3Lua.GetString("SSHOP_POPUP", 4)));
		}

		_popup.SetButtonTag(7803, 7803);
	}

}
