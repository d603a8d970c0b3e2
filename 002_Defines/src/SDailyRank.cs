/*
 * Shows the daily ranking screen as a sub-scene of the main menu: the team's own record, a
 * scrolling table of ranked teams, and tabs for three game levels. Start asks the cache proxy for
 * per-level info; ResponseDailyRankInfo stores it, tweens the scene in and requests the level-1
 * table, whose reply reaches InitRank to fill the header and the list adapter. Pressing the action
 * button runs a matching chain: RequestRkMatching, then ResponseMatchingResult, an inventory
 * request, and finally ResponseInven opening RankPopup. Update moves the header group with the
 * list scroll and, after tween-in, polls for a ranking result to show in DailyRankPopup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SDailyRank : GameScene
{
    /// <summary>
    /// Prefab cached across instances; cleared by DeDestroy together with _this so the next
    /// InstantiatePrefab loads it again.
    /// </summary>
    public static GameObject _goPrefab = null;
    public T3ListViewShuttleVertical _listView = null;
    private SDailyRank.EfficientAdapter _adapter = null;
    public exSprite _sprInfoMainEmblem = null;
    public T3DynamicFont _dfontInfoMainLeague = null;
    public RegularRank _scrRegularRank = null;
    public T3DynamicFont _dfontInfoSub1Point = null;
    public T3DynamicFont _dfontInfoSub1Win = null;
    public T3DynamicFont _dfontInfoSub1Draw = null;
    public T3DynamicFont _dfontInfoSub1Lose = null;
    public T3DynamicFont _dfontInfoSub1Rate = null;
    public HomeTopTicket _scrHomeTopTicket = null;
    public exSprite _sprInfoBg = null;
    public exSprite _sprBarBg = null;
    public T3DynamicFont _dfontTeamName = null;
    public T3BaseButton _btnInfoSub2Action = null;
    public T3DynamicFont _dfontActionFont = null;
    public T3DynamicFont _dfontRankFont = null;
    public List<T3DynamicFont> _listKeyFont = null;
    public List<T3DynamicFont> _listListBarFont = null;
    public List<T3BaseButton> _listTab = null;
    public List<T3DynamicFont> _listTabFont = null;
    public T3BaseButton _btnAll = null;
    public T3BaseButton _btnAma = null;
    public T3BaseButton _btnPro = null;
    public GameObject _goImp = null;
    public T3DynamicFont _dfontImp = null;
    public SelectLineUp _scrLineUp = null;
    public GameObject _goGroup;
    private GameObject _goScroll;
    private List<SRank.STRankTable> _listRankTable = null;
    private SRank.STRankTable _stRankMe = null;
    /// <summary>
    /// Server-given rank state that picks the action button's look and behaviour (0, 1, 3, 4 allow
    /// matching; 2 shows the schedule instead).
    /// </summary>
    private int _iRankType = 0;
    private T3Time _timeMatch = null;
    public RankList _scrRankMe = null;
    /// <summary>
    /// Extra offset subtracted from the scroll position in Update: 70 when the own-team row is
    /// hidden, 0 when it is shown.
    /// </summary>
    private int _iListHeight = 0;
    /// <summary>
    /// Per-level rank info keyed by the int value of E_GAME_LEVEL (1 to 3); holds the games ID sent
    /// with every ranking, matching and sub-screen request.
    /// </summary>
    public Dictionary<int, Defines.STDailyRankInfo> _dicRankInfo = null;
    private List<Defines.STDailyRankingResult> _listRankingResult;
    /// <summary>
    /// Set by ShowRankingResult and consumed by the polling in Update, which opens the result popup
    /// once.
    /// </summary>
    private bool _bRankResultIn = false;
    /// <summary>
    /// Enables the result polling in Update; set when the scene finishes tweening in and cleared
    /// once a popup is shown or polling gives up.
    /// </summary>
    private bool _bTweenInComplete = false;
    private float _fCheckStart = 0f;
    private int _iCheckCnt = 0;
    public T3SpriteButton _btnPlayerRank;
    public T3DynamicFont _dfontPlayerRankFont;
    public T3SpriteButton _btnBest11;
    public T3DynamicFont _dfontBest11Font;
    /// <summary>
    /// Prefab path for list rows; the adapter reads it only while its prototype reference is still
    /// null, so InitRank sets it before refreshing the list.
    /// </summary>
    public string _strPrePath = "prefab/Rank/RankList2";
    private string _strOtherTeamName = string.Empty;
    private int _iOtherEmblem = 0;
    private int _nOtherRank = 0;
    private int _nOtherPoint = 0;
    /// <summary>
    /// Games and schedule IDs of the last matching result; ButtonMatch uses the pair to find the
    /// schedule entry to play.
    /// </summary>
    private int _iGameID = 0;
    private int _iScheduleID = 0;
    private static Comparison<Defines.STSchedule> tm;
    private bool once = true;
    private SDailyRank.E_GAME_LEVEL _eGamesLevel = SDailyRank.E_GAME_LEVEL.ALL;
    public static SDailyRank _this = null;


    /// <summary>
    /// Clears the static instance and cached prefab so a later InstantiatePrefab starts fresh.
    /// </summary>
    public static void DeDestroy()
    {
        SDailyRank._this = null;
        SDailyRank._goPrefab = null;
    }

    /// <summary>
    /// Returns null while an instance already exists, so only one daily rank scene is open at a
    /// time.
    /// </summary>
    public static SDailyRank InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null != SDailyRank._this)
        {
            return null;
        }
        if (SDailyRank._goPrefab == null)
        {
            SDailyRank._goPrefab = (Resources.Load("Prefab/Rank/SDailyRank") as GameObject);
        }
        SDailyRank sDailyRank = SMainMenu._this.AddSubScene(goParent, SDailyRank._goPrefab) as SDailyRank;
        sDailyRank.SetPreStartParams(aParam);
        // _this is already set here because AddSubScene creates the object and Awake assigns it;
        // the scene starts at x 1300 before tweening in.
        SDailyRank._this.transform.localPosition = new Vector3(1300f, 0f, 0f);
        return sDailyRank;
    }

    /// <summary>
    /// Raises the status bar only for the scene's own tween, then arms the ranking-result polling
    /// in Update.
    /// </summary>
    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
        if (!bChild)
        {
            SMainMenu._this._scrStatusBar.Up();
        }
        SMainMenu._this._scrStatusBar.SetVisibleHelp(true);
        this._bTweenInComplete = true;
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        base.OnTweenOutComplete(bDestroy);
        SMainMenu._this._scrStatusBar.SetVisibleHelp(false);
    }

    /// <summary>
    /// Registers the singleton and fills static labels from game text IDs; _listKeyFont needs at
    /// least 5 entries, _listListBarFont 7 and _listTabFont 3.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        SDailyRank._this = this;
        AMiscGame.SetGameText(this._dfontPlayerRankFont, 518);
        AMiscGame.SetGameText(this._dfontBest11Font, 519);
        AMiscGame.SetGameText(this._listKeyFont[0], 527);
        AMiscGame.SetGameText(this._listKeyFont[1], 505);
        AMiscGame.SetGameText(this._listKeyFont[2], 506);
        AMiscGame.SetGameText(this._listKeyFont[3], 507);
        AMiscGame.SetGameText(this._listKeyFont[4], 528);
        AMiscGame.SetGameText(this._listListBarFont[0], 590);
        AMiscGame.SetGameText(this._listListBarFont[1], 526);
        AMiscGame.SetGameText(this._listListBarFont[2], 527);
        AMiscGame.SetGameText(this._listListBarFont[3], 505);
        AMiscGame.SetGameText(this._listListBarFont[4], 506);
        AMiscGame.SetGameText(this._listListBarFont[5], 507);
        AMiscGame.SetGameText(this._listListBarFont[6], 528);
        AMiscGame.SetGameText(this._dfontRankFont, 529);
        AMiscGame.SetGameText(this._listTabFont[0], 5045);
        AMiscGame.SetGameText(this._listTabFont[1], 5046);
        AMiscGame.SetGameText(this._listTabFont[2], 5047);
    }

    /// <summary>
    /// The adapter must exist before any ranking reply arrives, because InitRank hands the row data
    /// to it.
    /// </summary>
    public override void Start()
    {
        base.Start();
        this._adapter = new SDailyRank.EfficientAdapter();
        this._listView.SetAdapter(this._adapter);
        this.setTap();
        this.BottomMenu(true);
        this._scrLineUp.SetCheck((int)SharedData.stTeamInfo.byRankLineUp);
        // Its reply arrives in ResponseDailyRankInfo, which is what tweens the scene in.
        GameScene._loginNet._kProxyCache.RequestDailyRankInfo(Defines.E_SERVICE.CACHE);
    }

    public override void Update()
    {
        // Keeps the header group tied to the list's scroll: y minus _iListHeight is clamped to
        // -228..-15, then shifted by 228, giving a group y of 0..213.
        if (null != this._goScroll)
        {
            // Example: scroll y -100 with _iListHeight 70 gives -170, inside the clamp, so the
            // group y is 58; scroll y -228 with height 0 gives 0.
            float num = this._goScroll.transform.localPosition.y - (float)this._iListHeight;
            if (-228f > num)
            {
                num = -228f;
            }
            if (-15f < num)
            {
                num = -15f;
            }
            num += 228f;
            this._goGroup.transform.localPosition = new Vector3(this._goGroup.transform.localPosition.x, num, this._goGroup.transform.localPosition.z);
        }
        else
        {
            // First frame path: finds the scroll object by hierarchy path and resets both scroll
            // and group to their start positions.
            this._goScroll = GameObject.Find("SDailyRank/Group/List/Scroll");
            this._goScroll.transform.localPosition = new Vector3(this._goScroll.transform.localPosition.x, -228f, this._goScroll.transform.localPosition.z);
            this._goGroup.transform.localPosition = new Vector3(this._goGroup.transform.localPosition.x, 0f, this._goGroup.transform.localPosition.z);
        }
        // Runs at most every 0.5 s; _fCheckStart starts at 0, so the first check runs right after
        // tween-in.
        if (this._bTweenInComplete && Time.realtimeSinceStartup - this._fCheckStart > 0.5f)
        {
            this._fCheckStart = Time.realtimeSinceStartup;
            this._iCheckCnt++;
            if (this._bRankResultIn)
            {
                this._bTweenInComplete = false;
                this._bRankResultIn = false;
                DailyRankPopup.InstantiatePrefab(base.gameObject, new object[]
                {
                    this._listRankingResult
                });
            }
            // Gives up after more than 10 checks, about five and a half seconds, so a result
            // arriving later does not open a popup from here.
            if (this._iCheckCnt > 10)
            {
                this._bTweenInComplete = false;
                this._bRankResultIn = false;
            }
        }
    }

    /// <summary>
    /// Only stores the result; the popup is opened by Update once tween-in has completed.
    /// </summary>
    public void ShowRankingResult(List<Defines.STDailyRankingResult> listRankingResult)
    {
        this._listRankingResult = listRankingResult;
        this._bRankResultIn = true;
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        // Ignores input while loading is running or touch is locked by the base scene.
        if (T3Loading.IsRun() || this._bLockTouch)
        {
            return;
        }
        switch (button.iTag)
        {
            // Action button: for matchable states it swaps to the schedule look, disables itself
            // and calls RequestRkMatching after 0.5 s; in state 2 it opens the schedule with the
            // player's own team in SharedData.
            case 5201:
                switch (_iRankType)
                {
                    case 0:
                    case 1:
                    case 3:
                    case 4:
                    {
                        this._btnInfoSub2Action.SetImage("Images/Rank/rank_action_schedule_m", "Images/Rank/rank_action_schedule_m", string.Empty);
                        this._btnInfoSub2Action.SetCollide(false);
                        AMiscGame.SetGameText(this._dfontActionFont, 532);
                        AMisc.Progress(true, true, -1);
                        base.Invoke("RequestRkMatching", 0.5f);
                        break;
                    }
                    case 2:
                    {
                        SharedData.strTeamName = SharedData.stTeamInfo.strTeamName;
                        SharedData.strEmblem = string.Format("emb{0}", SharedData.stTeamInfo.iEmblem);
                        SharedData.iUserNumber = SharedData.stTeamInfo.iUserNumber;
                        SharedData.iTeamID = SharedData.stTeamInfo.iTeamID;
                        BaseScene baseScene = SMainMenu._this.AddSubScene(base.gameObject, "prefab/Schedule/SSchedule");
                        baseScene.TweenIn(base.gameObject);
                        SMainMenu._this._scrStatusBar.Down();
                        SSchedule.SetSortType(2, -1);
                        AMisc.Progress(true, true, -1);
                        break;
                    }
                }
                break;
            // 출전 선수 선택
            case 5202:
            // Lineup selection: tag minus 5202 gives 0 to 2, e.g. 5203 stores 1; the stored byte
            // is later sent with matching and written into new schedule entries.
            case 5203:
            case 5204:
                this._scrLineUp.SetCheck(button);
                SharedData.stTeamInfo.byRankLineUp = (byte)(button.iTag - 5202);
                break;
            case 2104:
                SMainMenu._this.ChangeScene("SShop", false, false);
                SShop.SetType(4);
                break;
            // A ranked row whose _obj was set by SetCell or InitRank; rows with team ID 0 are
            // skipped, others request that team's info, answered by ResponseOtherTeamInfo.
            case 2000:
                SRank.STRankTable sTRankTable = (SRank.STRankTable)button._obj;
                if (sTRankTable != null && sTRankTable._uiTeamID != 0u)
                {
                    this.Request(4, new object[]
                    {
                        (int)sTRankTable._uiUserNumber,
                        (int)sTRankTable._uiTeamID
                    });
                }
                break;
            // Tab buttons set the level and ClickTap restyles the tabs and requests the table for
            // the new level.
            case 2105:
                this._eGamesLevel = SDailyRank.E_GAME_LEVEL.ALL;
                this.ClickTap();
                break;
            case 2106:
                this._eGamesLevel = SDailyRank.E_GAME_LEVEL.AMA;
                this.ClickTap();
                break;
            case 2107:
                this._eGamesLevel = SDailyRank.E_GAME_LEVEL.PRO;
                this.ClickTap();
                break;
            case 8000:
                this.BottomMenu(true);
                break;
            case 10301:
            {
                // If the other-team popup opened by ResponseOtherTeamInfo is present, steps back
                // out of it before opening the player ranking.
                GameObject gameObject = GameObject.Find("MP2L");
                if (null != gameObject)
                {
                    SMainMenu._this.BackScene(true, false);
                }
                AMisc.Progress(true, false, 2);
                // Passes 407 and the current level's games ID; the bottom buttons are then moved
                // down.
                SPlayerRank.InstantiatePrefab(base.gameObject, new object[]
                {
                        407,
                        this._dicRankInfo[(int)this._eGamesLevel].iGamesId
                });
                this.BottomMenu(false);
                break;
            }
            case 10302:
            {
                // Same flow as the player ranking case, but opens the Best 11 view with the second
                // lineup.
                GameObject gameObject2 = GameObject.Find("MP2L");
                if (null != gameObject2)
                {
                    SMainMenu._this.BackScene(true, false);
                }
                AMisc.Progress(true, false, 2);
                SBest11.InstantiatePrefab(base.gameObject, Defines.E_LINEUP.SECOND, new object[]
                {
                        407,
                        this._dicRankInfo[(int)this._eGamesLevel].iGamesId
                });
                this.BottomMenu(false);
                break;
            }
        }
    }

    /// <summary>
    /// Restyling comes first so the tabs show the new level while the table request is pending.
    /// </summary>
    private void ClickTap()
    {
        this.setTap();
        this.RequestLeagueDailyRankingInfo();
    }

    /// <summary>
    /// Resets all tabs to unchecked with gray text, then checks and blackens the tab at index level
    /// minus 1 and sets the level's backgrounds.
    /// </summary>
    private void setTap()
    {
        foreach (T3BaseButton current in this._listTab)
        {
            current.SetChecked(false);
        }
        foreach (T3DynamicFont current2 in this._listTabFont)
        {
            current2._Color = Color.gray;
            current2.Commit();
        }
        switch (this._eGamesLevel)
        {
            case SDailyRank.E_GAME_LEVEL.ALL:
                AMisc.SetImage(this._sprInfoBg, "Images/Rank/rank_bg_all", false);
                AMisc.SetImage(this._sprBarBg, "Images/Rank/rank_list_bar_all", false);
                this._listTab[0].SetChecked(true);
                this._listTabFont[0]._Color = Color.black;
                this._listTabFont[0].Commit();
                break;
            case SDailyRank.E_GAME_LEVEL.AMA:
                AMisc.SetImage(this._sprInfoBg, "Images/Rank/rank_bg_ama", false);
                AMisc.SetImage(this._sprBarBg, "Images/Rank/rank_list_bar_ama", false);
                this._listTab[1].SetChecked(true);
                this._listTabFont[1]._Color = Color.black;
                this._listTabFont[1].Commit();
                break;
            case SDailyRank.E_GAME_LEVEL.PRO:
                AMisc.SetImage(this._sprInfoBg, "Images/Rank/rank_bg_pro", false);
                AMisc.SetImage(this._sprBarBg, "Images/Rank/rank_list_bar", false);
                this._listTab[2].SetChecked(true);
                this._listTabFont[2]._Color = Color.black;
                this._listTabFont[2].Commit();
                break;
        }
    }

    /// <summary>
    /// Looks up the schedule entry stored by ResponseMatchingResult; if found it starts the match
    /// scene, otherwise shows an error toast.
    /// </summary>
    public void ButtonMatch()
    {
        Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((Defines.STSchedule element) => element.iScheduleID == this._iScheduleID && element.iGameID == this._iGameID);
        if (sTSchedule != null)
        {
            SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.PLAY, sTSchedule);
            MP1._bReceive = true;
            SMainMenu._this.ChangeScene("SMatch", false, false);
            return;
        }
        BaseScene.Toast("ERROR - RankMatch Start", 3f);
    }

    public void ButtonScehdule()
    {
        BaseScene baseScene = SMainMenu._this.AddSubScene(base.gameObject, "prefab/Schedule/SSchedule");
        baseScene.TweenIn(base.gameObject);
        SMainMenu._this._scrStatusBar.Down();
        SSchedule.SetSortType(2, -1);
    }

    /// <summary>
    /// Fills the header with the team's record and action button, then numbers and pads the rank
    /// table for the adapter; bEnter decides whether the own-team row is shown.
    /// </summary>
    private void InitRank(int iRankType, T3Time time, SRank.STRankTable stRankMe, List<SRank.STRankTable> listRankTable, bool bEnter)
    {
        this._iRankType = iRankType;
        this._stRankMe = stRankMe;
        this._goGroup.transform.localPosition = new Vector3(this._goGroup.transform.localPosition.x, 0f, this._goGroup.transform.localPosition.z);
        // Not entered: shows a notice with text 5048, hides the own row and gives the list 480
        // height at y -228; the 70 freed by hiding the row goes to _iListHeight.
        if (!bEnter)
        {
            this._goImp.SetActive(true);
            AMisc.SetTextDynamic(this._dfontImp, AMiscGame.GetGameText(5048));
            this._scrRankMe.gameObject.SetActive(false);
            this._listView.transform.localPosition = new Vector3(this._listView.transform.localPosition.x, -228f, this._listView.transform.localPosition.z);
            this._strPrePath = "prefab/Rank/RankList";
            this._listView.height = 480;
            this._iListHeight = 70;
        }
        else
        {
            // Entered: shows the own-row strip with select type 2 and makes it clickable via _obj,
            // moving the list down 70 to y -298 with height 410.
            this._goImp.SetActive(false);
            this._scrRankMe.gameObject.SetActive(true);
            this._scrRankMe.SetRankList(this._stRankMe, true);
            this._scrRankMe.SetSelectType(2);
            T3BaseButton component = this._scrRankMe.gameObject.GetComponent<T3BaseButton>();
            component._obj = this._scrRankMe._stRankTable;
            this._listView.transform.localPosition = new Vector3(this._listView.transform.localPosition.x, -298f, this._listView.transform.localPosition.z);
            this._strPrePath = "prefab/Rank/RankList2";
            this._listView.height = 410;
            this._iListHeight = 0;
        }
        AMisc.SetTextDynamic(this._dfontTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SRANK", 1)), SharedData.stTeamInfo.strTeamName));
        AMisc.SetImageByWeb(this._sprInfoMainEmblem.gameObject, string.Format("emb{0}", SharedData.stTeamInfo.iEmblem), "emblem");
        AMisc.SetTextDynamic(this._dfontInfoMainLeague, AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType, SharedData.stTeamInfo.iGameLevel));
        this._scrRegularRank.SetRank(this._stRankMe._iRank);
        AMisc.SetTextDynamic(this._dfontInfoSub1Point, this._stRankMe._iPoint.ToString("n0"));
        AMisc.SetTextDynamic(this._dfontInfoSub1Win, this._stRankMe._iWin.ToString());
        AMisc.SetTextDynamic(this._dfontInfoSub1Draw, this._stRankMe._iDraw.ToString());
        AMisc.SetTextDynamic(this._dfontInfoSub1Lose, this._stRankMe._iLose.ToString());
        // Win rate ignores draws: 7 wins and 3 losses give 70; 2 wins and 1 loss give 66.7 after
        // rounding to one decimal; no decided games gives 0%.
        float num = 0f;
        float num2 = this._stRankMe._iWin + this._stRankMe._iLose;
        if (0f < num2)
        {
            num = (float)Math.Round(this._stRankMe._iWin * 100f / num2, 1);
        }
        AMisc.SetTextDynamic(this._dfontInfoSub1Rate, string.Format("{0}%", num));
        switch (this._iRankType)
        {
            case 0:
            case 3:
            case 4:
                this._btnInfoSub2Action.SetImage("Images/Rank/rank_action_start_n", "Images/Rank/rank_action_start_p", string.Empty);
                this._btnInfoSub2Action.SetCollide(true);
                AMiscGame.SetGameText(this._dfontActionFont, 502);
                break;
            // State 1 also starts matching right away, without waiting for the button.
            case 1:
                this._btnInfoSub2Action.SetImage("Images/Rank/rank_action_start_n", "Images/Rank/rank_action_start_p", string.Empty);
                this._btnInfoSub2Action.SetCollide(true);
                AMiscGame.SetGameText(this._dfontActionFont, 502);
                this.RequestRkMatching();
                break;
            case 2:
                this._btnInfoSub2Action.SetImage("Images/Rank/rank_action_schedule_m", "Images/Rank/rank_action_schedule_m", string.Empty);
                this._btnInfoSub2Action.SetCollide(false);
                AMiscGame.SetGameText(this._dfontActionFont, 532);
                break;
        }
        this._listRankTable = listRankTable;
        // Gives 1-based positions: element 0 gets 1, element 1 gets 2, and so on, since i is
        // incremented before assignment.
        int i = 0;
        while (i < this._listRankTable.Count)
        {
            this._listRankTable[i]._iIndex = ++i;
        }
        // Pads the passed list itself to at least 11 rows with new entries; a list of 4 gets 7
        // added, a list of 11 or more is left alone.
        for (int j = this._listRankTable.Count; j < 11; j++)
        {
            this._listRankTable.Add(new SRank.STRankTable());
        }
        this._adapter.SetData(this._listRankTable);
        this._adapter.notifyDataSetChanged(true);
    }

    /// <summary>
    /// Sends nothing while the socket is disconnected; otherwise makes this scene the receiver and
    /// picks the call by _iRequestState rather than the argument.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);
        if (!GameScene._loginNet._socket.IsConnected())
        {
            return;
        }
        GameScene._loginNet.SetScene(this);
        switch ((SDailyRank.E_REQUEST_TYPE)this._iRequestState)
        {
            case SDailyRank.E_REQUEST_TYPE.E_REQUEST_LEAGUERANKINGINFO:
                AMisc.Progress(true, true, -1);
                // Requests use the games ID of the selected level, so _dicRankInfo must have
                // arrived first.
                GameScene._loginNet._kProxyCache.RequestLeagueDailyRankingInfo(Defines.E_SERVICE.CACHE, this._dicRankInfo[(int)this._eGamesLevel].iGamesId);
                break;
            case SDailyRank.E_REQUEST_TYPE.E_REQUEST_RKMATCHING:
                GameScene._loginNet._kProxyCache.RequestDailyRkMatching(Defines.E_SERVICE.CACHE, this._dicRankInfo[(int)this._eGamesLevel].iGamesId, SharedData.stTeamInfo.byRankLineUp);
                break;
            case SDailyRank.E_REQUEST_TYPE.E_REQUEST_RK_INVEN:
                AMisc.Progress(true, true, -1);
                GameScene._loginNet._kProxyCache.RequestInven2(Defines.E_SERVICE.CACHE);
                break;
            case SDailyRank.E_REQUEST_TYPE.E_REQUEST_OTHER_TEAMINFO:
                AMisc.Progress(true, true, -1);
                GameScene._loginNet._kProxyCache.RequestOtherTeamInfo(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
                break;
            // Unknown states only hide the progress indicator.
            default:
                AMisc.Progress(false, true, -1);
                break;
        }
    }

    /// <summary>
    /// Marks the matching schedule entry as playing and, if the rank popup is open, lets it go on
    /// with the match start.
    /// </summary>
    public void NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((Defines.STSchedule element) => element.iGameID == nGamesId && element.iScheduleID == nScheduleId);
        if (sTSchedule != null)
        {
            sTSchedule.eResult = Defines.E_RESULT.PLAY;
        }
        if (null != RankPopup._this)
        {
            RankPopup._this.OnMatchStartButton();
        }
    }

    public void RequestLeagueDailyRankingInfo()
    {
        this.Request(1, null);
    }

    /// <summary>
    /// Whether the player has entered is taken from the selected level's info, not from the reply.
    /// </summary>
    public void ResponseLeagueDailyRankingInfo(int iRankType, T3Time time, SRank.STRankTable stRankMe, List<SRank.STRankTable> listRankTable)
    {
        this.InitRank(iRankType, time, stRankMe, listRankTable, this._dicRankInfo[(int)this._eGamesLevel].bEnter);
    }

    public void ResponseDailyRankInfo(Dictionary<int, Defines.STDailyRankInfo> dicRankInfo)
    {
        this._dicRankInfo = dicRankInfo;
        TweenIn(this.gameObject.transform.parent.gameObject);
        // Calls the proxy directly for key 1 (ALL), matching the default _eGamesLevel, so no
        // progress indicator is shown for this first load.
        GameScene._loginNet._kProxyCache.RequestLeagueDailyRankingInfo(Defines.E_SERVICE.CACHE, dicRankInfo[1].iGamesId);
    }

    public void RequestRkMatching()
    {
        this.Request(2, new object[0]);
    }

    /// <summary>
    /// Refreshes ticket info with the server time, stores the new state as the rank type and clears
    /// the request state.
    /// </summary>
    public void ResponseRkMatching(int byState, int tTime)
    {
        GameScene._loginNet._kProxyCache.RequestInvenTicketInfo2(Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec);
        this._iRankType = byState;
        this._iRequestState = 0;
    }

    /// <summary>
    /// Stores match time and IDs for ButtonMatch, adds a schedule entry if none exists, caches the
    /// opponent data for the popup, then requests the inventory.
    /// </summary>
    public void ResponseMatchingResult(byte byHomeAway, string strOtherTeamName,
        int nOtherTeamID, int nOtherUserNum, short iOtherNation, int nOtherPoint, int nOtherRank,
        int iOtherEmblem, int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID,
        int nMatchTime, int nOtherTeamType, byte byLineUp)
    {
        this._timeMatch = new T3Time(nMatchTime);
        this._iScheduleID = nScheduleID;
        this._iGameID = nGamesID;
        Defines.STSchedule sTSchedule = SharedData.listSchedule.Find((Defines.STSchedule element) => element.iScheduleID == nScheduleID && element.iGameID == nGamesID);
        if (sTSchedule == null)
        {
            sTSchedule = new Defines.STSchedule();
            sTSchedule.iGameID = nGamesID;
            sTSchedule.iScheduleID = nScheduleID;
            sTSchedule.iEmblem = iOtherEmblem;
            sTSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
            sTSchedule.eHomeAway = (Defines.E_HOMEAWAY)byHomeAway;
            sTSchedule.iGameLevel = nGamesLevel;
            sTSchedule.strTeamName = strOtherTeamName;
            sTSchedule.uiTeamID = (uint)nOtherTeamID;
            sTSchedule.iUserNumber = nOtherUserNum;
            sTSchedule.lTime = nMatchTime;
            sTSchedule.time = new T3Time(nMatchTime);
            sTSchedule.eResult = Defines.E_RESULT.READY;
            sTSchedule.eReward = Defines.E_REWARD_ICON.HIDE;
            sTSchedule.iBJ = nOtherTeamType;
            // Our lineup goes in the home slot when playing at home and in the away slot
            // otherwise; the other slot is 0.
            if (sTSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
            {
                sTSchedule.byLineUp1 = SharedData.stTeamInfo.byRankLineUp;
                sTSchedule.byLineUp2 = 0;
            }
            else
            {
                sTSchedule.byLineUp1 = 0;
                sTSchedule.byLineUp2 = SharedData.stTeamInfo.byRankLineUp;
            }
            SharedData.listSchedule.Add(sTSchedule);
            // Keeps the shared schedule ordered by match time after the insert.
            SharedData.listSchedule.Sort((Defines.STSchedule a, Defines.STSchedule b) => a.lTime.CompareTo(b.lTime));
        }

        this._strOtherTeamName = strOtherTeamName;
        this._iOtherEmblem = iOtherEmblem;
        this._nOtherRank = nOtherRank;
        this._nOtherPoint = nOtherPoint;
        // Request state 3 fetches the inventory; its reply reaches ResponseInven, which opens the
        // popup.
        this.Request(3, new object[0]);
    }

    /// <summary>
    /// Last step of the matching chain: opens RankPopup with the match time, own rank and the
    /// opponent data cached by ResponseMatchingResult, then lowers the bottom buttons.
    /// </summary>
    public void ResponseInven()
    {
        RankPopup.InstantiatePrefab(base.gameObject, new object[]
        {
            this._timeMatch,
            this._stRankMe,
            this._strOtherTeamName,
            this._iOtherEmblem,
            this._nOtherRank,
            this._nOtherPoint
        });
        this.BottomMenu(false);
        AMisc.Progress(false, true, -1);
    }

    public void ResponseOtherTeamInfo(Defines.STTeamInfo stOtherTeamInfo)
    {
        string strEmblem = string.Format("emb{0}", stOtherTeamInfo.iEmblem);
        Defines.E_LINEUP eLineUp = (Defines.E_LINEUP)stOtherTeamInfo.byRankLineUp;
        // Keeps only players whose formation index in the team's rank lineup is below 11, i.e. the
        // starting eleven.
        List<Defines.STPlayer> list = stOtherTeamInfo.listPlayer.Where((Defines.STPlayer row) => row.GetTeamFormationIdx(eLineUp) < 11).ToList<Defines.STPlayer>();
        List<Defines.STLeagueMatch.STMatchPlayer> list2 = new List<Defines.STLeagueMatch.STMatchPlayer>();
        for (int i = 0; i < list.Count; i++)
        {
            Defines.STLeagueMatch.STMatchPlayer item = new Defines.STLeagueMatch.STMatchPlayer
            {
                stPlayer = list[i]
            };
            list2.Add(item);
        }
        // The MP2L view opened here is what the player-rank and Best 11 buttons look for and back
        // out of.
        MP2L.InstantiatePrefab(base.gameObject, new object[]
        {
        Defines.E_GAMESTYPE.DAILYRANKING,
        Defines.E_RESULT.NONE,
        stOtherTeamInfo.strTeamName,
        strEmblem,
        stOtherTeamInfo.GetFmtFormation(eLineUp),
        list2,
        false,
        Defines.E_MP_RES.OTHER_TEAMINFO,
        eLineUp
        });
        AMisc.Progress(false, true, -1);
    }

    /// <summary>
    /// Moves both bottom buttons to y -292 (up) or -360 (down); when raising while Help is open and
    /// a Best 11 or player ranking view exists, it returns without moving or hiding progress.
    /// </summary>
    public void BottomMenu(bool bUp)
    {
        float num = -292f;
        if (!bUp)
        {
            num = -360f;
        }
        else if (null != Help._this)
        {
            if (null != SBest11._this)
            {
                return;
            }
            if (null != SPlayerRank._this)
            {
                return;
            }
        }
        if (null != this._btnBest11)
        {
            this._btnBest11.transform.localPosition = new Vector3(this._btnBest11.transform.localPosition.x, num, this._btnBest11.transform.localPosition.z);
        }
        if (null != this._btnPlayerRank)
        {
            this._btnPlayerRank.transform.localPosition = new Vector3(this._btnPlayerRank.transform.localPosition.x, num, this._btnPlayerRank.transform.localPosition.z);
        }
        this.TweenOutComplete();
    }

    private void TweenOutComplete()
    {
        AMisc.Progress(false, false, 2);
    }

    /// <summary>
    /// Values double as keys into _dicRankInfo; tab index is the value minus 1.
    /// </summary>
    public enum E_GAME_LEVEL
    {
        ALL = 1,
        AMA = 2,
        PRO = 3
    }

    /// <summary>
    /// Feeds rank rows to the shuttle list view, which reuses 10 row objects over the data, filling
    /// each as it scrolls into view.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private RankList _scrRankListFirst = null;
        private List<SRank.STRankTable> _listData = new List<SRank.STRankTable>();

        public EfficientAdapter()
        {
        }

        public EfficientAdapter(List<SRank.STRankTable> listData)
        {
            this.SetData(listData);
        }

        public void OnDestroy()
        {
            this._listData.Clear();
        }

        /// <summary>
        /// Keeps the caller's list rather than a copy, so rows added by InitRank are seen here.
        /// </summary>
        public void SetData(List<SRank.STRankTable> listData)
        {
            this._listData = listData;
        }

        public List<SRank.STRankTable> GetData()
        {
            return this._listData;
        }

        public override int getCount()
        {
            return this._listData.Count;
        }

        public override int getShuttleCount()
        {
            return 10;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 200;
        }

        /// <summary>
        /// Called by the list view when it is done; hides the progress indicator.
        /// </summary>
        public override void Complete()
        {
            AMisc.Progress(false, true, -1);
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                // Loads the row prefab from _strPrePath only while the prototype is null, so a
                // later path change does not affect an existing prototype.
                goProto = (Resources.Load(SDailyRank._this._strPrePath) as GameObject);
            }
            GameObject gameObject = UnityEngine.Object.Instantiate(goProto) as GameObject;
            gameObject.name = "RankList" + iShuttleIdx;
            return gameObject;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // iPosition indexes the full data list, while iShuttleIdx names the reused row object.
            SRank.STRankTable stData = this._listData[iPosition];
            this.SetCell(spriteParent, stData, iPosition);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            this.SetCellNull(spriteParent);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, SRank.STRankTable stData, int iPosition)
        {
            RankList component = spriteCell.GetComponent<RankList>();
            component.SetRankList(stData, false);
            // The player's own team is found by exact team name match and highlighted with select
            // type 2; all others get type 0.
            int num = stData._strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName);
            if (num == 0)
            {
                component.SetSelectType(2);
            }
            else
            {
                component.SetSelectType(0);
            }
            if (null == this._scrRankListFirst)
            {
                this._scrRankListFirst = component;
            }
            // Attaching the row data to the button is what lets OnTouchUp tag 2000 know which team
            // was tapped.
            T3BaseButton component2 = spriteCell.GetComponent<T3BaseButton>();
            if (null != component2)
            {
                component2._obj = stData;
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }

    /// <summary>
    /// Values 1 to 4 match the numbers passed to Request by RequestLeagueDailyRankingInfo,
    /// RequestRkMatching, ResponseMatchingResult and the row tap.
    /// </summary>
    private enum E_REQUEST_TYPE
    {
        E_REQUEST_LEAGUERANKINGINFO = 1,
        E_REQUEST_RKMATCHING,
        E_REQUEST_RK_INVEN,
        E_REQUEST_OTHER_TEAMINFO
    }
}
