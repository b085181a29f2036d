using System;
using System.Collections.Generic;
using System.Linq;
using Main_App.Enum_Define;

namespace Main_App.Enum_Define
{
    /// <summary>
    /// Steps of an auto-tuning run, as the window shows them. Idle means the status word reads 0.
    /// </summary>
    public enum AutoTuneStatusBit
    {
        Idle = 0,
        Channel_Checking,
        AutoFrequencySearch,
        Analog_Settings,
        PrepareSensing,
        Channel_Ordering_1st,
        Channel_Ordering_2nd,
        Threshold_Determination,
    }

    /// <summary>
    /// Bits of the status word read back from AUTO_TUNING_INFO.COMMAND_ADDRESS. The step bits are
    /// those of the command word the window writes (0x2 frequency, 0x4 analog, 0x8 ordering, 0x20
    /// threshold); the firmware clears them as the steps end, so 0 means finished.
    /// </summary>
    public enum AT_StatusFlag : uint
    {
        AT_STATUS_CHANNEL_CONFIG_READ = 0x01,
        AT_STATUS_FREQUENCY_SELECT = 0x02,
        AT_STATUS_GAIN_SELECT = 0x04,
        AT_STATUS_CHANNEL_ORDERING = 0x08,
        AT_STATUS_WAITING = 0x10,
        AT_STATUS_TTH = 0x20,
        /// <summary>
        /// Set with AT_STATUS_CHANNEL_ORDERING during the second ordering pass (the other axis).
        /// </summary>
        AT_STATUS_ORDER_CONFIRM = 0x40,
        AT_STATUS_ORDER_INVERT = 0x80,
        AT_STATUS_PEAK_DETECTION = 0x100,
    }

    public enum AutoTuneCommFailReason
    {
        UNKNOWN = 0,
    }
}

namespace Main_App.Local_Class
{
    public static class BitParser
    {
        /// <summary>
        /// One entry per AutoTuneStatusBit, in enum order. The two ordering passes exclude each
        /// other: ORDER_CONFIRM picks the second.
        /// </summary>
        public static Dictionary<AutoTuneStatusBit, bool> GetAutoTuneStatusBit(uint rawVal)
        {
            bool ordering = 0 != (rawVal & (uint)AT_StatusFlag.AT_STATUS_CHANNEL_ORDERING);
            bool confirm = 0 != (rawVal & (uint)AT_StatusFlag.AT_STATUS_ORDER_CONFIRM);

            Dictionary<AutoTuneStatusBit, bool> res = new Dictionary<AutoTuneStatusBit, bool>();
            res.Add(AutoTuneStatusBit.Idle, 0 == rawVal);
            res.Add(AutoTuneStatusBit.Channel_Checking, 0 != (rawVal & AT_StatusMethod.ChannelCheckingFlag));
            res.Add(AutoTuneStatusBit.AutoFrequencySearch, 0 != (rawVal & (uint)AT_StatusFlag.AT_STATUS_FREQUENCY_SELECT));
            res.Add(AutoTuneStatusBit.Analog_Settings, 0 != (rawVal & (uint)AT_StatusFlag.AT_STATUS_GAIN_SELECT));
            res.Add(AutoTuneStatusBit.PrepareSensing, 0 != (rawVal & (uint)AT_StatusFlag.AT_STATUS_WAITING));
            res.Add(AutoTuneStatusBit.Channel_Ordering_1st, ordering && !confirm);
            res.Add(AutoTuneStatusBit.Channel_Ordering_2nd, ordering && confirm);
            res.Add(AutoTuneStatusBit.Threshold_Determination, 0 != (rawVal & (uint)AT_StatusFlag.AT_STATUS_TTH));
            return res;
        }
    }

    public static class AT_StatusMethod
    {
        public static readonly uint OrderingStatusFlag = (uint)AT_StatusFlag.AT_STATUS_CHANNEL_ORDERING;
        public static readonly uint ChannelCheckingFlag = (uint)AT_StatusFlag.AT_STATUS_CHANNEL_CONFIG_READ;

        /// <summary>
        /// TitleView names the set steps, e.g. "Channel_Checking | AutoFrequencySearch"; CommonSplash
        /// gives one "... in progress." line per step. No step gives "Unknown".
        /// </summary>
        public static STATUS_TEXT_VIEW_STREAM GetCurrentStatusInfoStrings(List<AutoTuneStatusBit> flags)
        {
            STATUS_TEXT_VIEW_STREAM res = new STATUS_TEXT_VIEW_STREAM();
            if (flags == null || flags.Count == 0)
            {
                res.TitleView = "Unknown";
                res.CommonSplash = "";
                return res;
            }

            res.TitleView = string.Join(" | ", flags);
            res.CommonSplash = string.Join(Environment.NewLine,
                flags.Select(f => (f == AutoTuneStatusBit.Idle) ? f.ToString() : f.ToString() + " in progress."));
            return res;
        }
    }

    public static class AT_TimeInfoMethod
    {
        public static double MillisecondToSecond(double ms)
        {
            return ms / 1000;
        }
    }
}

namespace Main_App
{
    /// <summary>
    /// Answer to a request that could not be served, handed back through CommResponse in place of
    /// a ResultCommCompleteEventArgs.
    /// </summary>
    public class CommunicationRequestFailInformation : EventArgs
    {
        public AutoTuneCommFailReason Reason { get; set; }
    }
}
