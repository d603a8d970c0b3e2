/*
 * Asks the server whether it is under maintenance and reacts to the reply. Visible stores the
 * intro, adds this component to the intro object so it receives popup button touches, and sends
 * the request. The handlers then move on to patching, show a toast, or show a maintenance popup
 * whose button quits the application.
 */
#region IMPORT
using System;
using System.Globalization;
using UnityEngine;
using SpotGamer;
#endregion

#region CLASS Intro20CheckServer
public class Intro20CheckServer : PopupScene {
    private static SIntro _intro;
    
    void Destroy() {
        _intro = null;
    }
    
    public static void Visible(SIntro intro) {
        _intro = intro;
        intro.gameObject.AddComponent<Intro20CheckServer>();
        WebManager.Instance.CheckServer();
    }
    
    //서버점검정보 텍스트 파싱 실패
    public static void OnResponseCheckServerFail(SPGResult message) {
        string buf = message.Result + " " + message.ExtraValue;
        // On failure only a toast is shown, and the intro state stays unchanged.
        BaseScene.Toast("CheckServer " + buf, 3.0f);
    }

    //답변성공
    public static void OnResponseCheckServerSuccess(SPGResult message) {

        // The reply's extra value is split on '|'. Field 0 is the status; for maintenance, fields
        // 1 and 2 hold the start and end times, so at least three fields are expected then.
        string[] arrBuf = message.ExtraValue.Split(new char[] { '|' });

        UnityEngine.Debug.Log("CheckServer  " + arrBuf[0]);

        //점검
        if (arrBuf[0].CompareTo("1") == 0) {
            string strStartTime = string.Empty;
            string strEndTime = string.Empty;

            string fromFormat = StringData.dicNetworkMsg[11].GetDesc();
            string toFormat = StringData.dicNetworkMsg[12].GetDesc();

            DateTime outDateTime;

            if (0 < arrBuf[1].Length) {
                // Times are parsed with the format text from message 11 and written out with the
                // format from message 12.
                DateTime.TryParseExact(arrBuf[1], fromFormat, null, DateTimeStyles.None, out outDateTime);
                strStartTime = outDateTime.ToString(toFormat, System.Globalization.CultureInfo.CurrentCulture);
            }

            if (0 < arrBuf[2].Length) {
                DateTime.TryParseExact(arrBuf[2], fromFormat, null, DateTimeStyles.None, out outDateTime);
                // The end time's output format is built by substituting the message-12 format into
                // the template from message 13.
                strEndTime = outDateTime.ToString(string.Format(StringData.dicNetworkMsg[13].GetDesc(), toFormat), System.Globalization.CultureInfo.CurrentCulture);
            }

            string title = StringData.dicNetworkMsg[14].GetDesc();
            string strMessage = string.Format(StringData.dicNetworkMsg[15].GetDesc(), strStartTime, strEndTime);
            T3Popup t3p = T3Popup.InstantiatePrefab(_intro.gameObject, T3Popup.E_TYPE.OK, "T3Popup", true);
            t3p.SetText(title, strMessage);
            // Both button tags are 3020, which OnTouchUp answers by quitting the application.
            t3p.SetButtonTag(3020, 3020);
        }
        else if (arrBuf[0].CompareTo("0") != 0) {
            // Any status other than "1" or "0" is only shown as a toast, and the state does not
            // change.
            BaseScene.Toast("CheckServer " + arrBuf[0], 3.0f);
        }
        else {
            // Status "0" means no maintenance, so the intro goes on to patching.
            _intro.SetState(SIntro.E_STATE.S40_PATCH);
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        int iTag = button.iTag;
        if (iTag == 3020) {
            Application.Quit();
            return;

        }
    }
}
#endregion
