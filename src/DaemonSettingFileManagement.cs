/*
 * Stores the daemon settings as XML, written by DataContractSerializer to a fixed-name file in the
 * depth-settings folder, and reads them back. Each save is also passed to a
 * SystemSettingInfoFileManager built for the same user account. LoadFile never returns null: when
 * the file is missing or its read fails or yields null, it writes defaults through SaveFile and
 * returns them, so the file exists after any load that does not throw.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Main_App
{
    public static class DaemonSystemSettingFileDef
    {
        /// <summary>
        /// Joined with FILE_EXTENSION this gives "system.settings". Both fields are writable and
        /// are read on every save and load, so changing them moves both.
        /// </summary>
        public static String FILE_NAME = "system";
        public static String FILE_EXTENSION = ".settings";
    }

    public class DaemonSettingFileManagement
    {
        private SystemSettingInfoFileManager SystemSettingSubInfoFileManager;

        public UserAccount UserAcc { get; private set; }

        protected String DaemonStd_FolderPath = DaemonFileDef.SUB_PROPERTIES_PATH;
        protected String DaemonSettingsFolderPath = DaemonFileDef.DEPTH_SETTINGS_PATH;

        /// <summary>
        /// The sub-properties folder is created here at once, while the settings folder is created
        /// only when a save or load first needs it.
        /// </summary>
        public DaemonSettingFileManagement(UserAccount acc)
        {
            UserAcc = acc;
            DaemonStd_FolderPath = "";
            DaemonSettingsFolderPath = "";

            DaemonStd_FolderPath = DaemonFileDef.SUB_PROPERTIES_PATH;
            DaemonSettingsFolderPath = DaemonFileDef.DEPTH_SETTINGS_PATH;

            FolderInit();
            SystemSettingSubInfoFileManager = new SystemSettingInfoFileManager(UserAcc);
        }

        private void FolderInit()
        {
            DirectoryInfo dir = new DirectoryInfo(DaemonStd_FolderPath);
            if (dir.Exists == false)
            {
                dir.Create();
            }
        }

        public void SaveFile(DaemonSettingItems saveItems)
        {
            String saveFileName = DaemonSystemSettingFileDef.FILE_NAME + DaemonSystemSettingFileDef.FILE_EXTENSION;
            // For example, the settings folder, a backslash and "system.settings".
            String autoLoginSaveFileName = DaemonSettingsFolderPath + "\\" + saveFileName;

            DirectoryInfo dir = new DirectoryInfo(DaemonSettingsFolderPath);
            if (dir.Exists == false)
            {
                dir.Create();
            }
            // File.Create truncates an existing file, so each save replaces the whole content.
            using (Stream saveFileStream = File.Create(autoLoginSaveFileName))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(DaemonSettingItems));
                serializer.WriteObject(saveFileStream, saveItems);
            }

            if (SystemSettingSubInfoFileManager == null)
            {
                SystemSettingSubInfoFileManager = new SystemSettingInfoFileManager(UserAcc);
            }
            // Runs only after the file was written without throwing, so the sub-manager sees only
            // settings that reached disk.
            SystemSettingSubInfoFileManager.SettingsUpdate(saveItems);
        }

        public DaemonSettingItems LoadFile()
        {
            String ItemFileName = DaemonSystemSettingFileDef.FILE_NAME + DaemonSystemSettingFileDef.FILE_EXTENSION;
            String ItemFileName2 = DaemonSettingsFolderPath;

            ItemFileName2 += "\\";
            ItemFileName2 += ItemFileName;
            DaemonSettingItems SetItem = new DaemonSettingItems();

            DirectoryInfo dir = new DirectoryInfo(DaemonSettingsFolderPath);
            if (dir.Exists == false)
            {
                dir.Create();
            }

            // The folder is scanned for a case-insensitive match of the name, but the file is then
            // opened by the built path, not by the FileInfo that matched.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                if (file.Name.ToLower().Equals(ItemFileName.ToLower()) == true)
                {
                    try
                    {
                        using (Stream loadFileStream = File.OpenRead(ItemFileName2))
                        {
                            DataContractSerializer serializer = new DataContractSerializer(typeof(DaemonSettingItems));
                            SetItem = (DaemonSettingItems)serializer.ReadObject(loadFileStream);
                        }
                        if (SetItem == null)
                        {
                            // A null result is handled like a read failure and falls into the
                            // catch below.
                            throw new SerializationException();
                        }
                    }
                    catch
                    {
                        // Any read or deserialization error replaces the file with defaults; an
                        // exception from this SaveFile itself is not caught here.
                        SetItem = new DaemonSettingItems();
                        SaveFile(SetItem);
                    }
                    return SetItem;
                }
            }
            // *** not exist file ***
            SetItem = new DaemonSettingItems();
            // No matching file, so defaults are written, which also pushes them to the
            // sub-manager.
            SaveFile(SetItem);
            return SetItem;
        }
    }
}
