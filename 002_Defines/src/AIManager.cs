/*
 * Runs a match simulation in an external engine and turns its notifications into game updates.
 * TreadStart hands the match data to FcmCallback.BeginMatch with AiNoti as the callback, Update
 * steps a Lua function in fixed slices of real time, and TreadStop ends the match. Update has two
 * pacing modes, chosen by _bSpentTime. The catch-up mode steps ten times per AI_TIME until
 * CheckSpentTime finds that the server frame count has reached the client estimate, and the normal
 * mode is paced by game speed. After each step, real-time tactics cards that SMatch holds for the
 * current engine frame are applied and then removed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AiManager
{
    /// <summary>
    /// Set by Init. AiNoti dereferences it, so Init has to run before any notification arrives.
    /// </summary>
    private MPGame _mpGame;

    public static float TIME_INTRODUCTION;
    public int _iDisp1;
    public int _iDisp2;
    /// <summary>
    /// Per-team totals: index 0 takes iVal1 and index 1 takes iVal2 from the matching notification.
    /// </summary>
    public int[] _aiShoot = new int[2];
    public int[] _aiShootOnTarget = new int[2];
    /// <summary>
    /// Share of possession for the team reported in iVal1, from 0 to 1.
    /// </summary>
    public float _fPossession;

    public static float AI_TIME = 0.05f;	// one cycle
    /// <summary>
    /// Catch-up slice: 0.05 / 10 = 0.005 s of real time per engine step.
    /// </summary>
    private float AI_FAST_MIN_LIMIT = AI_TIME / 10.0f;
    /// <summary>
    /// Normal slice shrinks as game speed grows: at speed 2 it is 0.05 / 2 = 0.025 s. The
    /// initializer reads MPGame._this, so that instance must exist when this object is built.
    /// ChangeSpeed recomputes the value.
    /// </summary>
    private float AI_MIN_LIMIT = AI_TIME / (float)MPGame._this._iGameSpeed;

    public bool _bGameOver;

    /// <summary>
    /// True while the client is catching up to the server frame count; it selects the fast branch
    /// in Update.
    /// </summary>
    private bool _bSpentTime;				// 대기 시간
    private float _fSumPlayTime;			// 진행시킨 게임시간 -> 게임 플레이 시간
    /// <summary>
    /// Real time not yet consumed by engine steps. Each loop pass in Update subtracts one slice, so
    /// any remainder carries over to the next frame.
    /// </summary>
    private float _fDeltaSum;

    #region [initialize]
    public void Init(MPGame mpGame)
    {
        _mpGame = mpGame;
    }

    /// <summary>
    /// Null match data leaves the match unstarted and _bGameOver unchanged.
    /// </summary>
    public void TreadStart(int iLenMatchInfo, byte[] abyMatchInfoData)
    {
        if (null != abyMatchInfoData)
        {
            _bGameOver = false;
            FcmCallback.BeginMatch(new AiCSNoti(AiNoti), iLenMatchInfo, abyMatchInfoData);
        }
    }

    public void TreadStop()
    {
        Debug2.Log("---- AiManager.TreadStop ");
        _bGameOver = true;

        FcmCallback.EndMatch();
    }

    public void GameStart(bool bSpentTime)
    {
        SpentTime(bSpentTime);
    }
    #endregion

    #region [에니메이션 관련]
    /// <summary>
    /// Switches between catch-up and normal pacing and shows the SyncTime object only during
    /// catch-up.
    /// </summary>
    public void SpentTime(bool bSpentTime)
    {
        // Only the change from catch-up to normal touches Time.timeScale; it is set to 1.3 times
        // MPGame.fPlaySpeed.
        if (_bSpentTime && !bSpentTime)
        {
            Time.timeScale = MPGame.fPlaySpeed * 1.3f;
        }

        _bSpentTime = bSpentTime;
        SyncTime._this.gameObject.SetActive(bSpentTime);
    }

    public bool IsSpentTime()
    {
        return _bSpentTime;
    }
    #endregion

    public void GameStop()
    {
    }

    public void Destroy()
    {
        TreadStop();
    }

    /// <summary>
    /// Recomputes AI_MIN_LIMIT right away, so the next Update already uses the new slice length.
    /// </summary>
    public void ChangeSpeed(float fSpeed)
    {
        MPGame._this._iGameSpeed = fSpeed;
        AI_MIN_LIMIT = AI_TIME / (float)MPGame._this._iGameSpeed;
    }

    /// <summary>
    /// Runs as many engine steps as the accumulated real time pays for. Each step calls the Lua
    /// step function, may end catch-up, and then applies real-time tactics for the frame the engine
    /// has reached.
    /// </summary>
    public void Update()
    {
        if (_bSpentTime)
        {
            _fDeltaSum += Time.deltaTime;
            // Example: with 0.016 s accumulated, the loop runs three times (3 × 0.005 = 0.015) and
            // keeps 0.001 s for the next frame.
            while (AI_FAST_MIN_LIMIT <= _fDeltaSum)
            {
                int iRet = T3Lua.Instance.GetInterface().CallFunction<int>("etadpuhctamia");
                // A return of -1 from the step function calls the second Lua function and stops
                // the match. The loop still finishes this pass.
                if (-1 == iRet)
                {
                    T3Lua.Instance.GetInterface().CallFunction<int>("dnectamia");

                    TreadStop();
                }

                _fSumPlayTime -= AI_TIME;
                // Once the server frame count reaches the estimate, catch-up pacing is turned off,
                // and AMisc.Progress is called with (false, true, -1).
                if (!CheckSpentTime())
                {
                    SpentTime(false);

                    AMisc.Progress(false, true, -1);
                }

                _fDeltaSum -= AI_FAST_MIN_LIMIT;

                // 전술카드 동기화 : Visual 부분 동기화
                if (SMatch._this.IsApplyRealTimeTactics())
                {
                    ProcessRealTimeTactics();
                }
            }
        }
        else
        {
            _fDeltaSum += Time.deltaTime;
            // Example at speed 2 (slice 0.025 s): 0.06 s accumulated gives two steps and leaves
            // 0.01 s.
            while (AI_MIN_LIMIT <= _fDeltaSum)
            {
                int iRet = T3Lua.Instance.GetInterface().CallFunction<int>("etadpuhctamia");
                if (-1 == iRet)
                {
                    T3Lua.Instance.GetInterface().CallFunction<int>("dnectamia");

                    TreadStop();
                }

                _fDeltaSum -= AI_MIN_LIMIT;

                // 전술카드 동기화 : Visual 부분동기화
                if (SMatch._this.IsApplyRealTimeTactics())
                {
                    ProcessRealTimeTactics();
                }
            }
        }
    }

    /// <summary>
    /// Callback given to the engine in TreadStart. iNotiType selects the case, and the meaning of
    /// the other arguments depends on that case.
    /// </summary>
    public void AiNoti(float fTime, int iPlayMode, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2
        , float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime
        , int iVal5, int iVal6, int iVal7, int iVal8, int iVal9, int iVal10, int iVal11, int iVal12, int iVal13, int iVal14, int iVal15, int iVal16, int iVal17, int iVal18)
    {
        // During catch-up, every notification also reports the play mode to MPGame.
        if (_bSpentTime)
        {
            _mpGame.Noti_PlayOn(iPlayMode);
        }

        float fVal;
        int iNotiVal;
        switch ((Defines.eGSIM_NOTI)iNotiType)
        {
            case Defines.eGSIM_NOTI.TEAM_2_SCORE:
                Debug2.Log("" + fTime + "  TEAM_2_SCORE " + iUserId1 + "  " + iUserId2 + " | " + iVal1 + "  " + iVal2 + " " + iVal3 + "  " + iVal4);
                _mpGame.Noti_Score(iVal1, iVal2);
                break;

            case Defines.eGSIM_NOTI.HP:
                // 체력 변화 적용 : 팀원 구분, 체력
                _mpGame.Noti_Health(iUserId1, iUserId2, iVal1);
                break;

            case Defines.eGSIM_NOTI.ASSIST:
                _mpGame.Noti_Assist(iUserId1, iUserId2, iVal1);
                break;

            case Defines.eGSIM_NOTI.INTERCEPT:
            case Defines.eGSIM_NOTI.PASS_TRY_SUC:
                _mpGame.Noti_Kick(fTime, iNotiType, iUserId1, iUserId2, iVal1, iVal2, fVal1, fVal2, fVal3, iVal3, iVal4, iCheckTime);
                break;

            case Defines.eGSIM_NOTI.SUBIN_SUBOUT:
                _mpGame.Noti_ChangePlayer(iUserId1, iVal2, iVal1);
                break;

            case Defines.eGSIM_NOTI.PLAYMODE:
                _mpGame.Noti_PlayMode(fTime, iPlayMode, iUserId1, iUserId2, iVal1, iVal2, fVal1, fVal2, fVal3, iVal3, iVal4, iCheckTime);
                break;

            case Defines.eGSIM_NOTI.POSS_BALL:
                // Example: iVal1 = 30 and iVal2 = 20 give 30 / 50 = 0.6. A zero total would divide
                // by zero, so it falls back to an even 0.5.
                float fSum = (iVal1 + iVal2);
                if (0 != fSum)
                {
                    _fPossession = (float)iVal1 / fSum;
                }
                else
                {
                    _fPossession = 0.5f;
                }
                break;

            case Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT_ON_TARGET:
                _aiShootOnTarget[0] = iVal1;
                _aiShootOnTarget[1] = iVal2;
                break;

            case Defines.eGSIM_NOTI.TEAM_RECORD_SHOOT:
                _aiShoot[0] = iVal1;
                _aiShoot[1] = iVal2;
                break;

            case Defines.eGSIM_NOTI.SOUND_PLAY:
                Debug2.Log("SOUND_PLAY");
                break;

            case Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_FIRST:
                _iDisp1 = iVal1;
                break;

            case Defines.eGSIM_NOTI.TEAM_RECORD_INJURY_SECOND:
                _iDisp2 = iVal1;
                break;

            case Defines.eGSIM_NOTI.KICK_INTENTION:	// 슈팅 의도 : 한골(원정 A팀) - 방향(25 90 155), 회전, 거리
            case Defines.eGSIM_NOTI.HEADER_INTENTION:	// 헤더 의도 : 한골(원정 A팀) - 방향(25 90 155), 회전, 거리
            case Defines.eGSIM_NOTI.FOUL:				// 파울 의도 : 홈팀(홈팀 B팀) - 그라운드번호, 마지막마우스터치번호
            case Defines.eGSIM_NOTI.DEADBALL_KICKER:		// 프리킥 키커 의도 : 홈팀(홈팀 B팀) - 그라운드번호, 마지막마우스터치번호
            case Defines.eGSIM_NOTI.FREEKICK_PK:			// 프리킥 형식
            case Defines.eGSIM_NOTI.WHISTLEKIND:			// 호각 종류 : 원정 A팀 패스 못찾음
            case Defines.eGSIM_NOTI.KICKER:				// 킥커
            case Defines.eGSIM_NOTI.FOUL_PLAYER:			// 파울
            case Defines.eGSIM_NOTI.INJURY:				// 부상
            case Defines.eGSIM_NOTI.SUBIN_SUBOUT_EVENT:	// 교체
            case Defines.eGSIM_NOTI.CARD:					// 카드
            case Defines.eGSIM_NOTI.SHOUT_TACTICS_ACTIVATED:
            case Defines.eGSIM_NOTI.SHOUT_TACTICS_DEACTIVATED:
                // A shot from an earlier intention notification is still pending. When the next
                // notification in this group arrives, the shot is treated as missed and the
                // no-goal sound plays.
                if (_mpGame._bCheckShoot)
                {
                    _mpGame._bCheckShoot = false;
                    ASound.PlayNoGoal(_mpGame.SoundEnd);
                }

                _mpGame.Noti_Kick(fTime, iNotiType, iUserId1, iUserId2, iVal1, iVal2, fVal1, fVal2, fVal3, iVal3, iVal4, iCheckTime);

                // Every type in the group goes through Noti_Kick above. Only the dead-ball kicker
                // and the kick or header intentions add broadcast commentary here.
                switch ((Defines.eGSIM_NOTI)iNotiType)
                {
                    case Defines.eGSIM_NOTI.SUBIN_SUBOUT_EVENT:
                        break;
                    case Defines.eGSIM_NOTI.DEADBALL_KICKER:
                        _mpGame._broadcast.SetExplainKicker(iUserId1, iUserId2, (int)fVal1, MPGame._this._ePlayMode);
                        break;

                    case Defines.eGSIM_NOTI.KICK_INTENTION:
                    case Defines.eGSIM_NOTI.HEADER_INTENTION:
                        // fVal is the bounded form of the angle in fVal1. Both are passed to the
                        // broadcast converted from radians to degrees.
                        fVal = MPGame.UT_BoundAngleRadian(fVal1);

                        iNotiVal = 0;
                        // 슈팅은 아닌데 헤딩할 경우 대비 확인 필요
                        if (0 == iVal1)
                        {
                            // A zero iVal1 enters shoot mode and arms _bCheckShoot, which the
                            // no-goal check above then resolves.
                            _mpGame.Mode_Shoot(iUserId1, iUserId2, (Defines.eGSIM_NOTI)iNotiType);
                            _mpGame._bCheckShoot = true; // CS
                        }

                        _mpGame._broadcast.SetExplainKickIntention(iUserId1, iUserId2, iNotiVal, iVal1, iVal2, Mathf.Rad2Deg * fVal1, Mathf.Rad2Deg * fVal, Mathf.Rad2Deg * fVal2, fVal3);
                        break;
                }
                break;
        }
    }


    /// <summary>
    /// Returns false once the server frame count is at or past the number of frames the client
    /// expects. That expected count is the jump frame count plus the real time since the
    /// match-play-status response and half the network gap, times 48. Example: 2.0 s elapsed plus
    /// 0.1 s half-gap gives (int)(2.1 × 48) = 100 frames, so with a jump count of 500, catch-up
    /// ends at server frame 600.
    /// </summary>
    private bool CheckSpentTime()
    {
        bool bSpentTime = true;

        int iServerFrameCount = FcmCallback.GetCurrentFrameCount();
        float fCurrClientTimeMS = Time.realtimeSinceStartup;
        float fResClientTimeMS = SMatch._this._fResClientTimeMatchPlayStatus;
        float fTimeDiffMS = fCurrClientTimeMS - fResClientTimeMS;
        float fGapTimeNetwork = SMatch._this._fGapTimeNetwork / 2.0f;
        float fCalcTimeDiffMS = fTimeDiffMS + fGapTimeNetwork;
        int iCalcFrameCount = (int)(fCalcTimeDiffMS * 48.0f);
        int iThresholdFrameCount = SMatch._this._iJumpServerFrameCount + iCalcFrameCount;
        if (iServerFrameCount >= iThresholdFrameCount)
        {
            bSpentTime = false;
        }

        return bSpentTime;
    }

    #region 전술 카드
    // 실시간 전술카드 처리
    private void ProcessRealTimeTactics()
    {
        // 1. FCM 엔진의 FrameCount을 조회함
        int iCurrFrameCount = FcmCallback.GetCurrentFrameCount();

        // 3. 실시간 전술카드 정보를 가져옴
        List<Defines.STRealTimeTacticsInfo> listRealTimeTacticsInfo = GetRealTimeTactics(iCurrFrameCount);
        // Null means a card's apply frame has already passed. In that case nothing is applied or
        // removed on this step.
        if (null == listRealTimeTacticsInfo)
        {
            return;
        }

        // 4. 실시간 전술정보를 전술 슬롯에 적용함
        for (int i = 0; i < listRealTimeTacticsInfo.Count; ++i)
        {
            Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo = listRealTimeTacticsInfo[i];
            ApplyRealtimeTactics(stRealTimeTacticsInfo);
        }

        // Removal runs only after every matching card has been applied. A card that stays in
        // SMatch's list is seen again on a later step.
        for (int i = 0; i < listRealTimeTacticsInfo.Count; ++i)
        {
            Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo = listRealTimeTacticsInfo[i];
            DeleteRealtimeTactics(stRealTimeTacticsInfo);
        }
    }

    /// <summary>
    /// Collects the cards whose server apply frame equals the current frame. Cards with later
    /// frames are left for later steps.
    /// </summary>
    private List<Defines.STRealTimeTacticsInfo> GetRealTimeTactics(int iCurrFrameCount)
    {
        List<Defines.STRealTimeTacticsInfo> listRealTimeTacticsInfo = new List<Defines.STRealTimeTacticsInfo>();

        for (int i = 0; i < SMatch._this._listRealTimeTacticsInfo.Count; ++i)
        {
            Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo = SMatch._this._listRealTimeTacticsInfo[i];
            // A card whose frame is already behind the current frame was missed. Cards marked -1
            // had already failed to apply on the client, so they are skipped.
            if (stRealTimeTacticsInfo.iServerApplyingFrameCount < iCurrFrameCount)
            {
                // 클라쪽에서 앱 적용 실패한 전술 카드는 건너뜀
                if (-1 == stRealTimeTacticsInfo.iServerApplyingFrameCount)
                {
                    continue;
                }

                // Flags the failure on MPGame and returns at once, so cards after this one in the
                // list are not examined on this step.
                MPGame._this.SetApplyFailedRealTimeTactics(true);

                // 서버쪽에서 preempted 되었음. FrameCount 체크가 실패한 케이스
                return null;
            }
            else if (stRealTimeTacticsInfo.iServerApplyingFrameCount == iCurrFrameCount)
            {
                listRealTimeTacticsInfo.Add(stRealTimeTacticsInfo);
            }
        }

        return listRealTimeTacticsInfo;
    }

    private void ApplyRealtimeTactics(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        SMatch._this.ApplyRealTimeTactics(stRealTimeTacticsInfo);
    }

    private void DeleteRealtimeTactics(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        // List.Remove deletes only the first element equal to the argument.
        SMatch._this._listRealTimeTacticsInfo.Remove(stRealTimeTacticsInfo);
    }
    #endregion
}
