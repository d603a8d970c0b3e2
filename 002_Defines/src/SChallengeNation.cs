/*
 * Shows one nation of the challenge mode: a row of stage buttons that each stand for an opponent
 * team, a clear-progress ring, a reward and a lineup selector. InstantiatePrefab opens at most one
 * instance. PreStart builds a record per stage button and requests the nation's team list.
 * ResponseWcTeamInfo then sets each stage's state, draws the ring and stages, and tweens the scene
 * in, which ends the progress indicator. Tapping a stage remembers it, and the matching button
 * then either enters a pending scheduled match or requests a new one. ResponseWcMatch and
 * ResponseInven then move to the schedule scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SChallengeNation : GameScene
{
    /// <summary>
    /// Set in Awake and cleared only by DeDestroy. While it is set, InstantiatePrefab returns null
    /// instead of creating another instance.
    /// </summary>
    static public SChallengeNation _this;
    private enum E_REQUEST_TYPE
    {
        E_REQUEST_WC_TEAM_INFO,
        E_REQUEST_WC_MATCH,
    }

    public HomeTopTicket scrTicket;
    private T3CircleMesh Circle;
    public GameObject sprReward;
    public T3DynamicFont dfontRewardCount;
    public GameObject goRewardGet;
    public exSprite sprMap;
    /// <summary>
    /// Taken from the lineup prefab on the first PreStart and kept for later lineup button taps.
    /// </summary>
    private SelectLineUp _scrLineUp;

    /// <summary>
    /// The stage last tapped. MATCHING acts on it, and ResponseWcMatch copies the opponent data
    /// from it before clearing it.
    /// </summary>
    private STWCTeam _stSelectTeam;

    public List<T3SpriteButton> _listStages;

    /// <summary>
    /// Parallel with _listStages: entry i describes button i and is stored on that button's _obj.
    /// </summary>
    private List<STWCTeam> _listStagesData;
    public class STWCTeam : STour.STTour
    {
        public T3DynamicFont _fontStage;

        /// <summary>
        /// Copies identity and local position from the stage button. The tour state and world-tour
        /// data are filled later by ResponseWcTeamInfo.
        /// </summary>
        public STWCTeam(int iStep, T3BaseButton btn)
        {
            _iStep = iStep;
            _strGameObjectName = btn.name;
            _go = btn.gameObject;
            _btn = btn;
            _vec = _go.transform.localPosition;
            _fontStage = _go.GetComponentInChildren<T3DynamicFont>();
        }

        public void VisibleFont(bool visible)
        {
            _fontStage.gameObject.SetActive(visible);
        }
    }

    public SChallengeNation()
    {
    }

    public static void DeDestroy()
    {
        _this = null;
    }

    /// <summary>
    /// aParams[0] is appended to the prefab path and later names the map texture. aParams[1] is the
    /// int key PreStart sends with the team-info request. The progress indicator shown here stays
    /// on until OnTweenInComplete.
    /// </summary>
    static public SChallengeNation InstantiatePrefab(GameObject goParent, params object[] aParams )
    {
        if ( null != _this )
            return null;

        AMisc.Progress( true, true, -1 );

        GameObject goPrefab = ( GameObject ) Resources.Load( "Prefab/Challenge/SChallenge"+aParams[0]);
        if( null == goPrefab )
            return null;

        SChallengeNation scScene = ( SChallengeNation ) SMainMenu._this.AddSubScene( goParent, goPrefab );
        scScene.SetPreStartParams( aParams );

        return scScene;
    }

    public override void Awake()
    {
        _this = this;
        base.Awake();

        // ResponseWcTeamInfo calls into Circle directly, so the prefab needs this child.
        Transform trans = transform.Find("Top/Flag/Circle");
        if (trans)
        {
            Circle = trans.GetComponent<T3CircleMesh>();
        }

        exSprite[] sprs = transform.Find("Map/btn").GetComponents<exSprite>();
        for (int i = 0; i < sprs.Length; i++)
        {
            sprs[i].customSize = false;
        }
    }

    //alParams => continent string
    protected override void PreStart(object[] aoParam)
    {
        //위치가 꼬이지 않게 처리
        transform.localPosition = new Vector3(1300.0f, transform.localPosition.y, transform.localPosition.z);

        if (_listStagesData == null)
            _listStagesData = new List<STWCTeam>();
        _listStagesData.Clear();

        // Rebuilding on each PreStart keeps records and buttons in step, and each button's
        // reference to its record lets OnTouchUp get the stage back.
        for (int i = 0; i < _listStages.Count; i++)
        {
            _listStagesData.Add(new STWCTeam(i, _listStages[i]));
            _listStages[i]._obj = _listStagesData[i];
        }

        // The request goes out before the rest of the setup. Its response is what calls TweenIn,
        // so the scene appears only after the server answers.
        Request((int)E_REQUEST_TYPE.E_REQUEST_WC_TEAM_INFO, (int)aoParam[1]);

        //lineup버튼프리팹
        {
            GameObject goPrefab_lineup = (GameObject)Object.Instantiate(Resources.Load("Prefab/Challenge/ChallengeLineup"));        
            goPrefab_lineup.transform.parent = gameObject.transform;
            goPrefab_lineup.transform.localPosition = new Vector3(211.0f, -251.0f, -1.0f);
            goPrefab_lineup.name = "ChallengeLineUp";

            if (_scrLineUp == null)
            {
                _scrLineUp = goPrefab_lineup.GetComponent<SelectLineUp>();
                // Restores the lineup choice saved in SharedData.
                _scrLineUp.SetCheck(SharedData.stTeamInfo.byWCLineUp);
            }
        }

        //지역
        Texture2D texBack = SharedData.wwwAssetGirl.assetBundle.Load("world_" + aoParam[0]) as Texture2D;
        // The same parameter that chose the prefab in InstantiatePrefab names the map texture
        // here.
        AMisc.SetImage(sprMap, texBack, false);

        base.PreStart(aoParam);
        gameObject.transform.localScale = Vector3.one;

        foreach (T3SpriteButton go in _listStages)
        {
            go.gameObject.GetComponent<exSprite>().customSize = false;
        }

        //보상아이템
        exSprite exRewardSpr = transform.Find("ClearReward").GetComponent<exSprite>();
        AMisc.SetImage(exRewardSpr, "world_reward1");
        exRewardSpr.width = 170f;
        exRewardSpr.height = 174f;
    }

    public override void TweenIn(GameObject goParent)
    {
        base.TweenIn(goParent);
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        AMisc.Progress( false, true, -1 );
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case (int)BUTTON.BACK:
                {
                    SMainMenu._this.BackScene();
                    break;
                }
            case (int)BUTTON.TOUR:
                {
                    // Remembering the tapped stage lets a later MATCHING tap know which opponent
                    // was picked.
                    STWCTeam stTeam = (STWCTeam)button._obj;
                    if (stTeam != null)
                    {
                        _stSelectTeam = stTeam;
                        TourPopup.InstantiatePrefab(gameObject, stTeam);
                        // The popup's squad button (1101) is the world tour's; the challenge has none.
                        AMisc.SetVisibleGo(GameObject.Find("TourPopup/_goTourPopup/btnSquad"), false);
                    }
                    break;
                }
            case (int)BUTTON.MATCHING:
                {
                    // Nothing happens unless a stage was tapped first.
                    if (_stSelectTeam != null)
                    {
                        STWCTeam stTeam = _stSelectTeam;

                        switch (stTeam._eTourType)
                        {
                            case STour.E_TOUR_TYPE.E_TOUR_READY:
                                {
                                    //상대팀 검색
                                    //listSchedule에서 STWCTeam._stWorldTour._iTeamID와 일치하는 팀을 찾음

                                    Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element)
                                    {
                                        return ((element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE) && (element.eResult != Defines.E_RESULT.RESULT));
                                    });
                                    // Find returns the first world-challenge schedule without a
                                    // result. The match is entered only if that schedule's
                                    // opponent is the selected stage's team.
                                    if (stSchedule != null)
                                    {
                                        if (stTeam._stWorldTour._iTeamID == stSchedule.uiTeamID)
                                        {
                                            SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.READY, stSchedule);
                                            SMainMenu._this.ClearPopup();
                                            SMainMenu._this.ChangeScene("SMatch", false, false);
                                        }
                                    }
                                    break;
                                }
                            case STour.E_TOUR_TYPE.E_TOUR_OPEN:
                            case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:
                                {
                                    // BackScene is called before the matching request for the
                                    // stage's level is sent, and ResponseWcMatch continues from
                                    // there.
                                    SMainMenu._this.BackScene();
                                    Request((int)E_REQUEST_TYPE.E_REQUEST_WC_MATCH, stTeam._stWorldTour._iWorldTourLevel);
                                    break;
                                }
                            case STour.E_TOUR_TYPE.E_TOUR_PLAY:
                            case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:
                                {
                                    //상대팀 검색
                                    //listSchedule에서 STWCTeam._stWorldTour._iTeamID와 일치하는 팀을 찾음

                                    Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element)
                                    {
                                        return ((element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE) && (element.eResult != Defines.E_RESULT.RESULT));
                                    });
                                    if (stSchedule != null)
                                    {
                                        if (stTeam._stWorldTour._iTeamID == stSchedule.uiTeamID)
                                        {
                                            T3Time stTime = new T3Time(SharedData.iServerTimeSec);
                                            T3Time timeRes = stSchedule.time;
                                            // Uses the later of the scheduled time and the real
                                            // time when both exist.
                                            if (stSchedule.timeReal != null && stSchedule.time.Ticks < stSchedule.timeReal.Ticks)
                                            {
                                                timeRes = stSchedule.timeReal;
                                            }

                                            // Entry is refused when the match time lies more than
                                            // 360 ticks behind server time. The break there leaves
                                            // only the inner switch, which skips entering the
                                            // match.
                                            float fTicks = (float)(timeRes.Ticks - stTime.Ticks);
                                            if (-360.0f > fTicks)//6분전
                                            {
                                                BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_ENTRANCE")), 3.0f);
                                                break;
                                            }
                                            SSchedule.SetMatchInfo(Defines.E_MATCHTYPE.PLAY, stSchedule);
                                            SMainMenu._this.ClearPopup();
                                            SMainMenu._this.ChangeScene("SMatch", false, false);
                                        }
                                    }
                                    break;
                                }
                        }
                    }
                    break;
                }
            case (int)BUTTON.LINEUP1:
            case (int)BUTTON.LINEUP2:
            case (int)BUTTON.LINEUP3:
                {
                    // Stores the lineup as an offset from LINEUP1, so LINEUP1 saves 0.
                    SharedData.stTeamInfo.byWCLineUp = (byte)((int)button.iTag - (int)BUTTON.LINEUP1);
                    _scrLineUp.SetCheck(button);
                }
                break;
        }

        base.OnTouchUp(button, iTouchIdx, vec2Hit);
    }

    /// <summary>
    /// Maps stage states to three images. NONE and CLOSE also hide the stage label. Open, ready and
    /// playing stages use the second image, and completed stages use the third.
    /// </summary>
    private void NationTeamDraw()
    {
        for (int i = 0; i < _listStages.Count; i++)
        {
            switch (_listStagesData[i]._eTourType)
            {
                case STour.E_TOUR_TYPE.E_TOUR_NONE:
                case STour.E_TOUR_TYPE.E_TOUR_CLOSE:
                    {
                        _listStages[i].SetImage("Images/Challenge/challenge_level_m", "Images/Challenge/challenge_level_m");
                        _listStagesData[i].VisibleFont(false);
                        break;
                    }
                case STour.E_TOUR_TYPE.E_TOUR_OPEN:
                case STour.E_TOUR_TYPE.E_TOUR_READY:
                case STour.E_TOUR_TYPE.E_TOUR_PLAY:
                    {
                        _listStages[i].SetImage("Images/Challenge/challenge_level_n", "Images/Challenge/challenge_level_n");
                        break;
                    }
                case STour.E_TOUR_TYPE.E_TOUR_COMPLETE:
                case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:
                case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:
                    {
                        _listStages[i].SetImage("Images/Challenge/challenge_level_p", "Images/Challenge/challenge_level_p");
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// The switch reads the _iRequestState field after the base call, not the argument.
    /// </summary>
    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);

        // Nothing is sent while the socket is down. Otherwise this scene is registered to receive
        // the response.
        if (!_loginNet._socket.IsConnected())
            return;

        _loginNet.SetScene(this);

        switch (_iRequestState)
        {
            case (int)E_REQUEST_TYPE.E_REQUEST_WC_TEAM_INFO:
                {
                    int iContinent = (int)aParam[0];
                    _loginNet._kProxyCache.RequestWcTeamInfo(Defines.E_SERVICE.CACHE, iContinent);
                    break;
                }
            case (int)E_REQUEST_TYPE.E_REQUEST_WC_MATCH:
                {
                    int iLevel = (int)aParam[0];
                    _loginNet._kProxyCache.RequestWcMatching(Defines.E_SERVICE.CACHE, iLevel, SharedData.stTeamInfo.byWCLineUp);
                    break;
                }
        }
    }

    public void ResponseWcTeamInfo(int iReward, List<Defines.STWCTeamInfo> listTeam)
    {
        // Only the first uncleared stage in list order becomes playable, as OPEN, READY or PLAY
        // depending on the pending schedule. Later uncleared stages stay CLOSE. Cleared stages
        // become COMPLETE_OPEN without a pending world-challenge schedule and COMPLETE_PLAY with
        // one. listTeam is indexed against the stage records, so it must not be longer than
        // _listStages.
        bool bFind = true;
        int iCount = 0;
        for (int i = 0; i < listTeam.Count; i++)
        {
            // The lookup does not depend on i, so every stage sees the same pending schedule.
            Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element)
            {
                return ((element.eGameType == Defines.E_GAMESTYPE.WORLDCHALLENGE) && (element.eResult != Defines.E_RESULT.RESULT));
            });

            if (listTeam[i].bClearInfo)
            {
                ++iCount;
                if (null == stSchedule)
                    _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN;
                else
                    _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY;
            }
            else
            {
                _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_CLOSE;

                if (bFind)
                {
                    if (null == stSchedule)
                        _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_OPEN;
                    else if (stSchedule.eResult == Defines.E_RESULT.READY)
                        _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_READY;
                    else
                        _listStagesData[i]._eTourType = STour.E_TOUR_TYPE.E_TOUR_PLAY;

                    bFind = false;
                }
            }

            //Data Setting
            Defines.STWorldTour stTour = new Defines.STWorldTour();
            stTour._iTeamID = listTeam[i].iTeamId;
            stTour._iUserNumber = listTeam[i].iUserNum;
            stTour._iWorldTourLevel = listTeam[i].iChallengeIndex;
            stTour._strTeamName = listTeam[i].strTeamName;
            stTour._iItemID = listTeam[i].iItemID;
            stTour._iFund = listTeam[i].sFund;
            stTour._iEmblem = listTeam[i].sEmblem;
            stTour._iDPoint = listTeam[i].sDPPoint;
            stTour.iWtInfo = listTeam[i].bClearInfo ? 1 : 0;//클리어 여부
            _listStagesData[i]._stWorldTour = stTour;
        }

        Defines.STItems stItem = SharedData.listItems.Find(delegate(Defines.STItems element)
        {
            return element._iItemID == iReward;
        });

        // The reward-obtained marker shows only when every listed stage is cleared.
        bool bClearReward = iCount == listTeam.Count ? true : false;

        if (stItem != null)
        {
            AMisc.SetImageByWeb(sprReward, string.Format("item{0}", stItem._iResImageID), "item");
            exSprite exRewardSpr = sprReward.GetComponent<exSprite>();
            AMisc.SetClip(exRewardSpr, new Vector2(130.0f, 170.0f), new Vector2(98.0f, 75.0f), true);
            
            AMisc.SetTextDynamic(dfontRewardCount, stItem._strItemName);
            goRewardGet.SetActive(bClearReward);
        }

        Texture2D tex = null;
        Circle.Create(36, 46.0f, 360.0f);

        // The clear ratio is put on the ring: 3 of 5 cleared gives 216 degrees, and all cleared
        // takes the full-ring image branch.
        float iAngle = (iCount * 360.0f) / listTeam.Count;
        if (iAngle >= 360.0f)
        {
            tex = Resources.Load("Images/Challenge/nation_2") as Texture2D;
            Circle.SetImage(tex);
        }
        else
        {
            tex = Resources.Load("Images/Challenge/nation_3") as Texture2D;
            Circle.SetImage(tex);
            Circle.SetAngle(iAngle);
            Circle.transform.rotation = Quaternion.Euler(0.0f, 0.0f, iAngle);
        }

        NationTeamDraw();

        // Tweening in after the data is drawn is what leads to the progress indicator being hidden
        // in OnTweenInComplete.
        TweenIn(gameObject.transform.parent.gameObject);
    }

    public void ResponseWcMatch(int nTeamId1, int nTeamId2, int nChallengeIndex, int nChallengeContinent, int nChallengeNation,
                int nChallengeLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime)
    {
        AMisc.Progress(true, true, -1);


        // Matches on both schedule ID and game ID. An existing entry is left as it is.
        Defines.STSchedule stSchedule = SharedData.listSchedule.Find(delegate(Defines.STSchedule element)
        {
            return (element.iScheduleID == nScheduleId && element.iGameID == nGamesId);
        });

        //못찾으면 생성해서 넣음
        if (stSchedule == null)
        {
            // A new entry takes its opponent data from _stSelectTeam, so a stage must have been
            // selected before the MATCHING tap.
            stSchedule = new Defines.STSchedule();

            stSchedule.iGameID = nGamesId;
            stSchedule.iScheduleID = nScheduleId;
            stSchedule.eGameType = (Defines.E_GAMESTYPE)nGamesType;
            stSchedule.eHomeAway = Defines.E_HOMEAWAY.AWAY;
            stSchedule.byLineUp2 = SharedData.stTeamInfo.byWCLineUp;

            stSchedule.iEmblem = _stSelectTeam._stWorldTour._iEmblem;
            stSchedule.strTeamName = _stSelectTeam._stWorldTour._strTeamName;
            stSchedule.uiTeamID = (uint)_stSelectTeam._stWorldTour._iTeamID;
            stSchedule.iUserNumber = _stSelectTeam._stWorldTour._iUserNumber;
            stSchedule.eResult = Defines.E_RESULT.NONE;

            stSchedule.lTime = nTime;
            stSchedule.time = new T3Time(stSchedule.lTime);
            stSchedule.eReward = Defines.E_REWARD_ICON.HIDE;

            SharedData.listSchedule.Add(stSchedule);
            // The list is re-sorted by lTime ascending, so later Find calls in this file meet
            // pending matches earliest first.
            SharedData.listSchedule.Sort(delegate(Defines.STSchedule a, Defines.STSchedule b) { return a.lTime.CompareTo(b.lTime); });
        }

        // Clears the selection, then asks for inventory and ticket info. The move to the schedule
        // scene happens later, in ResponseInven.
        _stSelectTeam = null;

        //매치입장 -> 스케줄창으로 이동
        _loginNet._kProxyCache.RequestInven2(Defines.E_SERVICE.CACHE);
        _loginNet._kProxyCache.RequestInvenTicketInfo2( Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec );
    }

    //Data  SSchedule.ResponseInven()에서 갱신
    public void ResponseInven()
    {
        // While this object is still tweening the call returns early and leaves the progress
        // indicator shown.
        if (iTween.IsPlaying(gameObject)) return;//버벅임으로 인한 예외상황
        
        AMisc.Progress(true, true, -1);

        // Clears all sub-scenes and the last-scene record, then switches to the schedule sorted by
        // time descending and lowers the status bar.
        SMainMenu._this.ClearAllSubScene();
        SMainMenu._this.ClearLastScene();

        SSchedule.SetSortType((int)SSchedule.SORT_TYPE.SORT_TYPE_TIME_DESC);

        SMainMenu._this.ChangeScene("SSchedule");
        SMainMenu._this._scrStatusBar.Down();
    }
}
