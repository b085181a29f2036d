/*
 * Holds the fixed numbers for two EMEM controllers: operation mode codes, register word offsets,
 * the two register base addresses and the memory windows each controller serves. GetRegAddress
 * maps a window address to its controller's register block and adds the chosen offset. MsDelay
 * waits a set time while the Windows Forms message loop keeps running. The class keeps no state,
 * so its members can be called in any order.
 */
using System;
using System.Windows.Threading;


namespace Main_App
{
    public static class All_EmemRegister
    {
        /// <summary>
        /// Modes 0 to 14 have explicit codes, and the last member has no initializer, so it takes
        /// 15, one past EMEM_MODE_HALF_ODD_PROGRAM.
        /// </summary>
        public enum ALL_EMEM_MODE_Type
        {
            EMEM_MODE_READ = 0,
            EMEM_MODE_ALL_SOFT_PROGRAM = 1,
            EMEM_MODE_PROGRAM = 2,
            EMEM_MODE_ERASE = 3,
            EMEM_MODE_PAGE_BUFFER_RESET = 4,
            EMEM_MODE_PAGE_BUFFER_LOAD = 5,
            EMEM_MODE_ALL_ERASE = 6,
            EMEM_MODE_EVEN_HALF_ERASE = 7,
            EMEM_MODE_ODD_HALF_ERASE = 8,
            EMEM_MODE_ERASE_VERIFY = 9,
            EMEM_MODE_PROGRAM_VERIFY_W_TM2 = 10,
            EMEM_MODE_PROGRAM_VERIFY_W_TM6 = 11,
            EMEM_MODE_ALL_PROGRAM_MODE = 12,
            EMEM_MODE_HALF_EVEN_PROGRAM = 13,
            EMEM_MODE_HALF_ODD_PROGRAM = 14,

            /*--- EMEM_ACCESS LIBv3/4 PLUS ---*/
            EMEM_MODE___VIRTUAL___PAGE_BUFFER_READ,
            /*--- EMEM_ACCESS LIBv3/4 PLUS ---*/
        }

        /// <summary>
        /// Each value is a register index, not a byte offset: GetRegAddress multiplies it by 4, so
        /// MODE (3) lands at base plus 0x0C and TRIM (0x3F) at base plus 0xFC. Indices 0x1D to 0x3D
        /// have no names.
        /// </summary>
        public enum RegisterOffset
        {
            PROT = 0x00,
            RESET = 0x01,
            SAVE = 0x02,
            MODE = 0x03,
            TM = 0x04,
            IRQ = 0x05,
            ISTS = 0x06,

            PSTATE = 0x07,
            RSTATE = 0x08,
            WSTATE = 0x09,

            MISC = 0x0A,
            TROM = 0x0B,
            TPOR = 0x0C,
            TSR = 0x0D,
            TAA1 = 0x0E,
            TRWAIT = 0x0F,

            TCES = 0x10,
            TSP = 0x11,
            TCH = 0x12,
            TCEH = 0x13,
            TWEL = 0x14,
            TBCH = 0x15,

            TWWAIT = 0x16,
            TWS = 0x17,
            TALPGM = 0x18,
            TPGM = 0x19,
            TER = 0x1A,
            TWH = 0x1B,
            TPBR = 0x1C,

            RESERVED = 0x3E,
            TRIM = 0x3F
        }

        public const uint EMEM0_REG_BASE = 0x400D0000;
        public const uint EMEM1_REG_BASE = 0x400D1000;

        public const int EMEM_READ_TIMING_READ_VAL = 0x7F;
        public const int EMEM_READ_TIMING_WRITE_VAL = 0xFF;
        public const int EMEM_READ_TIMING_WAIT_VAL = 0xFF;

        // address for memory
        public const uint MAIN_BUFFER_EMEM0_R0 = 0x0;
        /// <summary>
        /// Each R0 and RE pair differs only in bit 28 (0x10000000), and GetRegAddress masks that
        /// bit off, so both names of a window select the same controller.
        /// </summary>
        public const uint MAIN_BUFFER_EMEM0_RE = 0x10000000;
        public const uint MAIN_BUFFER_EMEM1_R0 = 0x00010000;
        public const uint MAIN_BUFFER_EMEM1_RE = 0x10010000;

        public const uint IUM_BUFFER_EMEM0_R0 = 0x00020000;
        public const uint IUM_BUFFER_EMEM0_RE = 0x10020000;
        public const uint PAGE_BUFFER_EMEM0_R0 = 0x00030000;
        public const uint PAGE_BUFFER_EMEM0_RE = 0x10030000;
        public const uint ERASE_VERIFY_EMEM0_R0 = 0x00040000;
        public const uint ERASE_VERIFY_EMEM0_RE = 0x10040000;
        public const uint PROGRAM_VERIFY2_EMEM0_R0 = 0x00050000;
        public const uint PROGRAM_VERIFY2_EMEM0_RE = 0x10050000;
        public const uint PROGRAM_VERIFY6_EMEM0_R0 = 0x00060000;
        public const uint PROGRAM_VERIFY6_EMEM0_RE = 0x10060000;

        public const uint IUM_BUFFER_EMEM1_R0 = 0x00070000;
        public const uint IUM_BUFFER_EMEM1_RE = 0x10070000;
        public const uint PAGE_BUFFER_EMEM1_R0 = 0x00080000;
        public const uint PAGE_BUFFER_EMEM1_RE = 0x10080000;
        public const uint ERASE_VERIFY_EMEM1_R0 = 0x00090000;
        public const uint ERASE_VERIFY_EMEM1_RE = 0x10090000;
        public const uint PROGRAM_VERIFY2_EMEM1_R0 = 0x000A0000;
        public const uint PROGRAM_VERIFY2_EMEM1_RE = 0x100A0000;
        public const uint PROGRAM_VERIFY6_EMEM1_R0 = 0x000B0000;
        public const uint PROGRAM_VERIFY6_EMEM1_RE = 0x100B0000;

        public static uint GetRegAddress(uint addr, RegisterOffset offset)
        {
            // Picks the controller by the low 20 bits of the address, so the 0x10000000 bit never
            // changes the choice. Below 0x10000 is EMEM0 main and below 0x20000 is EMEM1 main.
            // Below 0x70000 is EMEM0, which covers its buffers at 0x20000 through 0x6FFFF.
            // Anything higher goes to EMEM1.
            uint addBase = (addr & 0xFFFFF) < 0x00010000 ? EMEM0_REG_BASE :
                           (addr & 0xFFFFF) < 0x00020000 ? EMEM1_REG_BASE :
                           (addr & 0xFFFFF) < 0x00070000 ? EMEM0_REG_BASE :
                           EMEM1_REG_BASE;

            // Example: MODE on 0x10080000 masks to 0x80000, which is at least 0x70000, so EMEM1 is
            // chosen and the result is 0x400D1000 + 3 * 4 = 0x400D100C. Only the low 20 bits are
            // tested, so 0x00100000 masks to 0 and selects EMEM0.
            return addBase + ((uint)offset * 4);
        }

        public const uint MAIN_BUFFER_LENGTH = 0x00010000;
        /// <summary>
        /// Covers both main windows, 0x0 to 0x1FFFF, and 128-byte pages times 1024 pages also gives
        /// 0x20000, equal to this total.
        /// </summary>
        public const uint MAIN_BUFFER_TOTAL = MAIN_BUFFER_LENGTH * 2;
        public const uint PAGE_BUFFER_LENGTH = 128;
        public const uint PAGE_NUM_TOTAL = 1024;

        /// <summary>
        /// Loops until the clock passes the end time, calling DoEvents on each pass so window
        /// messages are still handled, and returns the time at exit. A delay of 0 still runs the
        /// loop once because the test is &gt;=, while a negative delay skips it. Other UI event
        /// handlers can run during the wait.
        /// </summary>
        public static DateTime MsDelay(int delayTimeInMs)
        {
            DateTime startTime = DateTime.Now;
            TimeSpan delayTime = new TimeSpan(0, 0, 0, 0, delayTimeInMs);
            DateTime endTime = startTime.Add(delayTime);
            while (endTime >= startTime)
            {
                System.Windows.Forms.Application.DoEvents();
                startTime = DateTime.Now;
            }
            return DateTime.Now;
        }
    }
}
