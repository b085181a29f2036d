/*
 * Holds the program's shared definitions: Windows folder paths, INI section and key names, device
 * command bytes, and UI labels looked up by account or content mode. Some paths sit under the
 * executable's folder and others under the user's ApplicationData folder. Each path class builds
 * its paths in steps, with each field appending one backslash-separated segment to a field
 * declared above it. The remaining classes hold flags, title and version text generation, and the
 * fixed account setting; they keep no state between calls except the static worker flags.
 */
using System;
using System.IO;
using System.Reflection;

namespace Main_App
{
    /// <summary>
    /// Paths for the Customer tree, rooted at the folder of the running executable's main module.
    /// Static fields are initialized in textual order, so each field can use the one above it. If a
    /// field were moved above its base, the base would still be null when read, and C#
    /// concatenation treats null as empty, giving a path like "\\Properties".
    /// </summary>
    public static class StudioFolderDef_Customer
    {
        /// <summary>
        /// For example, an executable in C:\App gives C:\App\TouchStudio\Customer.
        /// </summary>
        public static string PRIMARY_STD_START_FOLDER = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\TouchStudio\\Customer";

        public static string SUB_PROPERTIES_FOLDER          = PRIMARY_STD_START_FOLDER + "\\Properties";

        public static string DEPTH_GUI                      = SUB_PROPERTIES_FOLDER + "\\gui";

        public static string DEPTH_TMP                      = SUB_PROPERTIES_FOLDER + "\\tmp";

        public static string DEPTH_OLDER                    = SUB_PROPERTIES_FOLDER + "\\older";

        /// <summary>
        /// Verification is a sibling of Properties under the same root, so ref and result live
        /// apart from the gui, tmp and older folders.
        /// </summary>
        public static string SUB_VERIFICATION_FOLDER        = PRIMARY_STD_START_FOLDER + "\\Verification";

        public static string DEPTH_REF                      = SUB_VERIFICATION_FOLDER + "\\ref";

        public static string DEPTH_REF_BACKUP               = DEPTH_REF + "\\backup";

        public static string DEPTH_PANEL_RESULT             = SUB_VERIFICATION_FOLDER + "\\result";

        public static string DEPTH_PANEL_RESULT_BACKUP      = DEPTH_PANEL_RESULT + "\\backup";
    }

    /// <summary>
    /// Has the same layout as StudioFolderDef_Customer, with EndCustomer in place of Customer as
    /// the last root segment; each field name points at the same relative folder in both trees.
    /// </summary>
    public static class StudioFolderDef_EndCustomer
    {
        public static string PRIMARY_STD_START_FOLDER = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\TouchStudio\\EndCustomer";

        public static string SUB_PROPERTIES_FOLDER          = PRIMARY_STD_START_FOLDER + "\\Properties";

        public static string DEPTH_GUI                      = SUB_PROPERTIES_FOLDER + "\\gui";

        public static string DEPTH_TMP                      = SUB_PROPERTIES_FOLDER + "\\tmp";

        public static string DEPTH_OLDER                    = SUB_PROPERTIES_FOLDER + "\\older";

        public static string SUB_VERIFICATION_FOLDER        = PRIMARY_STD_START_FOLDER + "\\Verification";

        public static string DEPTH_REF                      = SUB_VERIFICATION_FOLDER + "\\ref";

        public static string DEPTH_REF_BACKUP               = DEPTH_REF + "\\backup";

        public static string DEPTH_PANEL_RESULT             = SUB_VERIFICATION_FOLDER + "\\result";

        public static string DEPTH_PANEL_RESULT_BACKUP      = DEPTH_PANEL_RESULT + "\\backup";
    }

    /// <summary>
    /// Per-user locations. ApplicationData is the roaming profile folder, so these paths do not
    /// depend on where the executable is installed.
    /// </summary>
    public static class StudioFolderDef_Common
    {
        public static string PRIMARY_EXECUTE_FILE_START_FOLDER = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);

        public static string PRIMARY_APP_DATA_START_FOLDER = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public static string PROPERTIES_FOLDER  = PRIMARY_APP_DATA_START_FOLDER + "\\TouchStudio";

        public static string SUB_TMP_WORKSPACE  = PROPERTIES_FOLDER + "\\Workspace";

        /// <summary>
        /// For example, this resolves to
        /// &lt;ApplicationData&gt;\TouchStudio\Workspace\ExcelTmpOpen.
        /// </summary>
        public static string DEPTH_EXCEL_OPEN_SPACE = SUB_TMP_WORKSPACE + "\\ExcelTmpOpen";
    }

    /// <summary>
    /// Builds the same &lt;ApplicationData&gt;\TouchStudio root as
    /// StudioFolderDef_Common.PROPERTIES_FOLDER without referencing it. The Daemon folder therefore
    /// sits beside Workspace, and the two roots must be kept in step if either changes.
    /// </summary>
    public static class DaemonFileDef
    {
        public static string PRIMARY_STD_START_FOLDER_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TouchStudio";
        
        public static string SUB_PROPERTIES_PATH = PRIMARY_STD_START_FOLDER_PATH + "\\Daemon";

        public static string DEPTH_DEV_INFO_PATH = SUB_PROPERTIES_PATH + "\\dev";

        public static string DEPTH_SETTINGS_PATH = SUB_PROPERTIES_PATH + "\\setting";
    }

    /// <summary>
    /// Names used in the daemon's .ini files. DEV_INFO and SETTINGS are separate sections, and each
    /// key below is read within the section it follows, so the same key name could exist in both
    /// without clashing.
    /// </summary>
    public static class DaemonDevInfoFileDef
    {
        public static string FILE_EXTENSION = ".ini";

        public static string SECTION_DEV_INFO = "DEV_INFO";

        public static string KEY_DEV_IDX = "INDEX";

        public static string KEY_DEV_PORT = "PORT";


        public static string SECTION_DAEMON_SETTING = "SETTINGS";

        public static string KEY_MOUSE_GEN_MONITOR_IDX = "MOUSE_GEN_MONITOR_IDX";

        public static string KEY_MOUSE_GEN_TYPE = "MOUSE_GEN_TYPE";

        /// <summary>
        /// These four keys are the start point and size of a monitor area, stored as separate X, Y,
        /// width and height entries.
        /// </summary>
        public static string KEY_MONITOR_START_LOCATION_X = "MONITOR_START_LOC_X";

        public static string KEY_MONITOR_START_LOCATION_Y = "MONITOR_START_LOC_Y";

        public static string KEY_MONITOR_SIZE_WIDTH = "MONITOR_WIDTH";

        public static string KEY_MONITOR_SIZE_HEIGHT = "MONITOR_HEIGHT";
    }


    /// <summary>
    /// Bundled default documents, found relative to the executable's folder rather than the user
    /// profile. The ApplicationData field is declared here but none of the shown paths are built
    /// from it.
    /// </summary>
    public static class StudioFolderDef_DefaultDocPath
    {
        public static string PRIMARY_EXECUTE_FILE_START_FOLDER = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);

        public static string PRIMARY_APP_DATA_START_FOLDER = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);


        public static string DEFAULT_DOC_BASIC_FOLDER       = PRIMARY_EXECUTE_FILE_START_FOLDER + "\\DefaultDocument";

        public static string DEFAULT_DOC_TUNING_PARAM       = DEFAULT_DOC_BASIC_FOLDER + "\\TuningParameter";

        public static string DEFAULT_DOC_REGISTER           = DEFAULT_DOC_BASIC_FOLDER + "\\RegisterMap";

        public static string DEFAULT_DOC_PANEL_TEST         = DEFAULT_DOC_BASIC_FOLDER + "\\PanelTest";
    }


    /// <summary>
    /// Process-wide flags; both stay false until some caller sets them, and every reader sees the
    /// same value because the class is static.
    /// </summary>
    public static class GlobalFlashWorkerState
    {
        public static bool SilentWorkerRunningState { get; set; }

        public static bool TuningParameterWorkerRunningState { get; set; }
    }

    /// <summary>
    /// ADDRESS and the four-byte payloads are grouped together by name; each payload is exactly
    /// four bytes long.
    /// </summary>
    public static class HostCommandControl
    {
        public static readonly uint ADDRESS = 0x402D0000;

        public static readonly byte[] DO_PARAM_REINIT = { 0x80, 0x00, 0x00, 0x00 };

        public static readonly byte[] SW_RESET = { 0x01, 0x00, 0x00, 0x00 };
        
        public static readonly byte[] DO_PANEL_TEST = { 0x02, 0x00, 0x00, 0x00 };

        public static readonly byte[] DO_PANEL_REF_GATHERING = { 0x04, 0x00, 0x00, 0x00 };
    }

    /// <summary>
    /// Maps a layout item's Op mode to UI text and button state; a null item is treated the same as
    /// an unrecognised mode.
    /// </summary>
    public static class CONTENT_SETUP_WINDOW_PROP
    {
        /// <summary>
        /// For example, an item with Op PANEL_TEST gives "PanelTest Properties", while a null item
        /// or any unlisted mode gives "Content-Addition".
        /// </summary>
        public static string GetContentName(UiContentItemV6 layoutItem = null)
        {
            string retVal;
            if (layoutItem != null)
            {
                switch (layoutItem.Op)
                {
                    case DevOprMode.SIMPLE: retVal = "BasicView Properties";
                        break;

                    case DevOprMode.GRAPH: retVal = "GraphView Properties";
                        break;

                    case DevOprMode.NODE: retVal = "NodeView Properties";
                        break;

                    case DevOprMode.PANEL_TEST: retVal = "PanelTest Properties";
                        break;

                    case DevOprMode.PARAMETER: retVal = "TuningParameter Properties";
                        break;

                    case DevOprMode.REGISTER: retVal = "RegisterView Properties";
                        break;

                    case DevOprMode.SCREEN: retVal = "DrawingView Properties";
                        break;

                    default: retVal = "Content-Addition";
                        break;
                }
            }
            else
            {
                retVal = "Content-Addition";
            }
            if (string.IsNullOrEmpty(retVal))
            {
                retVal = "Content-Addition";
            }
            return retVal;
        }

        /// <summary>
        /// Returns false only for PANEL_TEST, PARAMETER and REGISTER; SIMPLE, GRAPH, NODE, SCREEN,
        /// any other mode and a null item all give true.
        /// </summary>
        public static bool GetOpBtnVisibleState(UiContentItemV6 layoutItem = null)
        {
            bool retVal = true;
            if (layoutItem != null)
            {
                switch (layoutItem.Op)
                {
                    case DevOprMode.SIMPLE: retVal = true;
                        break;

                    case DevOprMode.GRAPH: retVal = true;
                        break;

                    case DevOprMode.NODE: retVal = true;
                        break;

                    case DevOprMode.PANEL_TEST: retVal = false;
                        break;

                    case DevOprMode.PARAMETER: retVal = false;
                        break;

                    case DevOprMode.REGISTER: retVal = false;
                        break;

                    case DevOprMode.SCREEN: retVal = true;
                        break;

                    default: retVal = true;
                        break;
                }
            }
            else
            {
                retVal = true;
            }
            return retVal;
        }
    }

    /// <summary>
    /// Plain holder for the four parts of a version number; a new instance starts at 0.0.0.0.
    /// </summary>
    public class ProgramVersionInfos
    {
        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int BuildVersion { get; set; }

        public int RevisionVersion { get; set; }

        public ProgramVersionInfos()
        {
            this.MajorVersion = 0;
            this.MinorVersion = 0;
            this.BuildVersion = 0;
            this.RevisionVersion = 0;
        }
    }

    /// <summary>
    /// Builds window titles and version text from the constants below and the caller's account.
    /// </summary>
    public static class TitleNameGen
    {
        public const string COMMON_NAME = "Touch Studio";

        public const string ADDITION_NAME_ADMIN = "Developer PRO";

        public const string ADDITION_NAME_BUGIN_CUSTOMER = "Developer";

        public const string ADDITION_NAME_CUSTOMER = "Cst";

        public const string ADDITION_NAME_END_CUSTOMER = "Daemon";

        public const string ADDITION_NAME_GUEST = "Gst";

        public static string getProgramName(UserAccount acc)
        {
            string retStr = "";
            switch (acc)
            {
                case UserAccount.ADMIN:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_ADMIN;
                    break;

                case UserAccount.BEGIN_CUSTOMER:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_BUGIN_CUSTOMER;
                    break;

                case UserAccount.CUSTOMER:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_CUSTOMER;
                    break;

                case UserAccount.END_CUSTOMER:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_END_CUSTOMER;
                    break;

                case UserAccount.GUEST:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_GUEST;
                    break;

                default:
                    retStr += COMMON_NAME;
                    retStr += " " + "Unknown";
                    break;
            }
            retStr = COMMON_NAME;

            return retStr;
        }

        /// <summary>
        /// Joins COMMON_NAME, a single space and the suffix for the account. For example, ADMIN
        /// gives "Touch Studio Developer PRO", GUEST gives "Touch Studio Gst", and a value outside
        /// the listed cases gives "Touch Studio Unknown".
        /// </summary>
        public static string getProgramInfoElementName(UserAccount acc)
        {
            string retStr = "";
            switch (acc)
            {
                case UserAccount.ADMIN:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_ADMIN;
                    break;

                case UserAccount.BEGIN_CUSTOMER:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_BUGIN_CUSTOMER;
                    break;

                case UserAccount.CUSTOMER:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_CUSTOMER;
                    break;

                case UserAccount.END_CUSTOMER:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_END_CUSTOMER;
                    break;

                case UserAccount.GUEST:
                    retStr += COMMON_NAME;
                    retStr += " " + ADDITION_NAME_GUEST;
                    break;

                default:
                    retStr += COMMON_NAME;
                    retStr += " " + "Unknown";
                    break;
            }
            return retStr;
        }

        private static ProgramVersionInfos getProgramVersionInfo()
        {
            Version ver;

            ProgramVersionInfos retInfos = new ProgramVersionInfos();

            try
            {
                ver = Assembly.GetExecutingAssembly().GetName().Version;
                retInfos.MajorVersion = ver.Major;
                retInfos.MinorVersion = ver.Minor;
                retInfos.BuildVersion = ver.Build;
                retInfos.RevisionVersion = ver.Revision;
            }
            catch
            {
                retInfos = new ProgramVersionInfos();
            }

            return retInfos;
        }

        public static string getProgramVersionString(UserAccount acc)
        {
            string versionText = "";
            
            ProgramVersionInfos infos = getProgramVersionInfo();

            string strMajorVersion = infos.MajorVersion.ToString();
            string strMinorVersion = infos.MinorVersion.ToString();
            string strBuildVersion = infos.BuildVersion.ToString();
            string strRevisionVersion = infos.RevisionVersion.ToString();

            versionText = "V ";
            versionText += strMajorVersion + "." + strMinorVersion + "." + strBuildVersion + "." + strRevisionVersion;

            return versionText;
        }
    }

    /// <summary>
    /// Tracks whether a layout is loaded and which long-running jobs are busy; every flag starts
    /// false.
    /// </summary>
    public class MainInfo_LoadedState
    {
        public bool LayoutLoadedState { get; set; }

        public bool Busy_LayoutLoading { get; set; }

        public bool Busy_DownloadWork { get; set; }

        public bool Busy_RecoveryDevScan { get; set; }

        public MainInfo_LoadedState()
        {
            LayoutLoadedState = false;
            Busy_LayoutLoading = false;
            Busy_DownloadWork = false;
            Busy_RecoveryDevScan = false; ;
        }

        /// <summary>
        /// Reports only the three busy flags, each followed by " /". For example, with only
        /// DownloadWork set it gives "&gt;&gt; LayoutLoading : [False]  /DownloadWork : [True]
        /// /RecoveryScan : [False]  /".
        /// </summary>
        public override string ToString()
        {
            string retString = "";
            retString = ">> ";
            retString += "LayoutLoading : [" + Busy_LayoutLoading.ToString() + "]  /";
            retString += "DownloadWork : [" + Busy_DownloadWork.ToString() + "]  /";
            retString += "RecoveryScan : [" + Busy_RecoveryDevScan.ToString() + "]  /";

            return retString;
        }
    }

    /// <summary>
    /// Starts hidden and unusable; a caller must set both flags to show and enable the content.
    /// </summary>
    public class LoginVisibilityControl
    {
        public bool Visible { get; set; }

        public bool ContentUsable { get; set; }

        public LoginVisibilityControl()
        {
            Visible = false;
            ContentUsable = false;
        }
    }

    
    /// <summary>
    /// Fixes the account for this build. Because UserAcc is a const, its value is compiled into
    /// every place that reads it, so changing the account means rebuilding everything that
    /// references it, not just this class.
    /// </summary>
    public static class UserAccountDef
    {
        public const UserAccount UserAcc = UserAccount.END_CUSTOMER;

        public const bool InnerHookingEnable = false;

        /// <summary>
        /// Always returns UserAcc, which in this build is END_CUSTOMER.
        /// </summary>
        public static UserAccount getCurrAccount()
        {
            return UserAcc;
        }
    }

    /// <summary>
    /// Three read-only strings, one for each feature named by its field; each reference is fixed
    /// when the class is initialized.
    /// </summary>
    public static class ManagerPassWord
    {
        public static readonly string PanelTestManager = "<MANAGER_PASSWORD>";

        public static readonly string SimpleDownloadManager = "<MANAGER_PASSWORD>";

        public static readonly string DownloadPanel = "<MANAGER_PASSWORD>";
    }
}
