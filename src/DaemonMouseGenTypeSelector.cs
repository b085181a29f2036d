namespace Main_App
{
    public static class DaemonMouseGenTypeSelector
    {
        /// <summary>
        /// Builds at or above 15063 get gen type 1; all older builds get 0.
        /// </summary>
        public static int GetGenType()
        {
            if (Global_WindowsVersionInfos.WinVer_Build >= 15063) //1709==16299/1703==15063,//1607==14393,/1511==10586,/1507==10240
                return 1; //  MouseEventF_HDRAG |  MouseEventF_JUSTMOVE
            // 이하 구버전 OS는 절대매핑만을 사용함
            return 0; // MouseEventF_HDRAG
        }
    }
}
