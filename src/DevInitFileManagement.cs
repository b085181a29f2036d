/*
 * Keeps a list of USB devices, each with a VID/PID pair, a section type and a title, and stores it
 * in an INI file. DevListControl holds static helpers: it builds unique "title_N" names, converts
 * IDs to and from the "0xVVVV,0xPPPP" value text, and returns new lists with entries hidden,
 * restored, removed, added or replaced. DevInitFileManagement parses the INI file into a
 * case-insensitive dictionary of sections, each mapping keys to values, and writes entries through
 * the Win32 profile API. After each write it parses the file again, so the dictionary tracks what
 * is on disk. DevUpdate joins the two: it checks the cached section for a matching device, picks a
 * free title and writes the new entry under the section named for the device type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace Main_App
{
    /// <summary>
    /// Stateless helpers for device-list entries; apart from the read-only DefaultInitInfo and
    /// ViewHideInfo tables, each method works only on its arguments and returns a new list or
    /// string.
    /// </summary>
    public static class DevListControl
    {
        /// <summary>
        ///  Launch 시에 Touch Studio, SiW Device List Default를 어떤 것으로 할 지 정하려면 여기서 설정해야 함.
        /// </summary>
        public const string DefaultTouchStudioDeviceName = "hid";
        public const string DefaultSiWDeviceName = "siw";
        public const string DefaultOtherDeviceName = "other";
        /// <summary>
        /// Separator between a title and its numeric suffix; getModifiedTitleName and
        /// ModifiedTitleNameToOriginalTitle both use it, so changing it changes how both existing
        /// and new names are read.
        /// </summary>
        public const char NumberAddHeader = '_';

        public static List<DeviceConnectInfo> getDefaultInitInfo()
        {
            // Returns a new list, so a caller that adds or removes entries leaves DefaultInitInfo
            // itself unchanged.
            return new List<DeviceConnectInfo>(DefaultInitInfo);
        }

        /// <summary>
        ///  Title 뒤에 '_'와 번호를 붙인 Title("HID_0", "HID_1" 등등)을 만든다.
        /// </summary>
        /// <param name="titleName"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string getModifiedTitleName(string titleName, int number)
        {
            // For example "HID" and 3 give "HID_3".
            return titleName + NumberAddHeader.ToString() + number.ToString();
        }

        /// <summary>
        ///  변조된 Title("HID_0", "HID_1" 등등) 포맷을 원래 Title("HID")로 변환한다.
        ///   만약 Valid한 값으로 화인되지 않으면 Input과 같은 문자열을 리턴한다.
        ///   no '_' or invalid number, return same value as input 
        /// </summary>
        /// <param name="modifiedTitle"></param>
        /// <returns></returns>
        public static string ModifiedTitleNameToOriginalTitle(string modifiedTitle)
        {
            // Splits on every '_', but only the last part is tested as the number, so "SiW_0_1"
            // has its last part "1" checked and is cut back to "SiW_0".
            string[] continual_subtitle = modifiedTitle.Split(NumberAddHeader);
            string original_title = modifiedTitle;
            if (continual_subtitle.Length > 1)
            {
                //  number checking. - 분리해놓은 문자열의 숫자를 확인함.
                try
                {
                    string latest_title_numbering = continual_subtitle[continual_subtitle.Length - 1];
                    // Used only as a check: text that is not a base-10 integer throws here and
                    // jumps to the catch, leaving original_title equal to the input.
                    Convert.ToInt64(latest_title_numbering, 10);

                    // numbering check is passed
                    int original_length = modifiedTitle.Length - latest_title_numbering.Length - NumberAddHeader.ToString().Length - 1;
                    // The start index equals modifiedTitle.Length - suffixLength - 1, which is the
                    // position of the last '_'. Trace for "HID_12": original_length = 6 - 2 - 1 -
                    // 1 = 2, Remove(3, 3) drops "_12" and gives "HID".
                    original_title = modifiedTitle.Remove(original_length + 1, latest_title_numbering.Length + NumberAddHeader.ToString().Length);

                }
                catch
                {
                    // Only logs to the console; the method still returns the unchanged input.
                    Console.WriteLine("----------------------------------------");
                    Console.WriteLine("Invalid ModifiedTitleName Numbering");
                    Console.WriteLine("----------------------------------------");
                }
            }
            return original_title;
        }

        /// <summary>
        /// 겹치지 않게 치환된 title를 가져온다.
        /// </summary>
        /// <param name="existNames"></param>
        /// <param name="titleName"></param>
        /// <returns></returns>
        public static string getValidTitleName(List<string> existNames, string titleName)
        {
            int index = 0;
            string retName = titleName;
            // With no list, an empty list or a title not yet in use, the title is returned as
            // given; a suffix is added only on a clash.
            if (existNames == null) return titleName;
            if (existNames.Count <= 0) return titleName;

            if (existNames.Contains(titleName) == false) return titleName;
            else
            {
                // Tries "title_0", "title_1" and so on until one is not in existNames. For
                // example, with existNames {"HID", "HID_0"}, index 0 clashes and index 1 does not,
                // so "HID_1" is returned. The check uses List.Contains, so it is case-sensitive.
                while (existNames.Contains(getModifiedTitleName(titleName, index)) == true)
                {
                    // After 60000 tries retName is changed, and the check below then returns null;
                    // DevUpdate treats null as DevListAddResult.Fail.
                    if (index >= 60000)
                    {
                        retName = titleName + "(ERR)";
                        break;
                    }
                    else index++;
                }

                /// out of type range
                if (retName != titleName) return null;
                else return getModifiedTitleName(retName, index);
            }
        }

        /// <summary>
        /// For Init File Read and Write, convert List Item to Key String
        /// </summary>
        /// <param name="item_info"></param>
        /// <returns></returns>
        public static string Convert_IdToString(DeviceConnectInfo item_info)
        {
            // X4 pads to at least four upper-case hex digits, so VID 0x29BD and PID 0x4101 give
            // "0x29BD,0x4101", the value format that Converter_InitFileToDevListItem reads back.
            string vid = string.Format("0x{0:X4}", item_info.VID);
            string pid = string.Format("0x{0:X4}", item_info.PID);
            return "" + vid + "," + pid;
        }

        /// <summary>
        /// Convert a key value to a DevListItem thanks to its device type.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="dev_type"></param>
        /// <returns></returns>
        public static DeviceConnectInfo Converter_InitFileToDevListItem(string key, string value, string dev_type)
        {
            // The section name becomes the device type; this lookup is outside the try, so only
            // the ID parsing below falls back on errors.
            DeviceSectionType type = SectionDefLoad.getSectionTypeOfString(dev_type);

            try
            {
                // Empty parts are dropped, so ",0x1234" leaves a single part; then temp[1] throws
                // and the fallback entry is returned.
                string[] temp = value.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                temp[0] = temp[0].Trim();
                // Removed because NumberStyles.AllowHexSpecifier accepts only bare hex digits, not
                // a "0x" prefix.
                temp[0] = temp[0].Replace("0x", "");

                temp[1] = temp[1].Trim();
                temp[1] = temp[1].Replace("0x", "");

                // Round trip of "0x29BD,0x4101": the parts become "29BD" and "4101" and are parsed
                // as VID 0x29BD and PID 0x4101, with the INI key as the title.
                return new DeviceConnectInfo(
                    (ushort)int.Parse(temp[0], NumberStyles.AllowHexSpecifier),
                    (ushort)int.Parse(temp[1], NumberStyles.AllowHexSpecifier),
                    type,
                    key
                    );
            }
            catch
            {
                // Any parse failure, including a null value or a missing second part, yields VID 0
                // and PID 0 with type Unknown; GetValidDevItemVariable drops such entries through
                // its non-zero check.
                return new DeviceConnectInfo(0, 0, DeviceSectionType.Unknown, key);
            }
        }


        /// <summary>
        ///  초기에 실행시에 셋팅하는 리스트
        /// </summary>
        public static readonly List<DeviceConnectInfo> DefaultInitInfo = new List<DeviceConnectInfo>()
        {
            new DeviceConnectInfo(0x7777, 0xB030, DeviceSectionType.TouchStudio, "I2C-HostBoard"),
            new DeviceConnectInfo(0x7777, 0xFFF0, DeviceSectionType.TouchStudio, "BELVEVEX126"),
            new DeviceConnectInfo(0x32D7, 0x0001, DeviceSectionType.TouchStudio, "AM126-R01"),
            new DeviceConnectInfo(0x32D7, 0x0002, DeviceSectionType.TouchStudio, "AM126-R02"),
            new DeviceConnectInfo(0x32D7, 0x0003, DeviceSectionType.TouchStudio, "AM126-R03"),
            new DeviceConnectInfo(0x32D7, 0x0004, DeviceSectionType.TouchStudio, "AM126-R04"),
            new DeviceConnectInfo(0x29BD, 0x4101, DeviceSectionType.SiW, "SiW_0"),
            new DeviceConnectInfo(0x29BD, 0x4102, DeviceSectionType.SiW, "SiW_1"),
           
         };

        /// <summary>
        /// Entries left out of the view by Get_DefaultHide_Items and appended again by
        /// Set_HidenItemRecovery; matching in both uses ItemEquals.
        /// </summary>
        public static readonly List<DeviceConnectInfo> ViewHideInfo = new List<DeviceConnectInfo>()
        {
            new DeviceConnectInfo(0x7777, 0xB030, DeviceSectionType.TouchStudio, "I2C-HostBoard"),
        };


        /// <summary>
        /// Returns deep clones of the src entries that match no ViewHideInfo entry, so edits to the
        /// result do not reach the caller's objects.
        /// </summary>
        public static List<DeviceConnectInfo> Get_DefaultHide_Items(List<DeviceConnectInfo> src)
        {
            List<DeviceConnectInfo> res = new List<DeviceConnectInfo>();
            res.Clear();
            foreach (DeviceConnectInfo item in src)
            {
                bool src_add = false;
                foreach (DeviceConnectInfo h_item in ViewHideInfo)
                {
                    if (h_item.ItemEquals(item))
                    {
                        src_add = true;
                        break;
                    }
                }
                // src_add here means "matched a hidden entry", so only entries that match none are
                // kept.
                if (!src_add) res.Add(item.DeepClone<DeviceConnectInfo>());
            }
            return new List<DeviceConnectInfo>(res);
        }

        /// <summary>
        /// Reverses Get_DefaultHide_Items: each ViewHideInfo entry that matches nothing in the list
        /// is appended at the end, so one already present is not duplicated.
        /// </summary>
        public static List<DeviceConnectInfo> Set_HidenItemRecovery(List<DeviceConnectInfo> src)
        {
            List<DeviceConnectInfo> res = new List<DeviceConnectInfo>(src);

            foreach (DeviceConnectInfo item in ViewHideInfo)
            {
                bool src_add = false;
                foreach (DeviceConnectInfo src_item in res)
                {
                    if (src_item.ItemEquals(item)) src_add = true;
                }
                if (!src_add) res.Add(item);

            }
            return new List<DeviceConnectInfo>(res);
        }


        /// <summary>
        /// Removes every entry that matches delete_item through ItemEquals, duplicates included,
        /// and deep-clones the rest.
        /// </summary>
        public static List<DeviceConnectInfo> Get_SelectedItemDeleteList(List<DeviceConnectInfo> src, DeviceConnectInfo delete_item)
        {
            List<DeviceConnectInfo> res = new List<DeviceConnectInfo>();
            res.Clear();
            foreach (DeviceConnectInfo item in src)
            {
                bool src_add = false;
                if (item.ItemEquals(delete_item))
                {
                    src_add = true;
                }
                if (!src_add) res.Add(item.DeepClone<DeviceConnectInfo>());
            }
            return res;
        }

        /// <summary>
        /// Clones every src entry and appends a clone of add_item only if no entry matched it, so
        /// adding an existing device leaves the list the same size.
        /// </summary>
        public static List<DeviceConnectInfo> Get_SelectedItemAddList(List<DeviceConnectInfo> src, DeviceConnectInfo add_item)
        {
            List<DeviceConnectInfo> res = new List<DeviceConnectInfo>();
            res.Clear();

            bool src_add = false;
            foreach (DeviceConnectInfo item in src)
            {
                if (item.ItemEquals(add_item))
                {
                    src_add = true;
                }
                res.Add(item.DeepClone<DeviceConnectInfo>());
            }

            if (!src_add) res.Add(add_item.DeepClone<DeviceConnectInfo>());

            return res;
        }

        /// <summary>
        /// Only Edit Title Name. Empty String -> Editable
        /// </summary>
        /// <param name="comp_a"></param>
        /// <param name="comp_b"></param>
        /// <returns></returns>
        private static bool IsInfoEquals(DeviceConnectInfo comp_a, DeviceConnectInfo comp_b)
        {
            // Strict match on VID, PID, section type and exact, case-sensitive title; unlike
            // ItemEquals, it is used only to find the entry being replaced.
            bool res = false;
            if (comp_a.VID == comp_b.VID
                && comp_a.PID == comp_b.PID
                && comp_a.InfoDeviceSectionType == comp_b.InfoDeviceSectionType
                && (comp_a.TITLE_NAME == comp_b.TITLE_NAME)
               )
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Puts new_item in place of the first entry that equals prev_item and keeps its position.
        /// Later equal entries stay as they are, and if nothing matches, new_item is not added.
        /// Unlike the other list helpers, entries are not cloned.
        /// </summary>
        public static List<DeviceConnectInfo> Get_SelectedItemUpdatedList(List<DeviceConnectInfo> src, DeviceConnectInfo prev_item, DeviceConnectInfo new_item)
        {
            List<DeviceConnectInfo> res = new List<DeviceConnectInfo>();
            res.Clear();

            bool src_add = false;
            foreach (DeviceConnectInfo item in src)
            {
                if (!src_add && IsInfoEquals(prev_item, item))
                {
                    res.Add(new_item);
                    src_add = true;
                }
                else res.Add(item);
            }
            return res;
        }
    }

    /// <summary>
    /// Wraps one INI device-list file: the ini dictionary is the parsed copy used by DevUpdate,
    /// GetValue, GetSections and GetValidDevItemVariable, while Read and Write go to the disk
    /// through kernel32.
    /// </summary>
    public class DevInitFileManagement
    {
        /// <summary>
        /// True only when the file existed when constructed and parsed without error; a missing
        /// file leaves it false and the dictionary empty.
        /// </summary>
        public bool IsNewGenSuccess { get; set; }
        /// <summary>
        /// Full file path built in the constructor; used by every read and write.
        /// </summary>
        string Path; //Ini 파일 경로

        // UNTITLE_SECTION
        string UNTITLE_SECTION = DevListFileProp.Section_Untitle;

        // Ini File (dictionary) - Section(string), Key Value(Dicationary)
        private Dictionary<string, Dictionary<string, string>> ini =
             new Dictionary<string, Dictionary<string, string>>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Win32 call that creates or updates Key=Value under [Section], creating the file or
        /// section when needed.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern long WritePrivateProfileString(string Section, string Key, string Value, string FilePath);

        /// <summary>
        /// Win32 call that copies the value into RetVal, returning Default when the key or section
        /// is absent and cutting the value to fit Size characters.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string FilePath);

        /// <summary>
        ///  Ini 파일 생성자
        /// </summary>
        /// <param name="dictionary">Folder Path</param>
        /// <param name="fileFullName">File name. must be with extention (ini)</param>
        public DevInitFileManagement(string dictionary, string fileFullName)
        {
            Path = System.IO.Path.Combine(dictionary, fileFullName);
            IsNewGenSuccess = true;
            // An existing file is parsed at once; otherwise nothing is read until a Write creates
            // it.
            if (File.Exists(Path)) // 파일이 있으면 그 파일 기반으로 읽는다.
            {
                if (!IniReader(Path))
                {
                    IsNewGenSuccess = false;
                    return;
                }
            }
            else IsNewGenSuccess = false;
        }

        /// <summary>
        ///  Key 값으로 Ini 파일을 읽는다.
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Section"></param>
        /// <returns></returns>
        public string Read(string Key, string Section = null)
        {
            var RetVal = new StringBuilder(255);
            // Reads from the disk, not from the dictionary; a null section means UNTITLE_SECTION,
            // and values longer than the 255-character buffer are cut short.
            GetPrivateProfileString(Section ?? UNTITLE_SECTION, Key, "", RetVal, 255, Path);
            return RetVal.ToString();
        }

        /// <summary>
        ///  Key 값과 Section으로 파일을 쓴다.
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="Section"></param>
        public void Write(string Key, string Value, string Section)
        {
            // A null section goes to UNTITLE_SECTION.
            WritePrivateProfileString(Section ?? UNTITLE_SECTION, Key, Value, Path);

            // Parses the file again so that DevUpdate, GetValue and GetSections see the entry just
            // written.
            if(File.Exists(Path))
                IniReader(Path);
        }

        /// <summary>
        /// Writes a device under the section named for its type unless an equal device is already
        /// stored there. It returns AlreadyExist for a match, Fail for an unknown type or when no
        /// free title is found, and Success otherwise.
        /// </summary>
        public DevListAddResult DevUpdate(DeviceConnectInfo DevItemValue)
        {
            // 기본값은 Success
            DevListAddResult result = DevListAddResult.Success;
            string dev_type = SectionDefLoad.getSectionTypeToString(DevItemValue.InfoDeviceSectionType);
            // Nothing is written for a type without a section name.
            if (dev_type == null) return DevListAddResult.Fail;

            /// Section - device type(string) : Key - Title Name
            if (ini.ContainsKey(dev_type))
            {
                bool isExistItem = false;
                // Each stored value is parsed back into a DeviceConnectInfo so that it can be
                // compared by ItemEquals.
                foreach (KeyValuePair<string, string> item in ini[dev_type])
                {
                    string keyStr = item.Key;
                    DeviceConnectInfo DevItemIniValue = DevListControl.Converter_InitFileToDevListItem(keyStr, item.Value, dev_type);
                    if (DevItemIniValue.ItemEquals(DevItemValue))
                    {
                        isExistItem = true;
                        break;
                    }
                }
                if (!isExistItem)
                {
                    List<string> existWrittens = ini[dev_type].Keys.ToList<string>();
                    // Current keys of the section are the titles in use. For example, with "SiW_0"
                    // and "SiW_1" present, a new device titled "SiW_0" is written as "SiW_0_0".
                    string titleName = DevListControl.getValidTitleName(existWrittens, DevItemValue.TITLE_NAME);
                    if (titleName == null)
                    {
                        result = DevListAddResult.Fail;
                    }
                    if (result == DevListAddResult.Success)
                    {
                        // Written as "title=0xVVVV,0xPPPP"; Write then refreshes the dictionary
                        // from disk.
                        Write(titleName, DevListControl.Convert_IdToString(DevItemValue), dev_type);
                    }
                }
                else
                {
                    result = DevListAddResult.AlreadyExist;
                }

            }
            else
            {
                /// New Dev Type -> Write new Section
                string titleName = DevListControl.getValidTitleName(null, DevItemValue.TITLE_NAME);
                // getValidTitleName returns the title unchanged for a null list, so this branch
                // does not fail.
                if (titleName == null)
                {
                    result = DevListAddResult.Fail;
                }
                if (result == DevListAddResult.Success)
                {
                    Write(titleName, DevListControl.Convert_IdToString(DevItemValue), dev_type);
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the dictionary without clearing it: each section in the file replaces the cached
        /// section of the same name, and sections not in the file are left as they were. Any
        /// exception, such as an unreadable file, makes it return false.
        /// </summary>
        public bool IniReader(string file)
        {
            bool ret = true;
            try
            {
                string rawdata;
                rawdata = File.ReadAllText(file);//reads ini into a var
                Dictionary<string, string> currentsection = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase); // case insensitive
                // Lines before the first [section] header go into a section named "", which
                // GetSections leaves out.
                ini[""] = currentsection;
                
                // Splitting on "\n" and trimming also removes "\r" from CRLF lines; blank lines
                // are skipped.
                foreach (string line in rawdata.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim()))
                {
                    if (line.StartsWith(";")) continue; //A comment
                    else if (line.StartsWith("[") && line.EndsWith("]")) //New section
                    {
                        currentsection = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase); // case insensitive
                        // The line ends with ']', so this takes the text between the brackets; a
                        // header that appears twice replaces its earlier section.
                        ini[line.Substring(1, line.LastIndexOf("]") - 1)] = currentsection;
                    }
                    else //Key/value pair...
                    {
                        // Splits at the first '=' only, so values may contain '='. Text around it
                        // is not trimmed, so "A = B" is stored as key "A " with value " B", and a
                        // repeated key keeps its last value.
                        int index = line.IndexOf("=");
                        if (index == -1) currentsection[line] = ""; //Key has no value...
                        else currentsection[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
            }
            catch
            {
                // On failure the sections parsed before the error stay in the dictionary.
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Returns the devices of one cached section, skipping entries whose VID or PID is 0, which
        /// includes every entry that Converter_InitFileToDevListItem could not parse.
        /// </summary>
        public List<DeviceConnectInfo> GetValidDevItemVariable(string section)
        {
            List<DeviceConnectInfo> list = new List<DeviceConnectInfo>();
            list.Clear();
            if (ini.ContainsKey(section))
            {
                foreach (KeyValuePair<string, string> item in ini[section])
                {
                    string keyStr = item.Key;
                    DeviceConnectInfo devItem = DevListControl.Converter_InitFileToDevListItem(keyStr, item.Value, section);
                    if (devItem.VID != 0 && devItem.PID != 0)
                    {
                        list.Add(devItem);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Get Value of Device List INI File using a given key, section.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="section"></param>
        /// <param name="default"></param>
        /// <returns></returns>
        public string GetValue(string key, string section, string @default)
        {
            // Lookups use the cached dictionary and ignore case in section and key names; a
            // missing section or key gives @default.
            if (!ini.ContainsKey(section)) return @default;
            if (!ini[section].ContainsKey(key)) return @default;

            return ini[section][key];
        }

        /// <summary>
        ///  Get the Device List Initialization's section names (String).
        /// </summary>
        /// <returns>List<String> list of section names. it do not contains null string</returns>
        public List<string> GetSections()
        {
            // Excludes only the "" root section that IniReader creates for lines before any
            // header.
            return ini.Keys.Where(t => t != "").ToList();
        }

    }
}
