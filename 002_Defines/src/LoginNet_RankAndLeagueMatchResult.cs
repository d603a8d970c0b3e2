/*
 * Handles server messages for the logged-in client by overriding BaseNet callbacks: currency and
 * mail-count updates, league rank rows, completed events, front-board broadcasts, player lists,
 * league match results and another club's profile. Handlers that get a byte buffer load it into
 * the shared reader _cIn with SetBuffer and then read fields in a fixed order, so each read
 * sequence must match the server layout exactly; one missing or extra read shifts every field
 * after it. Parsed data goes into SharedData or to whichever screen singleton (_this) or current
 * scene is alive, and absent screens are mostly skipped. Most handlers return true; the buffered
 * ones return false on an empty length, and the card broadcast also returns false on an unknown
 * license.
 */
using UnityEngine;
using Defines;
using System.Collections.Generic;

public partial class LoginNet : BaseNet
{
    #region MESSAGE_TO_ME
    /// <summary>
    /// Stores the server's totals as the team's F, D and G points and redraws the status bar;
    /// nBonusGoldenBall is not stored, only the total is kept.
    /// </summary>
    public override bool NotifyGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund, int nDpoint)
    {
        AMisc.Progress(false, true, -1);

        SharedData.stTeamInfo.iFPoint = nFund;
        SharedData.stTeamInfo.iDPoint = nDpoint;
        SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;

        // Passes the values back out of SharedData rather than the parameters, so the bar shows
        // exactly what is stored, including the social point that this message leaves unchanged.
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);

        return true;
    }
    /// <summary>
    /// The count is kept statically on SMainMenu so it is still there when no menu instance exists;
    /// badges are refreshed only on screens that are currently alive.
    /// </summary>
    public override bool ResponseLetterBoxCount(int _Count)
    {
        SMainMenu.letterMessageCount = _Count;

        if (null != SMainMenu._this)
        {
            SMainMenu._this.SetNoticeBadge();
        }

        if (null != GlobalHome._this)
        {
            GlobalHome._this.SetNewBadge();
        }

        return true;
    }

    /*
        클럽별 공통 리그 순위 DB 기반 정보 전달 받음.
        최초 확인될 수 있음
     */
    public override bool NotifyRankInfo(uint lLen, byte[] pcBuffers)
    {
        // An empty payload is rejected before SetBuffer, so the reader is not touched.
        if (lLen == 0) return false;


        _cIn.SetBuffer(pcBuffers);

        // The game ID comes first because it is the key that decides whether an existing row is
        // updated or a new one is appended.
        int nGameID = _cIn.ReadInt();
        // Find returns null when no row has this ID, so repeated notifications for the same game
        // overwrite one row instead of adding duplicates.
        STLeagueResult kLeagueResult = SharedData.listLeagueResult.Find(
            delegate(STLeagueResult element)
            {
                if (element.iGameID == nGameID)
                {
                    return true;
                }
                return false;
            });
        if (kLeagueResult == null)
        {
            // The new row is added to the list before its fields are filled; the list holds the
            // same object, so the reads below still land in it.
            kLeagueResult = new STLeagueResult();
            SharedData.listLeagueResult.Add(kLeagueResult);
            kLeagueResult.iGameID = nGameID;
        }
        // After the ID the layout is two ints (type, level) and then eight shorts in this order:
        // rank, matches, wins, losses, draws, GS, GP, points.
        kLeagueResult.eGameType = (E_GAMESTYPE)_cIn.ReadInt();
        kLeagueResult.iGameLevel = _cIn.ReadInt();
        kLeagueResult.sRank = _cIn.ReadShort();
        kLeagueResult.sMatchCount = _cIn.ReadShort();
        kLeagueResult.sWinCount = _cIn.ReadShort();
        kLeagueResult.sLoseCount = _cIn.ReadShort();
        kLeagueResult.sDrawCount = _cIn.ReadShort();
        kLeagueResult.sGSCount = _cIn.ReadShort();
        kLeagueResult.sGPCount = _cIn.ReadShort();
        kLeagueResult.sPoint = _cIn.ReadShort();

        // The whole list is passed, so the home screen rebuilds from every stored row, not only
        // the one just changed.
        if (null != GlobalHome._this)
        {
            GlobalHome._this.SetLeagueInfoSetting(SharedData.listLeagueResult);
        }
      
        return true;
    }
    /*
     이벤트 보상 이미 받은것들.
     */
    public override bool NotifyEventCompletionInfo(uint lLen, byte[] pcBuffers)
    {
        Debug2.Log("NotifyEventCompletionInfo " + lLen);

        if (lLen == 0) return false;

        _cIn.SetBuffer(pcBuffers);

        // The body is a short count followed by that many int event IDs and nothing else.
        int nLen = _cIn.ReadShort();

        for (int i = 0; i < nLen; i++)
        {
            int nEventID = _cIn.ReadInt();
            // IDs 1 to 3 open EventFriend2 with index 0 to 2, and IDs 4 to 6 open EventRank2 with
            // index 0 to 2; for example ID 5 gives EventRank2 with index 1. ID 9 always uses index
            // 3, and any other ID is read and ignored.
            switch (nEventID)
            {
                case 1:
                case 2:
                case 3: EventFriend2.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK, nEventID - 1); break;
                case 4:
                case 5:
                case 6: EventRank2.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK, nEventID - 4); break;
                case 9: EventReview1.InstantiatePrefab(SRoot._this.gameObject, T3Popup.E_TYPE.OK,3); break; //후기 이벤트
            }
        }

        return true;
    }
        
    /// <summary>
    /// Forwards the reply to the squad screen only if it is open; otherwise it is dropped.
    /// </summary>
    public override bool ResponseFixKeyPlayer(byte byLineUp, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations)
    {
        if (null != SSquad._this)
        {
            SSquad._this.ResponseFixKeyPlayer(byLineUp, nLenKeyPlayerFormations, pchKeyPlayerFormations);
        }

        return true;
    }
    public override bool ResponseFrontBoard(int nType, int _LenData, byte[] _pszData)
    {
        // The whole parse sits in a try with an empty catch, so a read error or a null screen
        // inside ends the handler quietly and it still returns true.
        try
        {
            _cIn.SetBuffer(_pszData);

            // Type values other than the cases below read nothing and do nothing.
            switch ((ENUM_MESSENGERTYPE)nType)
            {
                case ENUM_MESSENGERTYPE.ENUM_GETCARD:
                    {
                        string strMessage = string.Empty;
                        // Strings in this message are length-prefixed: an int byte count, then
                        // ReadString of that length.
                        int nLenRank = _cIn.ReadInt();
                        string strRank = _cIn.ReadString(nLenRank);
                        string strCardInfo = string.Empty;
                        // The card count is capped at 20, so extra cards sent by the server are
                        // never read; a negative count makes the loop not run at all.
                        int nMaxCardInfo = Mathf.Min(20, _cIn.ReadInt());
                        for (int i = 0; i < nMaxCardInfo; i++)
                        {
                            int nLicenseID = _cIn.ReadInt();
                            // Each card is an int license ID followed by one level byte.
                            int nLicenseLevel = _cIn.ReadByte();
                            // An unknown license ID aborts the whole broadcast with false, so
                            // nothing is shown even if earlier cards resolved.
                            if (StringData.dicLicensePlayer.ContainsKey(nLicenseID))
                            {
                                string strName = StringData.dicLicensePlayer[nLicenseID].GetName();
                                // Level 8 uses template entry 2 of NOTI_GET_CARD and any other
                                // level uses entry 3; the chosen template is filled with the level
                                // and then the player name.
                                strCardInfo += string.Format(StringData.GetStringFromGameText(T3Lua.GetString("NOTI_GET_CARD", (nLicenseLevel == 8 ? 2 : 3))), nLicenseLevel, strName);
                                // A separator follows every card but the last index, so three
                                // cards read as "A, B, C".
                                if (nMaxCardInfo - 1 != i)
                                {
                                    strCardInfo += ", ";
                                }
                            }
                            else
                            {
                                // 실패
                                return false;
                            }
                        }

                        // Entry 1 of the same text key wraps the rank string and the joined card
                        // list into the final line.
                        strMessage = string.Format(StringData.GetStringFromGameText(T3Lua.GetString("NOTI_GET_CARD", 1)), strRank, strCardInfo);

                        // Chat always receives the message when it exists; the home system bar
                        // gets it only when the chat box is closed or there is no chat at all.
                        bool bMessngerNoti = true;
                        if (Chatting._this != null)
                        {
                            bMessngerNoti = !Chatting._this.IsOpenChatBox();
                            Chatting._this.AddNotify(strMessage);
                        }

                        if (bMessngerNoti && null != HomeSystemBar._this)
                        {
                            HomeSystemBar._this.AddNoti((ENUM_MESSENGERTYPE)nType, strMessage);
                        }
                    }
                    break;
                case ENUM_MESSENGERTYPE.ENUM_ONE_TIME:
                case ENUM_MESSENGERTYPE.ENUM_PERMANENT:
                    {
                        // One-time and permanent messages carry only a length-prefixed string,
                        // shown as-is.
                        int nLenRank = _cIn.ReadInt();
                        string strRank = _cIn.ReadString(nLenRank);

                        bool bMessngerNoti = true;
                        if (Chatting._this != null)
                        {
                            bMessngerNoti = !Chatting._this.IsOpenChatBox();
                            Chatting._this.AddNotify(strRank);
                        }
                        if (bMessngerNoti && null != HomeSystemBar._this)
                        {
                            HomeSystemBar._this.AddNoti((ENUM_MESSENGERTYPE)nType, strRank);
                        }
                    }
                    break;
                // Removal reads nothing from the buffer.
                case ENUM_MESSENGERTYPE.ENUM_PERMANENT_REMOVE:
                    HomeSystemBar._this.RemoveNoti();
                    break;
                // Urgent messages go to SystemBar and to chat together, with no check on whether
                // the chat box is open, unlike the types above that use HomeSystemBar.
                case ENUM_MESSENGERTYPE.ENUM_URGENTMESSAGE:
                    {
                        int nLenRank = _cIn.ReadInt();
                        string strRank = _cIn.ReadString(nLenRank);
                       
                        if (null != SystemBar._this)
                        {
                            SystemBar._this.AddNoti(strRank);
                        }

						if (Chatting._this != null)
						{
							Chatting._this.AddNotify(strRank);
						}
                    }
                    break;
            }
        }
        catch
        {
        }
        return true;
    }

    /// <summary>
    /// Both Best 11 replies are passed to the same ResponseBest11_2 on the Best 11 screen, and are
    /// dropped when that screen is closed.
    /// </summary>
    public override bool ResponseBest11(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SBest11._this)
        {
            SBest11._this.ResponseBest11_2(nGamesId, nGamesType, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    public override bool ResponseBest11_2(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SBest11._this)
        {
            SBest11._this.ResponseBest11_2(nGamesId, nGamesType, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    /// <summary>
    /// Both player-rank replies are handed to the same ResponsePlayersRank method, and only while
    /// the player-rank screen exists.
    /// </summary>
    public override bool ResponsePlayersRank(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SPlayerRank._this)
        {
            SPlayerRank._this.ResponsePlayersRank(nGamesType, nGamesLevel, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    public override bool ResponsePlayersRank2(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
    {
        if (null != SPlayerRank._this)
        {
            SPlayerRank._this.ResponsePlayersRank(nGamesType, nGamesLevel, nLenStatInfo, pszStatInfo);
        }

        return true;
    }

    public override bool ResponsePlayersInfo(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
    {
        // The list is cleared before reading, so afterwards it holds only the players from this
        // message; byRevisionType and lSize are not used.
        _cIn.SetBuffer(pcBuffers);
        SharedData.stTeamInfo.listPlayer.Clear();
        // The count comes from the uiCnt parameter, not the buffer; each CreatePlayer call
        // consumes one player record from _cIn.
        for (int i = 0; i < uiCnt; i++)
        {
            STPlayer kPlayer = AMiscGame.CreatePlayer(ref _cIn);
            SharedData.stTeamInfo.listPlayer.Add(kPlayer);
        }
        // The two revision numbers are saved in PlayerPrefs under RevA and RevB, so they persist
        // across app sessions.
        PlayerPrefs.SetInt("RevA", lRevisionA);
        PlayerPrefs.SetInt("RevB", lRevisionB);


        try
        {
            // Only one screen is told: GlobalHome if it exists, otherwise SShop, whose check uses
            // Unity's object-to-bool conversion and is false for a destroyed instance.
            if (null != GlobalHome._this)
            {
                GlobalHome._this.ResponsePlayersInfo();
            }
            else if (SShop._this)
            {
                SShop._this.ResponsePlayersInfo();
            }
        }
        catch (System.Exception e)
        {
            // A failure in the screen is only logged; the player list has already been replaced by
            // then.
            Debug.Log(e.ToString());
        }


        return true;
    }
    /// <summary>
    /// Same steps as ResponsePlayersInfo: rebuild the player list, save both revisions, then notify
    /// one screen.
    /// </summary>
    public override bool ResponsePlayersInfo2(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
    {
        _cIn.SetBuffer(pcBuffers);
        SharedData.stTeamInfo.listPlayer.Clear();
        for (int i = 0; i < uiCnt; i++)
        {
            STPlayer kPlayer = AMiscGame.CreatePlayer(ref _cIn);
            SharedData.stTeamInfo.listPlayer.Add(kPlayer);
        }
        PlayerPrefs.SetInt("RevA", lRevisionA);
        PlayerPrefs.SetInt("RevB", lRevisionB);


        try
        {
            if (null != GlobalHome._this)
            {
                GlobalHome._this.ResponsePlayersInfo();
            }
            else if (SShop._this)
            {
                SShop._this.ResponsePlayersInfo();
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }


        return true;
    }
    // 리그 경기 결과 
    public override bool ResponseLeagueMatchResult2(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
    {
        // Builds an STLeagueMatch from a finished league game and hands it to the schedule scene;
        // its player record has no buff-season int, which is the only layout difference from
        // ResponseLeagueMatchResult. An empty payload shows a toast and returns false.
        if (lLen == 0)
        {
            BaseScene.Toast("ERROR : ResponseLeagueMatchResult Length = " + lLen, 3.0f);
            return false;
        }

        _cIn.SetBuffer(pcBuffers);
        STLeagueMatch kLeagueMatch = new STLeagueMatch();
        
        // The header is read section by section for both teams: both Set blocks, then both color
        // blocks, then both Set2 blocks; reading one team fully first would misread the buffer.
        kLeagueMatch.stTeam1.Set(ref _cIn);
        kLeagueMatch.stTeam2.Set(ref _cIn);

        kLeagueMatch.stTeam1.SetTeamColor(ref _cIn);
        kLeagueMatch.stTeam2.SetTeamColor(ref _cIn);

        kLeagueMatch.stTeam1.Set2(ref _cIn);
        kLeagueMatch.stTeam2.Set2(ref _cIn);

		// Goal and extra-goal counts are single bytes, so each list holds at most 255 entries.
		int nLenGoal = _cIn.ReadByte();
        for (int i = 0; i < nLenGoal; i++)
        {
            STLeagueMatch.STLeagueMatchGoal stGoal = new STLeagueMatch.STLeagueMatchGoal(ref _cIn);
            kLeagueMatch.listGoal.Add(stGoal);
        }

		int nLenExtraGoal = _cIn.ReadByte();
        for (int i = 0; i < nLenExtraGoal; i++)
        {
            STLeagueMatch.STLeagueMatchExtraGoal stGoal = new STLeagueMatch.STLeagueMatchExtraGoal(ref _cIn);
            kLeagueMatch.listExtraGoal.Add(stGoal);

            // Each extra-goal entry with byISGOAL equal to 1 adds one to a side's iGoalPK; any
            // team ID that is not team 1's is counted for team 2.
            if (kLeagueMatch.listExtraGoal[i].byISGOAL == 1)
            {
                if (kLeagueMatch.stTeam1.iTeamID == kLeagueMatch.listExtraGoal[i].iTEAMID)
                {
                    kLeagueMatch.stTeam1.iGoalPK++;
                }
                else
                {
                    kLeagueMatch.stTeam2.iGoalPK++;
                }
            }
        }

        // Maps each player ID to its license number so goal entries can be named after all players
        // are read.
        Dictionary<ulong, int> dicUniqID = new Dictionary<ulong, int>();
        // Track the highest-fPoint player on each side for the man-of-the-match choice below.
        STLeagueMatch.STMatchPlayer kMaxPoint1 = null;
        STLeagueMatch.STMatchPlayer kMaxPoint2 = null;


        int nLenPlayers = _cIn.ReadByte();
        for (int i = 0; i < nLenPlayers; i++)
        {
            STPlayer kPlayer = new STPlayer();
            kPlayer.iTeamID = _cIn.ReadInt();
            kPlayer.iLicenseNumber = _cIn.ReadInt();
            kPlayer.ui64PlayerID = _cIn.ReadUint64();


            // One formation value is stored for all three lineups.
            int nLicenseFormation = _cIn.ReadShort();
            kPlayer.SetTeamFormation(E_LINEUP.FIRST, nLicenseFormation);
            kPlayer.SetTeamFormation(E_LINEUP.SECOND, nLicenseFormation);
            kPlayer.SetTeamFormation(E_LINEUP.THIRD, nLicenseFormation);

            kPlayer.eBestPosAbType = (E_PLAYER_POS_AB)_cIn.ReadByte();

            kPlayer.iCostLevel = _cIn.ReadByte();
            kPlayer.iMaxCostLevel = _cIn.ReadByte();
            kPlayer.iAge = _cIn.ReadByte();
            kPlayer.iHeight = _cIn.ReadByte();
            kPlayer.iWeight = _cIn.ReadByte();
            kPlayer.ePlayerNationID = (E_NATION)_cIn.ReadShort();
            kPlayer.byPlayingClubID = _cIn.ReadByte();
            kPlayer.ePlayerCardGrade = (E_CARDGRADE)_cIn.ReadByte();
            kPlayer.iNationality = _cIn.ReadShort();

            kPlayer.iResID = _cIn.ReadInt();

            // Dictionary.Add throws ArgumentException if two players in one message share an ID,
            // and nothing in this method catches it.
            dicUniqID.Add(kPlayer.ui64PlayerID, kPlayer.iLicenseNumber);

            // Scratch array for the skill block, fresh for each player so skill values never carry
            // over to the next one.
            int[] arrAbValues = new int[24];
            
            // Per-player stat order: base stats, position values, enchant stats, 40 skipped buff
            // bytes, skill stats, evaluations, buff stats, then the match stats read by Parser.
            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref kPlayer.aiAbValues, ref _cIn);
            AMiscGame.SetPlayerPosition(ref kPlayer.afPosAbValues, ref _cIn);

            //Enchant Info Set
            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref kPlayer.aiAbValuesEnchant, ref _cIn);
            // The enchant level is the sum of the first four enchant entries, taken before skill
            // values are added; enchant values 2, 1, 0, 3 give level 6.
            kPlayer.iEnchantLevel = kPlayer.aiAbValuesEnchant[0] + kPlayer.aiAbValuesEnchant[1] + kPlayer.aiAbValuesEnchant[2] + kPlayer.aiAbValuesEnchant[3];

            // The two 20-byte buff blocks are skipped only to keep the reader aligned.
            _cIn.ReadBytes(20); //Buff_Ab
            _cIn.ReadBytes(20); //Buff_PosAb

            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref arrAbValues, ref _cIn);//Skill

            // Skill values are added onto the enchant array entry by entry, so after this it holds
            // enchant plus skill for all 24 stats.
            for (int s = 0; s < 24; s++)
            {
                kPlayer.aiAbValuesEnchant[s] += arrAbValues[s];
            }

            // The evaluation count is an int and the bytes fill aiEvaluation from index 0.
            int nLenEvalation = _cIn.ReadInt();
            for (int e = 0; e < nLenEvalation; e++)
            {
                kPlayer.aiEvaluation[e] = _cIn.ReadByte();
            }

            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref kPlayer.aiAbValuesBuff, ref _cIn);

            STLeagueMatch.STMatchPlayer kMatchPlayer = new STLeagueMatch.STMatchPlayer();
            // Parser reads the match stats that follow the player block; the match condition is
            // then copied into the player's health.
            kMatchPlayer.Parser(ref _cIn);
            kMatchPlayer.stPlayer = kPlayer;
            kMatchPlayer.iTeamID = kPlayer.iTeamID;
            kMatchPlayer.uiPlayerID = kPlayer.ui64PlayerID;
            kPlayer.iHealth = kMatchPlayer.sCondition;

            // A player whose team ID is not team 1's goes to the second list, whatever ID it has.
            if (kLeagueMatch.stTeam1.iTeamID == kMatchPlayer.iTeamID)
            {
                if (kMaxPoint1 == null)
                    kMaxPoint1 = kMatchPlayer;

                // The comparison uses <=, so on a tie the later player wins; two team 1 players at
                // 7.5 leave the second one as the top player.
                if (kMaxPoint1.fPoint <= kMatchPlayer.fPoint)
                    kMaxPoint1 = kMatchPlayer;

                kLeagueMatch.listMatchPlayer1.Add(kMatchPlayer);
            }
            else
            {
                if (kMaxPoint2 == null)
                    kMaxPoint2 = kMatchPlayer;

                if (kMaxPoint2.fPoint <= kMatchPlayer.fPoint)
                    kMaxPoint2 = kMatchPlayer;

                kLeagueMatch.listMatchPlayer2.Add(kMatchPlayer);
            }
        }

        // Man of the match is set only when both sides have players: the winner's top player, or
        // on a draw the higher fPoint, with equal points going to team 2; a 1-1 draw at 8.0
        // against 8.0 picks team 2's player.
        if (kMaxPoint1 != null && kMaxPoint2 != null)
        {
            if (kLeagueMatch.stTeam1.byGOAL > kLeagueMatch.stTeam2.byGOAL)
            {
                kMaxPoint1.bMom = true;
            }
            else if (kLeagueMatch.stTeam1.byGOAL < kLeagueMatch.stTeam2.byGOAL)
            {
                kMaxPoint2.bMom = true;
            }
            else if (kMaxPoint1.fPoint > kMaxPoint2.fPoint)
            {
                kMaxPoint1.bMom = true;
            }
            else
            {
                kMaxPoint2.bMom = true;
            }
        }

        //골 리스트에 이름을 넣어준다.
        for (int i = 0; i < kLeagueMatch.listGoal.Count; i++)
        {
            // Names are resolved only now because the ID map is complete only after every player
            // has been read.
            kLeagueMatch.listGoal[i].SetName(dicUniqID);
        }

        for (int i = 0; i < kLeagueMatch.listExtraGoal.Count; i++)
        {
            kLeagueMatch.listExtraGoal[i].SetName(dicUniqID);
        }

        // After the players come two reward bytes, two user numbers, two emblem shorts and two
        // ints.
        kLeagueMatch.iReward1 = _cIn.ReadByte();
        kLeagueMatch.iReward2 = _cIn.ReadByte();

        kLeagueMatch.stTeam1.iUserNumber = _cIn.ReadInt();
        kLeagueMatch.stTeam2.iUserNumber = _cIn.ReadInt();

        kLeagueMatch.stTeam1.iEmblem = _cIn.ReadShort();
        kLeagueMatch.stTeam2.iEmblem = _cIn.ReadShort();

        // Both ints are read only to advance the reader; their values are discarded.
        _cIn.ReadInt();//서버에 남아있는 자신이 생성를 한 리그 인가에 대한 판별값
        _cIn.ReadInt();//서버에 남아있는 경기가 끝난 시간값


        // The schedule is matched on both game and schedule ID; if it is not known locally, a
        // schedule refresh is requested from the cache service, and the result is still delivered
        // below.
        STSchedule kSchedule = SharedData.listSchedule.Find(
            delegate(STSchedule element)
            {
                if (element.iGameID == nGamesId && element.iScheduleID == nScheduleId)
                {
                    return true;
                }
                return false;
            });
        if (kSchedule == null)
        {
            BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(E_SERVICE.CACHE);
        }


        try
        {
            // The match is delivered only when the current scene is named SSchedule, and any
            // exception from the scene call is swallowed.
            if (GetScene().name.CompareTo("SSchedule") == 0)
            {
                (GetScene() as SSchedule).ResponseLeagueMatchResult(nGamesId, nScheduleId, kLeagueMatch);
            }
        }
        catch
        {
        }

        return true;
    }

    public override bool ResponseLeagueMatchResult(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
    {
        // Same parse as ResponseLeagueMatchResult2 except that each player carries a buff-season
        // int before the buff stats.
        if (lLen == 0)
        {
            BaseScene.Toast("ERROR : ResponseLeagueMatchResult Length = " + lLen, 3.0f);
            return false;
        }

        _cIn.SetBuffer(pcBuffers);
        STLeagueMatch kLeagueMatch = new STLeagueMatch();

        kLeagueMatch.stTeam1.Set(ref _cIn);
        kLeagueMatch.stTeam2.Set(ref _cIn);

        kLeagueMatch.stTeam1.SetTeamColor(ref _cIn);
        kLeagueMatch.stTeam2.SetTeamColor(ref _cIn);

        kLeagueMatch.stTeam1.Set2(ref _cIn);
        kLeagueMatch.stTeam2.Set2(ref _cIn);

        int nLenGoal = _cIn.ReadByte();
        for (int i = 0; i < nLenGoal; i++)
        {
            STLeagueMatch.STLeagueMatchGoal stGoal = new STLeagueMatch.STLeagueMatchGoal(ref _cIn);
            kLeagueMatch.listGoal.Add(stGoal);
        }

        int nLenExtraGoal = _cIn.ReadByte();
        for (int i = 0; i < nLenExtraGoal; i++)
        {
            STLeagueMatch.STLeagueMatchExtraGoal stGoal = new STLeagueMatch.STLeagueMatchExtraGoal(ref _cIn);
            kLeagueMatch.listExtraGoal.Add(stGoal);

            if (kLeagueMatch.listExtraGoal[i].byISGOAL == 1)
            {
                if (kLeagueMatch.stTeam1.iTeamID == kLeagueMatch.listExtraGoal[i].iTEAMID)
                {
                    kLeagueMatch.stTeam1.iGoalPK++;
                }
                else
                {
                    kLeagueMatch.stTeam2.iGoalPK++;
                }
            }
        }

        Dictionary<ulong, int> dicUniqID = new Dictionary<ulong, int>();
        STLeagueMatch.STMatchPlayer kMaxPoint1 = null;
        STLeagueMatch.STMatchPlayer kMaxPoint2 = null;


        int nLenPlayers = _cIn.ReadByte();
        for (int i = 0; i < nLenPlayers; i++)
        {
            STPlayer kPlayer = new STPlayer();
            kPlayer.iTeamID = _cIn.ReadInt();
            kPlayer.iLicenseNumber = _cIn.ReadInt();
            kPlayer.ui64PlayerID = _cIn.ReadUint64();


            int nLicenseFormation = _cIn.ReadShort();
            kPlayer.SetTeamFormation(E_LINEUP.FIRST, nLicenseFormation);
            kPlayer.SetTeamFormation(E_LINEUP.SECOND, nLicenseFormation);
            kPlayer.SetTeamFormation(E_LINEUP.THIRD, nLicenseFormation);

            kPlayer.eBestPosAbType = (E_PLAYER_POS_AB)_cIn.ReadByte();

            kPlayer.iCostLevel = _cIn.ReadByte();
            kPlayer.iMaxCostLevel = _cIn.ReadByte();
            kPlayer.iAge = _cIn.ReadByte();
            kPlayer.iHeight = _cIn.ReadByte();
            kPlayer.iWeight = _cIn.ReadByte();
            kPlayer.ePlayerNationID = (E_NATION)_cIn.ReadShort();
            kPlayer.byPlayingClubID = _cIn.ReadByte();
            kPlayer.ePlayerCardGrade = (E_CARDGRADE)_cIn.ReadByte();
            kPlayer.iNationality = _cIn.ReadShort();

            kPlayer.iResID = _cIn.ReadInt();

            dicUniqID.Add(kPlayer.ui64PlayerID, kPlayer.iLicenseNumber);

            int[] arrAbValues = new int[24];

            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref kPlayer.aiAbValues, ref _cIn);
            AMiscGame.SetPlayerPosition(ref kPlayer.afPosAbValues, ref _cIn);

            //Enchant Info Set
            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref kPlayer.aiAbValuesEnchant, ref _cIn);
            kPlayer.iEnchantLevel = kPlayer.aiAbValuesEnchant[0] + kPlayer.aiAbValuesEnchant[1] + kPlayer.aiAbValuesEnchant[2] + kPlayer.aiAbValuesEnchant[3];

            _cIn.ReadBytes(20); //Buff_Ab
            _cIn.ReadBytes(20); //Buff_PosAb

            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref arrAbValues, ref _cIn);//Skill

            for (int s = 0; s < 24; s++)
            {
                kPlayer.aiAbValuesEnchant[s] += arrAbValues[s];
            }

            int nLenEvalation = _cIn.ReadInt();
            for (int e = 0; e < nLenEvalation; e++)
            {
                kPlayer.aiEvaluation[e] = _cIn.ReadByte();
            }

            // This int is the one extra field in this message's player layout; leaving it out
            // would shift every read after it.
            kPlayer.iBuffSeasonID = _cIn.ReadInt();
            AMiscGame.SetPlayerStat(kPlayer.eBestPosAbType, ref kPlayer.aiAbValuesBuff, ref _cIn);

            STLeagueMatch.STMatchPlayer kMatchPlayer = new STLeagueMatch.STMatchPlayer();
            kMatchPlayer.Parser(ref _cIn);
            kMatchPlayer.stPlayer = kPlayer;
            kMatchPlayer.iTeamID = kPlayer.iTeamID;
            kMatchPlayer.uiPlayerID = kPlayer.ui64PlayerID;
            kPlayer.iHealth = kMatchPlayer.sCondition;

            if (kLeagueMatch.stTeam1.iTeamID == kMatchPlayer.iTeamID)
            {
                if (kMaxPoint1 == null)
                    kMaxPoint1 = kMatchPlayer;

                if (kMaxPoint1.fPoint <= kMatchPlayer.fPoint)
                    kMaxPoint1 = kMatchPlayer;

                kLeagueMatch.listMatchPlayer1.Add(kMatchPlayer);
            }
            else
            {
                if (kMaxPoint2 == null)
                    kMaxPoint2 = kMatchPlayer;

                if (kMaxPoint2.fPoint <= kMatchPlayer.fPoint)
                    kMaxPoint2 = kMatchPlayer;

                kLeagueMatch.listMatchPlayer2.Add(kMatchPlayer);
            }
        }

        // Same man-of-the-match rule: winner's top player, else higher fPoint, else team 2's
        // player.
        if (kMaxPoint1 != null && kMaxPoint2 != null)
        {
            if (kLeagueMatch.stTeam1.byGOAL > kLeagueMatch.stTeam2.byGOAL)
            {
                kMaxPoint1.bMom = true;
            }
            else if (kLeagueMatch.stTeam1.byGOAL < kLeagueMatch.stTeam2.byGOAL)
            {
                kMaxPoint2.bMom = true;
            }
            else if (kMaxPoint1.fPoint > kMaxPoint2.fPoint)
            {
                kMaxPoint1.bMom = true;
            }
            else
            {
                kMaxPoint2.bMom = true;
            }
        }

        //골 리스트에 이름을 넣어준다.
        for (int i = 0; i < kLeagueMatch.listGoal.Count; i++)
        {
            kLeagueMatch.listGoal[i].SetName(dicUniqID);
        }

        for (int i = 0; i < kLeagueMatch.listExtraGoal.Count; i++)
        {
            kLeagueMatch.listExtraGoal[i].SetName(dicUniqID);
        }

        kLeagueMatch.iReward1 = _cIn.ReadByte();
        kLeagueMatch.iReward2 = _cIn.ReadByte();

        kLeagueMatch.stTeam1.iUserNumber = _cIn.ReadInt();
        kLeagueMatch.stTeam2.iUserNumber = _cIn.ReadInt();

        kLeagueMatch.stTeam1.iEmblem = _cIn.ReadShort();
        kLeagueMatch.stTeam2.iEmblem = _cIn.ReadShort();

        _cIn.ReadInt();//서버에 남아있는 자신이 생성를 한 리그 인가에 대한 판별값
        _cIn.ReadInt();//서버에 남아있는 경기가 끝난 시간값


        // The result is delivered even when the schedule is missing; a refresh is requested
        // instead.
        STSchedule kSchedule = SharedData.listSchedule.Find(
            delegate(STSchedule element)
            {
                if (element.iGameID == nGamesId && element.iScheduleID == nScheduleId)
                {
                    return true;
                }
                return false;
            });
        if (kSchedule == null)
        {
            BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2(E_SERVICE.CACHE);
        }


        try
        {
            if (GetScene().name.CompareTo("SSchedule") == 0)
            {
                (GetScene() as SSchedule).ResponseLeagueMatchResult(nGamesId, nScheduleId, kLeagueMatch);
            }
        }
        catch
        {
        }

        return true;
    }

    public override bool ResponseOtherTeamInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
    {
        // An empty payload still produces a default STTeamInfo that is passed to the scene and
        // used for the versus record.
        STTeamInfo kTeamInfo = new STTeamInfo();
        if (lLen != 0)
        {
            _cIn.SetBuffer(pcBuffers);

            kTeamInfo.iTeamID = _cIn.ReadInt();
            kTeamInfo.iUserNumber = _cIn.ReadInt();
            // The team name is an int length followed by that many bytes.
            kTeamInfo.strTeamName = _cIn.ReadString(_cIn.ReadInt());

            kTeamInfo.eNationID = (E_NATION)_cIn.ReadShort();
            kTeamInfo.iCityID = _cIn.ReadByte();

            kTeamInfo.eGameType = (E_GAMESTYPE)_cIn.ReadInt();
            kTeamInfo.iGameLevel = _cIn.ReadInt();
            kTeamInfo.iGameNode = _cIn.ReadInt();

            kTeamInfo.iFPoint = _cIn.ReadInt();
            kTeamInfo.iRealFPonint = _cIn.ReadInt();

            // One int between the two F point values and the D point is read and discarded.
            _cIn.ReadInt();
            kTeamInfo.iDPoint = _cIn.ReadInt();

            kTeamInfo.iMaxPlayerCount = _cIn.ReadShort();
            kTeamInfo.iMaxInvenSlotCount = _cIn.ReadInt();

            kTeamInfo.iBJ = _cIn.ReadInt();

            int nFormation = _cIn.ReadInt();

            // The formation block is length-prefixed, and its bytes are turned into entries of
            // listFmtFormation.
            byte[] arrFormation = _cIn.ReadBytes(nFormation);
            AMiscGame.AddTeamFormation(arrFormation, kTeamInfo.listFmtFormation);

            kTeamInfo.iUniform = _cIn.ReadShort();
            kTeamInfo.iEmblem = _cIn.ReadShort();

            kTeamInfo.listTeamColor.Clear();
            // The color count is read but not used; exactly three color codes follow.
            int nLenTeamColor = _cIn.ReadInt();
            for (int i = 0; i < 3; ++i)
            {
                int nCode = _cIn.ReadInt();
                kTeamInfo.listTeamColor.Add(nCode);
            }

            // The player count is a single byte.
            int nLenPlayer = _cIn.ReadByte();
            for (int i = 0; i < nLenPlayer; i++)
            {
                kTeamInfo.listPlayer.Add(AMiscGame.CreatePlayer(ref _cIn));
            }

            kTeamInfo.byIsFriend = _cIn.ReadByte();


            // Offsets 0 to 20 in steps of 4 name six slots in each 24-entry color array; each of
            // the three arrays below reads six groups, in the order home, away, then emergency.
            int[] arrKit = { 0, 4, 8, 12, 16, 20 };


            int[] arrHomeColor = new int[24];
            int[] arrAwayColor = new int[24];
            int[] arrEmergeColor = new int[24];

            for (int s = 0; s < arrKit.Length; ++s)
            {
                ResponseMatchInfoSetTeamColor(arrKit[s], ref arrHomeColor, ref _cIn);
            }

            for (int s = 0; s < arrKit.Length; ++s)
            {
                ResponseMatchInfoSetTeamColor(arrKit[s], ref arrAwayColor, ref _cIn);
            }

            for (int s = 0; s < arrKit.Length; ++s)
            {
                ResponseMatchInfoSetTeamColor(arrKit[s], ref arrEmergeColor, ref _cIn);
            }



            // After the 18 team-level color reads, each player reads six more groups against all
            // three arrays; 11 players give 66 calls, and this must follow the team-level reads to
            // match the buffer order.
            for (int p = 0; p < kTeamInfo.listPlayer.Count; p++)
            {
                STPlayer kPlayer = kTeamInfo.listPlayer[p];

                for (int s = 0; s < arrKit.Length; ++s)
                {
                    ResponseMatchInfoSetAbValueTeamColor(arrKit[s], ref kPlayer, ref arrHomeColor, ref arrAwayColor, ref arrEmergeColor, ref _cIn);
                }
            }

            // The two lineup bytes close the message.
            kTeamInfo.byRankLineUp = _cIn.ReadByte();
            kTeamInfo.byFriendLineUp = _cIn.ReadByte();
        }

        try
        {
            // The team is delivered only to one of seven scenes chosen by scene name; note that
            // the SGlobalHome scene is cast to GlobalHome. Any exception is swallowed.
            if (GetScene().name.CompareTo("SClubInfo") == 0)
            {
                (GetScene() as SClubInfo).ResponseOtherTeamInfo(kTeamInfo);
            }
            else if (GetScene().name.CompareTo("SMatch") == 0)
            {
                (GetScene() as SMatch).ResponseOtherTeamInfo(kTeamInfo);
            }
            else if (GetScene().name.CompareTo("SRank") == 0)
            {
                (GetScene() as SRank).ResponseOtherTeamInfo(kTeamInfo);
            }
            else if (GetScene().name.CompareTo("SDailyRank") == 0)
            {
                (GetScene() as SDailyRank).ResponseOtherTeamInfo(kTeamInfo);
            }
            else if (GetScene().name.CompareTo("SRegular") == 0)
            {
                (GetScene() as SRegular).ResponseOtherTeamInfo(kTeamInfo);
            }
            else if (GetScene().name.CompareTo("SFame") == 0)
            {
                (GetScene() as SFame).ResponseOtherTeamInfo(kTeamInfo);
            }
            else if (GetScene().name.CompareTo("SGlobalHome") == 0)
            {
                (GetScene() as GlobalHome).ResponseOtherTeamInfo(kTeamInfo);
            }
        }
        catch
        {
        }

        //전적 관련 공유되는 아이디값을 할당시켜준다.
        SharedData.stVersusRecordInfo.OtherTeamName = kTeamInfo.strTeamName;
        // The versus record takes the team ID from the parameter, not from the parsed data, and is
        // written even when the payload was empty.
        SharedData.stVersusRecordInfo.OtherTeamID = nTeamID;

        return true;
    }
	#endregion
}
