namespace Defines
{
    /// <summary> 이벤트 공시 </summary>
    public class STEventDisplay
    {
        public int iSceneId;    // 씬 번호.
        public byte byDisplayType;  // 타입.
        public int iStartDate;  // 시작 날짜.
        public int iFinishDate; // 종료 날짜.
    }
}
