using System.Collections.Generic;

namespace Defines
{
    /// <summary> 실시간 대결 : 전술 정보 </summary>
    public class STRealTimeTacticsInfo
    {
        public int iServerId;   // 서버의 메시지 큐 식별자
        public int iGameId; // 게임 식별자
        public int iScheduleId; // 스케줄 식별자
        /// <summary>
        /// Client time is in milliseconds in an int, so it wraps after about 24.8 days of uptime.
        /// </summary>
        public int imsReqClientTime;    // 요청 시점에서의 클라이언트 타임(ms)
        public int iReqClientFrameCount;    // 요청 시점에서의 클라이언트 프레임 카운트
        public int iServerCurrFrameCount;   // 요청 시점에서의 서버의 현재 경기 프레임 카운트
        public int iServerApplyingFrameCount;   // 요청 시점에서의 서버의 적용될 경기 프레임 카운트
        /// <summary>
        /// 0 is home and 1 is away, matching the side order of the two-element team arrays.
        /// </summary>
        public byte bySide; // 서버의 홈(0)/어웨이(1) 팀 구분
        public byte[] abyFormation;  // 변경할 포메이션
        /// <summary>
        /// One count per line in defence, midfield, attack order, so a 4-4-2 is the three bytes 4,
        /// 4, 2.
        /// </summary>
        public byte[] abyLineup; // 변경할 라인별 인원 구성 (수비-미드필더-공격)
    }

    /// <summary> WC : 대륙구분 </summary>
    public class STWCContinent
    {
        public int iContinentNum;   // 대륙
        public int iRewardItemID;   // 대륙 보상 아이템
        public bool bClear; // 모든 나라를 클리어 해서 보상을 받았는지 여부
    }

    /// <summary> WC : 국가구분 </summary>
    public class STWCNation
    {
        public int iNationIndex;    // 국가
        public int iRewardItemID;   // 국가 보상 아이템 ID
        public int iClearCount; // 국가 클리어 수
        public int iTotalCount; // 국가 도전 수
    }

    /// <summary> WC : 팀 정보 </summary>
    public class STWCTeamInfo
    {
        public int iTeamId; 
        public int iUserNum; 
        public string strTeamName;
        public short sEmblem;
        public short sUniform;
        public int iTeamtype; 
        public int iChallengeIndex; 
        public int iContinent; 
        public int iNation; 
        public int iLevel; 
        public int iItemID; 
        /// <summary>
        /// Fund and DP are shorts here, so values above 32767 do not fit.
        /// </summary>
        public short sFund; 
        public short sDPPoint; 
        public bool bClearInfo; 
    }

    /// <summary> 파워업 정책 </summary>
    public class STPowerUp
    {
        public int iIndex;
        public int iGroupId;
        public int iLevel;
    }

    /// <summary> 열쇠팩 정보 구조체 </summary>
    [System.Serializable]
    public class STTradeData
    {
        public struct TradePrice
        {
            public int iPricePoTential;     // 가능잠재력 시작점.
            public int iPriceFund;          // 참가비용 자금.
            public int iPriceDPoint;        // 참가비용 dpoint.

            /// <summary>
            /// Only fund and dpoint are set; the potential start point is left as it was.
            /// </summary>
            public void SetTradePrice(int fund, int dpoint)
            {
                iPriceFund = fund;
                iPriceDPoint = dpoint;
            }
        }

        // 확률 정보.
        public struct TradeProbability
        {
            public int iTRADEMPINDEX;       // 스키마인덱스.
            public int iMaterialtype;       // 재료 타입.
            public int iAttribute;          // 능력치.
            public int iProbability;        // 확률.

            public void SetTradeProbability(int probability)
            {
                iProbability = probability;
            }
        }

        // 출력 리스트.
        public struct PlayerList
        {
            public int iPoTential;          // 가능잠재력 구간.
            public int iSelectMode;         // 트레이드 선택 모드.
            public List<STPlayer> stPlayerlist; // 플레이어 리스트.
        }

        public List<PlayerList> _playerlist;
        public List<TradePrice> _tradeprice;
        public List<TradeProbability> _tradeprobability;

        /// <summary>
        /// The three lists are left null by the constructor, so callers must create them before
        /// adding.
        /// </summary>
        public STTradeData()
        {
        }

    }

    /// <summary> Flat Info(재화패키지 정보). </summary>
    public class STFlatInfo
    {
        public int iIdx; // 스키마 인덱스
        public int iItemID; // 아이템 아이디
        public int iItemEndDate; // 종료일
        public string sFirstItems; // 초기 아이템 목록.
        public string sDailyItems; // 매일 아이템 목록.
        /// <summary>
        /// The list forms and the raw item strings are filled separately; nothing here parses one
        /// into the other.
        /// </summary>
        public List<STFlatDetail> listFirstItem; // 초기 아이템 리스트.
        public List<STFlatDetail> listDailyItem; // 매일 아이템 리스트.
    }

    /// <summary> Flat 상세 정보. </summary>
    public class STFlatDetail
    {
        public int iType; // 재료 인덱스.
        public int iValue; // 재료 값.
    }
    
    public class STVersusRecordInfo
    {
        public int OtherTeamID;
        public string OtherTeamName = string.Empty;
        public System.Collections.Generic.Dictionary<PopStatisticsRecord.FONT_TEXT, int> TotalInfo;
    }
}
