/*
 * Runs a promotion-code popup. InstantiatePrefab builds it from a prefab, attaches this component
 * by name, finds its child widgets by path and fills in their texts. Each of the two input boxes
 * opens the on-screen keyboard. _inputboxNumber, set when a box is touched, tells UpdateKey which
 * box gets the finished text, and the popup is raised while a keyboard is open. The send button
 * joins both boxes into one code, sends it over the login connection and shows a progress
 * indicator; ResponseCoupon later hides the indicator and prints a message chosen by the server's
 * result code.
 */
using System;
using System.Text;
using UnityEngine;

public class PopupCoupon : T3Popup
{
    public static  PopupCoupon _this = null;

    public T3BaseButton         _btnAction;

    public T3DynamicFont        _fontTeamName;    // input box1
    public T3DynamicFont        _fontTeamName2;    // input box2
    public T3DynamicFont        _fontResult; // 서버에서의 반환 메세지를 출력하기 위한
    public T3DynamicFont        _btfontClose;    // close button text
    public GameObject _box;

    private TouchScreenKeyboard _touchKeyboard;
    private int _inputboxNumber = -1;   // 어떤 input box를 눌렀는지 체크. 0이면 1번을 누름. 1이면 2번 누름.(000 인지 0000 인지 둘다 무관하게 하기 위해 000Input, 0000Input 로 쓰지 않았음)

    public int ErrorNumber = 0;

    public static void DeDestroy()
    {
        PopupCoupon._this = null;
    }

    public override void Awake()
    {
        base.Awake();
        PopupCoupon._this = this;
    }

    public static T3Popup InstantiatePrefab(GameObject goParent, T3Popup.E_TYPE eType)
    {
        GameObject goObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Popup/PopupCoupon"));
        goObj.name = "PopupCoupon";
        goObj.transform.localPosition = new Vector3(goObj.transform.localPosition.x, goObj.transform.localPosition.y, -100f);
        T3BaseObject.SetParent(goObj, goParent, goObj.transform.localPosition, Vector3.one);
        // The object was just named PopupCoupon, so adding a component by that name attaches this
        // class, which is then registered with the main menu.
        PopupCoupon _pop = (PopupCoupon)goObj.AddComponent(goObj.name);
        SMainMenu._this.AddPopup(_pop);
        _pop.InitFind();
        _pop._btnAction = _pop._goOK.GetComponent<T3BaseButton>();
        // Each child lookup is a full scene path that starts with the object's name, so the
        // prefab's hierarchy under bg must match these paths.
        _pop._fontTeamName = GameObject.Find(goObj.name + "/bg/fontTeamName").GetComponent<T3DynamicFont>();
        _pop._fontTeamName2 = GameObject.Find(goObj.name + "/bg/fontTeamName2").GetComponent<T3DynamicFont>();
        _pop._fontResult = GameObject.Find(goObj.name + "/bg/fontResult").GetComponent<T3DynamicFont>();
        _pop._box = GameObject.Find(goObj.name + "/bg/box").gameObject;
        _pop._bAbleHardBackButton = true;

        _pop._btfontClose = GameObject.Find(goObj.name + "/bg/btnClose/dfont").GetComponent<T3DynamicFont>();

        // 텍스트 세팅
        string sMessage = "10040: Promotion Code";
        string sMessage2 = "10041: please enter the code";
        // Each built-in English text stays only when the game-text table has no entry for its key.
        if (StringData.dicGameText.ContainsKey(10040))
        {
            sMessage = StringData.dicGameText[10040].GetDesc();
        }
        if (StringData.dicGameText.ContainsKey(10041))
        {
            sMessage2 = StringData.dicGameText[10041].GetDesc();
        }
        _pop.SetText(sMessage, sMessage2);


        _pop._fontResult.text = string.Empty;

        if (StringData.dicGameText.ContainsKey(10006))
        {
            _pop._btfontClose.text = StringData.dicGameText[10006].GetDesc();
        }

        AMisc.SetTextDynamic(_pop._fontResult, _pop._fontResult.text);
        AMisc.SetTextDynamic(_pop._btfontClose, _pop._btfontClose.text);

        // This runs last, so the close button ends up showing this network message, or "-" when
        // the key is missing, instead of the game text set above.
        if (StringData.dicNetworkMsg.ContainsKey(48))
        {
            AMisc.SetTextDynamic(_pop._btfontClose, StringData.dicNetworkMsg[48].GetDesc());
        }
        else
        {
            AMisc.SetTextDynamic(_pop._btfontClose, "-");
        }

        // Grows the background to full size, then calls OnCompleteIn on the popup when the tween
        // ends.
        iTween.ScaleTo(_pop._goBG, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME, "oncompletetarget", _pop.gameObject, "oncomplete", "OnCompleteIn"));

        // Tag 10005 sends and tag 10006 closes, matching the cases in OnTouchUp.
        _pop.SetButtonTag(10005, 10006);

        return _pop;
    }

    public override void Update()
    {
        UpdateKey();
    }

    /// <summary>
    /// Polled every frame. Once the keyboard reports done, its text is cut to 4 characters (for
    /// example "ABCDEF" becomes "ABCD") and written to the box chosen by _inputboxNumber.
    /// </summary>
    private void UpdateKey()
    {
        if (_touchKeyboard != null)
        {
            if (_touchKeyboard.done)
            {
                string _text = _touchKeyboard.text; 

                if (4 < _text.Length)
                {
                    _text = _text.Substring(0, 4);
                }

                if (_inputboxNumber == 0) // 1
                {
                    _fontTeamName.text = _text;
                    _fontTeamName.Commit();
                }
                else if (_inputboxNumber == 1)  // 2
                {
                    _fontTeamName2.text = _text;
                    _fontTeamName2.Commit();
                }

                // Dropping the keyboard reference stops the polling, and the popup returns to its
                // normal position on the next frame.
                _touchKeyboard = null;

                // The send button follows only the box just edited, so emptying one box disables
                // sending even if the other box still has text.
                if (0 < _text.Length)
                {
                    _btnAction.SetEnable(true);
                }
                else
                {
                    _btnAction.SetEnable(false);
                }
            }

            // Holds the popup 180 units up for as long as a keyboard is open, and back at the
            // origin otherwise.
            this.gameObject.transform.localPosition = new Vector3(0f, 180f, 0f);
        }
        else
        {
            this.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    public void ResponseCoupon(int nResult)
    {
        // Hides the progress indicator that the send button opened.
        AMisc.Progress(false, true);

        switch (nResult)
        {
            // Codes 322 and 325 share one message. In the coupon cases, the built-in text is
            // replaced by the game-text entry when one exists, and red is applied only together
            // with that entry; codes 12 and 3 are always red.
            case 322:
            case 325:
                _fontResult.text = "325, 10002: coupon code no.";
                if (StringData.dicGameText.ContainsKey(10042))
                {
                    _fontResult.text = StringData.dicGameText[10042].GetDesc();
                    _fontResult._Color = Color.red;
                }
                AMisc.SetTextDynamic(_fontResult, _fontResult.text);
                break;
            case 326:
                _fontResult.text = "326, 10008: coupon code has already been used.";
                if (StringData.dicGameText.ContainsKey(10045))
                {
                    _fontResult.text = StringData.dicGameText[10045].GetDesc();
                    _fontResult._Color = Color.red;
                }
                AMisc.SetTextDynamic(_fontResult, _fontResult.text);
                break;
            case 327:
                _fontResult.text = "327, 10003: coupon code is expired.";
                if (StringData.dicGameText.ContainsKey(10043))
                {
                    _fontResult.text = StringData.dicGameText[10043].GetDesc();
                    _fontResult._Color = Color.red;
                }
                AMisc.SetTextDynamic(_fontResult, _fontResult.text);
                break;
            case 12:
                _fontResult.text = "12, system error";
                _fontResult._Color = Color.red;
                AMisc.SetTextDynamic(_fontResult, _fontResult.text);
                break;
            case 3:
                _fontResult.text = "3, system error";
                _fontResult._Color = Color.red;
                AMisc.SetTextDynamic(_fontResult, _fontResult.text);
                break;
            case 0:
                _fontResult.text = "0, success";
                if (StringData.dicGameText.ContainsKey(10044))
                {
                    _fontResult.text = StringData.dicGameText[10044].GetDesc();
                }
                AMisc.SetTextDynamic(_fontResult, _fontResult.text);
                break;
            default:
                // Any unlisted code clears the result text.
                AMisc.SetTextDynamic(_fontResult, string.Empty);                
                break;
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // Input Box1
            case 10001:
                _inputboxNumber = 0; // Input Box1이 눌림.

                // The keyboard starts with the box's current text, and the box is blanked while it
                // is edited; UpdateKey writes the result back.
                _touchKeyboard = TouchScreenKeyboard.Open(_fontTeamName.text, TouchScreenKeyboardType.EmailAddress);
                AMisc.SetTextDynamic(_fontTeamName, string.Empty);
                break;          

            // Input Box2
            case 10002:
                _inputboxNumber = 1; // Input Box2가 눌림.

                _touchKeyboard = TouchScreenKeyboard.Open(_fontTeamName2.text, TouchScreenKeyboardType.EmailAddress);
                AMisc.SetTextDynamic(_fontTeamName2, string.Empty);
                break;

            // send button
            case 10005:
                
                // The code is the two boxes joined in order, so "ABCD" and "EFGH" give "ABCDEFGH".
                // The length sent is the character count of that string, and the string is sent as
                // UTF-8 bytes.
                string _strCoupon = _fontTeamName.text + _fontTeamName2.text;
                int _iMsgLen = _strCoupon.Length;

                Byte[] buffMessage = Encoding.UTF8.GetBytes(_strCoupon);

                Debug2.Log(">>>> PopupCoupon.RequestCoupon >> " + _strCoupon);

                BaseScene._loginNet._kProxyMessage.RequestCoupon(Defines.E_SERVICE.MESSAGE, _iMsgLen, buffMessage);

                // The progress indicator stays open until ResponseCoupon hides it.
                AMisc.Progress(true, true, -1);
                break;

            // close button
            case 10006:
                Invisible();
                break;
        }
    }
}
