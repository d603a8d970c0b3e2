using UnityEngine;
using System.Collections.Generic;

namespace Defines
{
    /// <summary> 도전 국가 변경 </summary>
    public class STChannengeNation
    {
        /// <summary>
        /// Keys are the order positions 0 to 21 used as the mission clear index; the values are the
        /// nation ids from the enum.
        /// </summary>
        public Dictionary<int, CHALLENGE_NATION_ORDER> ChallengNationOrder;

        /// <summary>
        /// The enum value is the nation id, not the order; the order comes only from the dictionary
        /// keys.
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
            /// <summary>
            /// MAX is never added to the order.
            /// </summary>
            MAX = 999999,
        }
        // 도전 국가 순서
        // 숫자 - index because of MissionClear Data
        

        public STChannengeNation()
        {
            // The field has no initializer, so this check always finds null and creates the
            // dictionary.
            if (ChallengNationOrder == null)
            {
                ChallengNationOrder = new Dictionary<int, CHALLENGE_NATION_ORDER>();
            }
            // 아시아 (Asia)
            ChallengNationOrder.Add(0, CHALLENGE_NATION_ORDER.VIETNAM);
            ChallengNationOrder.Add(1, CHALLENGE_NATION_ORDER.INDONESIA);
            ChallengNationOrder.Add(2, CHALLENGE_NATION_ORDER.THAILAND);
            ChallengNationOrder.Add(3, CHALLENGE_NATION_ORDER.CHINA);
            ChallengNationOrder.Add(4, CHALLENGE_NATION_ORDER.KOREA);
            ChallengNationOrder.Add(5, CHALLENGE_NATION_ORDER.JAPAN);

            // 북아메리카 (North America)
            ChallengNationOrder.Add(6, CHALLENGE_NATION_ORDER.CANADA);
            ChallengNationOrder.Add(7, CHALLENGE_NATION_ORDER.USA);
            ChallengNationOrder.Add(8, CHALLENGE_NATION_ORDER.MEXICO);
            
            // 아프리카(Africa)
            ChallengNationOrder.Add(9, CHALLENGE_NATION_ORDER.ALGERIA);
            ChallengNationOrder.Add(10, CHALLENGE_NATION_ORDER.SENEGAL);
            ChallengNationOrder.Add(11, CHALLENGE_NATION_ORDER.COTEDLVOIRE);
            ChallengNationOrder.Add(12, CHALLENGE_NATION_ORDER.CAMEROON);

            // 남아메리카 (South America)
            ChallengNationOrder.Add(13, CHALLENGE_NATION_ORDER.COLOMBIA);
            // In South America the order puts Uruguay before Brazil and Argentina, unlike the enum
            // listing; the key decides the order.
            ChallengNationOrder.Add(14, CHALLENGE_NATION_ORDER.URUGUAY);
            ChallengNationOrder.Add(15, CHALLENGE_NATION_ORDER.BRAZIL);
            ChallengNationOrder.Add(16, CHALLENGE_NATION_ORDER.ARGENTINA);
            

            // 유럽(Europe)
            ChallengNationOrder.Add(17, CHALLENGE_NATION_ORDER.NETHERLANDS);
            ChallengNationOrder.Add(18, CHALLENGE_NATION_ORDER.FRANCE);
            ChallengNationOrder.Add(19, CHALLENGE_NATION_ORDER.ITALY);
            ChallengNationOrder.Add(20, CHALLENGE_NATION_ORDER.SPAIN);
            ChallengNationOrder.Add(21, CHALLENGE_NATION_ORDER.ENGLAND);
            
        }

        /// <summary> 인덱스로 도전국가 찾기 </summary>
        public int GetNationIndex(int number)
        {
            int Value = 0;
            if (ChallengNationOrder != null)
            {
                // An index outside 0 to 21 throws KeyNotFoundException rather than returning 0.
                Value = (int)ChallengNationOrder[number];
            }
            return Value; 
        }

        public CHALLENGE_NATION_ORDER GetNationEnum(int number)
        {
            // 0 is returned only if the dictionary is null; 0 is not a named member of the enum.
            CHALLENGE_NATION_ORDER Value = 0;
            if (ChallengNationOrder != null)
            {
                Value = ChallengNationOrder[number];
            }
            return Value;
        }
    }


}
