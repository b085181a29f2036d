/*
 * Saves identify and beep settings into an INI file using the Win32 WritePrivateProfileString
 * call. The constructor makes sure the settings folder exists, and SettingsUpdate then writes each
 * value under its section and key. All values are stored as text: ENABLE/DISABLE, ACTIVE/INACTIVE,
 * BUZZER/SOUND, and the buzzer frequency and duration as strings.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace Main_App
{
    public class SystemSettingInfoFileManager
    {
        private static readonly string SYSTEM_SETTINGS_FILE_NAME = "system_settings.ini";
        private static readonly string SECTION_IDENTIFY_ENABLE = "IDENTIFY_ENABLE";
        private static readonly string KEY_IDENTIFY_ENABLE = "IDTF_ENABLE";
        private static readonly string VALUE_IDENTIFY_ENABLE = "ENABLE";
        private static readonly string VALUE_IDENTIFY_DISABLE = "DISABLE";
        private static readonly string SECTION_BEEP_PROP = "BEEP_PROPERTIES";
        private static readonly string KEY_BEEP_ENABLE = "BEEP_ACTIVE";
        private static readonly string VALUE_BEEP_ACTIVE = "ACTIVE";
        private static readonly string VALUE_BEEP_INACTIVE = "INACTIVE";
        private static readonly string KEY_BEEP_TYPE = "TYPE";
        private static readonly string VALUE_BEEP_TYPE_IS_SOUND = "SOUND";
        private static readonly string VALUE_BEEP_TYPE_IS_BUZZER = "BUZZER";
        private static readonly string KEY_BEEP_BUZZ_FREQ = "BUZZ_FREQ";
        private static readonly string KEY_BEEP_BUZZ_DURATION = "BUZZ_DURATION";
        public UserAccount UserAcc { get; private set; }
        protected string SystemSetting_FolderPath = DaemonFileDef.DEPTH_SETTINGS_PATH;
        public SystemSettingInfoFileManager(UserAccount acc)
        {
            this.UserAcc = acc;
            SystemSetting_FolderPath = DaemonFileDef.DEPTH_SETTINGS_PATH;
            // Creating the folder in the constructor means later writes into the file find their
            // directory in place.
            FolderInit();
        }
        private void FolderInit()
        {
            DirectoryInfo di = new DirectoryInfo(SystemSetting_FolderPath);
            // DirectoryInfo.Create also creates any missing parent folders, and it does nothing if
            // the folder already exists.
            if (!di.Exists)
            {
                di.Create();
            }
        }
        #region API
        /// <summary>
        /// Win32 profile functions create the INI file, section or key on first write and replace
        /// an existing value.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        #endregion
        public void SettingsUpdate(DaemonSettingItems set_info)
        {
            // The file path is rebuilt on each call from the folder path and the fixed file name.
            string path = SystemSetting_FolderPath + "\\";
            path = path + SYSTEM_SETTINGS_FILE_NAME;

            string value;
            value = set_info.IdentifyEnable ? VALUE_IDENTIFY_ENABLE : VALUE_IDENTIFY_DISABLE;
            WritePrivateProfileString(SECTION_IDENTIFY_ENABLE, KEY_IDENTIFY_ENABLE, value, path);

            value = set_info.BeepInfo.IsActivate ? VALUE_BEEP_ACTIVE : VALUE_BEEP_INACTIVE;
            WritePrivateProfileString(SECTION_BEEP_PROP, KEY_BEEP_ENABLE, value, path);

            // Any type other than Buzzer is stored as SOUND.
            value = set_info.BeepInfo.Type == BeepType.Buzzer ? VALUE_BEEP_TYPE_IS_BUZZER : VALUE_BEEP_TYPE_IS_SOUND;
            WritePrivateProfileString(SECTION_BEEP_PROP, KEY_BEEP_TYPE, value, path);
            // These two numbers are written as their ToString text, with no range check.
            string buzzFrequecy = set_info.BeepInfo.BuzzerFreq.ToString();
            string buzzTimeDuration = set_info.BeepInfo.BuzzerDuration.ToString();
            WritePrivateProfileString(SECTION_BEEP_PROP, KEY_BEEP_BUZZ_FREQ, buzzFrequecy, path);
            WritePrivateProfileString(SECTION_BEEP_PROP, KEY_BEEP_BUZZ_DURATION, buzzTimeDuration, path);
        }
    }
}
