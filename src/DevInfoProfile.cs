
namespace Main_App
{
    /// <summary>
    ///  장치 정보를 보관하여 가지고있는 클래스
    ///  
    /// 장치의 인덱스, 포트넘버 등을 저장하여 클래스 간에 속성을 전달을 쉽게하기 위해 클래스를 별도로 정의하였다.
    /// </summary>
    public class DevInfoProfile
    {
        public bool IsSuccess { get; set; }

        string devIdxStr = "";
        public string DevIndexString
        {
            get { return devIdxStr; }
            set { devIdxStr = value; }
        }

        int devIdx = 0;
        public int DevIndex
        {
            get { return devIdx; }
            set { devIdx = value; }
        }

        public string DevPort { get; set; }
        public int GenerateMonitor_Idx { get; set; }
        public DestScreenItem GenerateDestScreenInfo { get; set; }

        /// <summary>
        /// A new profile starts unsuccessful, at index 0 with an empty port string.
        /// </summary>
        public DevInfoProfile()
        {
            IsSuccess = false;
            DevPort = "";
            GenerateMonitor_Idx = 0;
            // The target screen is looked up for monitor index 0 at construction, so changing
            // GenerateMonitor_Idx later does not refresh GenerateDestScreenInfo.
            GenerateDestScreenInfo = DaemonDestScreenInfos.GetScreenInfo(GenerateMonitor_Idx, "DevInfoProfile");
            devIdxStr = "";
            devIdx = 0;
        }
    }
}
