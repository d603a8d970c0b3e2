/*
 * Scrolling notice banner that queues ID and message pairs in a static list and moves them right
 * to left across three rotating text labels. AddNotify creates the banner from a prefab when none
 * exists, passing the first pair through SetPreStartParams so PreStart enqueues it at Start;
 * otherwise it enqueues on the live instance. Update calls Show every frame. Show waits until the
 * current label has cleared x 0, then switches labels and starts the next queued item. CheckShow
 * closes the banner once the queue is empty and no label is still moving.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatNotify : PopupScene
{
    public class STChatNotify
    {
        public int              iType;
        public string           strID;
        public string           strNotify;
    }

    public static ChatNotify _this;
    public static GameObject _goPrefab;

    private T3DynamicFont _fontCur;

    public T3DynamicFont _font1;
    public T3DynamicFont _font2;
    public T3DynamicFont _font3;

    /// <summary>
    /// Static, so entries left in the queue carry over to the next banner instance.
    /// </summary>
    static List<STChatNotify> _list;
    bool _bScroll;


    /// <summary>
    /// aParams[0] is the sender ID and aParams[1] the message, both cast to string.
    /// </summary>
    public static void AddNotify(params object[] aParams)
    {
        if (_this == null)
        {
            if (_goPrefab == null)
            {
                _goPrefab = Resources.Load("Prefab/Chatting/ChatNotify") as GameObject;
            }

            ChatNotify notify = (Instantiate(_goPrefab) as GameObject).GetComponent<ChatNotify>();
            notify.SetPreStartParams(aParams);
        }
        else
            _this.AddChatNotify((string)aParams[0], (string)aParams[1]);
    }

    public override void Awake()
    {
        _this = this;

        if (_list == null)
        {
            _list = new List<STChatNotify>();
        }

        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 244, gameObject.transform.localPosition.z);

        _fontCur = _font1;
        // Parks the first label off to the right until Show positions it.
        _fontCur.transform.localPosition = new Vector3(1000, _fontCur.transform.localPosition.y, _fontCur.transform.localPosition.z);

        base.Awake();
    }

    protected override void PreStart(object[] aoParam)
    {
        AddChatNotify((string)aoParam[0], (string)aoParam[1]);
        base.PreStart(aoParam);
    }

    public void AddChatNotify(string ID, string Msg)
    {
        STChatNotify addNotify = new STChatNotify();
        addNotify.iType = 1;
        addNotify.strID = ID;
        addNotify.strNotify = Msg;
        _list.Add(addNotify);

        CheckShow();
    }

    private void Show()
    {
        if (_bScroll == true)
        {
            // Right edge of the label; once negative it has cleared x 0, and the next label may
            // start while this one keeps moving.
            float fCurPos = _fontCur.GetLineWidth() + _fontCur.transform.localPosition.x;
            if (0 > fCurPos)
            {
                // Rotates labels 1, 2, 3, then back to 1.
                if (_font1 == _fontCur)
                {
                    _fontCur = _font2;
                }
                else if (_font2 == _fontCur)
                {
                    _fontCur = _font3;
                }
                else if (_font3 == _fontCur)
                {
                    _fontCur = _font1;
                }

                _bScroll = false;
            }
            else
            {
                return;
            }
        }

        if (0 < _list.Count)
        {
            _bScroll = true;

            STChatNotify notify = _list[0];
            _list.RemoveAt(0);

            _fontCur.gameObject.transform.localPosition = new Vector3(550, _fontCur.gameObject.transform.localPosition.y, _fontCur.gameObject.transform.localPosition.z);

            string strNotify = notify.strID + " : " + notify.strNotify;
            AMisc.SetTextDynamic(_fontCur, strNotify);

            float fFontWidth = _fontCur.GetLineWidth();
            
            // Starts at x 550 and ends at -(550 + width) at speed 180, e.g. width 300 ends at
            // -850; completion calls CheckShow.
            iTween.MoveTo(_fontCur.gameObject, iTween.Hash("x", -(550f+ fFontWidth), "islocal", true, "speed", 180,
                "oncompletetarget", this.gameObject, "oncomplete", "CheckShow"));
        }
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        base.OnTweenOutComplete(bDestroy);
    }

    public override void Update()
    {
        if (GlobalHome._this != null)
        {
            if (HomeSystemBar._this != null)
            {
                if (HomeSystemBar._this.IsShow())
                {
                    // Lowers the banner from y 244 to 200 while the home system bar is shown.
                    gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 200, gameObject.transform.localPosition.z);
                }
                else
                {
                    gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 244, gameObject.transform.localPosition.z);
                }
            }
        }

        Show();
        
        base.Update();
    }

    public bool CheckShow()
    {
        // Returns true while messages are queued or labels are still moving; only when neither
        // holds does it finish with the destroy flag set.
        if (_list.Count <= 0)
        {
            if (iTween.IsPlaying(_font1.gameObject) || iTween.IsPlaying(_font2.gameObject) || iTween.IsPlaying(_font3.gameObject))
            {
                Invoke("CheckShow", 2.0f); // delay 2초에 한 번씩, 리스트의 사이즈를 체크한다.
                return true;    // All tween animations had not been completed, so show NOTHING 
            }

            OnTweenOutComplete(true);
            return false;
        }

        return true;
    }
}
