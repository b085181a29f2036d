/*
 * Builds working-file paths inside the application's start folder by joining BaseDictionary, a
 * backslash, a fixed file name and an extension.
 */
using System.Runtime.Remoting.Lifetime;

namespace Main_App
{
    public static class BinaryExportMethod
    {
        public static readonly string BaseDictionary = StudioFolderDef_Common.PRIMARY_EXECUTE_FILE_START_FOLDER;
        public static readonly string WorkingFileExtension = ".fw";
        public static readonly string WorkingFileName_BaseBin = "BELVEVEX126_Firmware";
        public static readonly string WorkingFileName_Parameter = "wParam";
        public static readonly string WorkingFileName_Generated = "wGenFile";

        /// <summary>
        /// With the default the result is BaseDictionary + "\BELVEVEX126_Firmware.fw"; a
        /// caller-supplied extension must include its leading dot.
        /// </summary>
        public static string getWorkingPastePath_BaseBin(string defaultExtension = ".fw")
        {
            return BinaryExportMethod.BaseDictionary + "\\" + BinaryExportMethod.WorkingFileName_BaseBin + defaultExtension;
        }

        /// <summary>
        /// Defaults to ".bin", unlike the base-bin path.
        /// </summary>
        public static string getWorkingPastePath_ParamBin(string defaultExtension = ".bin")
        {
            return BinaryExportMethod.BaseDictionary + "\\" + BinaryExportMethod.WorkingFileName_Parameter + defaultExtension;
        }
    }
}
