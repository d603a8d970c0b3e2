/*
 * Base class for the intro/login scene, holding its global state. A static _this reference is set
 * in Awake and cleared by Destroy. Connect opens a uniquely named login socket whose callbacks go
 * to _loginNet. EffectShake arms a one-shot flag that EffectLoginTouch consumes to spawn the touch
 * prompt. The static GoIntro and InitLoginData reset game and saved login state, and GoIntro
 * returns to SIntro by way of the SEmpty scene.
 */
using System.Collections;
using System.Collections.Generic;
using Defines;
using UnityEngine;

public class SIntro : BaseScene
{
    /// <summary>
    /// Byte-backed step codes for the intro flow. S07_BRATETOR and S08_PELNOLIX come after the S52
    /// entry as 16 and 17, so the numbers do not follow the S-prefix order.
    /// </summary>
    public enum E_STATE : byte
    {
        NONE = 0,

        // S03
        S03_NAVER = 1,
        S03_GOOGLE = 2,
        S03_LINE = 3,
        S03_LOGO = 4,

        // S04
        S04_LOGIN_WEB_LINE = 5,

        // S05
        S05_EFFECT = 6,
        S05_EFFECTTING = 7,

        // S10
        S10_CLAUSAL = 8,

        // S20
        S20_CHECKSERVER = 9,

        // S30
        S30_PATCH_VERSION = 10,

        // S40
        S40_PATCH = 11,

        // S49
        S49_LOGIN_GOOGLE = 12,

        // S50
        S50_LOGIN = 13,

        // S51
        S51_LOGIN_WEB = 14,

        // S52
        S52_LOGIN_GUEST = 15,
        S07_BRATETOR = 16,
        S08_PELNOLIX = 17,

    }

    /// <summary>
    /// Counts connections across every SIntro instance, so each new login socket gets a fresh name.
    /// </summary>
    public static int _iSocketCnt;
    public static string strSocket = "login";

    public static SIntro _this;
    public E_STATE _eState;

    // Effect
    protected float _fTimeBlink;
    protected GameObject _goBtnLogin, _goBtnGuest;
    protected T3BaseButton _btnNormal;
    protected GameObject _goWinPaper;
    protected bool _bLoginTouch;
    
    public E_STATE GetState()
    {
        return _eState;
    }

    public override void Awake()
    {
        base.Awake();

        _this = this;
        SharedData.isEdit = true;
    }

    public void Destroy()
    {
        _this = null;
    }

    public void Connect()
    {
        // 접속 메시지 변경	
        if (StringData.dicNetworkMsg.ContainsKey(4))
        {
            SetText(StringData.dicNetworkMsg[4].GetDesc());
        }

        #region 소켓
        // The host and port come from T3Lua keys, and the host string is passed through
        // AMisc.GetHostIP before use.
        string strIP = T3Lua.GetString("LOGIN_IP");
        strIP = AMisc.GetHostIP(strIP);

        int iPort = T3Lua.GetInt("LOGIN_PORT");
        int iServerKey = T3Lua.GetInt("iServer");

        _loginNet.SetScene(this);
        // The pre-increment makes the first socket "login1" and the next "login2", so a reconnect
        // never reuses an earlier name. OnConnected, OnDisconnected and OnReceive of _loginNet
        // become the socket's callbacks.
        _loginNet._socket = ClientSocketManager.Connect(strSocket + (++_iSocketCnt), strIP, iPort,
            _loginNet.OnConnected, _loginNet.OnDisconnected, _loginNet.OnReceive); ;
        #endregion
    }

    public void SetText(string strText)
    {
        AMisc.SetTextDynamic("Patch/font", strText);
    }

    protected GameObject EffectPlay(string strPath)
    {
        // Loads the prefab from Resources and names the copy after the prefab by removing Unity's
        // "(Clone)" suffix. It parents the copy under this scene at its own local position, then
        // starts its animation 0.2 seconds later through EffectCoroutine.
        GameObject goEffectBtnCharged = (GameObject)Instantiate(Resources.Load(strPath));

        goEffectBtnCharged.name = goEffectBtnCharged.name.Replace("(Clone)", string.Empty);
        T3BaseObject.SetParent(goEffectBtnCharged, this.gameObject, goEffectBtnCharged.transform.localPosition);
        StartCoroutine(EffectCoroutine(goEffectBtnCharged));

        return goEffectBtnCharged;
    }

    protected IEnumerator EffectCoroutine(GameObject go)
    {
        yield return new WaitForSeconds(0.2f);
        AMisc.PlayAni(go);
    }

    protected void EffectShake()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", 10);
        hash.Add("y", 10);
        hash.Add("easeType", iTween.EaseType.easeOutQuart);
        hash.Add("time", 0.4f);
        iTween.ShakePosition(this.gameObject, hash);

        // Arms EffectLoginTouch. The touch prompt can only appear after a shake.
        _bLoginTouch = true;
    }

    protected void EffectLoginTouch()
    {
        // Without a preceding EffectShake this returns at once. The flag is cleared at the end, so
        // each shake yields at most one prompt.
        if (false == _bLoginTouch)
        {
            return;
        }

        _goWinPaper = EffectPlay("Effect/prefab/ETC/TouchTheScreen");
        // Places the prompt at (0, -220, -100) relative to its parent.
        _goWinPaper.transform.localPosition = new Vector3(0.0f, -220.0f, -1.0f * 100.0f);
        _goWinPaper.transform.parent = this.gameObject.transform;

        _bLoginTouch = false;
    }

    /// <summary>
    /// Wipes per-session statics (billing, progress, asset bundle types, ticket and server times,
    /// letter count, tutorial flags) and asks a live SMainMenu to clear its scenes. It then drops
    /// every socket and loads SEmpty, which destroys shared data and reloads SIntro.
    /// </summary>
    public static void GoIntro()
    {
        InappBilling.Instance.Clear();
        AMisc._dicProgress.Clear();
        AMiscGame._iAssetBundleType = 0;
        AMiscGame._iAssetBundleType2 = 0;
        SharedData.iTicket = 0;
        SharedData.iServerTimeSec = 0;
        SharedData.iTicketUpdateTimeSec = 0;
        SMainMenu.letterMessageCount = 0;

        // Tutorial
        GlobalHome.WannaInitHome = false;
        GlobalHome.StartTutorial = false;
        HomeSheet.Instance.Clear();

        if (null != SMainMenu._this)
        {
            SMainMenu._this.GetComponent<SMainMenu>().ClerAllScene();
        }

        ClientSocketManager.DisconnectAll();
        Application.LoadLevel("SEmpty");
    }

    /// <summary>
    /// Signs out of Google Plus, blanks the saved ID and token, resets the listed event flags, sets
    /// IS_RESTART to 1 and clears SharedData.stLoginData.
    /// </summary>
    public static void InitLoginData(bool bTransfer = false)
    {
        WebManager.Instance.GooglePlusSignOut();

        PlayerPrefs.SetString("ID", string.Empty);
        PlayerPrefs.SetString("TOKEN", string.Empty);
        PlayerPrefs.SetInt("LINE_FIRST", 0);
        PlayerPrefs.SetInt("WEB_EVENT", 0);
        PlayerPrefs.SetInt("WEB_NOTICE", 0);
        PlayerPrefs.SetInt("EVENT_REVIEW", 0);
        PlayerPrefs.SetInt("EVENT_RANK", 0);
        PlayerPrefs.SetInt("EVENT_FRIEND", 0);
        PlayerPrefs.SetInt("IS_RESTART", 1);
        SharedData.stLoginData.Clear();

        // With bTransfer the guest ID and token are wiped but USERTYPE is kept. Without it the
        // guest credentials survive and USERTYPE is reset to 0.
        if (bTransfer)
        {
            PlayerPrefs.SetString("ID_GUEST", string.Empty);
            PlayerPrefs.SetString("TOKEN_GUEST", string.Empty);
        }
        else
        {
            PlayerPrefs.SetInt("USERTYPE", 0);
        }
    }

    /// <summary>
    /// Does nothing in this class. Because it is virtual, a derived scene can give it behaviour.
    /// </summary>
    public virtual void SetState(E_STATE eState)
    {

    }
}
