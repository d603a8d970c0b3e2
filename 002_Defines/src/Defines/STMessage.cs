using System.Collections.Generic;
using UnityEngine;

namespace Defines
{
    /// <summary> 편지함 : 메시지 </summary>
    public class STMessage
    {
        public int iIndex;
        public int iLetterBoxID;
        public int iLetterBoxType;
        public Dictionary<string, string> dicLetterBoxMessage;
        public int iItemID;
        public int iItemType;
        public int iFPoint;
        public int iDPoint;
        public long lRegDate; // 등록일 ( 수신일 )
        /// <summary>
        /// The long dates and the T3Time fields below are separate copies of the same three dates
        /// and are not kept in sync by this type.
        /// </summary>
        public long lUseDate; // 사용불가 일 ( 삭제 실제 일자 포함 )
        public long lExpireDate; // 기한 만료 일 ( 30일 )
        public T3Time timeRegDate; // 등록일 ( 수신일 )
        public T3Time timeUseDate; // 사용불가 일 ( 삭제 실제 일자 포함 )
        public T3Time timeExpireDate; // 기한 만료 일 ( 30일 )
        public byte byUse; // 사용 유무 ( Expire Date 경과 , 실제 삭제 포함 시 0 )
        /// <summary>
        /// Both sender fields hold -1 when there is no value, so test for -1 before looking
        /// anything up by them.
        /// </summary>
        public int iSendTeamID; // 수신자 team ID, 미수신이면 -1
        public int iSendUserNum; // 수신자 유저 번호, 미수신이면 -1
        public string strSendTeamName; // 수신자 팀 명
        public int iSendEmblemID; // 수신자 엠블렘 ID
    }

}
