/*
 * Holds one device's output mapping: a monitor index plus the destination screen origin,
 * resolution and generation type that touch coordinates are mapped into. DevItemInfo and the sync
 * request deep-clone it when storing or passing it on. The two SetupEquals overloads compare field
 * by field and return false at the first difference.
 */
namespace Main_App
{
   [System.Serializable]
    public class DevOprSetup
    {
        public int MouseGenMonitor_Idx { get; set; } //맵핑되어있는 iFace                // 0 : iFace [동일 맵핑] , 1-N : 각각 해당 iFace
        public DestScreenItem DestScreenInfo { get; set; } //iFace와 맵핑된 screen size
        public DevOprSetup()
        {
            // A new setup starts on monitor index 0 with the screen geometry for that index; the
            // DestScreenItem created first is replaced by that result.
            MouseGenMonitor_Idx = 0; DestScreenInfo = new DestScreenItem(); DestScreenInfo = DaemonDestScreenInfos.GetScreenInfo(MouseGenMonitor_Idx,"DevOprSetup");
        }
        public void DebugPrint(string Header = null)
        {
            // Builds the printed description from the index and the screen item; the header
            // defaults to "Current" when null or empty.
            string v = DaemonDestScreenInfos.GetDestScreenItem_Desc(MouseGenMonitor_Idx, DestScreenInfo);
            string h = "";

            System.Console.WriteLine("");
            System.Console.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
            if (string.IsNullOrEmpty(Header))
                h = "Current"; 
            else
                h = Header;
            System.Console.WriteLine(h + " MouseGenInfo >> " + v);
            System.Console.WriteLine(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>");
        }
        /// <summary>
        /// Needs a non-null target and a non-null DestScreenInfo on both sides.
        /// </summary>
        public bool SetupEquals(DevOprSetup target)
        {
            if (MouseGenMonitor_Idx != target.MouseGenMonitor_Idx)
                return false;
            if (this.DestScreenInfo.StartLocation_X != target.DestScreenInfo.StartLocation_X)
                return false;
            if (this.DestScreenInfo.StartLocation_Y != target.DestScreenInfo.StartLocation_Y)
                return false;
            if (this.DestScreenInfo.MouseGenType != target.DestScreenInfo.MouseGenType)
                return false;
            if (this.DestScreenInfo.ResWidth != target.DestScreenInfo.ResWidth)
                return false;
            if (this.DestScreenInfo.ResHeight != target.DestScreenInfo.ResHeight)
                return false;
            return true;
        }
        public bool SetupEquals(DestScreenItem target, bool exclusive_genType = false)
        {
            if (this.DestScreenInfo.StartLocation_X != target.StartLocation_X)
                return false;
            if (this.DestScreenInfo.StartLocation_Y != target.StartLocation_Y)
                return false;
            // The generation type comes from the Windows build check, not from this setup. A
            // target matches only if it carries 1 on build 15063 or later, and 0 otherwise.
            if (DaemonMouseGenTypeSelector.GetGenType() != target.MouseGenType)
                return false;
            if (this.DestScreenInfo.ResWidth != target.ResWidth)
                return false;
            if (this.DestScreenInfo.ResHeight != target.ResHeight)
                return false;
            return true;
        }
    }
}
