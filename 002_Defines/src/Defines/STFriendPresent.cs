namespace Defines
{   
    /// <summary> 친구선물 정보 </summary>
    public class STFriendPresent
    {
        public string _strMid; // MID
        public int _iLetterBoxGroupID; // 보넛스(편지함)그룹 인덱스
        public int _iEventType; // 이벤트 타입
        public int _iFriendCount; // 친구 총원
        public int _iLetterBoxID; // 편지함 아이디
        /// <summary>
        /// Present types run from 1 to 7 as listed; 0 is not among them.
        /// </summary>
        public int _iPresentType; // 선물 타입 (1: EMPTY, 2: FP, 3: DP, 4: NORMAL, 5: MILEAGE, 6: GACHA_REWARD, 7: EXTRA_PLAYER_REWARD)
        public int _iItemID;
        public int _iResImageID;
        public string _strItemName;
    }

}
