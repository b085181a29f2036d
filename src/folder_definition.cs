/*
 * Defines the application's folder layout under the roaming application data folder, along with a
 * holder for a properties file's extension, name and path, and an empty class.
 */
using System;

namespace Main_App
{
    class FolderPathDefinition
    {

        public FolderPathDefinition()
        {
           
        }


                   
    }

    /// <summary>
    ///  Properties file을 사용하기 위한 경로 정보를 포함하는 class 이다.
    /// </summary>
    public class PropertiesMemberPathInfo
    {
        /// <summary>
        /// Fixed at construction; FileName and Path stay null until a caller sets them.
        /// </summary>
        public string ExtensionName { get; private set; }
        public string FileName { get; set; }
        public string Path { get; set; }
        public PropertiesMemberPathInfo(string extName)
        {
            ExtensionName = extName;
            FileName = null;
            Path = null;
        }

        
    }



    public static class StudioFolderDef_Admin
    {
                                

        /// <summary>
        /// Static initializers run once, in textual order, on first use. Each path is built from
        /// the ones above it, so reassigning the root later leaves the derived paths unchanged.
        /// </summary>
        public static string PRIMARY_STD_START_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TouchStudio";
        public static string SUB_PROPERTIES_FOLDER = PRIMARY_STD_START_FOLDER + "\\Properties";
        public static string DEPTH_GUI = SUB_PROPERTIES_FOLDER + "\\gui";
        public static string DEPTH_TMP = SUB_PROPERTIES_FOLDER + "\\tmp";
        public static string DEPTH_OLDER = SUB_PROPERTIES_FOLDER + "\\older";


        public static string SUB_VERIFICATION_FOLDER = PRIMARY_STD_START_FOLDER + "\\Verification";

        public static string DEPTH_REF = SUB_VERIFICATION_FOLDER + "\\ref";
        public static string DEPTH_REF_BACKUP = DEPTH_REF + "\\backup";

        public static string DEPTH_PANEL_RESULT = SUB_VERIFICATION_FOLDER + "\\result";
        public static string DEPTH_PANEL_RESULT_BACKUP = DEPTH_PANEL_RESULT + "\\backup";
    }
}
