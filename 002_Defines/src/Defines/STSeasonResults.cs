using UnityEngine;

namespace Defines
{
    /// <summary> 시즌 결과 정보 </summary>
    public class STSeasonResults
    {
        public short sSeasonYear;   // 시즌 년도
        public short sSeasonWeek;   // 시즌 주차
        public E_GAMESTYPE eGameType;   // 게임 타입
        public int iNationID;   // 국가
        public byte byCityID;   // 도시(대륙)
        public int iGameLevel;  // 게임 레벨(마스터, 프리미어, 챔피언, 챌린지, 에이전트와 월드투어에 해당)
        public int iGameNode;   // 국가리그 = 게임노드(프리미어 또는 1~8부리그), 네셔날 = 게임노드(국내예선, 국내본선, 아시아리그, 월드리그 = 게임노드(아시아리그, 월드리그))
        public int iRank;   // 순위
        public short sWin;  // 승
        public short sDraw; // 무
        public short sLose; // 패
        /// <summary>
        /// Win 3, draw 1, loss 0: 5 wins and 2 draws give 17.
        /// </summary>
        public float fPoint;    // 승점(승3점, 무1점,패0점)
        public short sGoal; // 득점
        public short sConc; // 실점
        public int iFPoint; // fp
        public int iDPoint; // dp
        public int iGoldenBall; // golden ball, mvp
        /// <summary>
        /// The private constructor blocks default construction from outside, so every instance is
        /// built from a stream.
        /// </summary>
        STSeasonResults() { }
        public STSeasonResults(ref CIn cIn)
        {
            Set(ref cIn);
        }
        /// <summary>
        /// Fields are read in wire order: short, short, int, int, byte, int, int, int, three
        /// shorts, float, two shorts, two ints. Reordering or retyping any read shifts every field
        /// after it.
        /// </summary>
        public void Set(ref CIn cIn)
        {
            sSeasonYear = cIn.ReadShort();
            sSeasonWeek = cIn.ReadShort();
            // The int is cast to the enum without a range check, so an unknown value is kept as a
            // number.
            eGameType = (E_GAMESTYPE)cIn.ReadInt();
            iNationID = cIn.ReadInt();
            byCityID = cIn.ReadByte();
            iGameLevel = cIn.ReadInt();
            iGameNode = cIn.ReadInt();
            iRank = cIn.ReadInt();
            sWin = cIn.ReadShort();
            sDraw = cIn.ReadShort();
            sLose = cIn.ReadShort();
            fPoint = cIn.ReadFloat();
            sGoal = cIn.ReadShort();
            sConc = cIn.ReadShort();
            iFPoint = cIn.ReadInt();
            // iGoldenBall is never read from the stream and stays 0 after Set.
            iDPoint = cIn.ReadInt();

            Debug2.Log(string.Format(">>>> STSeasonResults >> {0}, {1} - {2}, {3}", eGameType, iGameLevel, iFPoint, iDPoint));
        }

    }

}
