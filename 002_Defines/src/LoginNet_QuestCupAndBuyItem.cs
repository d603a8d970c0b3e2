/*
 * Handles server replies for quests and missions, cups, card power-ups and store purchases. Each
 * handler decodes its byte payload with the shared reader _cIn, then updates SharedData or
 * forwards the result to whichever screen singleton (a non-null _this) is alive. Because SetBuffer
 * resets _cIn for every message, each handler must read fields in exact wire order and width, or
 * every later field shifts. The two purchase handlers queue deferred screen callbacks in
 * _listResponseBuyItem and run the first through delRunResponseBuyItems. That method is also
 * handed to each screen, so the screen decides when the next queued entry runs.
 */
using System.Collections.Generic;

public partial class LoginNet : BaseNet {

	/// <summary>
	/// Marks missions reported as complete, then refreshes the badges and mission list on any open
	/// screens. If SharedData.abitMission is null it returns at once, so no badges are refreshed
	/// either. The payload is a short count followed by that many int mission ids. For example,
	/// count 2 with ids 3 and 7 sets abitMission[3] and abitMission[7] to true. Flags that are
	/// already true are never cleared here.
	/// </summary>
	public override bool NotifyQuestCompletionInfo(uint lLen, byte[] pcBuffers) {
		
		if(SharedData.abitMission == null)
			return true;
			
        // A zero length means no ids to apply, but the badge and list refreshes below still run.
        if(lLen != 0) {
            _cIn.SetBuffer(pcBuffers);
            short nNum = _cIn.ReadShort();
            for(int i = 0; i < nNum; ++i) {
                int nMissionId = _cIn.ReadInt();
                SharedData.abitMission[nMissionId]=true;
            }
        }
        
        // The refreshes come after the flags are written so that badges and HomeMissions.Init see
        // the updated abitMission.
        if(null != SMainMenu._this) {
            SMainMenu._this.SetNoticeBadge();
        }
        
        if(null != GlobalHome._this){
        	GlobalHome._this.SetNewBadge();
        }
        
    	if(null != HomeMissions._this) {
    		HomeMissions._this.Init();
    	}
    	        
        return true;
    }
    
    /// <summary>
    /// Forwards the reserve result to GlobalHome when it exists. Any exception thrown by that call
    /// is swallowed, so this handler always returns true.
    /// </summary>
    public override bool ResponseReserveQuest(int nIdx) {
		try{
			if(null != GlobalHome._this) {
				GlobalHome._this.ResponseReserveQuest(nIdx);
			}
		}
		catch{}

        return true;
    }
    
    /// <summary>
    /// Passes the quest reward index and the new fund and DPoint totals straight to GlobalHome.
    /// Nothing is decoded or stored here.
    /// </summary>
    public override bool ResponseRewardQuest(int nIdx, int nTotalFund, int nTotalDPoint) {
        
		if(null != GlobalHome._this) {
			GlobalHome._this.ResponseRewardQuest(nIdx, nTotalFund, nTotalDPoint);
		}
        return true;
    }
    
    /// <summary>
    /// Same forwarding as ResponseRewardQuest, but for mission rewards.
    /// </summary>
    public override bool ResponseRewardMission(int nIdx, int nTotalFund, int nTotalDPoint) {

		if(null != GlobalHome._this) {
			GlobalHome._this.ResponseRewardMission(nIdx, nTotalFund, nTotalDPoint);
		}
        return true;
    }    
    
    /// <summary>
    /// Decodes a list of cups in one of two wire layouts chosen by byReqType, sorts it, and gives
    /// the same list to SCup and SFACup, whichever are open. With a zero length the list stays
    /// empty but is still delivered, so screens receive an empty result rather than nothing.
    /// </summary>
    public override bool ResponseCupInfo(byte byReqType, int nLenCupLeagueInfo, byte[] pcCupLeagueInfo) {
 		List<Defines.STCupInfo> CupInfos = new List<Defines.STCupInfo>();
                
        if(nLenCupLeagueInfo != 0) {
            _cIn.SetBuffer(pcCupLeagueInfo);
            short nNum;
            int i;
            // Layout 0 has no origin state, season day, start/end dates, team levels, group id or
            // join flag. Its fields also come in a different order from the other layout.
            if(byReqType == 0) {
	            nNum = _cIn.ReadShort();
	            for(i = 0; i < nNum; ++i) {
	            	Defines.STCupInfo st = new Defines.STCupInfo();
	                st.eRealState = (Defines.E_CUP_STATE)_cIn.ReadByte();
	                st.iLGTOSPECINDEX = _cIn.ReadInt();
	                st.iGAMESID = _cIn.ReadInt();
	                st.eGAMESTYPE = (Defines.E_GAMESTYPE)_cIn.ReadInt();
	                st.iNATIONID = _cIn.ReadInt();
	                st.iCITYID = _cIn.ReadInt();
	                int nLenGAMESTITLE = _cIn.ReadInt();
	                st.strGAMESTITLE = _cIn.ReadString(nLenGAMESTITLE);
	                st.iLGTOSPECCOUNT = _cIn.ReadInt();
	                st.iSTARTTIME = _cIn.ReadInt();
	                st.iFINISHTIME = _cIn.ReadInt();
	                st.iMINTEAMCOUNTLIMIT = _cIn.ReadInt();
	                st.iMAXTEAMCOUNTLIMIT = _cIn.ReadInt();
	                st.iMINTEAMGAMESTYPE = _cIn.ReadInt();
	                st.iMAXTEAMGAMESTYPE = _cIn.ReadInt();
	                st.iENTRANCEFEE = _cIn.ReadInt();
	                st.iJOINEDTEAMCOUNT = _cIn.ReadInt();
	                st.iMATCHLOSEFUND = _cIn.ReadInt();
	                st.iMATCHDRAWFUND = _cIn.ReadInt();
	                st.iMATCHWINFUND = _cIn.ReadInt();
	                    // Each of the three rank tables is exactly eight ints. The loops write
	                    // into arrays that each STCupInfo must already hold with at least eight
	                    // elements.
	                    for(int j = 0; j < 8; ++j){
							st.aiRankFund[j] = _cIn.ReadInt();
						}
	                st.iTOPSCOREFUND = _cIn.ReadInt();
	                st.iTOPASSISTFUND = _cIn.ReadInt();
	                st.iBEST11FUND = _cIn.ReadInt();
	                st.iMATCHLOSEDPOINT = _cIn.ReadInt();
	                st.iMATCHDRAWDPOINT = _cIn.ReadInt();
	                st.iMATCHWINDPOINT = _cIn.ReadInt();
	                    for(int k = 0; k < 8; ++k){
							st.aiRankDPoint[k] = _cIn.ReadInt();
						}
	                st.iTOPSCOREDPOINT = _cIn.ReadInt();
	                st.iTOPASSISTDPOINT = _cIn.ReadInt();
	                st.iBEST11DPOINT = _cIn.ReadInt();
	                st.iMATCHLOSEFAME = _cIn.ReadInt();
	                st.iMATCHDRAWFAME = _cIn.ReadInt();
	                st.iMATCHWINFAME = _cIn.ReadInt();
	                    for(int z = 0; z < 8; ++z){
							st.aiRankGoldenBall[z] = _cIn.ReadInt();
						}
	                st.iTOPSCOREFAME = _cIn.ReadInt();
	                st.iTOPASSISTFAME = _cIn.ReadInt();
	                st.iBEST11FAME = _cIn.ReadInt();
	                // Every cup from request type 0 is forced to REGISTRATION, whatever state byte
	                // the server sent.
	                st.eRealState = Defines.E_CUP_STATE.REGISTRATION;
	                CupInfos.Add(st);
	            }
            }else {
            	// The non-zero layout adds the origin state, the season day, start and end dates,
            	// min/max team levels, a group id and a trailing join flag. Its joined-team count
            	// comes right after the spec index.
            	nNum = _cIn.ReadShort();
            	for(i = 0; i < nNum; ++i) {
            		Defines.STCupInfo st = new Defines.STCupInfo();
	                st.eOriginState = (Defines.E_CUP_STATE)_cIn.ReadByte();
	                st.eRealState = (Defines.E_CUP_STATE)_cIn.ReadByte();
	                st.iLGTOSPECINDEX = _cIn.ReadInt();
	                st.iJOINEDTEAMCOUNT = _cIn.ReadInt();
	                st.iDayOfSeason = _cIn.ReadInt();
	                
	                st.iGAMESID = _cIn.ReadInt();
	                st.eGAMESTYPE = (Defines.E_GAMESTYPE)_cIn.ReadInt();
	                st.iNATIONID = _cIn.ReadInt();
	                st.iCITYID = _cIn.ReadInt();
	                int nLen = _cIn.ReadInt();
	                st.strGAMESTITLE = _cIn.ReadString(nLen);
	                st.iLGTOSPECCOUNT = _cIn.ReadInt();
	                st.iSTARTDATE = _cIn.ReadInt();
	                st.iENDDATE = _cIn.ReadInt();
	                st.iSTARTTIME = _cIn.ReadInt();
	                st.iFINISHTIME = _cIn.ReadInt();
	                st.iMINTEAMCOUNTLIMIT = _cIn.ReadInt();
	                st.iMAXTEAMCOUNTLIMIT = _cIn.ReadInt();
	                st.iMINTEAMGAMESTYPE = _cIn.ReadInt();
	                st.iMINTEAMGAMESLEVEL = _cIn.ReadInt();
	                st.iMAXTEAMGAMESTYPE = _cIn.ReadInt();
	                st.iMAXTEAMGAMESLEVEL = _cIn.ReadInt();
	                st.iENTRANCEFEE = _cIn.ReadInt();
	                // The group id is a 2-byte short, unlike the ints around it. Reading it with a
	                // different width would misalign every field after it.
	                st.iGAMESIDGROUP = _cIn.ReadShort();
	                st.iMATCHLOSEFUND = _cIn.ReadInt();
	                st.iMATCHDRAWFUND = _cIn.ReadInt();
	                st.iMATCHWINFUND = _cIn.ReadInt();
	                for(int j = 0; j < 8; ++j){
						st.aiRankFund[j] = _cIn.ReadInt();
					}
	                st.iTOPSCOREFUND = _cIn.ReadInt();
	                st.iTOPASSISTFUND = _cIn.ReadInt();
	                st.iBEST11FUND = _cIn.ReadInt();
	                st.iMATCHLOSEDPOINT = _cIn.ReadInt();
	                st.iMATCHDRAWDPOINT = _cIn.ReadInt();
	                st.iMATCHWINDPOINT = _cIn.ReadInt();
	                for(int z = 0; z < 8; ++z){
						st.aiRankDPoint[z] = _cIn.ReadInt();
					}
	                st.iTOPSCOREDPOINT = _cIn.ReadInt();
	                st.iTOPASSISTDPOINT = _cIn.ReadInt();
	                st.iBEST11DPOINT = _cIn.ReadInt();
	                st.iMATCHLOSEFAME = _cIn.ReadInt();
	                st.iMATCHDRAWFAME = _cIn.ReadInt();
	                st.iMATCHWINFAME = _cIn.ReadInt();
	                for(int w = 0; w < 8; ++w){
						st.aiRankGoldenBall[w] = _cIn.ReadInt();
					}
	                st.iTOPSCOREFAME = _cIn.ReadInt();
	                st.iTOPASSISTFAME = _cIn.ReadInt();
	                st.iBEST11FAME = _cIn.ReadInt();
	                st.bJoin = _cIn.ReadBool();
	                CupInfos.Add(st);
	            }
            }
        }

        // List.Sort with no comparer relies on STCupInfo's own ordering. If the element type
        // defines none, Sort throws InvalidOperationException.
        CupInfos.Sort();
        
        // Both cup screens get the list when both are open, unlike round info, which goes to only
        // one screen.
        if(null != SCup._this) {
            SCup._this.ResponseCupInfo(CupInfos);
        }
        
        if(null != SFACup._this) {
            SFACup._this.ResponseCupInfo(CupInfos);
        }
        
        return true;
    }
    
    /// <summary>
    /// Forwards the joined cup id, type, current team count and fee to every open cup screen. No
    /// state is kept here.
    /// </summary>
    public override bool ResponseParticipationInCup(int nGamesId, int nGamesType, int nCurrentTeamCount, int nFee) {
        
        if(null != SCup._this) {
            SCup._this.ResponseParticipationInCup(nGamesId, nGamesType, nCurrentTeamCount, nFee);
        }
        
        
        if(null != SFACup._this) {
            SFACup._this.ResponseParticipationInCup(nGamesId, nGamesType, nCurrentTeamCount, nFee);
        }

        return true;
    }
    
    
    
    /// <summary>
    /// Decodes per-cup match statistics and gives them only to SCup. The count is an int here,
    /// while the cup list uses a short. Each record is two ints (season day and games id) followed
    /// by eleven shorts, from the match count through to the rank.
    /// </summary>
    public override bool ResponseCupMatchInfo(byte byReqType, int nLenCupMatchInfo, byte[] pcCupMatchInfo) {
    	
    	// Logs the payload length before decoding.
    	Debug2.Log("nLenCupMatchInfo  " + nLenCupMatchInfo);
    	
        List<Defines.STCupMatchInfo> stCupMatchInfo = new List<Defines.STCupMatchInfo>();
        // A zero length sends an empty list to SCup.
        if(nLenCupMatchInfo != 0) {
            _cIn.SetBuffer(pcCupMatchInfo);
            
              int nNum = _cIn.ReadInt();
            
            for(int i = 0; i < nNum; ++i) {
                Defines.STCupMatchInfo st = new Defines.STCupMatchInfo();
                
                st.iDayOfSeason = _cIn.ReadInt();
                st.iGamesID = _cIn.ReadInt();
                st.iMatchCount = _cIn.ReadShort();
                st.iWinCount = _cIn.ReadShort();
                st.iLoseCount = _cIn.ReadShort();
                st.iDrawCount = _cIn.ReadShort();
                st.iGsCount = _cIn.ReadShort();
                st.iGpCount = _cIn.ReadShort();
                st.iPkWinCount = _cIn.ReadShort();
                st.iPkLoseCount = _cIn.ReadShort();
                st.iPkDrawCount = _cIn.ReadShort();
                st.iPoint = _cIn.ReadShort();
                st.iRank = _cIn.ReadShort();
                
                
                stCupMatchInfo.Add(st);
            }
        }
        
        if(null != SCup._this) {
            SCup._this.ResponseCupMatchInfo(stCupMatchInfo);
        }
        return true;
    }
    
    /// <summary>
    /// Discards all its arguments and returns true. In this class only ResponseCupRoundInfo2
    /// decodes round payloads.
    /// </summary>
    public override bool ResponseCupRoundInfo(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo) {
        return true;
    }

    /// <summary>
    /// Decodes a bracket round without checking the length first, so the buffer must hold at least
    /// the header. The header is a short max round and an int match count. Each match carries six
    /// header ints, a short round number, two sides, then a state byte with an optional result
    /// block.
    /// </summary>
    public override bool ResponseCupRoundInfo2(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo) {
        _cIn.SetBuffer(pcCupMatchInfo);
        short nMaxRound = _cIn.ReadShort();
        
        int nNum = _cIn.ReadInt();
        List<Defines.STCupRoundInfo> list2 = new List<Defines.STCupRoundInfo>();
        for(int i = 0; i < nNum; ++i) {
            Defines.STCupRoundInfo st2 = new Defines.STCupRoundInfo();
            st2.iGAMESID = _cIn.ReadInt();
            st2.iSCHEDULEID = _cIn.ReadInt();
            st2.iMATCHTIME= _cIn.ReadInt();
            st2.iGAMESTYPE = _cIn.ReadInt();
            st2.iGAMESLEVEL = _cIn.ReadInt();
            st2.iGAMESNODE= _cIn.ReadInt();
            st2.iROUNDNUM = _cIn.ReadShort();

            // Side 0 and side 1 are read in turn. Each side is an int user, a short nation, an int
            // team id, an int BJ value, a length-prefixed team name and a short emblem.
            for(int j = 0; j < 2; ++j) {
                st2.aiUSERNUM[j] = _cIn.ReadInt();
                st2.aiNATIONID[j] = _cIn.ReadShort();
                st2.aiTEAMID[j] = _cIn.ReadInt();
                st2.aiBJ[j] = _cIn.ReadInt();
                
                
                int nLen = _cIn.ReadInt();
                st2.astrTEAMNAME[j] = _cIn.ReadString(nLen);
                st2.aiEmblem[j] = _cIn.ReadShort();
            }
            
                        
            st2.iGAMESTATE = _cIn.ReadByte();
            // Only RESULT and PLAY states carry the extra time, goal, extra-goal and reward bytes.
            // For other states the next match starts right after the state byte, so reading these
            // fields for them would break the stream.
            switch((Defines.E_RESULT)st2.iGAMESTATE) {
                case Defines.E_RESULT.RESULT:
                case Defines.E_RESULT.PLAY:
                    st2.iTime = _cIn.ReadInt();
                    st2.aiGOAL[0] = _cIn.ReadByte();
                    st2.aiGOAL[1] = _cIn.ReadByte();
                    st2.aiEXTRAGOAL[0] = _cIn.ReadByte();
                    st2.aiEXTRAGOAL[1] = _cIn.ReadByte();
                    // The reward flag is true only when the byte equals 1; any other value means
                    // false.
                    st2.bReward = (_cIn.ReadByte() == 1) ? true : false;
                    // Any non-zero extra-time goal replaces the state with 5. For example, goals
                    // 1-1 with extra goals 0-1 gives state 5.
                    if(st2.aiEXTRAGOAL[0] != 0 || st2.aiEXTRAGOAL[1] != 0) {
                        st2.iGAMESTATE = 5;
                    }
                    break;
            }
            
            // A zero team id on either side forces state 4. This check runs last, so it overrides
            // both the server state and the extra-goal override above. For example, aiTEAMID =
            // {15, 0} gives 4 even after a RESULT.
            if(st2.aiTEAMID[0] == 0 || st2.aiTEAMID[1] == 0) {
                st2.iGAMESTATE = 4;
            }
            list2.Add(st2);
        }

        // Only the first open screen gets the round, in priority order SRound, then SCup, then
        // SFACup.
        if(null != SRound._this) {
            SRound._this.ResponseCupRound(nMaxRound, nGamesId, nGamesType, nRound, list2);
        }else if(null != SCup._this) {
            SCup._this.ResponseCupRound(nMaxRound, nGamesId, nGamesType, nRound, list2);
        }else if(null != SFACup._this) {
            SFACup._this.ResponseCupRound(nMaxRound, nGamesId, nGamesType, nRound, list2);
        }
        return true;
    }
    
    /// <summary>
    /// Forwards the power-up outcome to SCard unchanged. The enchant buffer is not decoded here,
    /// and nothing happens if SCard is not open.
    /// </summary>
    public override bool ResponsePowerUp(     int lLeftFund, int lLeftDPoint
                                                , long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel
                                                , int nLenEnchantInfo, byte[] pcEnchantInfo
                                                , byte byPlayerCardGrade, byte byMaxCostLevel) {
        if(null != SCard._this) {
            SCard._this.ResponsePowerUp(lLeftFund, lLeftDPoint, i64PlayerID, i64PlayerIDConsumed, byEnchantLevel
                                        , nLenEnchantInfo, pcEnchantInfo, byPlayerCardGrade, byMaxCostLevel);
        }
        return true;
    }
    
    /// <summary>
    /// Like ResponsePowerUp, but also passes a result code and a bonus enchant value through to
    /// SCard.
    /// </summary>
    public override bool ResponsePowerUp2(
    	  int nResult, int lLeftFund, int lLeftDPoint
          , long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel
          , int nLenEnchantInfo, byte[] pcEnchantInfo
          , byte byPlayerCardGrade, byte byMaxCostLevel, int nBonusEnchant) {
    	
        if(null != SCard._this) {
            SCard._this.ResponsePowerUp2(nResult, lLeftFund, lLeftDPoint, i64PlayerID, i64PlayerIDConsumed, byEnchantLevel
                                        , nLenEnchantInfo, pcEnchantInfo, byPlayerCardGrade, byMaxCostLevel, nBonusEnchant);
        }
        return true;
    }
    
    /// <summary>
    /// Applies a store purchase. An empty buy-info buffer only sets fund, DPoint and golden balls
    /// from the arguments, refreshes the status bar and the GlobalHome top asset, and returns
    /// false. Otherwise it decodes the item records, queues screen callbacks, applies the totals
    /// and bonus currency, and starts the callback queue.
    /// </summary>
    public override bool ResponseBuyItem(   int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo
                                                , int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint
                                                , int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall) {
        if(nLenBuyInfo <= 0) {
            SharedData.stTeamInfo.iFPoint = nTotalFund;
            SharedData.stTeamInfo.iDPoint = nTotalDPoint;          
            SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;

            if(SMainMenu._this != null)
                SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,SharedData.stTeamInfo.iFPoint,SharedData.stTeamInfo.iDPoint,SharedData.stTeamInfo.iSocialPoint);
            
            if(GlobalHome._this != null) {
            	GlobalHome._this.HomeSetTopAsset(SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iSocialPoint);    
            }

            return false;
        }
        _cIn.SetBuffer(pchBuyInfo);
        // The queue is cleared before parsing, so callbacks left over from an earlier purchase
        // never run for this one.
        _listResponseBuyItem.Clear();
        int nLen = _cIn.ReadInt();
        short eStoreTabType = _cIn.ReadByte();

        // Tab codes 81 to 84 wrap one or more item records, each in its own length-prefixed block
        // read by a separate CIn. Any other code means a single item record follows directly in
        // _cIn.
        switch(eStoreTabType) {
            // Bundle: a byte count, then that many length-prefixed records, each with its own
            // store item id and tab type. A fresh CIn per record keeps _cIn positioned right after
            // the block whatever SetResponseBuyItem reads.
            case 81:
            byte nCount = _cIn.ReadByte();
            for(int i = 0; i < nCount; ++i) {
                int nLen2 = _cIn.ReadInt();
                byte[] by = _cIn.ReadBytes(nLen2);
                CIn cIn = new CIn();
                cIn.SetBuffer(by);
                int nStoreItemID2 = cIn.ReadInt();
                short eStoreTabType2 = cIn.ReadByte();
                SetResponseBuyItem(nStoreItemID2, eStoreTabType2, ref cIn);
            }
            break;

            // Lucky purchase: a byte-counted list of ints, then one wrapped record. If the wrapped
            // tab is 12, only a giant player-card callback is queued, built from an int-counted
            // list of players read by AMiscGame.CreatePlayer. Otherwise a lucky callback is queued
            // with the int list and the inner store item id, and the inner record goes to
            // SetResponseBuyItem.
            case 82:
            List<int> list = new List<int>();
            byte nCount2 = _cIn.ReadByte();
            for(int k = 0; k < nCount2; ++k) {
                list.Add(_cIn.ReadInt());
            }

            int nLen3 = _cIn.ReadInt();
            byte[] by2 = _cIn.ReadBytes(nLen3);
            CIn cIn2 = new CIn();
            cIn2.SetBuffer(by2);
            int nStoreItemID3 = cIn2.ReadInt();
            short eStoreTabType3 = cIn2.ReadByte();

            switch(eStoreTabType3) {
                case 12 :
                List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();
                int nCount3 = cIn2.ReadInt();
                for(int m = 0; m < nCount3; ++m) {
                    listPlayer.Add(AMiscGame.CreatePlayer(ref cIn2));
                }
                // The callback carries the outer nStoreItemID, not the inner one, together with
                // the decoded players. SetResponseBuyItem is not called in this branch.
                _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, new object[] {Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT, nStoreItemID, listPlayer}));
                break;

                default :
                // Queuing this entry before calling SetResponseBuyItem puts it ahead of anything
                // that call appends to the queue.
                _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, new object[] {Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY, nStoreItemID, list, nStoreItemID3}));
                SetResponseBuyItem(nStoreItemID3, eStoreTabType3, ref cIn2);
                break;
            }
            break;

            // Free roulette: like the lucky layout, plus an int free count before the wrapped
            // record. It always queues a roulette callback and then passes the inner record to
            // SetResponseBuyItem.
            case 83 :
            List<int> list2 = new List<int>();
            byte nCount4 = _cIn.ReadByte();
            for(int o = 0; o < nCount4; ++o) {
                list2.Add(_cIn.ReadInt());
            }
            int nFreeCount = _cIn.ReadInt();
            int nLen4 = _cIn.ReadInt();
            byte[] by3 = _cIn.ReadBytes(nLen4);
            CIn cIn3 = new CIn();
            cIn3.SetBuffer(by3);
            int nStoreItemID4 = cIn3.ReadInt();
            short eStoreTabType4 = cIn3.ReadByte();
            _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, new object[] {Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE, nStoreItemID, list2, nFreeCount, nStoreItemID4}));
            SetResponseBuyItem(nStoreItemID4, eStoreTabType4, ref cIn3);
            break;

            // A single wrapped record, handled by SetResponseBuyItem alone. No callback is queued
            // in this case.
            case 84 :
            int nLen5 = _cIn.ReadInt();
            byte[] by4 = _cIn.ReadBytes(nLen5);
            CIn cIn4 = new CIn();
            cIn4.SetBuffer(by4);
            int nStoreItemID5 = cIn4.ReadInt();
            short eStoreTabType5 = cIn4.ReadByte();
            SetResponseBuyItem(nStoreItemID5, eStoreTabType5, ref cIn4);
            break;

            default :
            // The shared _cIn is passed by ref, so the bonus fields below are read from wherever
            // SetResponseBuyItem leaves the cursor.
            SetResponseBuyItem(nStoreItemID, eStoreTabType, ref _cIn);
            break;
        }


            // Fund and DPoint are first set from the totals in the arguments. Then one bonus
            // currency byte and an int value are read after the item records. The matching
            // currency is replaced by that value, not increased. For example, GOLDENBALL with
            // value 120 sets iGPoint to 120. CASH or an unlisted type changes nothing, and in this
            // path iGPoint changes only through the GOLDENBALL case.
            SharedData.stTeamInfo.iFPoint = nTotalFund;
            SharedData.stTeamInfo.iDPoint = nTotalDPoint;          
            Defines.E_CURRENCY eBonusItemType = (Defines.E_CURRENCY)_cIn.ReadByte();
            int nBonusItemValue = _cIn.ReadInt();
            switch(eBonusItemType) {
                case Defines.E_CURRENCY.GAMEMONEY:
                SharedData.stTeamInfo.iFPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.DPOINT:
                SharedData.stTeamInfo.iDPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.GOLDENBALL:
                SharedData.stTeamInfo.iGPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.SOCIALPOINT:
                SharedData.stTeamInfo.iSocialPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.CASH:
                break;
            }
        // Only the status bar is refreshed here; the GlobalHome top asset is updated only in the
        // empty-buffer path above.
        if(SMainMenu._this != null)
            SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,SharedData.stTeamInfo.iFPoint,SharedData.stTeamInfo.iDPoint,SharedData.stTeamInfo.iSocialPoint);
        
        // Runs the first queued callback. Later entries run only when a screen calls the
        // delRunResponseBuyItems it was given. If nothing was queued, this does nothing.
        delRunResponseBuyItems();
        return true;
    }
    
    /// <summary>
    /// Repeats ResponseBuyItem step for step, with the same wire layout, queue handling and
    /// currency updates. Any change to the purchase format must be made in both methods. Its queued
    /// callbacks still target the private ResponseBuyItem(List&lt;object&gt;).
    /// </summary>
    public override bool ResponseBuyItem2(   int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo
                                                , int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint
                                                , int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall) {
        if(nLenBuyInfo <= 0) {
            SharedData.stTeamInfo.iFPoint = nTotalFund;
            SharedData.stTeamInfo.iDPoint = nTotalDPoint;          
            SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;

            if(SMainMenu._this != null)
                SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,SharedData.stTeamInfo.iFPoint,SharedData.stTeamInfo.iDPoint,SharedData.stTeamInfo.iSocialPoint);
            
            if(GlobalHome._this != null) {
            	GlobalHome._this.HomeSetTopAsset(SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iSocialPoint); 
            }
            return false;
        }
        _cIn.SetBuffer(pchBuyInfo);
        _listResponseBuyItem.Clear();
        int nLen = _cIn.ReadInt();
        short eStoreTabType = _cIn.ReadByte();

        switch(eStoreTabType) {
            case 81:
            byte nCount = _cIn.ReadByte();
            for(int i = 0; i < nCount; ++i) {
                int nLen2 = _cIn.ReadInt();
                byte[] by = _cIn.ReadBytes(nLen2);
                CIn cIn = new CIn();
                cIn.SetBuffer(by);
                int nStoreItemID2 = cIn.ReadInt();
                short eStoreTabType2 = cIn.ReadByte();
                SetResponseBuyItem(nStoreItemID2, eStoreTabType2, ref cIn);
            }
            break;

            case 82:
            List<int> list = new List<int>();
            byte nCount2 = _cIn.ReadByte();
            for(int k = 0; k < nCount2; ++k) {
                list.Add(_cIn.ReadInt());
            }

            int nLen3 = _cIn.ReadInt();
            byte[] by2 = _cIn.ReadBytes(nLen3);
            CIn cIn2 = new CIn();
            cIn2.SetBuffer(by2);
            int nStoreItemID3 = cIn2.ReadInt();
            short eStoreTabType3 = cIn2.ReadByte();

            switch(eStoreTabType3) {
                case 12 :
                List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();
                int nCount3 = cIn2.ReadInt();
                for(int m = 0; m < nCount3; ++m) {
                    listPlayer.Add(AMiscGame.CreatePlayer(ref cIn2));
                }
                _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, new object[] {Defines.E_ITEM_RESPONSE_TYPE.BUYITEMPLAYERCARDGIANT, nStoreItemID, listPlayer}));
                break;

                default :
                _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, new object[] {Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY, nStoreItemID, list, nStoreItemID3}));
                SetResponseBuyItem(nStoreItemID3, eStoreTabType3, ref cIn2);
                break;
            }
            break;

            case 83 :
            List<int> list2 = new List<int>();
            byte nCount4 = _cIn.ReadByte();
            for(int o = 0; o < nCount4; ++o) {
                list2.Add(_cIn.ReadInt());
            }
            int nFreeCount = _cIn.ReadInt();
            int nLen4 = _cIn.ReadInt();
            byte[] by3 = _cIn.ReadBytes(nLen4);
            CIn cIn3 = new CIn();
            cIn3.SetBuffer(by3);
            int nStoreItemID4 = cIn3.ReadInt();
            short eStoreTabType4 = cIn3.ReadByte();
            _listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, new object[] {Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE, nStoreItemID, list2, nFreeCount, nStoreItemID4}));
            SetResponseBuyItem(nStoreItemID4, eStoreTabType4, ref cIn3);
            break;

            case 84 :
            int nLen5 = _cIn.ReadInt();
            byte[] by4 = _cIn.ReadBytes(nLen5);
            CIn cIn4 = new CIn();
            cIn4.SetBuffer(by4);
            int nStoreItemID5 = cIn4.ReadInt();
            short eStoreTabType5 = cIn4.ReadByte();
            SetResponseBuyItem(nStoreItemID5, eStoreTabType5, ref cIn4);
            break;

            default :
            SetResponseBuyItem(nStoreItemID, eStoreTabType, ref _cIn);
            break;
        }


            SharedData.stTeamInfo.iFPoint = nTotalFund;
            SharedData.stTeamInfo.iDPoint = nTotalDPoint;          
            Defines.E_CURRENCY eBonusItemType = (Defines.E_CURRENCY)_cIn.ReadByte();
            int nBonusItemValue = _cIn.ReadInt();
            switch(eBonusItemType) {
                case Defines.E_CURRENCY.GAMEMONEY:
                SharedData.stTeamInfo.iFPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.DPOINT:
                SharedData.stTeamInfo.iDPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.GOLDENBALL:
                SharedData.stTeamInfo.iGPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.SOCIALPOINT:
                SharedData.stTeamInfo.iSocialPoint = nBonusItemValue;
                break;

                case Defines.E_CURRENCY.CASH:
                break;
            }
        if(SMainMenu._this != null)
            SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,SharedData.stTeamInfo.iFPoint,SharedData.stTeamInfo.iDPoint,SharedData.stTeamInfo.iSocialPoint);
        
        delRunResponseBuyItems();
        return true;
    }
    
    /// <summary>
    /// Runs the purchase callback queue in first-in, first-out order. Returns true if an entry ran
    /// and false if the queue was empty.
    /// </summary>
    public bool delRunResponseBuyItems() {
        if(0 < _listResponseBuyItem.Count) {
            STResponseBuyItems st = _listResponseBuyItem[0];
            // The entry is removed before Response runs, so a call back into this method from that
            // response takes the next entry rather than repeating this one.
            _listResponseBuyItem.Remove(st);
            st.Response();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Target of every queued purchase callback. It picks the current scene by name, casts it to
    /// that scene's type, and calls its ResponseBuyItem with delRunResponseBuyItems as the
    /// continuation. If no name matches, nothing is called and the remaining entries stay queued
    /// until something else calls delRunResponseBuyItems. Any exception, including a failed cast,
    /// is swallowed.
    /// </summary>
    private void ResponseBuyItem(List<object> listParam) {
        try{
        	Debug2.Log("=====================GetScene().name :" + GetScene().name);
        	// The names are checked in a fixed order, and only the first match is called.
        	if(GetScene().name.CompareTo("SGlobalHome") == 0) {
				((GlobalHome)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
			}else if(GetScene().name.CompareTo("SSquad") == 0) {
	            ((SSquad)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
	        }else if(GetScene().name.CompareTo("SShop") == 0) {
	            ((SShop)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
	        }else if(GetScene().name.CompareTo("SClubInfo") == 0) {
	            ((SClubInfo)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
	        }else if(GetScene().name.CompareTo("ChangeEmblems") == 0) {
	            ((ChangeEmblems)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
	        } else if(GetScene().name.CompareTo("ChangeUniforms") == 0) {
	            ((ChangeUniforms)GetScene()).ResponseBuyItem(delRunResponseBuyItems, listParam);
	        }
        }catch{}
    }
}
