/*
 * Defines the panel test vocabulary: test types, view choices, result bit positions, setup keys,
 * and the steps of a result view. PanelTest_Config_Type holds a test's settings, line ranges,
 * sensing counts and error ranges. It also holds the device addresses of its frame, signal,
 * reference, jitter, offset and result buffers. Most of these enums carry [System.Serializable],
 * so they can be serialized along with the objects that hold them.
 */
using System.Windows;

namespace Main_App
{
    [System.Serializable]
    public enum PanelTestType
    {
        Reference_Gathering = 0,
        MassProduct_Test,
        PanelLoader,
    }

    [System.Serializable]
    public enum PanelGatheringDataViewType
    {
        ReferenceData = 0,
        ResultNode
    }

    /// <summary>
    /// Values are bit positions, not masks: ERR_SHORT = 1 stands for the mask 1 &lt;&lt; 1 = 2.
    /// WORK_DONE = 31 is the top bit of a 32-bit word. Positions 9 to 15 have no name, and
    /// OPR_CHK_START and OPR_CHK_END mark bits 16 and 30 as the ends of a range.
    /// </summary>
    [System.Serializable]
    public enum PanelResultBit
    {
        ERR_OPEN = 0,
        ERR_SHORT,
        ERR_OFFSET,
        ERR_RESISTANCE,
        ERR_JITTER,
        ERR_CONFIG,
        ERR_MAX_CNT,
        ERR_SHORT2,
        ERR_FULLRANGE,
        OPR_CHK_START = 16,
        OPR_CHK_END = 30,
        WORK_DONE = 31
    }

    [System.Serializable]
    public enum PanelSetKey
    {
        PropSet = 0,
        ReferenceInsert
    }

    /// <summary>
    /// Lists the same two choices as PanelSetKey under other names, also starting at 0.
    /// </summary>
    public enum PanelSetOp
    {
        PARAM_SET = 0,
        REF_INSERT
    }

    public enum ResultViewStep
    {
        INIT = 0,
        TESTING,
        COMPLETE
    }

    /// <summary>
    /// Addresses are uint, while counts, gains and error ranges are int. The struct only stores
    /// values and checks none of the start and end pairs.
    /// </summary>
    public struct PanelTest_Config_Type
    {
        public int DelayOffset;
        public int Driving_Frequency;
        public int Pre_Amp_CF;
        public int First_Gain;
        public int Second_Gain;
        public int Driving_Vcm_Mode;
        public int Sensing_Vcm_Mode;
        public int Start_Driving_Half_0;
        public int End_Driving_Half_0;
        public int Start_Driving_Half_1;
        public int End_Driving_Half_1;
        public int Start_Sensing_Half_0;
        public int End_Sensing_Half_0;
        public int Start_Sensing_Half_1;
        public int End_Sensing_Half_1;
        public int Driving_Num;
        public int Sensing_Num;
        public uint Addr_Base_Frame16;
        public uint Addr_Base_tmp16;
        public uint Addr_Base_tmp32;
        public uint Addr_Base_Signal16;
        public uint Addr_Base_Reference16;
        public uint Addr_Base_JitterMin16;
        public uint Addr_Base_JitterMax16;
        public uint Addr_Base_Range16;
        public uint Addr_Base_Result8;
        /// <summary>
        /// A uint, so it holds every PanelResultBit position up to 31.
        /// </summary>
        public uint Result;
        public uint ResultNearFar;
        public int Sensing_Count_Signal;
        public int Sensing_Count_Jitter;
        public int Tx_Line_Near;
        public int Tx_Line_Far;
        public int Err_Range_Of_OpenShort;
        public int Err_Range_Of_Offset;
        public int Err_Range_Of_Jitter;
        public int Err_Range_Of_Resistance;
        public uint Addr_Base_Offset16;
        public int AdvancedShortDetection;
        public int GndShortSelfDetection;
        public int AdvancedShortDetectionThreshold;
        public uint Addr_Base_Self16;
        public uint Addr_Base_Result16;
        public uint Addr_Base_FullRange16;
    }
}
