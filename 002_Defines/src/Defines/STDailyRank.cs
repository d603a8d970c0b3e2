/*
 * Two plain records for daily ranking: the cup a player may enter, and one ranking result built in
 * a single constructor call.
 */
using UnityEngine;
namespace Defines
{
    /// <summary> 일일 랭킹 정보 </summary>
    public class STDailyRankInfo
    {
        public int iGamesId; // 컵대회 ID
        public int iGamesType;   // 리그 타입
        public int iGamesLevel;  // 리그 레벨
        public string strGamesTitle; // 게임 명칭
        public bool bEnter; // 입장 여부
    }

    /// <summary> 일일 랭킹 전적 </summary>
    public class STDailyRankingResult
    {
        public int _iGamesType;
        public SDailyRank.E_GAME_LEVEL _eGamesLevel;
        public int _iRank;
        public int _iPoint;
        public int _iWins;
        public int _iDraws;
        public int _iLose;
        public int _iFp;
        public int _iDp;

        /// <summary>
        /// Arguments are stored as given, in the same order as the fields.
        /// </summary>
        public STDailyRankingResult(
            int gameType,
            int gamelevel,
            int rank,
            int point,
            int wins,
            int draws,
            int lose,
            int fp,
            int dp)
        {
            _iGamesType = gameType;
            // The integer is cast without a range check, so a value outside
            // SDailyRank.E_GAME_LEVEL's members is stored as an unnamed enum value.
            _eGamesLevel = (SDailyRank.E_GAME_LEVEL)gamelevel;
            _iRank = rank;
            _iPoint = point;
            _iWins = wins;
            _iDraws = draws;
            _iLose = lose;
            _iFp = fp;
            _iDp = dp;
        }
    }

}
