/*
 * Keeps one INI profile per device in a folder, using the kernel32 private-profile calls to
 * create, read, validate and update those files. The constructor fixes the two folder paths and
 * creates both folders. DevPropFileValidCheck deletes profiles that do not parse. The lookup
 * methods scan the folder, turn each profile-extension file into a DevInfoProfile through
 * getProfileInfo, and match it by device port or collect its index. getProfileInfo can write
 * default values back into the file it reads, so even a lookup may change files on disk.
 * NewGenFile writes a full profile only when none exists under that name, and FileUpdate rewrites
 * just the daemon-setting section of an existing one.
 */
using static Main_App.Management_HID;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// Wraps a single device-profile folder; each method reopens the folder through a new
    /// DirectoryInfo, so no file list is cached between calls and files added or removed on disk
    /// are seen at once.
    /// </summary>
    public class DaemonDevInfoFileManagement
    {
        /********************************************************/
        /* WIN API Function - WritePrivateProfileString         */
        /********************************************************/
        /// <summary>
        ///  創建或覆蓋指定INI檔案的設定,如果不存在則創建
        /// </summary> 
        /// <param name="section">
        /// Ini區塊名稱(如[OS])
        /// </param>
        /// <param name="key">
        /// Ini區塊下的參數名稱
        /// </param>
        /// <param name="val">
        /// </param>
        /// <param name="filePath">
        /// Ini檔案名稱與完整路徑如:
        /// "./Windows.ini"
        /// "C:\\WINDOWS\\system32\\oobe\\Windows.ini"
        ///</param>
        /// <returns>
        /// INI IO操作結果,正數值代表成功各值代表的意義由MS另定義
        /// </returns>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,
            string key, string val, string filePath);
        /********************************************************/
        /* WIN API Function - GetPrivateProfileString           */
        /********************************************************/
        /// <summary>
        /// 讀取Ini檔案中參數與字串的設定,當檔案或指定參數不存在時,將回遞預設值
        /// </summary>
        /// <param name="section">
        /// Ini區塊名稱(如[OS])
        /// </param>
        /// <param name="key">
        /// Ini區塊下的參數名稱
        /// </param> 
        /// <param name="def">
        /// 當檔案或指定參數不存在時,將回遞預設值
        /// </param>
        /// <param name="retVal">
        /// 設定值
        /// </param> 
        /// <param name="size">
        /// 設定值的最長長度
        /// </param> 
        /// <param name="filePath">
        /// Ini檔案名稱與完整路徑如:
        /// "./Windows.ini"
        /// "C:\\WINDOWS\\system32\\oobe\\Windows.ini"
        ///</param>
        /// <returns>
        /// INI IO操作結果,正數值代表成功各值代表的意義由MS另定義
        /// </returns>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,
                     string key, string def, StringBuilder retVal,
                int size, string filePath);




        //==================================================================
        // User Account
        //==================================================================
        public UserAccount UserAcc { get; private set; }

        // dev info file management
        protected string DaemonStd_FolderPath = DaemonFileDef.SUB_PROPERTIES_PATH;
        /// <summary>
        /// Folder that the scanning, cleaning and reading methods work on. The constructor sets it
        /// to DaemonFileDef.DEPTH_DEV_INFO_PATH, the same root NewGenFile and FileUpdate use to
        /// build their file paths, so writes and scans meet in one folder as long as the field
        /// keeps that value.
        /// </summary>
        protected string DaemonDevPropFolderPath = DaemonFileDef.DEPTH_DEV_INFO_PATH;

        // profile default value
        protected readonly string ProfileDefaultValue = "(NONE)";
        /// <summary>
        /// Default returned for a missing generation-type key. getProfileInfo treats a stored value
        /// equal to it, in any letter case, as a cue to rewrite the generation type and screen
        /// geometry. The writers also store it when hex formatting throws.
        /// </summary>
        protected readonly string ProfileDefaultHexValue = "0x0000";

        // data parser
        DataParserClass DataParser = new DataParserClass();

        //==================================================================
        // 建構子
        //==================================================================
        public DaemonDevInfoFileManagement(UserAccount acc)
        {
            // The account is kept as given; none of the file methods here read it.
            UserAcc = acc;
            DaemonStd_FolderPath = "";
            DaemonDevPropFolderPath = "";

            // The paths must be set before FolderInit, which creates the directories they name.
            DaemonStd_FolderPath = DaemonFileDef.SUB_PROPERTIES_PATH;
            DaemonDevPropFolderPath = DaemonFileDef.DEPTH_DEV_INFO_PATH;

            // Runs last so both folders exist before any scan, read or write on this instance.
            FolderInit();
        }

        /// <summary>
        /// Creates each folder only if it is missing; DirectoryInfo.Create also builds any missing
        /// parent folders, so a deep configured path works on a fresh machine.
        /// </summary>
        private void FolderInit()
        {
            DirectoryInfo di = new DirectoryInfo(DaemonStd_FolderPath);
            if (!di.Exists)
            {
                di.Create();
            }

            DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
            if (!tempDi.Exists)
            {
                tempDi.Create();
            }
        }

        /// <summary>
        /// Prunes the profile folder: each file with the profile extension that fails
        /// DevInfoProfileValueCheck is deleted, while files with other extensions are left alone.
        /// For example, a profile with no device-index key reads back "(NONE)", fails the base-10
        /// parse, and is removed.
        /// </summary>
        public void DevPropFileValidCheck()
        {
            DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
            if (!tempDi.Exists)
            {
                tempDi.Create();
            }

            foreach (FileInfo fi in tempDi.GetFiles())
            {
                // Extensions are lower-cased on both sides, so a file whose extension differs only
                // in letter case still counts as a profile.
                if (fi.Extension.ToLower().CompareTo(DaemonDevInfoFileDef.FILE_EXTENSION.ToLower()) == 0)
                {
                    if (!DevInfoProfileValueCheck(fi.FullName))
                    {
                        // Deletion is permanent and happens during the enumeration; GetFiles
                        // returns an array snapshot, so removing entries does not disturb the
                        // loop.
                        fi.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Finds the stored profile for a connected device by comparing the port string that
        /// DaemonUtility.getDevPortValue derives from the device path with each file's stored port.
        /// The first match in GetFiles order wins, so duplicate ports resolve to whichever file the
        /// file system lists first. A missing folder (which is then created), no match, or any
        /// exception all return a fresh DevInfoProfile.
        /// </summary>
        public DevInfoProfile getDevPropFileExist(USBDeviceInfo currInfo)
        {
            try
            {
                DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
                if (tempDi.Exists)
                {
                    foreach (FileInfo fi in tempDi.GetFiles())
                    {
                        if (fi.Extension.ToLower().CompareTo(DaemonDevInfoFileDef.FILE_EXTENSION.ToLower()) == 0)
                        {
                            DevInfoProfile tempProf = new DevInfoProfile();
                            try
                            {
                                // getProfileInfo may write default keys back into this file while
                                // it reads, so a lookup can change profiles on disk.
                                tempProf = getProfileInfo(fi.FullName);
                            }
                            catch (Exception ex)
                            {
                                tempProf = new DevInfoProfile();
                                MessageBox.Show(ex.Message, "ini file read Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            string tempPort = DaemonUtility.getDevPortValue(currInfo.DevPath());
                            // Plain ordinal string equality with the raw stored port text, so case
                            // or spacing differences prevent a match.
                            if (tempPort == tempProf.DevPort)
                            {
                                return tempProf;
                            }
                        }
                    }
                }
                else
                {
                    tempDi.Create();
                }

                return new DevInfoProfile();
            }
            catch (Exception)
            {
                return new DevInfoProfile();
            }
        }
        /// <summary>
        /// Same scan and match as getDevPropFileExist, but it takes the device path string directly
        /// instead of reading it from a USBDeviceInfo, for callers that hold only the path.
        /// </summary>
        public DevInfoProfile getDevPropFileExist_devPath(string devPath)
        {
            try
            {
                DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
                if (tempDi.Exists)
                {
                    foreach (FileInfo fi in tempDi.GetFiles())
                    {
                        if (fi.Extension.ToLower().CompareTo(DaemonDevInfoFileDef.FILE_EXTENSION.ToLower()) == 0)
                        {
                            DevInfoProfile tempProf = new DevInfoProfile();
                            try
                            {
                                tempProf = getProfileInfo(fi.FullName);
                            }
                            catch (Exception ex)
                            {
                                tempProf = new DevInfoProfile();
                                MessageBox.Show(ex.Message, "ini file read Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            // The port is derived from the caller's path on each pass and compared
                            // with each file's stored port as an exact string.
                            string tempPort = DaemonUtility.getDevPortValue(devPath);
                            if (tempPort == tempProf.DevPort)
                            {
                                return tempProf;
                            }
                        }
                    }
                }
                else
                {
                    tempDi.Create();
                }

                return new DevInfoProfile();
            }
            catch (Exception)
            {
                return new DevInfoProfile();
            }
        }

        /// <summary>
        /// Collects the device index of every profile file that getProfileInfo reads successfully,
        /// in GetFiles order. Duplicate indexes are kept, and files that fail to parse are skipped
        /// without any error.
        /// </summary>
        public List<int> getProfileExistIndexList()
        {
            List<int> indexList = new List<int>();
            indexList.Clear();

            try
            {
                DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
                if (tempDi.Exists)
                {
                    foreach (FileInfo fi in tempDi.GetFiles())
                    {
                        if (fi.Extension.ToLower().CompareTo(DaemonDevInfoFileDef.FILE_EXTENSION.ToLower()) == 0)
                        {
                            DevInfoProfile tempProf = new DevInfoProfile();
                            try
                            {
                                tempProf = getProfileInfo(fi.FullName);
                            }
                            catch (Exception ex)
                            {
                                tempProf = new DevInfoProfile();
                                MessageBox.Show(ex.Message, "ini file read Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }

                            // Only profiles that ran through getProfileInfo to the end are
                            // counted, so a blank profile from a failed read adds nothing.
                            if (tempProf.IsSuccess == true)
                            {
                                indexList.Add(tempProf.DevIndex);
                            }
                        }
                    }
                }
                else
                {
                    tempDi.Create();
                    indexList = new List<int>();
                    indexList.Clear();
                }

                // Returns a copy, so callers can change the list without touching the local one.
                return new List<int>(indexList);
            }
            catch (Exception)
            {
                return new List<int>();
            }
        }

        /// <summary>
        /// ini 키가 존재 유무를 체크하는 함수
        /// true: 모든 키가 존재하거나 필요한 곳에 값이 입력.
        /// false: 값을 읽거나 변환하지 못한 경우.
        /// </summary>
        /// <param name="filePath">ini 파일의 경로</param>
        /// <returns></returns>
        private bool DevInfoProfileValueCheck(string filePath)
        {
            // Does a dry-run parse of a profile and returns false as soon as any required
            // conversion throws. The device index must be a base-10 integer, the monitor index
            // must be missing or numeric, and the four geometry values must parse. The port is
            // read but never checked, and a bad generation type is tolerated. Nothing is written
            // to the file.
            try
            {
                // 32-character buffers: GetPrivateProfileString cuts longer values to fit, so a
                // value that is too long is checked in its shortened form.
                StringBuilder strTempDevIdx = new StringBuilder(32);
                StringBuilder strTempDevPort = new StringBuilder(32);
                StringBuilder strTempGenMonitorIdx = new StringBuilder(32);

                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DEV_INFO,
                    DaemonDevInfoFileDef.KEY_DEV_IDX, ProfileDefaultValue, strTempDevIdx, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DEV_INFO,
                    DaemonDevInfoFileDef.KEY_DEV_PORT, ProfileDefaultValue, strTempDevPort, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MOUSE_GEN_MONITOR_IDX, ProfileDefaultValue, strTempGenMonitorIdx, 32, filePath);

                //////////////////////////////////////////////////////////////////////////
                long TempDevIdx = Convert.ToInt64(strTempDevIdx.ToString(), 10);

                int TempMonitorIdx = 0;
                // A missing monitor index comes back as "(NONE)" and is treated as monitor 0
                // rather than a failure; any other non-numeric text throws and fails the check.
                if (!strTempGenMonitorIdx.ToString().ToLower().Equals(ProfileDefaultValue.ToLower()))
                {
                    TempMonitorIdx = (int)Convert.ToInt64(strTempGenMonitorIdx.ToString(), 10);
                }

                DestScreenItem TempDestScreenInfo = new DestScreenItem();
                // The screen info for that monitor supplies the defaults for the geometry keys
                // below, so a profile with no geometry keys still passes using the current
                // screen's values.
                TempDestScreenInfo = DaemonDestScreenInfos.GetScreenInfo(TempMonitorIdx, "DevInfoProfileValueCheck");

                string TempMonitorStartLocation_X = TempDestScreenInfo.StartLocation_X.ToString();
                string TempMonitorStartLocation_Y = TempDestScreenInfo.StartLocation_Y.ToString();
                string TempMonitorSize_Width = TempDestScreenInfo.ResWidth.ToString();
                string TempMonitorSize_Height = TempDestScreenInfo.ResHeight.ToString();


                //////////////////////////////////////////////////////////////////////////
                StringBuilder strTempGenType = new StringBuilder(32);
                StringBuilder strTempMonitorStartLocation_X = new StringBuilder(32);
                StringBuilder strTempMonitorStartLocation_Y = new StringBuilder(32);
                StringBuilder strTempMonitorSize_Width = new StringBuilder(32);
                StringBuilder strTempMonitorSize_Height = new StringBuilder(32);


                // Generation type defaults to the hex default text when the key is absent.
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, ProfileDefaultHexValue, strTempGenType, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_X, TempMonitorStartLocation_X, strTempMonitorStartLocation_X, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_Y, TempMonitorStartLocation_Y, strTempMonitorStartLocation_Y, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_SIZE_WIDTH, TempMonitorSize_Width, strTempMonitorSize_Width, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_SIZE_HEIGHT, TempMonitorSize_Height, strTempMonitorSize_Height, 32, filePath);

                try
                {
                    // Removes every "0x" before the HWORD hex parse, so "0x01A0" becomes "01A0".
                    // An upper-case "0X" prefix is not removed, in which case a failed parse is
                    // only swallowed below.
                    int TempGenType = DataParser.StringToValue(strTempGenType.ToString().Replace("0x",""), NumberBase.Hexadecimal, NumberOfBytes.HWORD);
                    TempDestScreenInfo.MouseGenType = TempGenType;
                }
                catch
                {
                    // A bad generation type never makes the check fail; only its value is reset.
                    TempDestScreenInfo.MouseGenType = 0;
                }

                // These four parses are what actually validate the geometry: stored text such as
                // "abc" throws here and sends the method to its false result.
                TempDestScreenInfo.StartLocation_X = (int)Convert.ToInt64(strTempMonitorStartLocation_X.ToString(), 10);
                TempDestScreenInfo.StartLocation_Y = (int)Convert.ToInt64(strTempMonitorStartLocation_Y.ToString(), 10);
                TempDestScreenInfo.ResWidth = (int)Convert.ToInt64(strTempMonitorSize_Width.ToString(), 10);
                TempDestScreenInfo.ResHeight = (int)Convert.ToInt64(strTempMonitorSize_Height.ToString(), 10);

                // The parsed values land only in the local screen item; passing is all that
                // matters to the caller.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// ini 파일에서 정의된 형식대로 값을 읽어 profile 데이터구조에 넣어주는 함수
        /// </summary>
        /// <param name="filePath">ini 파일의 경로</param>
        /// <returns>리턴 값</returns>
        public DevInfoProfile getProfileInfo(string filePath)
        {
            // Reads a profile file into a DevInfoProfile and repairs it on disk. A missing monitor
            // index is written as 0. A generation type equal to the hex default, whether missing
            // or stored that way, makes the method overwrite the file's generation type and
            // geometry with the current screen values for that monitor. Any exception discards
            // everything and returns a fresh profile, so IsSuccess is only set true by a full
            // parse.
            DevInfoProfile profile = new DevInfoProfile();

            try
            {
                // 
                // devInfo
                //

                StringBuilder strTempDevIdx = new StringBuilder(32);
                StringBuilder strTempDevPort = new StringBuilder(32);
                StringBuilder strTempGenMonitorIdx = new StringBuilder(32);

                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DEV_INFO,
                    DaemonDevInfoFileDef.KEY_DEV_IDX, ProfileDefaultValue, strTempDevIdx, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DEV_INFO,
                    DaemonDevInfoFileDef.KEY_DEV_PORT, ProfileDefaultValue, strTempDevPort, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MOUSE_GEN_MONITOR_IDX, ProfileDefaultValue, strTempGenMonitorIdx, 32, filePath);

                // Raw index text is kept next to the parsed number, so callers can show the value
                // exactly as stored.
                profile.DevIndexString = strTempDevIdx.ToString();
                // A missing index reads back "(NONE)" and throws here, so such a file always
                // yields a blank profile.
                profile.DevIndex = (int)Convert.ToInt64(strTempDevIdx.ToString(), 10);
                profile.DevPort = strTempDevPort.ToString();

                // The case-insensitive compare with "(NONE)" detects a missing key; writing 0 back
                // means later reads find the key present.
                if(strTempGenMonitorIdx.ToString().ToLower().Equals(ProfileDefaultValue.ToLower()))
                {
                    profile.GenerateMonitor_Idx = 0;
                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MOUSE_GEN_MONITOR_IDX, profile.GenerateMonitor_Idx.ToString(), filePath);
                }
                else
                {
                    profile.GenerateMonitor_Idx = (int)Convert.ToInt64(strTempGenMonitorIdx.ToString(), 10);
                }
                /////////////////////////////////////////////////////////////////////////////////////////////

                DestScreenItem TempDestScreenInfo = new DestScreenItem();
                // The current geometry of the chosen monitor becomes the fallback for each
                // geometry key read below.
                TempDestScreenInfo = DaemonDestScreenInfos.GetScreenInfo(profile.GenerateMonitor_Idx, "getProfileInfo");

                string TempMonitorStartLocation_X = TempDestScreenInfo.StartLocation_X.ToString();
                string TempMonitorStartLocation_Y = TempDestScreenInfo.StartLocation_Y.ToString();
                string TempMonitorSize_Width = TempDestScreenInfo.ResWidth.ToString();
                string TempMonitorSize_Height = TempDestScreenInfo.ResHeight.ToString();



                StringBuilder strTempGenType = new StringBuilder(32);
                StringBuilder strTempMonitorStartLocation_X = new StringBuilder(32);
                StringBuilder strTempMonitorStartLocation_Y = new StringBuilder(32);
                StringBuilder strTempMonitorSize_Width = new StringBuilder(32);
                StringBuilder strTempMonitorSize_Height = new StringBuilder(32);


                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, ProfileDefaultHexValue, strTempGenType, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_X, TempMonitorStartLocation_X, strTempMonitorStartLocation_X, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_Y, TempMonitorStartLocation_Y, strTempMonitorStartLocation_Y, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_SIZE_WIDTH, TempMonitorSize_Width, strTempMonitorSize_Width, 32, filePath);
                GetPrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_SIZE_HEIGHT, TempMonitorSize_Height, strTempMonitorSize_Height, 32, filePath);

                // In this branch the geometry read from the file is ignored. For example, a file
                // with StartLocation_X=100 and generation type 0x0000 gets StartLocation_X
                // rewritten to the screen's current X value, and the profile returns that value
                // too.
                if (strTempGenType.ToString().ToLower().Equals(ProfileDefaultHexValue.ToLower()))
                {
                    try
                    {
                        // The value is formatted from the profile's own screen item before the
                        // assignment below replaces it, so it does not come from the monitor's
                        // screen info. If formatting throws, the hex default is written instead.
                        string TempGenType_String = DataParser.ValueToString(profile.GenerateDestScreenInfo.MouseGenType, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.HWORD);
                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                            DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, TempGenType_String, filePath);
                    }
                    catch
                    {
                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                           DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, ProfileDefaultHexValue, filePath);
                    }

                    // The profile takes the screen-info object returned for the monitor, and the
                    // four writes that follow store its geometry in the file.
                    profile.GenerateDestScreenInfo = TempDestScreenInfo;

                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                        DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_X,
                        profile.GenerateDestScreenInfo.StartLocation_X.ToString(), filePath);
                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                        DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_Y,
                        profile.GenerateDestScreenInfo.StartLocation_Y.ToString(), filePath);
                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                        DaemonDevInfoFileDef.KEY_MONITOR_SIZE_WIDTH,
                        profile.GenerateDestScreenInfo.ResWidth.ToString(), filePath);
                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                        DaemonDevInfoFileDef.KEY_MONITOR_SIZE_HEIGHT,
                        profile.GenerateDestScreenInfo.ResHeight.ToString(), filePath);
                }
                else
                {
                    try
                    {
                        // Same prefix removal and HWORD hex parse as in the validation check; a
                        // failed parse leaves the generation type at 0 without failing the read.
                        int TempGenType = DataParser.StringToValue(strTempGenType.ToString().Replace("0x", ""), NumberBase.Hexadecimal, NumberOfBytes.HWORD);
                        profile.GenerateDestScreenInfo.MouseGenType = TempGenType;
                    }
                    catch
                    {
                        profile.GenerateDestScreenInfo.MouseGenType = 0;
                    }

                    // Stored values, or screen defaults where keys are missing, must be base-10
                    // integers; anything else throws to the outer catch and the whole profile
                    // comes back blank.
                    profile.GenerateDestScreenInfo.StartLocation_X = (int)Convert.ToInt64(strTempMonitorStartLocation_X.ToString(), 10);
                    profile.GenerateDestScreenInfo.StartLocation_Y = (int)Convert.ToInt64(strTempMonitorStartLocation_Y.ToString(), 10);
                    profile.GenerateDestScreenInfo.ResWidth = (int)Convert.ToInt64(strTempMonitorSize_Width.ToString(), 10);
                    profile.GenerateDestScreenInfo.ResHeight = (int)Convert.ToInt64(strTempMonitorSize_Height.ToString(), 10);
                }

                /////////////////////////////////////////////////////////////////////////////////////////////
                profile.IsSuccess = true;

            }
            catch (Exception)
            {
                // A fresh instance is returned instead of the half-filled one, so callers never
                // see partly parsed fields.
                profile = new DevInfoProfile();
            }

            return profile;
        }

        /// <summary>
        /// Creates a profile file for a device only when no file with that exact name exists, and
        /// never overwrites one. WritePrivateProfileString creates the file on the first write,
        /// then fills the device-info section with index and port and the daemon-setting section
        /// with monitor index, generation type and geometry.
        /// </summary>
        public void NewGenFile(DevItemInfo currInfo)
        {
            DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
            if (!tempDi.Exists)
            {
                tempDi.Create();
            }

            try
            {
                foreach (FileInfo fi in tempDi.GetFiles())
                {
                    // Exact, case-sensitive name comparison, unlike FileUpdate's case-insensitive
                    // match. A file differing only in letter case is not seen as existing here,
                    // and on a case-insensitive file system the writes below then reach that same
                    // file.
                    if (currInfo.SaveFileName + DaemonDevInfoFileDef.FILE_EXTENSION == fi.Name)
                    {
                        return;
                    }
                }

                // The path uses the DaemonFileDef constant plus a backslash, not the instance
                // field.
                string path = DaemonFileDef.DEPTH_DEV_INFO_PATH + "\\";
                path = path + currInfo.SaveFileName + DaemonDevInfoFileDef.FILE_EXTENSION;

                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DEV_INFO,
                    DaemonDevInfoFileDef.KEY_DEV_IDX, currInfo.ID_ViewString, path);
                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DEV_INFO,
                    DaemonDevInfoFileDef.KEY_DEV_PORT, currInfo.DevPortSerial, path);
                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MOUSE_GEN_MONITOR_IDX, currInfo.DevOprSetupItems.MouseGenMonitor_Idx.ToString(), path);

                try
                {
                    // The generation type is stored as an unsigned two-byte hex string. If
                    // formatting throws, the hex default is stored instead, which makes the next
                    // getProfileInfo rewrite geometry from the screen.
                    string TempGenType_String = DataParser.ValueToString(currInfo.DevOprSetupItems.DestScreenInfo.MouseGenType, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.HWORD);
                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                        DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, TempGenType_String, path);
                }
                catch
                {
                    WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                       DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, ProfileDefaultHexValue, path);
                }

                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_X, currInfo.DevOprSetupItems.DestScreenInfo.StartLocation_X.ToString(), path);
                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_Y, currInfo.DevOprSetupItems.DestScreenInfo.StartLocation_Y.ToString(), path);
                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_SIZE_WIDTH, currInfo.DevOprSetupItems.DestScreenInfo.ResWidth.ToString(), path);
                WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                    DaemonDevInfoFileDef.KEY_MONITOR_SIZE_HEIGHT, currInfo.DevOprSetupItems.DestScreenInfo.ResHeight.ToString(), path);
            }
            catch (Exception ex)
            {
                // The failure is only shown to the user; keys already written stay in the file, so
                // a profile can be left partly written.
                MessageBox.Show(ex.Message, "ini file write Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Returns the base name of every file in the profile folder, whatever its extension, by
        /// cutting the extension's length from the end of the name. For example, "dev1.ini" gives
        /// "dev1", and a file with no extension keeps its full name. Errors produce a message box
        /// and an empty list.
        /// </summary>
        public List<string> GetPropPathFileNames()
        {
            DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
            if (!tempDi.Exists)
            {
                tempDi.Create();
            }

            List<string> pName = new List<string>();
            try
            {
                pName = new List<string>();
                foreach (FileInfo fi in tempDi.GetFiles())
                {
                    int TempFNameLength = fi.Name.Length;
                    int TempExtenLength = fi.Extension.Length;
                    string tempPFname = fi.Name.Substring(0, TempFNameLength - TempExtenLength);
                    pName.Add(tempPFname);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "ini file write Error", MessageBoxButton.OK, MessageBoxImage.Error);
                pName = new List<string>();
            }
            // Returns a copy, so callers get their own list.
            return new List<string>(pName);
        }

        /// <summary>
        /// Rewrites the daemon-setting keys of an existing profile whose file name matches
        /// saveFileName in any letter case; the index and port keys are left unchanged. If no file
        /// matches, nothing is written and no file is created.
        /// </summary>
        public void FileUpdate(string saveFileName, DevOprSetup currSetup)
        {
            DirectoryInfo tempDi = new DirectoryInfo(DaemonDevPropFolderPath);
            if (!tempDi.Exists)
            {
                tempDi.Create();
            }

            try
            {
                foreach (FileInfo fi in tempDi.GetFiles())
                {
                    if ((saveFileName + DaemonDevInfoFileDef.FILE_EXTENSION).ToLower().Equals(fi.Name.ToLower()))
                    {
                        string path = DaemonFileDef.DEPTH_DEV_INFO_PATH + "\\";
                        // The path is rebuilt from saveFileName as passed, not from the matched
                        // FileInfo, which reaches the same file only on a case-insensitive file
                        // system.
                        path = path + saveFileName + DaemonDevInfoFileDef.FILE_EXTENSION;

                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                            DaemonDevInfoFileDef.KEY_MOUSE_GEN_MONITOR_IDX, currSetup.MouseGenMonitor_Idx.ToString(), path);


                        try
                        {
                            // Same HWORD hex formatting and hex-default fallback as in NewGenFile,
                            // so both writers store the generation type in one format.
                            string TempGenType_String = DataParser.ValueToString(currSetup.DestScreenInfo.MouseGenType, NumberBase.Hexadecimal, Sign.Unsigned, NumberOfBytes.HWORD);
                            WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                                DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, TempGenType_String, path);
                        }
                        catch
                        {
                            WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                               DaemonDevInfoFileDef.KEY_MOUSE_GEN_TYPE, ProfileDefaultHexValue, path);
                        }

                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                            DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_X, currSetup.DestScreenInfo.StartLocation_X.ToString(), path);
                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                            DaemonDevInfoFileDef.KEY_MONITOR_START_LOCATION_Y, currSetup.DestScreenInfo.StartLocation_Y.ToString(), path);
                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                            DaemonDevInfoFileDef.KEY_MONITOR_SIZE_WIDTH, currSetup.DestScreenInfo.ResWidth.ToString(), path);
                        WritePrivateProfileString(DaemonDevInfoFileDef.SECTION_DAEMON_SETTING,
                            DaemonDevInfoFileDef.KEY_MONITOR_SIZE_HEIGHT, currSetup.DestScreenInfo.ResHeight.ToString(), path);

                        // Stops after the first matching file, so only one profile is updated even
                        // if several names differ only in letter case.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Write failures are only shown to the user; keys written before the error stay
                // changed.
                MessageBox.Show(ex.Message, "ini file write Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
