using System.Collections.Generic;


/// <summary>
/// Touch Studio - Device Info 정의
/// </summary>
namespace Main_App
{
    /// <summary>
    /// 【 Touch Studio │ Device new Protocol │ Supported device list │ Capability list info (for main list display) 】
    /// 
    /// @ Properties of the device list file
    /// </summary>
    public static class DevListFileProp
    {
        /// <summary>
        //// The folder path of device list file
        /// </summary>
        public static readonly string Dictionary = StudioFolderDef_Common.PRIMARY_EXECUTE_FILE_START_FOLDER;

        /// <summary>
        /// The name of the previous device list file
        /// </summary>
        public static readonly string PreviousFileName = "Prev_DeviceList.ini";

        /// <summary>
        /// The name of device list file
        /// </summary>
        public static readonly string FileName = "DeviceList.ini";


        
        /// <summary>
        /// The section's type string of the device set as an ETC(unknown device) in the Device List ini file
        /// </summary>
        public static readonly string Section_Untitle = "ETC_SECTION";

        /// <summary>
        /// The section's type string of the device set as TOUCH_STUDIO in the Device List ini file
        /// </summary>
        public static readonly string Section_TouchStudio = "HID_DEVICE_TOUCH_STUDIO";

        /// <summary>
        /// The section's type string of the SiW device in the Device List ini file
        /// </summary>
        public static readonly string Section_SiWDev = "HID_DEVICE_OTHER";



        /// <summary>
        /// The simple view string of the untitled section type
        /// </summary>
        public static readonly string SectionViewStr_Untitle = "Other";

        /// <summary>
        /// The simple view string of the Touch Studio section type
        /// </summary>
        public static readonly string SectionViewStr_TouchStudio = "TouchStudio";

        /// <summary>
        /// The simple view string of the SiW section type
        /// </summary>
        public static readonly string SectionViewStr_SiW = "SiW";
    }
    


    /// <summary>
    /// 【 Touch Studio │ Device new Protocol │ Supported device list │ Capability list info (for main list display) 】
    /// 
    /// @ Conversions between section types, section strings and simple view strings
    /// </summary>
    public static class SectionDefLoad
    {
        /// <summary>
        /// A converter of DeviceSectionType to a section string in the Device List file
        /// </summary>
        private static readonly Dictionary<DeviceSectionType, string> SectionConverter = new Dictionary<DeviceSectionType, string>()
        {
            { DeviceSectionType.Unknown, DevListFileProp.Section_Untitle },
            { DeviceSectionType.TouchStudio, DevListFileProp.Section_TouchStudio },
            { DeviceSectionType.SiW, DevListFileProp.Section_SiWDev }
        };

        /// <summary>
        /// 【 Touch Studio │ Device new Protocol │ Supported device list │ Capability list info (for main list display) 】
        /// 
        /// @ Convert DeviceSectionType Type to string of DeviceSectionType
        /// </summary>
        /// <param name="type">DeviceSectionType Type</param>
        public static string getSectionTypeToString(DeviceSectionType type)
        {
            string sec_str = null;
            // A type with no entry in SectionConverter returns null rather than a section string,
            // so callers must check for null.
            if (SectionConverter.ContainsKey(type))
            {
                sec_str = SectionConverter[type];
            }

            return sec_str;
        }

        /// <summary>
        /// 【 Touch Studio │ Device new Protocol │ Supported device list │ Capability list info (for main list display) 】
        /// 
        /// @ Convert string of DeviceSectionType to DeviceSectionType Type
        /// </summary>
        /// <param name="value">string of DeviceSectionType</param>
        public static DeviceSectionType getSectionTypeOfString(string value)
        {
            // Unknown is the fallback for a null string, an empty string or any unmatched string.
            // "ETC_SECTION" also maps to Unknown, so callers cannot tell an explicit ETC section
            // from an unrecognised one.
            DeviceSectionType type = DeviceSectionType.Unknown;

            // This is a reverse lookup by linear scan. It relies on every section string in
            // SectionConverter being distinct; otherwise the first match in enumeration order
            // wins.
            foreach (var tuple in SectionConverter)
            {
                if (tuple.Value == value)
                {
                    type = tuple.Key;
                    break;
                }
            }

            return type;
        }







        /// <summary>
        /// 【 Touch Studio │ Device new Protocol │ Supported device list │ Capability list info (for main list display) 】
        /// 
        /// @ Get Section Type List of string
        /// </summary>
        /// <returns>section list</returns>
        public static List<string> getSectionStringList()
        {
            // Enum.GetValues returns values in ascending numeric order, so the list follows the
            // enum's value order, not the dictionary's order.
            var values = System.Enum.GetValues(typeof(DeviceSectionType));
            List<string> ret = new List<string>();
            ret.Clear();

            foreach (DeviceSectionType enum_val in values)
            {
                var str_val = getSectionTypeToString(enum_val);

                // Unknown is excluded even though it has a mapping, so only concrete device
                // sections are listed. Enum members without a converter entry are silently
                // skipped.
                if (str_val != null && enum_val != DeviceSectionType.Unknown)
                {
                    ret.Add(str_val);
                }
            }
            
            
            return ret;
        }









        /// <summary>
        /// An replace section string to a simple section view string for viewing in devListWinodw, when calling this function
        /// </summary>
        /// <param name="sec_string">A section string of device list section</param>
        /// <returns>A simple section view string for viewing in devListWinodw</returns>
        public static string SecStringToSimpleViewString(string sec_string)
        {
            string ret_str = null;
            
            // Dictionary.ContainsKey throws ArgumentNullException on a null key, so sec_string
            // must not be null. An unmapped string returns null.
            if(SectionViewConverter.ContainsKey(sec_string))
            {
                ret_str = SectionViewConverter[sec_string];
            }

            return ret_str;
        }

        /// <summary>
        /// An replace simple section view string to a section string of device list section, when calling this function
        /// </summary>
        /// <param name="sec_string">A simple section view string for viewing in devListWinodw</param>
        /// <returns>A section string of device list section</returns>
        public static string SimpleViewStringToSecString(string sec_string)
        {
            string ret_view_str = null;
            // This is a reverse lookup over view labels. It assumes the labels are unique. A null
            // or unknown label returns null, and a null input does not throw here.
            foreach (var element in SectionViewConverter)
            {
                if (element.Value == sec_string)
                {
                    ret_view_str = element.Key;
                    break;
                }
            }

            return ret_view_str;
        }


        


        /// <summary>
        /// Convert any section string list to Simple view string of device list file, when calling this function
        /// </summary>
        /// <param name="src_sections">any section string list for storing device list file</param>
        /// <returns>Simple view string of device list file list for viewing in devListWinodw</returns>
        public static List<string> getSimpleViewString(List<string> src_sections)
        {
            List<string> ret_secs = new List<string>();
            ret_secs.Clear();

            // Sections without a view label are dropped. The result can therefore be shorter than
            // src_sections, and its indices do not line up with the input. For example, the input
            // {"HID_DEVICE_OTHER", "X"} gives {"SiW"}.
            foreach (var element in src_sections)
            {
                var tmp_sec = SecStringToSimpleViewString(element);

                if (tmp_sec != null)
                {
                    ret_secs.Add(tmp_sec);
                }
            }

            // A new list is returned, so callers get their own copy to modify.
            return new List<string>(ret_secs);
        }

        /// <summary>
        /// A converter of full device list string to a simple view string for DevListWindow, when calling this function
        /// </summary>
        private static readonly Dictionary<string, string> SectionViewConverter = new Dictionary<string, string>()
        {
            { DevListFileProp.Section_Untitle, DevListFileProp.SectionViewStr_Untitle },
            { DevListFileProp.Section_TouchStudio, DevListFileProp.SectionViewStr_TouchStudio },
            { DevListFileProp.Section_SiWDev, DevListFileProp.SectionViewStr_SiW }
        };

    }
}
