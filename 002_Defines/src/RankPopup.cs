/*
 * Shows a rank-match popup that compares the player's team with an opponent, plays a searching
 * animation and then reveals the opponent and the match time. InstantiatePrefab creates or reuses
 * one popup object and passes six parameters; PreStart stores them and starts TweenIn, which fills
 * the labels, greys out both buttons and scales the panel up. When the scale ends,
 * OnTweenInComplete slides the left panel in and loops a spinning search icon until a random timer
 * calls MoveInSearchEnd. That method shows the VS effect and the time, enables the schedule button
 * and slides the right panel in. A button touch sets a flag that OnTweenOutComplete reads to pass
 * control to the rank or daily rank screen.
 */
using System;
using UnityEngine;
using ex2D;

public class RankPopup : T3Popup
{
    /// <summary>
    /// Set in Awake and cleared by DeDestroy; while it is non-null, InstantiatePrefab returns null
    /// instead of creating another popup.
    /// </summary>
    public static RankPopup _this = null;
    /// <summary>
    /// Holds the instantiated popup object, not the loaded asset, so later calls reuse that same
    /// object until DeDestroy clears it.
    /// </summary>
    public static GameObject _goPrefab = null;
    public GameObject _goRankPopup = null;
    public GameObject _goRankPopupPopup = null;
    public GameObject _goRankPopupLeft = null;
    public GameObject _goRankPopupRight = null;

    public T3BaseButton _btnBack = null;
    public T3DynamicFont _dfontTitle = null;
    public T3DynamicFont _dfontTime = null;    
    
    // 상대와 우리 팀 정보
    public T3DynamicFont _dfontLeftTeamName = null;
    public exSprite _sprLeftEmblem = null;
    public T3DynamicFont _dfontLeftRank = null;
    public T3DynamicFont _dfontLeftPoint = null;
    public T3DynamicFont _dfontRightTeamName = null;
    public exSprite _sprRightEmblem = null;
    public T3DynamicFont _dfontRightRank = null;
    public T3DynamicFont _dfontRightPoint = null;

    // 매칭, 스케줄
    public T3BaseButton _btnMatch = null;
    public T3BaseButton _btnSchedule = null;

    // 특수 이미지
    public exSprite _sprVS = null;
    public exSprite _sprSearch = null;
    public T3DynamicFont _dfontSearch = null;

    // 타이틀
    public T3DynamicFont _dfontLeftTeamNameTitle = null;
    public T3DynamicFont _dfontLeftRankTitle = null;
    public T3DynamicFont _dfontLeftPointTitle = null;
    public T3DynamicFont _dfontRightTeamNameTitle = null;
    public T3DynamicFont _dfontRightRankTitle = null;
    public T3DynamicFont _dfontRightPointTitle = null;

    // 버튼
    public T3DynamicFont _dfontMatchFont = null;
    public T3DynamicFont _dfontScheduleFont = null;

    // 기타
    string[] _strSearch = null;
    /// <summary>
    /// Next entry of _strSearch to display; MoveInSearchFont wraps it back to 0 after the last
    /// entry.
    /// </summary>
    int _iSearchIndex = 0;
    
    /// <summary>
    /// True from TweenIn until MoveInSearchEnd, while the search animation runs.
    /// </summary>
    public bool _bSearch = false;           // 검색중 여부

    private T3Time _timeMatch = null;       // 몇시에 매칭전이 시작되는지 날짜정보
    /// <summary>
    /// Grey tint for disabled buttons; _ColorN below is the plain white used once a button is
    /// enabled.
    /// </summary>
    private Color _ColorM = new Color(0.5f,0.5f,0.5f, 1);
    private Color _ColorN = new Color(1,1,1, 1);

    private GameObject _goEffectVS = null ;
    /// <summary>
    /// Set by OnTouchUp, then read and reset to false in OnTweenOutComplete to decide which screen
    /// takes over after the close animation.
    /// </summary>
    private bool _bSchedule = false ;
    private bool _bMatch = false ;

    /// <summary>
    /// These opponent and own-team fields are filled by PreStart from the instantiation parameters
    /// and read by TweenIn.
    /// </summary>
    private SRank.STRankTable _stRankTableMine = null ; // 내랭킹
    private string _strOtherTeamName = null ;       // 상대방 팀 명
    private int _iOtherTeamEmblem = 0 ;             // 상대방 팀 엠블럼
    private int _iOtherRank = 0 ;                   // 상대방 랭킹
    private int _iOtherPoint = 0 ;                  // 상대방 포인트

    /// <summary>
    /// Clears both statics so the next InstantiatePrefab loads a fresh popup.
    /// </summary>
    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    /// <summary>
    /// The parameters must come in the order PreStart casts them: match time, own rank table,
    /// opponent name, emblem, rank and point.
    /// </summary>
    public static RankPopup InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null != _this)
        {
            return null;
        }

        if (null == _goPrefab)
        {
            _goPrefab = Instantiate(Resources.Load("Prefab/Rank/RankPopup")) as GameObject;
        }

        T3BaseObject.SetParent(_goPrefab, goParent);

        RankPopup script = _goPrefab.GetComponent<RankPopup>();
        // The parameters are stored here and later handed to PreStart.
        script.SetPreStartParams(aParam);
        
        // 뒤로가기 버튼 활성화
        script._bAbleHardBackButton = true;

        // The bottom menu is hidden while the popup is open and shown again in OnTweenOutComplete.
        if (null != SRank._this)
        {
            SRank._this.BottomMenu(false);
        }

        return script;
    }
    
    public override void Awake()
    {
        base.Awake();

        _this = this;

        // Loads the background texture from an already loaded asset bundle.
        AMisc.SetImage(_goBG, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("bg_rank"));

        // Left and right column titles use the same text ids, so both sides show identical
        // headings.
        AMiscGame.SetGameText(_dfontLeftTeamNameTitle, 526);
        AMiscGame.SetGameText(_dfontLeftRankTitle, 590);
        AMiscGame.SetGameText(_dfontLeftPointTitle, 527);

        AMiscGame.SetGameText(_dfontRightTeamNameTitle, 526);
        AMiscGame.SetGameText(_dfontRightRankTitle, 590);
        AMiscGame.SetGameText(_dfontRightPointTitle, 527);

        AMiscGame.SetGameText(_dfontMatchFont, 502); // 시작하기
        AMiscGame.SetGameText(_dfontScheduleFont, 445); // 랭킹일정

        AMiscGame.SetGameText(_dfontTitle, 531);
        // 리스트에 추가
        SMainMenu._this.AddPopup(_this);
    }

    /// <summary>
    /// OBJ가 On 된 후 Start 함수가 실행되기 전에 호출
    /// </summary>
    /// <param name="aoParam"></param>
    protected override void PreStart(params object[] aoParam)
    {
        base.PreStart(aoParam);

        // The casts throw if a parameter is missing or of another type; the int unboxings need
        // values boxed as int.
        _timeMatch = (T3Time)aoParam[0];            // 매칭 정보
        _stRankTableMine = (SRank.STRankTable)aoParam[1]; // 팀정보 
        _strOtherTeamName = (string)aoParam[2];     // 상대방 이름
        _iOtherTeamEmblem = (int)aoParam[3];        // 상대방 엠블렘
        _iOtherRank = (int)aoParam[4];              // 상대방 랭크
        _iOtherPoint = (int)aoParam[5];              // 상대방 포인트

        // Resets the scale, since TweenOut leaves parts of the popup shrunk to 0.2.
        gameObject.transform.localScale = new Vector3(1,1,1);
         // 팝업 열기
        TweenIn(transform.parent.gameObject);
    }

    // 팝업 열기
    public override void TweenIn(GameObject goParent)
    {
        // Hides the status bar help; OnTweenOutComplete shows it again.
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);


        // Builds five search texts from indexed Lua keys 1 to 5, shown in turn while searching.
        _strSearch = new string[5];
        for (int i = 0; i < _strSearch.Length; i++)
        {
            _strSearch[i] = StringData.GetStringFromGameText(T3Lua.GetString("SRANK_POPUP_SEARCH", i + 1));
        }

        _sprRightEmblem.transform.localPosition = new Vector3(0f, _sprRightEmblem.transform.localPosition.y, _sprRightEmblem.transform.localPosition.z);

        // A rank of 0 or less shows "-" for both rank and point; otherwise "n0" adds group
        // separators, e.g. 12345 becomes "12,345" in an English culture.
        if (null != _stRankTableMine)
        {
            if (0 < _stRankTableMine._iRank)
            {
                AMisc.SetTextDynamic(_dfontLeftRank, _stRankTableMine._iRank.ToString("n0"));
                AMisc.SetTextDynamic(_dfontLeftPoint, _stRankTableMine._iPoint.ToString("n0"));
            }
            else
            {
                AMisc.SetTextDynamic(_dfontLeftRank, "-");
                AMisc.SetTextDynamic(_dfontLeftPoint, "-");
            }
        }

        // Placeholder until MoveInSearchEnd writes the real match time.
        AMisc.SetTextDynamic(_dfontTime, string.Format("--:--:--"));

        AMisc.SetTextDynamic(_dfontLeftTeamName, SharedData.stTeamInfo.strTeamName);
        AMisc.SetImageByWeb(_sprLeftEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");

        AMisc.SetTextDynamic(_dfontRightTeamName, _strOtherTeamName);
        AMisc.SetImageByWeb(_sprRightEmblem.gameObject, string.Format("emb{0}", _iOtherTeamEmblem), "emblem");

        if (0 < _iOtherRank)
        {
            AMisc.SetTextDynamic(_dfontRightRank, _iOtherRank.ToString("n0"));
            AMisc.SetTextDynamic(_dfontRightPoint, _iOtherPoint.ToString("n0"));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontRightRank, "-");
            AMisc.SetTextDynamic(_dfontRightPoint, "-");
        }

        // Resets vertical positions so each opening starts from the same layout.
        _btnBack.transform.localPosition = new Vector3(_btnBack.gameObject.transform.localPosition.x, 0f, _btnBack.gameObject.transform.localPosition.z);
        _goRankPopup.transform.localPosition = new Vector3(_goRankPopup.transform.localPosition.x, 0f, _goRankPopup.transform.localPosition.z);

        // 팝업만 크기 키우기
        _goRankPopupPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1);

        // 팝업 커지기
        iTween.ScaleTo(_goRankPopupPopup, iTween.Hash("x", 1f, "y", 1f, "islocal", true, "easeType", iTween.EaseType.easeOutBack, "delay", 0.1f, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));

        // Both buttons start disabled and grey; MoveInSearchEnd re-enables only the schedule
        // button, and the match button waits for OnMatchStartButton.
        _btnMatch.SetCollide(false);
        _btnMatch.sprite.color = _ColorM;
        _btnMatch.sprite.Commit();

        _btnSchedule.SetCollide(false);
        _btnSchedule.sprite.color = _ColorM;
        _btnSchedule.sprite.Commit();

        _bSearch = true;
        _sprVS.gameObject.transform.localPosition = new Vector3(0f, 60f, 0f);
    }

    // 팝업 열기 끝
    public override void OnTweenInComplete(bool bChild)
    {
        // Hides the progress indicator.
        AMisc.Progress(false, true, -1);
        
        // 레프트 이동
        iTween.MoveTo(_goRankPopupLeft, iTween.Hash("islocal", true, "x", -240, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f));

        // 라이트 시작위치 설정
        _goRankPopupRight.transform.localPosition = new Vector3(800f, _goRankPopupRight.transform.localPosition.y, _goRankPopupRight.transform.localPosition.z);
        
        // 검색 표시 초기화
        _dfontSearch.transform.localPosition = new Vector3(240f, _dfontSearch.transform.localPosition.y, _dfontSearch.transform.localPosition.z);
        _sprSearch.transform.localPosition = new Vector3(240f, _sprSearch.transform.localPosition.y, _sprSearch.transform.localPosition.z);
        _sprSearch.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        // Restarts the text cycle from the first search string each time the popup opens.
        _iSearchIndex = 0;

        MoveInSearch1();
        // Random.Range(4, 10) on ints gives 4 to 9, so the search lasts 2.0 to 4.5 seconds before
        // MoveInSearchEnd runs.
        iTween.UpdateTime(gameObject, iTween.Hash("islocal", true, "time", 0.5f * UnityEngine.Random.Range(4, 10), "oncompletetarget", gameObject, "oncomplete", "MoveInSearchEnd"));
        
        base.OnTweenInComplete(bChild);
    }

    /// <summary>
    /// MoveInSearch1 and MoveInSearch2 call each other through iTween callbacks: each half-turn
    /// takes 0.5 s and swaps the text, so the loop runs until iTween.Stop in MoveInSearchEnd.
    /// </summary>
    void MoveInSearch1()
    {
        iTween.RotateTo(_sprSearch.gameObject, iTween.Hash("z", 180f, "islocal", true, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "MoveInSearch2"));
        MoveInSearchFont();
    }

    // 회전 체크
    void MoveInSearch2()
    {
        iTween.RotateTo(_sprSearch.gameObject, iTween.Hash("z", 0f, "islocal", true, "easeType", iTween.EaseType.linear, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "MoveInSearch1"));
        MoveInSearchFont();
    }

    // 검색 폰트 변경
    void MoveInSearchFont()
    {
        // With five strings the index goes 0,1,2,3,4 and then back to 0.
        _dfontSearch.text = _strSearch[_iSearchIndex];
        _dfontSearch.Commit();
        _iSearchIndex++;
        if (_strSearch.Length <= _iSearchIndex)
            _iSearchIndex = 0;
    }

    /// <summary>
    /// Runs 2.8 s after MoveInSearchEnd spawns the VS effect; it removes the effect and resets the
    /// VS sprite position.
    /// </summary>
    void EffectEnd()
    {
        _sprVS.gameObject.transform.localPosition = new Vector3(0f, 60f, 0f);
        Destroy(_goEffectVS);
        _goEffectVS = null;
    }

    // 검색 끝
    void MoveInSearchEnd()
    {
        // Spawns the VS effect as a child of the popup at the same spot as the VS sprite.
        _goEffectVS = Instantiate(Resources.Load(string.Format("Effect/Prefab/Etc/C_VS"))) as GameObject;
        _goEffectVS.transform.name = "EffectVS";
        _goEffectVS.transform.parent = gameObject.transform;
        _goEffectVS.transform.localPosition = new Vector3(0f, 60f, 0f);

        iTween.UpdateTime(gameObject, iTween.Hash("time", 2.8f, "islocal", true, "oncompletetarget", gameObject, "oncomplete", "EffectEnd"));

        if(null != _timeMatch)
        {
            // Written in 24-hour HH:mm:ss form, replacing the "--:--:--" placeholder; skipped when
            // no match time was passed.
            System.DateTime timeDT = _timeMatch.GetDate(true);
            string strTime = timeDT.ToString("HH:mm:ss");
            AMisc.SetTextDynamic(_dfontTime, strTime);
        }

        _btnSchedule.SetCollide(true);
        _btnSchedule.sprite.color = _ColorN;
        _btnSchedule.sprite.Commit();

        _bSearch = false;
        
        // 검색 중지
        iTween.Stop(_sprSearch.gameObject);
        // Stops the icon loop and parks the search text and icon at x=800, off to the side, before
        // the right panel slides in from there to x=240.
        _dfontSearch.transform.localPosition = new Vector3(800f, _dfontSearch.transform.localPosition.y, _dfontSearch.transform.localPosition.z);
        _sprSearch.transform.localPosition = new Vector3(800f, _sprSearch.transform.localPosition.y, _sprSearch.transform.localPosition.z);

        // 라이트 이동
        iTween.MoveTo(_goRankPopupRight, iTween.Hash("x", 240, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f));
    }

    // 매치 스타트 버튼
    public void OnMatchStartButton()
    {
        // Enables the match button; nothing in this class calls it, so the button stays disabled
        // until another caller does.
        _btnMatch.SetCollide(true);
        _btnMatch.sprite.color = _ColorN;
        _btnMatch.sprite.Commit();
    }

    public override void Back()
    {
        // Closes with destroy requested; the flags set by OnTouchUp stay set until
        // OnTweenOutComplete.
        TweenOut(gameObject.transform.parent.gameObject, true);
    }

    // 팝업 닫기
    public override void TweenOut(GameObject goParent, bool bDestroy=true)
    {
        // Shrinks all three panels together; only the main popup tween triggers
        // OnTweenOutComplete, always with true regardless of bDestroy.
        _sprSearch.transform.localPosition = new Vector3(800f, _sprSearch.transform.localPosition.y, _sprSearch.transform.localPosition.z);

        iTween.ScaleTo(_goRankPopupLeft, iTween.Hash("x", 0.2f, "y", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.2f));
        iTween.ScaleTo(_goRankPopupRight, iTween.Hash("x", 0.2f, "y", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.2f));
        
        iTween.ScaleTo(_goRankPopupPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "islocal", true, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true));
    }

    // 팝업 닫기 끝
    public override void OnTweenOutComplete(bool bDestroy)
    {
        // 서버 랭킹에서만 뒤쪽 처리
        if(null != SRank._this)
        {
            // On the schedule path the rank screen is told first and then the base completion
            // runs; on the match path only ButtonMatch is called here.
            if (_bSchedule == true)
            {
                SRank._this.ButtonScehdule();
                base.OnTweenOutComplete(bDestroy);
            }
            else if (_bMatch == true)
            {
                SRank._this.ButtonMatch();
            }
            else
                base.OnTweenOutComplete(bDestroy);
        }
        // 일일 랭킹에서만 뒤쪽 처리
        else if(null != SDailyRank._this)
        {
            if (_bSchedule == true)
            {
                SDailyRank._this.ButtonScehdule();
                base.OnTweenOutComplete(bDestroy);
            }
            else if (_bMatch == true)
            {
                SDailyRank._this.ButtonMatch();
            }
            else
                base.OnTweenOutComplete(bDestroy);
        }

        // Restores the help and bottom menu hidden on opening and clears the flags so the next
        // opening starts without a pending action.
        SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
        if (null != SRank._this)
        {
            SRank._this.BottomMenu(true);
        }
        _bSchedule = false;
        _bMatch = false;
    }
    
    // 버튼 눌림
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Ignores touches while loading or while touch is locked.
        if (true == T3Loading.IsRun())
            return;
        if (_bLockTouch)
            return;

        // Both buttons set their flag, go back a scene and show progress; the flag is acted on
        // later in OnTweenOutComplete.
        switch (button.iTag)
        {
            case 4011: // 매칭 시작
                _bMatch = true;
                SMainMenu._this.BackScene(true, false);
                AMisc.Progress(true, true, -1);
                break;

            case 4012: // 랭킹 일정
                _bSchedule = true;
                SMainMenu._this.BackScene(true, false);
                AMisc.Progress(true, true, -1);
                break;
        }
    }
}
