/*
 * Drives a home-screen badge that blinks "NEW" and a notification banner that slides in and out.
 * Init records the banner's resting y and parks it at y 800. SetBadge fills the texts and starts
 * the blink when the count is positive, and clears everything otherwise. MoveIn starts a chain of
 * iTween callbacks, MoveShow then MoveShowTweenEnd then MoveOut, that slides the banner to x -130,
 * waits, slides it to x 280 and parks it again.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class HomeBadge : MonoBehaviour
{    
    public exSprite _sprBadgeBG;
    public T3DynamicFont _dfontBadge;

    public exSprite _sprNotifyBG;
    public T3DynamicFont _dfont0;
    public T3DynamicFont _dfont1;
    public T3DynamicFont _dfont2;
    public T3DynamicFont _dfont3;

    int _iType;
    int _iCount;
    bool _bNotify;

    /// <summary>
    /// Blink state: whether blinking runs, the visibility to apply next and the time since the last
    /// toggle.
    /// </summary>
    bool _bNewUpdate;
    bool _bNewUpdateDraw;
    float _fTimeTick;
    /// <summary>
    /// Banner's resting y, restored by MoveIn; Init must run before MoveIn.
    /// </summary>
    float _fNotifyY;

    public void Init()
    {
        _fNotifyY = _sprNotifyBG.transform.localPosition.y;
        _sprNotifyBG.transform.localPosition = new Vector3(_sprNotifyBG.transform.localPosition.x, 800f,_sprNotifyBG.transform.localPosition.z);
    }

    void Update()
    {
        if (_bNewUpdate)
        {
            // Toggles the badge text every 0.5 seconds. Subtracting keeps the overshoot, so 0.52
            // leaves 0.02 and the period stays steady.
            _fTimeTick += Time.deltaTime;
            if (0.5f <= _fTimeTick)
            {
                _fTimeTick -= 0.5f;
                _dfontBadge.gameObject.SetActive(_bNewUpdateDraw);
                _bNewUpdateDraw = _bNewUpdateDraw == false;
            }
        }
    }

    /// <summary>
    /// Type 2 expects two strings in obj, and type 3 expects two strings and a bool. A count of
    /// zero or less hides everything and stops the blink.
    /// </summary>
    public void SetBadge(int iType, int iCount, params object[] obj)
    {
        _iType = iType;
        _iCount = iCount;

        if (0 < _iCount)
        {
            _sprBadgeBG.gameObject.SetActive(true);
            AMisc.SetImage(_sprBadgeBG, "Images/Home/home_badge");
            AMisc.SetTextDynamic(_dfontBadge, "NEW");

            _sprNotifyBG.gameObject.SetActive(true);
            // Stays false for types other than 2 and 3, so MoveIn does nothing for them.
            _bNotify = false;

            _bNewUpdate = true;
            _bNewUpdateDraw = true;
            _fTimeTick = 0f;

            switch (_iType)
            {
                case 2:  // 업적
                    AMisc.SetImage(_sprNotifyBG, "Images/Home/home_achivement_badge_bg");
                    AMiscGame.SetGameText(_dfont0, 628);
                    AMisc.SetTextDynamic(_dfont1, CutString((string)obj[0]));
                    AMisc.SetTextDynamic(_dfont2, string.Empty);
                    AMisc.SetTextDynamic(_dfont3, CutString((string)obj[1]));
                    _bNotify = true;
                    break;
                case 3:  // 미션
                    AMisc.SetImage(_sprNotifyBG, "Images/Home/home_mission_badge_bg");
                    AMiscGame.SetGameText(_dfont0, 627);
                    AMisc.SetTextDynamic(_dfont1, CutString((string)obj[0]));
                    AMisc.SetTextDynamic(_dfont2, string.Empty);
                    AMisc.SetTextDynamic(_dfont3, CutString((string)obj[1]));
                    // Mission notices slide in only when the caller asks; achievement notices
                    // always do.
                    _bNotify = (bool)obj[2];
                    break;
            }
        }
        else
        {
            _sprBadgeBG.gameObject.SetActive(false);
            _sprNotifyBG.gameObject.SetActive(false);
            AMisc.SetTextDynamic(_dfontBadge, string.Empty);

            _bNotify = false;

            _bNewUpdate = false;
            _bNewUpdateDraw = true;
            _fTimeTick = 0f;

            AMisc.SetTextDynamic(_dfont0, string.Empty);
            AMisc.SetTextDynamic(_dfont1, string.Empty);
            AMisc.SetTextDynamic(_dfont2, string.Empty);
            AMisc.SetTextDynamic(_dfont3, string.Empty);
        }
    }

    /// <summary>
    /// Strips the font tags via ParseTag, then keeps at most 10 characters: a 14-character text
    /// becomes its first 10 plus "..".
    /// </summary>
    string CutString(string strText)
    {
        List<T3DynamicFont.STTag> tagls = new List<T3DynamicFont.STTag>();
        string result = T3DynamicFont.ParseTag(strText, ref tagls);

        if (10 < result.Length)
        {
            return result.Remove(10) + "..";
        }

        return result;
    }

    // Home Notify를 튀어나오게 만든다.
    public void MoveIn()
    {
        if (_bNotify)
        {
            _sprNotifyBG.gameObject.SetActive(true);
            _sprNotifyBG.transform.localPosition = new Vector3(_sprNotifyBG.transform.localPosition.x, _fNotifyY, _sprNotifyBG.transform.localPosition.z);
            // On completion, iTween calls MoveShow on this object by name.
            iTween.MoveTo(_sprNotifyBG.gameObject, iTween.Hash("x", -130f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.01f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveShow"));
        }
    }

    void MoveShow()
    {
        // Runs for 2 seconds and then calls MoveShowTweenEnd by name.
        iTween.UpdateTime(_sprNotifyBG.gameObject, iTween.Hash("time", 2f, "oncompletetarget", gameObject, "oncomplete", "MoveShowTweenEnd"));
    }

    void MoveShowTweenEnd()
    {
        iTween.MoveTo(_sprNotifyBG.gameObject, iTween.Hash("x", 280f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.01f, "time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "MoveOut"));
    }

    /// <summary>
    /// Also callable directly to end early. Parks the banner at y 800, stops its tweens and clears
    /// _bNotify, so MoveIn does nothing until SetBadge sets it again.
    /// </summary>
    public void MoveOut()
    {
        _sprNotifyBG.transform.localPosition = new Vector3(_sprNotifyBG.transform.localPosition.x, 800f, _sprNotifyBG.transform.localPosition.z);
        _bNotify = false;
        iTween.Stop(_sprNotifyBG.gameObject);
        _sprNotifyBG.gameObject.SetActive(false);
    }
}
