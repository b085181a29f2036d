/*
 * Drives a beep device through Win32 calls: it makes sure the ClassicBeeper DOS name exists, opens
 * \\.\ClassicBeeper, and sends on, off and play requests with DeviceIoControl. The open handle
 * lives in hIoCtrl and is shared by all request methods, and each of them opens it on demand
 * through HandleMake while it is null. Reinit has to run first, since it creates the CtrlResult
 * object every method writes its outcome to; it then opens the device and sends the on request.
 * BeepPlayModify plays through the checked path, while BeepForcePlay always reopens the device and
 * ignores the request results.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Microsoft.Win32.SafeHandles;
using System.Management;

namespace Main_App
{
    public class IOControl_Buzzer
    {
        /// <summary>
        /// Null means never opened or the last open failed; that is what sends the request methods
        /// back to HandleMake.
        /// </summary>
        SafeFileHandle hIoCtrl;
        /// <summary>
        /// Overwritten by every play, in both BeepPlay and BeepForcePlay, together with the
        /// unmanaged copy below.
        /// </summary>
        BuzzParam BuzzSetParam;
        IntPtr BuzzSetParam_ptr;
        /// <summary>
        /// Tests only for null; every failed open sets hIoCtrl back to null, so a non-null handle
        /// is one whose open succeeded.
        /// </summary>
        public bool HandleValid
        {
            get
            {
                if (hIoCtrl != null)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// HandleMake, BeepOn, BeepOff, BeepPlay and BeepForcePlay write to this without a null
        /// check, so it must be set first, which Reinit does.
        /// </summary>
        public BeepCtrlResult CtrlResult { get; set; }

        #region --- DLL Import ---
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern int GetPrivateProfileInt(string lpApplicationName, string lpKeyName, int nDefault, string lpFileName);

        /// <summary>
        /// The returned SafeFileHandle has IsInvalid set when the open fails; callers test that
        /// rather than a raw handle value.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern SafeFileHandle CreateFile
        (
            string lpFileName,
            uint dwDesiredAccess,
            uint dwShareMode,
            IntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile
        );

        // destination file open true(valid handle)-> ioctl transmision
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern int DeviceIoControl
        (
            SafeFileHandle hDevice,
            uint IoControlCode,
            IntPtr lpInBuffer,
            uint InBufferSize,
            IntPtr lpOutBuffer,
            uint nOutBufferSize,
            ref uint lpBytesReturned,
            IntPtr lpOverlapped
        );

        /// <summary>
        /// Returns zero when the name is not defined, which is the existence test used before
        /// opening the device.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        static extern uint QueryDosDevice
        (
            [In] string lpDeviceName,
            [Out] StringBuilder lpTargetPath,
            [In] int ucchMax
        );

        /// <summary>
        /// Adds a DOS name for a device path; called here only when QueryDosDevice finds no
        /// ClassicBeeper name.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern bool DefineDosDevice(uint dwFlags, string lpDeviceName, string lpTargetPath);
        #endregion

        #region - {{ Debug Message }} -
        /// <summary>
        /// As a constant false, it makes DEBUG_MSG_OUT write nothing; setting it true sends the
        /// trace to the console. BeepForcePlay calls Console.WriteLine directly and prints either
        /// way.
        /// </summary>
        const bool BUZZ_DEBUG_MSG = false;
        void DEBUG_MSG_OUT(string BuzzMsg)
        {
            if (BUZZ_DEBUG_MSG == true)
            {
                Console.WriteLine(BuzzMsg);
            }
        }
        #endregion
        public IOControl_Buzzer()
        {
        }

        #region -{{ I/O Control }}-
        /// <summary>
        /// Replaces CtrlResult with a new object, so earlier outcomes are lost, then opens the
        /// device and sends the on request. The return value reflects only the open; a failed on
        /// request is seen only in CtrlResult.BeepOn. A successful one lets later BeepPlay calls
        /// skip their own on request.
        /// </summary>
        public bool Reinit()
        {
            CtrlResult = new BeepCtrlResult();
            if (this.HandleMake() == true)
            {
                this.BeepOn();
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Packs a Windows I/O control code: device type from bit 16, access in bits 14-15,
        /// function in bits 2-13, method in bits 0-1. For example, CTL_CODE(1, 2304, 0, 0) is
        /// 0x10000 | (2304 &lt;&lt; 2 = 0x2400) = 0x12400.
        /// </summary>
        public static int CTL_CODE(int DeviceType, int Function, int Method, int Access)
        {
            return ((DeviceType << 16) | (Access << 14) | (Function << 2) | Method);
        }

        /// <summary>
        /// Makes sure the DOS name exists, then replaces hIoCtrl with a newly opened handle.
        /// InitType becomes Normal when the name already existed and DOS when it had to be defined,
        /// and IS_FAIL overrides either when the open fails; then hIoCtrl becomes null and false is
        /// returned.
        /// </summary>
        public bool HandleMake()
        {
            string FilePath = @"\\.\ClassicBeeper";     //spec deviation path | for Windows 8 Environment
            StringBuilder sb = new StringBuilder(128);
            // A nonzero result means the name already maps to a device, so nothing needs defining.
            if (QueryDosDevice("ClassicBeeper", sb, sb.Capacity + 1) != 0)
            {
                CtrlResult.InitType = Device_IO_InitType.Normal;
            }
            else
            {
                CtrlResult.InitType = Device_IO_InitType.DOS;
                sb = new StringBuilder(@"\Device\ClassicBeeper");
                // Maps the ClassicBeeper name to the kernel device path so the open below can
                // resolve; its result is not checked, so a failed define shows up only as a failed
                // open.
                DefineDosDevice(1, "ClassicBeeper", sb.ToString());
            }
            // Closes the previous handle before it is replaced, so repeated opens do not leave
            // handles behind.
            if (hIoCtrl != null)
                hIoCtrl.Close();
            hIoCtrl = CreateFile
            (
                FilePath,
                0xC0000000,                 // GENERIC_READ | GENERIC_WRITE
                0,
                IntPtr.Zero,
                3,                          // OPEN_EXISTING
                0,
                IntPtr.Zero
            );

            DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            DEBUG_MSG_OUT("");
            DEBUG_MSG_OUT(" >> [ Buzzer Handle Make ]");
            // A failed open is judged by IsInvalid; the handle is then dropped to null, so
            // HandleValid turns false and the next request opens again.
            if (hIoCtrl.IsInvalid == true)
            {
                if (hIoCtrl == null)
                {
                    DEBUG_MSG_OUT("\t\t (FAIL)Handle is NULL");
                }
                else
                {
                    DEBUG_MSG_OUT("\t\t (FAIL)Handle is Exist");
                }
                {
                    DEBUG_MSG_OUT("\t\t (FAIL)Handle is Invalid = [" + hIoCtrl.IsInvalid.ToString() + "]");
                }
                DEBUG_MSG_OUT("");
                DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
                hIoCtrl = null;
                CtrlResult.InitType = Device_IO_InitType.IS_FAIL;
                return false;
            }
            else
            {
                DEBUG_MSG_OUT("\t\t Handle is Invalid = [" + hIoCtrl.IsInvalid.ToString() + "]");
                DEBUG_MSG_OUT("");
                DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
                return true;
            }
        }

        /// <summary>
        /// Sends the on request with no input or output buffer, opening the device first when no
        /// handle is held. A nonzero DeviceIoControl result counts as success, recorded both in the
        /// return value and in CtrlResult.BeepOn.
        /// </summary>
        public bool BeepOn()
        {
            // Evaluates to 0x12400.
            uint BuzzOnCode = (uint)CTL_CODE(1, 2304, 0, 0);     // beep device / on / buffered / any access
            DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            DEBUG_MSG_OUT("");
            DEBUG_MSG_OUT(" >> [ Buzzer ON ]");

            if (hIoCtrl == null)
            {
                if (this.HandleMake() == false)
                {
                    DEBUG_MSG_OUT("\t\t ***** Handle Make Fail");
                    DEBUG_MSG_OUT("");
                    DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
                    CtrlResult.BeepOn = BeepResult.FAIL;
                    return false;
                }
            }
            if (hIoCtrl != null)
            {
                uint BufferLength = 0;
                int re = DeviceIoControl(hIoCtrl, BuzzOnCode, IntPtr.Zero, 0, IntPtr.Zero, 0, ref BufferLength, IntPtr.Zero);
                if (re != 0)
                {
                    DEBUG_MSG_OUT("\t\t ***** Buzzer On Return Value (" + re.ToString() + ")");
                    DEBUG_MSG_OUT("");
                    DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
                    CtrlResult.BeepOn = BeepResult.SUCCESS;
                    return true;
                }
                else
                {
                    DEBUG_MSG_OUT("\t\t ***** Buzzer On Return Value (" + re.ToString() + ")");
                    DEBUG_MSG_OUT("");
                    DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
                    CtrlResult.BeepOn = BeepResult.FAIL;
                    return false;
                }
            }
            else
            {
                DEBUG_MSG_OUT("\t\t ***** Handle Valid But Handle is NULL");
                DEBUG_MSG_OUT("");
                DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
                CtrlResult.BeepOn = BeepResult.FAIL;
                return false;
            }
        }

        /// <summary>
        /// Works like BeepOn with function 2305 (code 0x12404), records its outcome in
        /// CtrlResult.BeepOff and writes no debug trace.
        /// </summary>
        private bool BeepOff()
        {
            uint BuzzOffCode = (uint)CTL_CODE(1, 2305, 0, 0);    // beep device / off / buffered / any access
            // File Loading
            if (hIoCtrl == null)
            {
                if (this.HandleMake() == false)
                {
                    CtrlResult.BeepOff = BeepResult.FAIL;
                    return false;
                }
            }

            if (hIoCtrl != null)
            {
                uint BufferLength = 0;
                if (DeviceIoControl(hIoCtrl, BuzzOffCode, IntPtr.Zero, 0, IntPtr.Zero, 0, ref BufferLength, IntPtr.Zero) != 0)
                {
                    CtrlResult.BeepOff = BeepResult.SUCCESS;
                    return true;
                }
                else
                {
                    CtrlResult.BeepOff = BeepResult.FAIL;
                    return false;
                }
            }
            else
            {
                CtrlResult.BeepOff = BeepResult.FAIL;
                return false;
            }
        }

        /// <summary>
        /// Sends one tone: opens the device when needed, sends the on request first unless
        /// CtrlResult.BeepOn already shows SUCCESS, then passes frequency and duration to the
        /// driver in a BuzzParam buffer.
        /// </summary>
        private bool BeepPlay(int freq, int duration)
        {
            try
            {
                uint BuzzStartCode = (uint)CTL_CODE(1, 2303, 0, 0);   // beep device / play / buffered / any access

                // File Loading
                if (hIoCtrl == null)
                {
                    if (this.HandleMake() == false)
                    {
                        DEBUG_MSG_OUT("\t *** (Play)Buzzer File Open Fail");
                        CtrlResult.BeepPlay = BeepResult.FAIL;
                        return false;
                    }
                }

                // File can be used under determinting situation & context  | Use Valid
                if (hIoCtrl != null)
                {
                    // After a successful on from Reinit or BeepOn, plays send only the play
                    // request; after a failed one, each play retries it.
                    if (CtrlResult.BeepOn != BeepResult.SUCCESS)
                    {
                        if (BeepOn() == false)
                        {
                            DEBUG_MSG_OUT("\t *** (Play)Buzzer On Fail");
                            CtrlResult.BeepPlay = BeepResult.FAIL;
                            return false;
                        }
                    }
                    BuzzSetParam = new BuzzParam();
                    BuzzSetParam.Frequency = freq;                              // initiate \\ *** It's Variable ***
                    BuzzSetParam.Duration = duration;                           // initiate \\ *** It's Variable ***
                    // A new unmanaged buffer is taken on every play and is freed after the
                    // request; the field keeps only the latest pointer.
                    BuzzSetParam_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BuzzParam))); // Distrubute
                    Marshal.StructureToPtr(BuzzSetParam, BuzzSetParam_ptr, true);               // Change to ptr

                    uint BufferLength = 0;
                    // Code 0x123FC, from function 2303. The input is Marshal.SizeOf(BuzzParam), 8
                    // bytes for two sequential ints, and no output buffer is expected.
                    int re = DeviceIoControl(hIoCtrl, BuzzStartCode, BuzzSetParam_ptr, (uint)Marshal.SizeOf(typeof(BuzzParam)), IntPtr.Zero, 0, ref BufferLength, IntPtr.Zero);
                    // Freeing right after the call is possible because no OVERLAPPED is passed, so
                    // DeviceIoControl has finished with the buffer when it returns.
                    Marshal.FreeHGlobal(BuzzSetParam_ptr);
                    DEBUG_MSG_OUT("\t ***** Buzzer Play Return Value (" + re.ToString() + ")");
                    if (re != 0)
                    {
                        CtrlResult.BeepPlay = BeepResult.SUCCESS;
                        return true;
                    }
                    else
                    {
                        CtrlResult.BeepPlay = BeepResult.FAIL;
                        return false;
                    }
                }
                else
                {
                    DEBUG_MSG_OUT("\t *** (Play)Buzzer File is NULL");
                    CtrlResult.BeepPlay = BeepResult.FAIL;
                    return false;
                }
            }
            catch (Exception)
            {
                DEBUG_MSG_OUT("\t ***** Buzzer Play Catched Unknown Case");
                CtrlResult.BeepPlay = BeepResult.FAIL;
                return false;
            }
        }

        /// <summary>
        /// Public entry for a checked play; it only wraps BeepPlay in trace lines, so the result
        /// and CtrlResult.BeepPlay both come from BeepPlay.
        /// </summary>
        public bool BeepPlayModify(int freq, int duration)
        {
            DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            DEBUG_MSG_OUT("");
            DEBUG_MSG_OUT(" >> [ Beep Play ] << Freq : [" + freq.ToString() + "]Hz  /  Duration : [" + duration.ToString() + "]");
            bool Re = BeepPlay(freq, duration);
            DEBUG_MSG_OUT("");
            DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            return Re;
        }

        /// <summary>
        /// Opens the device again and sends the on and play requests without checking their
        /// results. It returns false only when the device does not open. The old handle is closed
        /// before the reopen, and CtrlResult must already exist.
        /// </summary>
        public bool BeepForcePlay(int freq, int duration)
        {
            DEBUG_MSG_OUT("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            DEBUG_MSG_OUT("");
            DEBUG_MSG_OUT(" >> [ Force Play ] << Freq : [" + freq.ToString() + "]Hz  /  Duration : [" + duration.ToString() + "]");
            try
            {
                uint BuzzOnCode = (uint)CTL_CODE(1, 2304, 0, 0);      // beep device / on / buffered / any access
                uint BuzzStartCode = (uint)CTL_CODE(1, 2303, 0, 0);   // beep device / play / buffered / any access

                string FilePath = @"\\.\ClassicBeeper";     //spec deviation path
                StringBuilder sb = new StringBuilder(128);
                // The branches here match HandleMake: the DOS name is defined only when it does
                // not exist yet, and InitType is set to Normal when it does.
                if (QueryDosDevice("ClassicBeeper", sb, sb.Capacity + 1) != 0)
                {
                    CtrlResult.InitType = Device_IO_InitType.Normal;
                }
                else
                {
                    CtrlResult.InitType = Device_IO_InitType.DOS;
                    sb = new StringBuilder(@"\Device\ClassicBeeper");
                    DefineDosDevice(1, "ClassicBeeper", sb.ToString());
                }

                if (hIoCtrl != null)
                    hIoCtrl.Close();
                hIoCtrl = CreateFile
                (
                    FilePath,
                    0xC0000000,                 // GENERIC_READ | GENERIC_WRITE
                    0,
                    IntPtr.Zero,
                    3,                          // OPEN_EXISTING
                    0,
                    IntPtr.Zero
                );
                // These messages print on every call, because they use Console directly rather
                // than DEBUG_MSG_OUT.
                if (hIoCtrl == null)
                {
                    Console.WriteLine("\t\t *** Created Handle is NULL");
                }
                else
                {
                    Console.WriteLine("\t\t *** Created Handle is Exist");
                }
                Console.WriteLine("\t\t *** Handle is Invalid State = [" + hIoCtrl.IsInvalid.ToString() + "]");
                // As in HandleMake, a handle that did not open is dropped, so the next beep opens
                // the device again, and nothing is played.
                if (hIoCtrl.IsInvalid)
                {
                    hIoCtrl = null;
                    CtrlResult.InitType = Device_IO_InitType.IS_FAIL;
                    return false;
                }
                Console.WriteLine("\t\t *** Handle Make Pass");
                if (hIoCtrl != null)
                {
                    uint BufferLength = 0;
                    // The on result is ignored and CtrlResult.BeepOn is left as it was, so a later
                    // BeepPlay still decides by what the last BeepOn recorded.
                    DeviceIoControl(hIoCtrl, BuzzOnCode, IntPtr.Zero, 0, IntPtr.Zero, 0, ref BufferLength, IntPtr.Zero);
                    Console.WriteLine("\t\t *** Buzzer On Pass");
                    BuzzSetParam = new BuzzParam();
                    BuzzSetParam.Frequency = freq;                  // initiate \\ *** It's Variable ***
                    BuzzSetParam.Duration = duration;               // initiate \\ *** It's Variable ***
                    BuzzSetParam_ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(BuzzParam))); // Distrubute
                    Marshal.StructureToPtr(BuzzSetParam, BuzzSetParam_ptr, true);               // Change to ptr

                    uint BufferLength2 = 0;
                    // The play result is ignored as well; CtrlResult.BeepPlay is not touched.
                    DeviceIoControl(hIoCtrl, BuzzStartCode, BuzzSetParam_ptr, (uint)Marshal.SizeOf(typeof(BuzzParam)), IntPtr.Zero, 0, ref BufferLength2, IntPtr.Zero);
                    Marshal.FreeHGlobal(BuzzSetParam_ptr);
                    Console.WriteLine("\t\t *** Buzzer Play Pass");
                }
            }
            catch (Exception)
            {
                // Any exception, including one from a null CtrlResult, is only printed, and the
                // method still returns true.
                Console.WriteLine(">>>>> Invalid Situation Catch <<<<<");
            }
            Console.WriteLine("");
            Console.WriteLine("'''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''''");
            return true;
        }

        #endregion
    }

    /// <summary>
    /// BEEP_SET_PARAMETERS of the beep driver: the tone in Hz and its length in ms.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BuzzParam
    {
        public int Frequency;
        public int Duration;
    }

    /// <summary>
    /// FAIL is the zero value, so a BeepOn that was never set makes BeepPlay send an on request
    /// first.
    /// </summary>
    public enum BeepResult
    {
        FAIL,
        SUCCESS,
    }

    /// <summary>
    /// How HandleMake reached the beeper: by its existing DOS name, after defining that name, or
    /// not at all.
    /// </summary>
    public enum Device_IO_InitType
    {
        /// <summary>
        /// Also the zero value, so a new BeepCtrlResult reads Normal until an open sets InitType.
        /// </summary>
        Normal,
        DOS,
        IS_FAIL,
    }

    /// <summary>
    /// The outcome of the last open, on, off and play request; a new one holds FAIL for each.
    /// </summary>
    public class BeepCtrlResult
    {
        public Device_IO_InitType InitType { get; set; }
        public BeepResult BeepOn { get; set; }
        public BeepResult BeepOff { get; set; }
        public BeepResult BeepPlay { get; set; }
    }
}
