/*
 * Helpers for finding spreadsheet files on disk. They check a file extension against .xls and
 * .xlsx, test for and create folders, list a folder's files and confirm that a file exists. The
 * file-system helpers catch every exception and return false or null, so callers learn of failures
 * only through the return value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace Main_App
{
    public static class ParsingFileMethod
    {
        private static readonly List<string> ValidExtension = new List<string>() { ".xls", ".xlsx" };
        /// <summary>
        /// The comparison ignores case, so ".XLSX" is accepted.
        /// </summary>
        public static bool GetExtensionValidCheck(string extension)
        {
            bool Success = false;
            foreach (string item in ValidExtension)
            {
                if (item.ToUpper().Equals(extension.ToUpper()))
                {
                    Success = true;
                    break;
                }
            }

            return Success;
        }

        public static bool FolderExistCheck(string folderPath)
        {
            try
            {
                DirectoryInfo folder = new DirectoryInfo(folderPath);
                return folder.Exists;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Returns true when the folder already existed or was created. It returns false only if
        /// DirectoryInfo or Create throws.
        /// </summary>
        public static bool FolderCreate_WithValidCheck(string folderPath)
        {
            try
            {
                DirectoryInfo folder = new DirectoryInfo(folderPath);
                if (folder.Exists == false)
                {
                    folder.Create();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Lists only the files directly in the folder. It returns null, not an empty list, when
        /// the folder is missing or reading it fails.
        /// </summary>
        public static List<FileInfo> GetFileList(string folderPath)
        {
            try
            {
                DirectoryInfo folder = new DirectoryInfo(folderPath);
                if (folder.Exists == true)
                {
                    return folder.GetFiles().ToList<FileInfo>();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        private static bool get_FileExist(string fileFullPath)
        {
            try
            {
                FileInfo file = new FileInfo(fileFullPath);
                return file.Exists;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both an empty path and a missing file give false.
        /// </summary>
        public static bool ParsingFileValidState(string fileFullPath)
        {
            if (string.IsNullOrEmpty(fileFullPath) == false && get_FileExist(fileFullPath) == true)
            {
                return true;
            }
            return false;
        }
    }
}
