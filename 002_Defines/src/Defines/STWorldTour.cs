/*
 * A plain world tour team record with public fields and no behavior; other code fills and reads it
 * directly.
 */
using UnityEngine;

namespace Defines
{
    /// <summary> 월드투어 팀 정보 </summary>
    public class STWorldTour
    {
        public int _iTeamID;
        public int _iUserNumber;
        public string _strTeamName;
        public int _iEmblem;
        public int _iWorldTourLevel; // 월드투어 레벨
        public int _iItemID;
        public int _iFund;
        public int _iDPoint;
        public int iWtInfo;
        public int iDailyInfo;
    }

}
