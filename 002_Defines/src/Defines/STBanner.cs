namespace Defines
{
    /// <summary> 배너 데이터 구조체. </summary>
    public class STBanner
    {
        public int iBannerType;     // 배너 타입.
        public int iDelayTime;      // 딜레이 타임.
        public string strImageType;     // 이미지 주소 타입.
        public string strImageName;     // 이미지 이름.
        public long lStartDate;     // 시작 일시.
        public long lEndDate;   // 종료 일시.
    }
}
