/*
 * Reads PanelResultBit flags from a test status value and maps error bits to display colours.
 * PANEL_TEST_STATUS tests one bit of a byte or 32-bit word, builds a single-bit mask, and gives
 * each error bit a WPF colour and a ColorPicker value. PanelTestStatus wraps a raw status word,
 * passes bit queries to PANEL_TEST_STATUS, and judges success from the low 16 bits.
 */
using System;
using System.Linq;

namespace Main_App
{
    /// <summary>
    /// 각 테스트별 Panel Test Result 값의 Bit에 대한 특화된 정보
    /// </summary>
    public static class PANEL_TEST_STATUS  // for PanelTestResultFlag
    {
        /// <summary>
        /// The enum value is the bit index. The byte is promoted to int, so an index of 8 or more
        /// always gives false.
        /// </summary>
        public static bool ValueToBitSetStatus(byte src, PanelResultBit bit)
        {
            return (src & (1 << (int)bit)) != 0 ? true : false;
        }

        /// <summary>
        /// Writes the word, the mask and the masked value to the console before returning; the
        /// returned result matches the logged one.
        /// </summary>
        public static bool ValueToBitSetStatus(UInt32 src, PanelResultBit bit)
        {
            UInt32 shiftValue = (UInt32)(1 << (int)bit);
            UInt32 andValue = (UInt32)(src & shiftValue);
            bool and = (src & (UInt32)(1 << (int)bit)) != 0 ? true : false;

            Console.WriteLine("PanelTest Result Data is [" + string.Format("0x{0:X8}", src) + "]");
            Console.WriteLine("\t\t ShiftValue : [" + string.Format("0x{0:X8}", shiftValue) + "]");
            Console.WriteLine("\t\t And Value : [" + string.Format("0x{0:X8}", andValue) + "]");
            Console.WriteLine("\t\t RealResult : [" + and.ToString() + "]");
            return (src & (UInt32)(1 << (int)bit)) != 0 ? true : false;
        }

        /// <summary>
        /// The mask is an int, so an index of 31 gives a negative value.
        /// </summary>
        public static int getResultBit(PanelResultBit bit)
        {
            return 0x01 << (int)bit;
        }

        /// <summary>
        /// The initial black is always replaced; bits not listed get Gray.
        /// </summary>
        public static System.Windows.Media.Color getResultColor(PanelResultBit bit)
        {
            System.Windows.Media.Color targetColor = System.Windows.Media.Color.FromRgb(0, 0, 0);
            switch (bit)
            {
                case PanelResultBit.ERR_OPEN:
                    targetColor = System.Windows.Media.Colors.CadetBlue;
                    break;
                case PanelResultBit.ERR_SHORT:
                    targetColor = System.Windows.Media.Colors.HotPink;
                    break;
                case PanelResultBit.ERR_OFFSET:
                    targetColor = System.Windows.Media.Colors.Coral;
                    break;
                case PanelResultBit.ERR_RESISTANCE:
                    targetColor = System.Windows.Media.Colors.Yellow;
                    break;
                case PanelResultBit.ERR_JITTER:
                    targetColor = System.Windows.Media.Colors.LimeGreen;
                    break;
                case PanelResultBit.ERR_CONFIG:
                    targetColor = System.Windows.Media.Colors.Brown;
                    break;
                default:
                    targetColor = System.Windows.Media.Colors.Gray;
                    break;
            }
            return targetColor;
        }

        /// <summary>
        /// Bits not listed keep Black, the same value as ERR_CONFIG.
        /// </summary>
        public static Main_App.ColorPicker getResultDimmColor(PanelResultBit bit)
        {
            Main_App.ColorPicker dimmColor = ColorPicker.Black;
            switch (bit)
            {
                case PanelResultBit.ERR_OPEN:
                    dimmColor = ColorPicker.Green;
                    break;
                case PanelResultBit.ERR_SHORT:
                    dimmColor = ColorPicker.Blue;
                    break;
                case PanelResultBit.ERR_OFFSET:
                    dimmColor = ColorPicker.Yellow;
                    break;
                case PanelResultBit.ERR_RESISTANCE:
                    dimmColor = ColorPicker.Purple;
                    break;
                case PanelResultBit.ERR_JITTER:
                    dimmColor = ColorPicker.Skyblue;
                    break;
                case PanelResultBit.ERR_CONFIG:
                    dimmColor = ColorPicker.Black;
                    break;
                default:
                    break;
            }
            return dimmColor;
        }
    }

    /// <summary>
    /// .4DPM Test에 대한 Result Value Class
    /// </summary>
    public class PanelTestStatus
    {
        /// <summary>
        /// Only the constructors set this word.
        /// </summary>
        public UInt32 StatusRaw { get; private set; }

        public PanelTestStatus()
        {
            this.StatusRaw = 0;
        }

        public PanelTestStatus(UInt32 SrcWord)
        {
            this.StatusRaw = SrcWord;
        }

        public bool getSetState(PanelResultBit chkBit)
        {
            return PANEL_TEST_STATUS.ValueToBitSetStatus(this.StatusRaw, chkBit);
        }

        public bool getIsSuccess()
        {
            System.Collections.Generic.IEnumerable<PanelResultBit> objs =
                Enum.GetValues(typeof(PanelResultBit)).Cast<PanelResultBit>();

            // Bits 16 through 30 are set here and bit 31 is added with an unsigned shift, giving
            // 0xFFFF0000; its complement 0x0000FFFF means success requires all of bits 0 to 15 to
            // be clear. For example 0x00010000 passes and 0x00000004 fails.
            UInt32 targetBitValue = 0x00000000;
            for (int i = 16; i <= 30; i++)
            {
                targetBitValue |= (UInt32)(0x01 << i);
            }
            targetBitValue |= (UInt32)(0x01u << 31);

            UInt32 succCompareBit = ~(targetBitValue);

            return ((this.StatusRaw & succCompareBit) == 0) ? true
                                                            : false;
        }
    }
}
