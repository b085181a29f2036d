/*
 * Builds a DefaultDocManager that describes the default-document folder for one document type. The
 * constructor picks the folder for the type, makes sure the base folder and that folder exist, and
 * records the spreadsheet files found there. It keeps the previous selection if that file is still
 * present. The manager's ValidCheck becomes true only when all of this succeeds. Otherwise the
 * default-document option is turned off.
 */
using System.Collections.Generic;
using System.IO;

namespace Main_App
{
    [System.Serializable]
    public class ParsingFile_Manager
    {
        #region Constant1
        private static readonly string ParentsFolderPath = StudioFolderDef_DefaultDocPath.DEFAULT_DOC_BASIC_FOLDER;
        #endregion

        #region Property & Variable
        private DefaultDocManager Manager = new DefaultDocManager(DocFileType.UNKNOWN);       
        #endregion

        #region constructor
        public ParsingFile_Manager(DocFileType cmd, bool prevDefaultEnable, string prevSelFileName = "")
        {
            Manager = new DefaultDocManager(DocFileType.UNKNOWN);
            Manager.DefaultDocFileEnabled = prevDefaultEnable;
            Manager.ValidCheck = false;
            string targetFolder = "";
            List<string> Catch_DefFileList = new List<string>();
            bool WorkValid = true;
            switch (cmd)
            {
                case DocFileType.TUNING_PARAM:
                    targetFolder = StudioFolderDef_DefaultDocPath.DEFAULT_DOC_TUNING_PARAM;
                    break;
                case DocFileType.REGISTER:
                    targetFolder = StudioFolderDef_DefaultDocPath.DEFAULT_DOC_REGISTER;
                    break;
                case DocFileType.PANEL_TEST:
                    targetFolder = StudioFolderDef_DefaultDocPath.DEFAULT_DOC_PANEL_TEST;
                    break;

                case DocFileType.UNKNOWN:
                default:
                    targetFolder = "";
                    WorkValid = false;
                    break;
            }

            // The && stops at the first false. An unknown type therefore creates no folders, and a
            // failure on the base folder leaves the type folder untouched.
            if ((WorkValid == true)
                &&
                (ParsingFileMethod.FolderCreate_WithValidCheck(ParentsFolderPath) == true)
                &&
                (ParsingFileMethod.FolderCreate_WithValidCheck(targetFolder) == true))
            {
                // This can be null if the folder vanished after being created, and the manager
                // then stays invalid.
                List<FileInfo> rtnList = ParsingFileMethod.GetFileList(targetFolder);
                if (rtnList == null) { Manager.DefaultDocFileEnabled = false; return; }
                
                Catch_DefFileList = new List<string>();
                foreach (FileInfo item in rtnList)
                {
                    if (ParsingFileMethod.GetExtensionValidCheck(item.Extension) == true)
                    {
                        string tempStr = "";
                        tempStr = item.Name;
                        Catch_DefFileList.Add(tempStr);
                    }
                }

                Manager.FileInfos.DefDocType = cmd;
                Manager.FileInfos.DefFolderPath = targetFolder;
                Manager.FileInfos.DefDocFileList = new List<string>(Catch_DefFileList);
                Manager.FileInfos.LastSelectedName = "";
                // The previous selection is kept only if that exact file name is still listed.
                // Otherwise it is cleared to an empty string.
                if (string.IsNullOrEmpty(prevSelFileName) == false && Catch_DefFileList.Contains(prevSelFileName) == true)
                {
                    Manager.FileInfos.LastSelectedName = prevSelFileName;
                }         
                Manager.ValidCheck = true;
            }
            // Any failure path leaves ValidCheck false, and here the default-document option is
            // forced off to match.
            if (Manager.ValidCheck == false)
            {
                Manager.DefaultDocFileEnabled = false;
            }  
        }
        #endregion

        #region Method
        /// <summary>
        /// Callers receive a copy made by UtilityMethod.DeepClone, not the held manager itself.
        /// </summary>
        public DefaultDocManager GetManager() { return UtilityMethod.DeepClone<DefaultDocManager>(Manager); }        
        #endregion
    }
}
