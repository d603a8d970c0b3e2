/*
 * A flat friend record with no behavior. Other code fills and reads its fields, including platform
 * profile data and last-connect times held as both int and long.
 */
namespace Defines
{
    /// <summary> 친구 정보 </summary>
    public class STFriend
    {
        public int _iFriendTeamID;
        public int _iFriendUserNumber;
        public string _strFriendLoginID;
        public string _strFriendTeamName;
        public short _sFriendEmblemID;
        public int _iLastConnectTime;
        public byte _byFriendType;
        public byte _byFriendAllow;
        public byte _byFriendAllowType;
        public int _iFriendAllowDate;
        public int _iFriendRegDate;
        public int _iSocialSendDate;
        public int _iFriendlyLeagueDate;
        public int _iGameType;
        public int _iGamesLevel;
        public int _sNation;
        /// <summary>
        /// Bit flags read by masking: a value of 0x0C, for example, sets both the 0x08 and 0x04
        /// bits in the existing note.
        /// </summary>
        public byte _byIsFriend;//0000 1000 //0x08:연맹에이스 , 0x04:월드투어 돌파, 0x02: 영입 주장 ,0x01 테스트 친구
        public long _lInviteTime;
        public bool _bSelect;
        public string _strCellName;
        public int iBJ;
        public string _strPlatformType;
        public string _strPlatformID;
        public string _strMid;
        public string _strDisplayName;
        public string _strPictureUrl;
        public E_FRIEND_LINE_TYPE _eFriendLineType;
        public bool _bGuest;
        public long _lMatchTime;
        public long _lRewardTime;
        /// <summary>
        /// Kept alongside the int field _iLastConnectTime; nothing here keeps the two equal.
        /// </summary>
        public long _lLastConnectTime;
        public string _strPictureUrl_url;
        public string _strPictureUrl_file;
    }

}
