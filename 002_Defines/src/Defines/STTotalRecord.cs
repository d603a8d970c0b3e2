using UnityEngine;
namespace Defines
{
    /// <summary> 통산 기록 정렬된 정보 </summary>
    public class STTotalRecordRank
    {
        
        public int iGameType;
        public int iGameLevel;
        public int iRank1Count;
        public int iRank2Count;
    }

    /// <summary> 통산 기록 정보 </summary>
    public class STTotalRecordInfo
    {
        public E_GAMESTYPE eGameType; // 게임 타입
        public int iGameLevel; // 게임 레벨
        /// <summary>
        /// The total is expected to equal wins plus draws plus losses, but nothing here enforces
        /// it.
        /// </summary>
        public int iTotalGames; // 진 경기 수
        public int iTotalWin; // 이긴 경기 수
        public int iTotalDraw; // 비긴 경기 수
        public int iTotalLose; // 패한 경기 수
        /// <summary>
        /// The rate is kept as an int, so any fraction is lost; its scale is not fixed by this
        /// type.
        /// </summary>
        public int iTotalRate; // 승율
        public int iTotalGoal; // 통산 득점
        public int iTotalConc; // 통산 실점
        public int iTotalPoint; // 통산 승점
        public int iTotalSeasonCount; // 진행한 시즌 수
    }

}
