/*
 * Drives the intro scene as a state machine whose current state is _eState. Start enters
 * S50_LOGIN, and Update then polls every frame. It waits for string data and the atlas manager,
 * checks for a saved token, and either shows a touch prompt or scales in the login buttons.
 * OnTouchUp routes a touch by the button's iTag to a connect, web login or guest flow. SetState
 * records the new state and opens the matching intro panel or popup.
 */
using static Debug2;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SIntroDefault : SIntro 
{
    /// <summary>
    /// Cached in Awake and used to show, hide and scale the login and guest buttons.
    /// </summary>
    private Transform loginBtn;
    private Transform guestBtn;
    private bool isWebLogin;
    /// <summary>
    /// Passed to EffectPlay when PlayEffect starts the intro effect.
    /// </summary>
    public string effectName = string.Empty;


    public override void Awake()
    {
        base.Awake();
        _this = this;

        isWebLogin = false;

        // The scene must contain objects named btnLogin, btnGuest and btnNormal, or the lines
        // below throw on a null reference.
        _goBtnLogin = GameObject.Find("btnLogin");
        _goBtnGuest = GameObject.Find("btnGuest");
        _btnNormal = GameObject.Find("btnNormal").GetComponent<T3BaseButton>();
        
        loginBtn = _goBtnLogin.transform;
        guestBtn = _goBtnGuest.transform;

        _loginNet = new LoginNet();
    }

    public override void Start()
    {
        base.Start();

        SRoot._this.SetBGTrans();
        AMisc.LoadLevelInit(name);  // AssetManager 초기화와 로딩 해제하기
        AMisc.Progress(false);

        // Besides setting the state, this writes the version label.
        SetState(E_STATE.S50_LOGIN);
    }

    public override void Update() 
    {
        switch (_eState)
        {     
            case E_STATE.S50_LOGIN:
                {
                    {
                        string strToken = "";
                        // GetInt returns 0 when the key is unset. Any user type other than GUEST
                        // reads the TOKEN key.
                        LoginNet.E_USERTYPE loginType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");
                        switch ( loginType )
                        {
                        case LoginNet.E_USERTYPE.GUEST:
                            strToken = PlayerPrefs.GetString("TOKEN_GUEST");
                            break;
                        default:
                            strToken = PlayerPrefs.GetString("TOKEN", "");
                            break;
                        }

                        // Until both loaders report ready, this frame ends without changing the
                        // buttons.
                        if (!StringData._bCompleteLoading || !MonoSingleton<AtlasTextureManager>.Instance.b_isReadyToLoad)
                        {
                            return;
                        }
                        // 토큰 값이 남아있으면 터치 안내 표시.
                        if (0 < strToken.Length)
                        {
                            ShowLoginButtonTrigger(true);
                            // Tag 9 marks that a token exists. OnTouchUp sends tags 9 and 0 alike
                            // to State50Login.
                            _btnNormal.iTag = 9;

                            // The blink timer grows by frame time and resets to zero once it
                            // reaches 2 seconds.
                            _fTimeBlink += Time.deltaTime;
                            if ((int)_fTimeBlink == 0f)
                            {
                                EffectLoginTouch();
                            }
                            else
                            {
                                EffectLoginTouch();
                                if (2 <= _fTimeBlink)
                                {
                                    _fTimeBlink = 0f;
                                }

                            }
                        }
                        else
                        {
                            // With no token, tag 0 is set and the login and guest buttons are
                            // scaled in.
                            _btnNormal.iTag = 0;

                            ShowLoginButtonTrigger(false);
                        }
                    }
                    break;
                }
            default:
                {
                    _btnNormal.iTag = 0;
                    break;
                }
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // 이상하게 Intro 씬에 진입하면 계속 이곳으로 들어와서... 상태 플래그 처리
        if(_eState != E_STATE.S50_LOGIN)
            return;
        
        // Touches are ignored while the loading screen runs or a process is loading.
        if(T3Loading.IsRun())
            return ;

        // 프로세스 진행 중에는 컨트롤하지 못하도록 함
        if (StringData._bProcessLoading == true)
            return;
        
        // Tag 11 opens the guest warning and tag 12 the web login panel. Other tags do nothing.
        switch ( button.iTag )
        {
        case 9:
        case 0:
            AMisc.Progress(true);
            State50Login();
            break;
        case 11:
            AMisc.Progress(true, false);
            SetState(E_STATE.S52_LOGIN_GUEST);
            break;
        case 12:
            SetState(E_STATE.S51_LOGIN_WEB);
            break;
        default:
            break;
        }
	}

    /// <summary>
    /// Plays the intro effect, fits each ViewportScale under FC_FX to the current screen, then
    /// waits 3 seconds before moving on to S08_PELNOLIX.
    /// </summary>
    IEnumerator PlayEffect()
    {
        AMisc.PlayAni(EffectPlay(effectName));
        
        Transform trFC = this.transform.Find("FC_FX");
        if(trFC != null) {
            ViewportScale[] listCamera = trFC.GetComponentsInChildren<ViewportScale>();  
            foreach (ViewportScale view in listCamera ) {
                view.Init(Screen.width, Screen.height);
            }
        }
        
        // 크레딧이 켜있는 동안 대기
        yield return new WaitForSeconds(3f);

        // 다음 스텝
        SetState(E_STATE.S08_PELNOLIX);
    }

    void State50Login() 
    {
        // Only the TOKEN key is read here, whatever USERTYPE says. An empty string falls through
        // to the web login panel.
        string strToken = PlayerPrefs.GetString("TOKEN", "");

        // 토큰 값이 남아있으면 바로 접속.
        if (0 < strToken.Length)
        {
            Connect();
        }
        // 토큰 값이 없으면
        else
        {
            Intro51LoginWeb.Visible(this, true);
            // The login and guest buttons are hidden while the web login panel is open.
            loginButtonDeActive();
        }        
    }

    // 이펙트 후 씬 변경.
    void EffectIntro()
    {
        // Called by name through Invoke from the S05_EFFECT case. PlayEffect then moves to
        // S08_PELNOLIX after 3 seconds.
        StartCoroutine(PlayEffect());
    }

    public override void SetState(E_STATE eState)
    {
        // The state is stored first, so states without a case below only change _eState.
        _eState = eState;

        switch (eState)
        {
            case E_STATE.S03_NAVER:
                {
                    Intro03AbleAge.Visible(this);
                    break;
                }
            case E_STATE.S03_GOOGLE:
                {
                    Intro03Google.Visible(this);
                    break;
                }
            case E_STATE.S03_LOGO:
                {
                    Intro03Logo.Visible(this);
                    break;
                }
            case E_STATE.S05_EFFECT:
                {        
                    Patchs.SetGauge("Patch/bar", 1080, 1.0f);

                    // 로딩 이후 스타트 이펙트 
                    SetState(E_STATE.S07_BRATETOR);
                    // The nested SetState call has no case of its own and leaves _eState at
                    // S07_BRATETOR. After 0.1 seconds this invoke starts the effect.
                    Invoke("EffectIntro", 0.1f);
                    break;
                }
            case E_STATE.S10_CLAUSAL:
                {
                    Intro10Clausal.Visible(this);
                    break;
                }
            case E_STATE.S20_CHECKSERVER:
                {
                    // Message key 1 is optional. The check server panel opens even when it is
                    // absent.
                    if (StringData.dicNetworkMsg.ContainsKey(1))
                    {
                        SetText(StringData.dicNetworkMsg[1].GetDesc());
                    }
                    Intro20CheckServer.Visible(this);
                    break;
                }
            case E_STATE.S30_PATCH_VERSION:
                {
                    Intro30PatchVersion.Visible(this);
                    break;
                }
            case E_STATE.S40_PATCH:
                {
                    Intro40Patch.Visible();
                    break;
                }
            case E_STATE.S49_LOGIN_GOOGLE:
                {
                    Intro49LoginGoogle.Visible(this);
                    break;
                }
            case E_STATE.S50_LOGIN:
                {
                    string strToken = "";
                    LoginNet.E_USERTYPE loginType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");
                    switch ( loginType )
                    {
                    case LoginNet.E_USERTYPE.GUEST:
                        {
                            Debug2.Log(string.Format("[S50_LOGIN #3]"));
                            strToken = PlayerPrefs.GetString("TOKEN_GUEST");
                        }
                        break;
                    default:
                        {
                            Debug2.Log(string.Format("[S50_LOGIN #2]"));
                            strToken = PlayerPrefs.GetString("TOKEN");
                        }
                        break;
                    }

                    string strDateWB = T3Lua.GetString("APP_VERSION_A");
                    // For example, "1.0" with an AI version of "5" gives "1.0(5)". The text after
                    // VERSION is shown in fontVer.
                    string strVer = strDateWB + "(" + FcmCallback.GetAIVersion() + ")";
                    AMisc.SetTextDynamic("SIntroDefault/fontVer", T3Lua.GetString("VERSION") + strVer);
                    Debug2.Log(string.Format("[Ver:{0}]", strVer));

                    Debug2.Log(string.Format("[S50_LOGIN #4]"));
                    break;
                }
            case E_STATE.S51_LOGIN_WEB:
                {
                    Intro51LoginWeb.Visible(this, true);
                    loginButtonDeActive();
                    break;
                }
            case E_STATE.S52_LOGIN_GUEST:
                {
                    // A guest warning popup with OK and close buttons is created under this
                    // object.
                    PopupGuestWarning.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK_CLOSE);    
                    break;
                }
        }
    }

    public void ShowLoginButtonTrigger(bool isToken)
    {
        // Every call starts its own coroutine, and Update calls this each frame while a token
        // state holds.
        StartCoroutine(showLoginButton(isToken));
    }

    public void loginButtonDeActive()
    {
        loginBtn.gameObject.SetActive(false);
        guestBtn.gameObject.SetActive(false);
    }

    public void loginButtonActive()
    {
        loginBtn.gameObject.SetActive(true);
        guestBtn.gameObject.SetActive(true);
        // The buttons are reset to full scale as well as activated, so they appear at once without
        // the scale-in.
        loginBtn.localScale = Vector3.one;
        guestBtn.localScale = Vector3.one;
    }

    IEnumerator showLoginButton(bool isToken)
    {

        // The buttons change only after a 1.2 second delay.
        yield return new WaitForSeconds(1.2f);

        // The touch prompt is optional. A null result is checked before use.
        Transform touchScreen = this.transform.Find("FC_FX/TouchTheScreen");

        if (isToken == false)
        {
            // Each frame the scale moves 40% of the way to 1, for example 0 to 0.4 to 0.64, and is
            // snapped to exactly one once it is approximately one.
            while (loginBtn.localScale != Vector3.one)
            {
                loginBtn.localScale = Vector3.Lerp(loginBtn.localScale, Vector3.one, 0.4f);
                guestBtn.localScale = Vector3.Lerp(guestBtn.localScale, Vector3.one, 0.4f);

                yield return null;
            }

            loginBtn.localScale = Vector3.one;
            guestBtn.localScale = Vector3.one;
           

            if (touchScreen)
            {
                touchScreen.gameObject.SetActive(false);
            }            
        }
        else
        {
            // With a token the buttons are scaled to zero, which hides them while staying active,
            // and the touch prompt is shown.
            loginBtn.localScale = Vector3.zero;
            guestBtn.localScale = Vector3.zero;

            if (touchScreen)
            {
                touchScreen.gameObject.SetActive(true);
            }
        }
    }
}
