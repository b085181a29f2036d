using System;

namespace Main_App
{
    public class HotPlugThreadInfos
    {
        #region Scan Property

        /// <summary>
        /// Scan mode: how devices are detected (Normal or Advanced); Normal by default.
        /// </summary>
        public SCAN_MODE ScanMode { get; set; }     /* 장치 인식 방법 설정 (Normal, Advanced) */
        /// <summary>
        /// Plug/unplug scan period in milliseconds; defaults to 500.
        /// </summary>
        public Int32 ScanInterval { get; set; }     /* Plug/Unplug 장치 스캔 주기 (in msec.) */
        /// <summary>
        /// Whether device names are shown in the device manager window.
        /// </summary>
        public Boolean DetailView { get; set; }     /* 장치관리자 창에 장치 이름 정보 표시 여부 */
        #endregion

        public HotPlugThreadInfos()
        {
            ScanMode = SCAN_MODE.Normal;    // Normal: Default
            ScanInterval = 500;             // 500ms
            DetailView = false;
        }
    }
}
