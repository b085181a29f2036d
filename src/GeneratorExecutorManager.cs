/*
 * Finds generator executables in the "generator" subfolder of the application's start folder and
 * reports whether at least one exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Main_App
{
    public static class GeneratorExecutorManager
    {
        public static readonly string BaseDictionary = BinaryExportMethod.BaseDictionary;
        public static readonly string LocationPath = BaseDictionary + "\\" + "generator";
        public static readonly string NameCommonWord = "Generator";
        public static readonly string Extension = ".exe";

        /// <summary>
        /// Lists the full paths of files whose extension is .exe and whose name contains
        /// "Generator", both compared in lower case, so "MyGENERATOR.EXE" qualifies; a missing
        /// folder yields an empty list, and subfolders are not searched.
        /// </summary>
        public static List<string> getValidExecutorList()
        {
            List<string> _returnValue = new List<string>();

            DirectoryInfo searchDir = new DirectoryInfo(GeneratorExecutorManager.LocationPath);

            if (searchDir.Exists == true)
            {
                foreach (var fileInfo in searchDir.GetFiles())
                {
                    if (fileInfo.Extension.ToLower().Equals(GeneratorExecutorManager.Extension.ToLower()) == true
                        && fileInfo.Name.ToLower().Contains(GeneratorExecutorManager.NameCommonWord.ToLower()) == true)
                    {
                        _returnValue.Add(fileInfo.FullName);
                    }
                }
            }


            return new List<string>(_returnValue);
        }

        /// <summary>
        /// True when the scan finds one or more matches; each call rescans the folder.
        /// </summary>
        public static bool GeneratorExecutorCheck()
        {
            bool setReturn = false;

            if (GeneratorExecutorManager.getValidExecutorList().Count > 0)
            {
                setReturn = true;
            }

            return setReturn;
        }
    }
}
