using UnityEngine;
using System;

namespace Defines
{
    /// <summary> 컵대회 정보 </summary>
    public class STCupInfo : IComparable<STCupInfo>
    {
        /// <summary>
        /// The marker value -999999 here and in the round count distinguishes a special cup from a
        /// league or tournament entry.
        /// </summary>
        public int iLGTOSPECINDEX; // 스페셜 대회 == -999999, 리그/토너먼트 인덱스
        public int iGAMESID; // 아이디
        public E_GAMESTYPE eGAMESTYPE; // 경기 타입
        public int iNATIONID; // 국가
        public int iCITYID;   // 지역
        public string strGAMESTITLE; // 게임 명칭
        public int iLGTOSPECCOUNT; // 스페셜 대회 == -999999, 리그 대회 라운드 수
        public int iSTARTTIME; // 시작 시간
        public int iFINISHTIME; // 종료 시간
        public int iMINTEAMCOUNTLIMIT; // 최소 참가 팀 수
        public int iMAXTEAMCOUNTLIMIT; // 최대 참가 팀 수
        public int iMINTEAMGAMESTYPE; // 참가 컵 제한 수 하한선
        public int iMAXTEAMGAMESTYPE; // 참가 컵 제한 수 상한선
        public int iENTRANCEFEE;  // 참가비
        public int iJOINEDTEAMCOUNT; // 현재 참가 팀 수
        /// <summary>
        /// The per-rank reward arrays are sized for eight places; ranks beyond the eighth have no
        /// slot.
        /// </summary>
        public int[] aiRankFund = new int[8]; // 순위별 상금
        public int[] aiRankDPoint = new int[8]; // 순위별 dpoint
        public int[] aiRankGoldenBall = new int[8]; // 순위별 대회 MVP
        public int iMATCHLOSEFUND; // 패배 상금
        public int iMATCHDRAWFUND; // 무승부 상금
        public int iMATCHWINFUND; // 승리 상금
        public int iTOPSCOREFUND; // 득점 상금
        public int iTOPASSISTFUND; // 어시스트 상금
        public int iBEST11FUND; // 베스트 11 상금
        public int iMATCHLOSEDPOINT; // 패배 dpoint
        public int iMATCHDRAWDPOINT; // 무승부 dpoint
        public int iMATCHWINDPOINT; // 승리 dpoint
        public int iTOPSCOREDPOINT; // 득점 dpoint
        public int iTOPASSISTDPOINT; // 어시스트 dpoint
        public int iBEST11DPOINT; // 베스트 11 dpoint
        public int iMATCHLOSEFAME; // 패배 명성
        public int iMATCHDRAWFAME; // 무승부 명성
        public int iMATCHWINFAME; // 승리 명성
        public int iTOPSCOREFAME; // 득점 명성
        public int iTOPASSISTFAME; // 어시스트 명성
        public int iBEST11FAME; // 베스트 11 명성
        public int iDayOfSeason; // 시즌 일자
        public E_CUP_STATE eOriginState; // 오리지널 상태
        public E_CUP_STATE eRealState; // 실제 상태
        public int iSTARTDATE; // 시작 날짜
        public int iENDDATE; // 종료 날짜
        public int iMINTEAMGAMESLEVEL; // 참가 최소 팀 레벨.
        public int iMAXTEAMGAMESLEVEL; // 참가 최대 팀 레벨.
        public short iGAMESIDGROUP; // 컵대회 인덱스
        public bool bJoin; // 참가 여부

        /// <summary>
        /// Orders by start date first; cups starting on the same date fall back to the enum order
        /// of their game type, so a sort groups by day and then by type.
        /// </summary>
        public int CompareTo(STCupInfo stCupInfoOther)
        {
            // A null argument throws when its start date is read, so lists sorted with this must
            // hold no null entries.
            int iCompare = 0;
            if (iSTARTDATE == stCupInfoOther.iSTARTDATE)
            {
                // Two cups with the same date and type compare equal, and List.Sort is not stable,
                // so their relative order after sorting is not fixed.
                iCompare = eGAMESTYPE.CompareTo(stCupInfoOther.eGAMESTYPE);
            }
            else
            {
                iCompare = iSTARTDATE.CompareTo(stCupInfoOther.iSTARTDATE);
            }
            return iCompare;
        }
    }

    /// <summary> 컵 대회 매치 정보 </summary>
    public class STCupMatchInfo
    {
        public int iDayOfSeason; // 경기 일자
        public int iGamesID; // 컵 아이디
        public int iMatchCount; // 경기 수
        public int iWinCount; // 승리 수
        public int iLoseCount; // 패한 수
        public int iDrawCount; // 비긴 수
        public int iGsCount; // 득점
        public int iGpCount; // 실점
        public int iPkWinCount; // PK 승리 수
        public int iPkLoseCount; // PK 패배 수
        public int iPkDrawCount; // PK 비김 수
        public int iPoint; // 승점
        public int iRank; // 순위
    }

    /// <summary> 컵 대회 라운드 정보 </summary>
    public class STCupRoundInfo
    {
        public int iGAMESID; // 대회 ID
        public int iSCHEDULEID; // 경기 ID
        public int iMATCHTIME; // 경기 시간
        public int iGAMESTYPE; // 대회 타입
        public int iGAMESLEVEL; // 대회 레벨
        public int iGAMESNODE; // 대회 노드
        /// <summary>
        /// Holds the number of teams left in the round, so the final is 2 and a smaller number
        /// means a later round.
        /// </summary>
        public int iROUNDNUM; // 라운드 수준 (16강 = 16, 8강 = 8, 4강 = 4, 결승 = 2)
        public int iGAMESTATE; // 대회 참가 상태 값
        public int iTime; // 현재 경기 시간 ( 0 경기중 아님, 0 이상 경기중 )
        /// <summary>
        /// Every two-element array here is indexed by side, and the same index refers to the same
        /// team in each array.
        /// </summary>
        public int[] aiUSERNUM = new int[2]; // 경기별 팀번호
        public int[] aiNATIONID = new int[2]; // 경기자 국가 ID
        public int[] aiTEAMID = new int[2]; // 경기자 팀 ID
        public string[] astrTEAMNAME = new string[2]; // 경기자 팀 명
        public int[] aiEmblem = new int[2]; // 경기자 엠블렘 아이디
        public int[] aiGOAL = new int[2]; // 팀 득점 ( 최종 기록 )
        public int[] aiEXTRAGOAL = new int[2]; // PK 골수 
        public int[] aiBJ = new int[2]; // 경기자 정보 데이터 타입
        public bool bReward; // 보상 여부
    }

    /// <summary> 팀 정보 </summary>
    public class STTopRecord
    {
        public int iGAMESID; // 게임 ID
        public int iGAMESTYPE; // 게임 타입
        public int iGAMESTATE; // 게임 상태 값
        public int iTime; // 현재 경기 시간 ( 0 경기중 아님, 0 이상 경기중 )
        public int iGAMESLEVEL; // 게임 레벨
        public int[] aiUSERNUM = new int[2]; // 경기별 팀번호
        public int[] aiNATIONID = new int[2]; // 경기자 국가 ID
        public int[] aiTEAMID = new int[2]; // 경기자 팀 ID
        public int[] aiTEAMTYPE = new int[2]; // 경기자 팀 타입
        public string[] astrTEAMNAME = new string[2]; // 경기자 팀 명
        public int[] aiEmblem = new int[2]; // 경기자 엠블렘 아이디
        public int[] aiGOAL = new int[2]; // 팀 득점 ( 최종 기록 )
        public int[] aiEXTRAGOAL = new int[2]; // PK 골수 
    }

}
