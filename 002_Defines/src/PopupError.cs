/*
 * Shows an error popup and routes its buttons. SetError takes the header and message from the
 * error table, or uses a generic code header and network message when the code is missing. For
 * some codes it then swaps in a specific message and button tags. OnTouchUp turns those tags into
 * closing the popup or opening a shop tab.
 */
using System;
using UnityEngine;

public class PopupError : T3Popup
{
	private int _iError;

    public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
    {
        T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupError", true);
        return popup;
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        Debug2.Log(">>>> PopupError >> " + button.iTag + "   " + _iError);

        //현재 에러 코드에서 버튼 번호를 지정한것들 쭉 합쳐서..

        switch (button.iTag)
        {
            case 8181:    //닫기 버튼 처리..
            case 999999:    //선수 퇴출에서 쓰임. Close 값 - 선수 교체 페이지 초기화를 위해 999999 그대로 사용
                // Closing works without the main menu. The shop buttons below need SMainMenu._this
                // to be set.
                if (SMainMenu._this != null) SMainMenu._this.ClearPopup();
                _iError = 0;
                DestroyImmediate(base.gameObject);
                break;
            case 8182:    // 골든볼 상점 연결
                DestroyImmediate(base.gameObject);
                SMainMenu._this.ClearPopup();
                // If the shop scene isn't open, it is loaded and then set to tab 1. An open shop
                // just switches tabs with MoveType. Tags 8183, 8184 and 8185 repeat this with tabs
                // 2, 5 and 4.
                if (null == SShop._this) { SMainMenu._this.ChangeScene("SShop", false, false, null); SShop.SetType(1); }
                else SShop.MoveType(1);

                _iError = 0;
                break;
            case 8183:    // DCoin 상점 연결
                DestroyImmediate(base.gameObject);
                SMainMenu._this.ClearPopup();
                if (null == SShop._this) { SMainMenu._this.ChangeScene("SShop", false, false, null); SShop.SetType(2); }
                else SShop.MoveType(2);

                _iError = 0;
                break;
            case 8184:    // DPoint 상점 연결
                DestroyImmediate(base.gameObject);
                SMainMenu._this.ClearPopup();
                if (null == SShop._this) { SMainMenu._this.ChangeScene("SShop", false, false, null); SShop.SetType(5); }
                else SShop.MoveType(5);

                _iError = 0;
                break;
            case 8185:    // 선수 슬롯확장 모드 연결
                DestroyImmediate(base.gameObject);
                SMainMenu._this.ClearPopup();
                if (null == SShop._this) { SMainMenu._this.ChangeScene("SShop", false, false, null); SShop.SetType(4); }
                else SShop.MoveType(4);

                _iError = 0;
                break;

        }
    }

    /// <summary>
    /// Removes the popup object at the end of the frame, unlike the immediate removal in OnTouchUp.
    /// </summary>
    void PopupTweenEnd()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

	public void SetError(int iError)
	{
		_iError = iError;

		string strHeader = string.Empty;
		string strMsg = string.Empty;

		// For example, code 1234 with no entry gives the header "Error Code [1234]" and the
		// generic network message. With an entry, the header is the entry's name followed by
		// [1234].
		if (StringData.dicErrorInfo.ContainsKey(iError))
		{
			strHeader = string.Format("{0} [{1}]", StringData.dicErrorInfo[iError].GetName(), iError);
			strMsg = StringData.dicErrorInfo[iError].GetDesc();
		}
		else
		{
			strHeader = string.Format("Error Code [{0}]", iError);
			strMsg = StringData.dicNetworkMsg[41].GetDesc();
		}
		// Each case pairs one shop tag with the close tag 8181. Codes without a case get 8181
		// twice, so either button just closes.
		switch ((Defines.E_GAME_ERROR_T)iError)
		{
			// Uses placeholder text when game text 10039 is missing. The earlier header stays
			// unless error entry 319 exists. The button offered is the tag-8184 shop tab, as in
			// the DPoint case.
			case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_QUERYOTHERTEAMINFO:
                //상대팀 정보보기 에러
                if(StringData.dicGameText.ContainsKey(10039) == true)
                    strMsg = StringData.dicGameText[10039].GetDesc();
                else
                    strMsg = "10039 No String";

				if (StringData.dicErrorInfo.ContainsKey(319) == true)
                    strHeader = StringData.dicErrorInfo[319].GetDesc();

				SetText(strHeader, strMsg);
				SetButtonTag(8184, 8181);
				break;
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHDPOINT:
                strMsg = StringData.dicPopupMsg[400003].GetDesc();
				SetText(strHeader, strMsg);
				SetButtonTag(8184, 8181);
				break;
            // Not-enough-fund offers the tag-8183 shop tab, while the ticket and player-slot cases
            // both use 8185.
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHFUND:
                strMsg = StringData.dicPopupMsg[400004].GetDesc();
				SetText(strHeader, strMsg);
				SetButtonTag(8183, 8181);
				break;
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_INSUFFICIENTPLAYERSLOT:
				SetText(strHeader, strMsg);
				SetButtonTag(8185, 8181);
				break;
            case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHTICKET:
                strMsg = StringData.dicPopupMsg[400005].GetDesc();
				SetText(strHeader, strMsg);
				SetButtonTag(8185, 8181);
				break;

			// Both billing errors share one message and the tag-8182 shop tab.
			case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_BILLINGEXCEPTIONERROR:
			case Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_BILLINGINSUFFICIENTGOLDENBALL:
                strMsg = StringData.dicPopupMsg[400002].GetDesc();
				SetText(strHeader, strMsg);
				SetButtonTag(8182, 8181);
				break;

			default:
				SetText(strHeader, strMsg);
				SetButtonTag(8181, 8181);
				break;
		}
	}

}
