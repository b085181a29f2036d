/*
 * Defines the argument and holder types passed with communication events: one queued transfer
 * request with a log-line formatter, a carrier for an interval value, and a text box paired with
 * its property and status.
 */
using System;
using System.Windows;
using Main_App.Usb_Serial;

namespace Main_App
{
    /// <summary>
    /// EventArgs for BELVEVEX HID Library Request-Completed
    /// </summary>
    [Serializable]
    public class RequestCommunicationItem : EventArgs
    {
        /// <summary>
        /// GetString uses this to find a display name; any other use depends on the receiver.
        /// </summary>
        public object sender;
        public uint address;
        public ReqType rw;
        public int byteLength;
        /// <summary>
        /// When null or empty, GetString prints "Not Exist" in place of the bytes.
        /// </summary>
        public System.Collections.Generic.List<byte> writeData;
        public object extendInfo;

        public RequestCommunicationItem(object s, uint a, ReqType rw, int b, System.Collections.Generic.List<byte> w, object extendInfo)
        {
            this.sender = s;
            this.address = a;
            this.rw = rw;
            this.byteLength = b;
            this.writeData = w;
            this.extendInfo = extendInfo;
        }
        /// <summary>
        /// Builds a one-line log description. The address is padded to 8 hex digits, so 0x1A prints
        /// as "0x0000001A", and the rw name is upper-cased.
        /// </summary>
        public string GetString()
        {


            string getName = "Unknown";
            string getAddr = string.Format("0x{0:X8}", address);// sprintf("0x%08X\n", address);
            string getRWType = System.Enum.GetName(typeof(ReqType), rw).ToUpper();
            string getByteLen = byteLength.ToString();
            string getWR_Array = "Not Exist";

            if (writeData != null)
                if (writeData.Count > 0)
                    getWR_Array = "[" + Debug_Print.OnlyRawArray(writeData.ToArray()) + "]";

            // A name appears only when sender implements ICustomContent_Control and returns a
            // non-null UI item; otherwise it stays "Unknown".
            if (sender is ICustomContent_Control)
            {
                UiContentItemV6 ui = (sender as ICustomContent_Control).GetUiContentItemDelegator();
                if (ui != null)
                    getName = ui.Name;
            }
            return "[" + getName + "/Type : " + getRWType + "] > Addr : " + getAddr + ", ByteLen : " + getByteLen + ", WR-Arry : " + getWR_Array;

        }


    }



    public class RequestIntervalTimeUpdate : EventArgs
    {
        /// <summary>
        /// Holds the interval given to the constructor.
        /// </summary>
        public double ChangeIntervalTimeVal { get; set; }

        public RequestIntervalTimeUpdate(double intervalTime)
        {
            ChangeIntervalTimeVal = intervalTime;
        }


    }

    /// <summary>
    /// 확장 인포(인터페이스) 를 제어하기위해 지원가능한 컨트롤의 정보와 현재 상태를 갖는다.
    /// </summary>
    public class ExtendedInfoClass
    {
        /// <summary>
        /// All three values are set once in the constructor and have private setters.
        /// </summary>
        public System.Windows.Controls.TextBox control { get; private set; }
        public ExtendedInfoClassStatus status { get; private set; }
        public CustomProperty property { get; private set; }
        public ExtendedInfoClass(CustomProperty m, ExtendedInfoClassStatus s, System.Windows.Controls.TextBox t)
        {
            this.property = m;
            this.status = s;
            this.control = t;
        }

    }
}

namespace Main_App.Usb_Serial
{
    /// <summary>
    /// Declares no named values.
    /// </summary>
    public enum ExtendedInfoClassStatus
    {
    }
}
