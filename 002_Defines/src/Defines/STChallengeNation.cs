/*
 * Maps a sequential challenge index, 0 through 21, to a nation enum whose numeric values are
 * unrelated to that order. The constructor fills the table once in continent groups. The two
 * lookups turn an index into either the enum member or its integer value.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Defines
{
    /// <summary> 도전 국가 변경 </summary>
    public class STChallengeNation
    {
        /// <summary>
        /// Key is the position in the challenge sequence and value is the nation; MAX is declared
        /// in the enum but never added here.
        /// </summary>
        public Dictionary<int, CHALLENGE_NATION_ORDER> ChallengeNationOrder;

        /// <summary>
        /// Member values are nation identifiers, not positions; for example KOREA is 1 but sits at
        /// index 4 in the table.
        /// </summary>
        public enum CHALLENGE_NATION_ORDER
        {
            // 아시아 (Asia)
            VIETNAM = 62,
            INDONESIA = 55,
            THAILAND = 13,
            CHINA = 11,
            KOREA = 1,
            JAPAN = 10,

            // 북아메리카 (North America)
            CANADA = 185,
            USA = 12,
            MEXICO = 22,

            // 아프리카(Africa)
            ALGERIA = 160,
            SENEGAL = 28,
            COTEDLVOIRE = 24,
            CAMEROON = 25,

            // 남아메리카 (South America)
            COLOMBIA = 20,
            BRAZIL = 7,
            ARGENTINA = 8,
            URUGUAY = 19,

            // 유럽(Europe)
            ITALY = 3,
            NETHERLANDS = 5,
            FRANCE = 6,
            SPAIN = 4,
            ENGLAND = 2,
            MAX = 999999,
        }
        // 도전 국가 순서
        // 숫자 - index because of MissionClear Data
        

        public STChallengeNation()
        {
            if (ChallengeNationOrder == null)
            {
                ChallengeNationOrder = new Dictionary<int, CHALLENGE_NATION_ORDER>();
            }
            // 아시아 (Asia)
            ChallengeNationOrder.Add(0, CHALLENGE_NATION_ORDER.VIETNAM);
            // Dictionary.Add throws on a repeated key, so each index from 0 to 21 must appear
            // exactly once.
            ChallengeNationOrder.Add(1, CHALLENGE_NATION_ORDER.INDONESIA);
            ChallengeNationOrder.Add(2, CHALLENGE_NATION_ORDER.THAILAND);
            ChallengeNationOrder.Add(3, CHALLENGE_NATION_ORDER.CHINA);
            ChallengeNationOrder.Add(4, CHALLENGE_NATION_ORDER.KOREA);
            ChallengeNationOrder.Add(5, CHALLENGE_NATION_ORDER.JAPAN);

            // 북아메리카 (North America)
            ChallengeNationOrder.Add(6, CHALLENGE_NATION_ORDER.CANADA);
            ChallengeNationOrder.Add(7, CHALLENGE_NATION_ORDER.USA);
            ChallengeNationOrder.Add(8, CHALLENGE_NATION_ORDER.MEXICO);
            
            // 아프리카(Africa)
            ChallengeNationOrder.Add(9, CHALLENGE_NATION_ORDER.ALGERIA);
            ChallengeNationOrder.Add(10, CHALLENGE_NATION_ORDER.SENEGAL);
            ChallengeNationOrder.Add(11, CHALLENGE_NATION_ORDER.COTEDLVOIRE);
            ChallengeNationOrder.Add(12, CHALLENGE_NATION_ORDER.CAMEROON);

            // 남아메리카 (South America)
            ChallengeNationOrder.Add(13, CHALLENGE_NATION_ORDER.COLOMBIA);
            // The South America order here differs from the enum's declaration order: URUGUAY
            // comes at 14, before BRAZIL and ARGENTINA, because the table, not the enum, sets the
            // sequence.
            ChallengeNationOrder.Add(14, CHALLENGE_NATION_ORDER.URUGUAY);
            ChallengeNationOrder.Add(15, CHALLENGE_NATION_ORDER.BRAZIL);
            ChallengeNationOrder.Add(16, CHALLENGE_NATION_ORDER.ARGENTINA);
            

            // 유럽(Europe)
            ChallengeNationOrder.Add(17, CHALLENGE_NATION_ORDER.NETHERLANDS);
            ChallengeNationOrder.Add(18, CHALLENGE_NATION_ORDER.FRANCE);
            ChallengeNationOrder.Add(19, CHALLENGE_NATION_ORDER.ITALY);
            ChallengeNationOrder.Add(20, CHALLENGE_NATION_ORDER.SPAIN);
            ChallengeNationOrder.Add(21, CHALLENGE_NATION_ORDER.ENGLAND);
            
        }

        /// <summary> 인덱스로 도전국가 찾기 </summary>
        public int GetNationIndex(int number)
        {
            int Value = 0;
            if (ChallengeNationOrder != null)
            {
                // The indexer throws KeyNotFoundException for an index outside 0 to 21. Example:
                // number 0 gives VIETNAM, returned as 62.
                Value = (int)ChallengeNationOrder[number];
            }
            return Value; 
        }

        public CHALLENGE_NATION_ORDER GetNationEnum(int number)
        {
            // Falls back to 0, which matches no named member, only when the dictionary has been
            // set to null; an unknown index still throws as in GetNationIndex.
            CHALLENGE_NATION_ORDER Value = 0;
            if (ChallengeNationOrder != null)
            {
                Value = ChallengeNationOrder[number];
            }
            return Value;
        }
    }


}
