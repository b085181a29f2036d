/*
 * Reads Windows account and operating-system details. UserAccountManager takes the current
 * identity's name after its last backslash and matches it against accounts from the WMI
 * Win32_UserAccount query, returning that match, a list holding it, or every account.
 * UserAccountInfo holds a domain and user name and joins them into a qualified form, and
 * GetTaskNames appends the user name to a task name. WindowsVersionInfo reads version data through
 * the OSVersionExt library once, when the class is first used, while Global_WindowsVersionInfos is
 * a settable holder that starts at default values.
 */
using OSVersionExt;
using OSVersionExtension;
using System;
using System.Collections.Generic;
using System.Management;
using System.Security.Principal;

namespace Main_App
{
    public class UserAccountInfo : ICloneable
    {
        public string Domain { get; set; } = "";

        public string UserName { get; set; } = "";

        /// <summary>
        /// Copies both strings into a new instance, so assigning the clone's properties leaves this
        /// instance unchanged.
        /// </summary>
        public object Clone() => new UserAccountInfo() { Domain = this.Domain, UserName = this.UserName };

        public string FullPath
        {
            get
            {
                string fp = UserName;
                if (!string.IsNullOrWhiteSpace(Domain))
                {
                    fp = fp.Insert(0, Domain + @"\");
                }

                return fp;
            }
        }
    }

    public static class UserAccountManager
    {
        /// <summary>
        /// Any exception during the lookup prints a fixed error line instead of the account
        /// details.
        /// </summary>
        public static void CurrentUserInfoView()
        {
            try
            {
                WindowsIdentity winUserIdenti = WindowsIdentity.GetCurrent();
                // Keeps the text after the last backslash. A name without one is kept whole,
                // because LastIndexOf returns -1 and the substring then starts at 0.
                string winUserName = winUserIdenti.Name.Substring(winUserIdenti.Name.LastIndexOf('\\') + 1);

                WindowsPrincipal winUser = new WindowsPrincipal(winUserIdenti);
                bool isAdmin = winUser.IsInRole(WindowsBuiltInRole.Administrator);
                bool isUser = winUser.IsInRole(WindowsBuiltInRole.User);
                string process_owner = "";

                process_owner = Environment.UserName;
                Console.WriteLine("Current User Name : " + winUserName + " (Environment Name : " + process_owner + ") ");
                // The role flags print as TRUE or FALSE.
                Console.WriteLine("Current Process : isAdmin = " + isAdmin.ToString().ToUpper() + " / isUser = " + isUser.ToString().ToUpper());
            }
            catch
            {
                Console.WriteLine("User initialize mode information read Error Occur");
            }
        }

        /// <summary>
        /// 현재 사용자 계정 정보 조회.
        /// </summary>
        /// <returns>정상인 경우 user account, 아닌 경우 null</returns>
        public static UserAccountInfo GetCurrentUserInfo()
        {
            // default.
            UserAccountInfo resultPack = null;

            // These identity calls sit outside the try, so their exceptions reach the caller
            // instead of producing null.
            WindowsIdentity winUserIdenti = WindowsIdentity.GetCurrent();
            string winUserName = winUserIdenti.Name.Substring(winUserIdenti.Name.LastIndexOf('\\') + 1);
            WindowsPrincipal winUser = new WindowsPrincipal(winUserIdenti);
            bool isAdmin = winUser.IsInRole(WindowsBuiltInRole.Administrator);
            bool isUser = winUser.IsInRole(WindowsBuiltInRole.User);
            try
            {
                ManagementObjectSearcher winService = new ManagementObjectSearcher("SELECT * FROM Win32_UserAccount");
                foreach (ManagementObject mngService in winService.Get())
                {
                    string ServiceName = mngService["Name"].ToString();
                    // Matching uses the name only, case-sensitive, so the first account with that
                    // name wins whatever its domain. If nothing matches, the result stays null.
                    if (winUserName.Equals(ServiceName))
                    {
                        resultPack = new UserAccountInfo();
                        resultPack.Domain = mngService["Domain"].ToString();
                        resultPack.UserName = mngService["Name"].ToString();
                        break;
                    }
                }
            }
            catch
            {
                // A failed query, or a missing Name or Domain value that throws on ToString, also
                // ends as null.
                resultPack = null;
            }

            return resultPack;
        }

        /// <summary>
        /// 현재 사용자 계정 목록.
        /// </summary>
        public static List<UserAccountInfo> GetAccountAdmin()
        {
            // default.
            var resultPack = new List<UserAccountInfo>();
 
            // Returns at most one entry, the account whose name matches the current user. It
            // returns an empty list when nothing matches or the query throws, while the identity
            // calls here can still throw to the caller.
            WindowsIdentity winUserIdenti = WindowsIdentity.GetCurrent();
            string winUserName = winUserIdenti.Name.Substring(winUserIdenti.Name.LastIndexOf('\\') + 1);
            WindowsPrincipal winUser = new WindowsPrincipal(winUserIdenti);
            bool isAdmin = winUser.IsInRole(WindowsBuiltInRole.Administrator);
            bool isUser = winUser.IsInRole(WindowsBuiltInRole.User);
            try
            {
                ManagementObjectSearcher winService = new ManagementObjectSearcher("SELECT * FROM Win32_UserAccount");
                foreach (ManagementObject mngService in winService.Get())
                {
                    UserAccountInfo src = new UserAccountInfo();
                    src.Domain = mngService["Domain"].ToString();
                    src.UserName = mngService["Name"].ToString();
                    if (winUserName.Equals(src.UserName))
                    {
                        resultPack.Add(src);
                        break; // 현재 사용자만 해당하면 계속해서 탐색할 이유는 없으므로 break
                    }
                }
            }
            catch
            {
                // Replaces any partial result with an empty list.
                resultPack = new List<UserAccountInfo>(); ;
            }
            return resultPack;
        }

        /// <summary>
        /// read account list.
        /// </summary>
        public static List<UserAccountInfo> GetAccountList()
        {
            // Every account the query returns is added in the query's order. A single exception
            // discards the accounts already read and returns an empty list.
            var resultPack = new List<UserAccountInfo>();
            try
            {
                ManagementObjectSearcher winService = new ManagementObjectSearcher("SELECT * FROM Win32_UserAccount");
                foreach (ManagementObject mngService in winService.Get())
                {
                    UserAccountInfo src = new UserAccountInfo();
                    src.Domain = mngService["Domain"].ToString();
                    src.UserName = mngService["Name"].ToString();
                    resultPack.Add(src);

                    string userDomain = mngService["Domain"].ToString();
                    string userName = mngService["Name"].ToString();
                    string log = userDomain + @"\" + userName;
                }

            }
            catch
            {
                resultPack = new List<UserAccountInfo>(); ;
            }

            return resultPack;
        }

        /// <summary>
        /// 사용자 이름을 붙인 태스크 이름 반환.
        /// </summary>
        public static string GetTaskNames(string src, UserAccountInfo userInfo)
        {
            // default.
            string taskname = src;

            // Appends _UserName only when the name is non-blank: Updater with user1 gives
            // Updater_user1. A null userInfo throws NullReferenceException, and a null src with a
            // name gives _user1.
            if (!(String.IsNullOrWhiteSpace(userInfo.UserName)))
            {
                taskname += "_";
                taskname += userInfo.UserName;
            }

            return taskname;
        }
    }

    public static class WindowsVersionInfo
    {
        /// <summary>
        /// Static fields initialise in declaration order on first use of the class, and each of
        /// these three lines queries the version separately.
        /// </summary>
        public readonly static int WinVer_Major = OSVersion.GetOSVersion().Version.Major;
        public readonly static int WinVer_Minor = OSVersion.GetOSVersion().Version.Minor;
        public readonly static int WinVer_Build = OSVersion.GetOSVersion().Version.Build;
        public readonly static OSVersionExtension.OperatingSystem OS_Type = OSVersion.GetOperatingSystem();
        public readonly static bool IsWorkstation = OSVersion.IsWorkstation;
        public readonly static bool IsServer = OSVersion.IsServer;
        public readonly static bool Is64BitOperatingSystem = OSVersion.Is64BitOperatingSystem;
        /// <summary>
        /// This field must stay below WinVer_Major, because Get_Win10_VersionProp reads that field.
        /// Placed above it, the field would still be 0 and this would always be null. An exception
        /// in any initialiser here surfaces as TypeInitializationException on first use.
        /// </summary>
        public readonly static MajorVersion10.MajorVersion10Properties Windows10_VersionProp = Get_Win10_VersionProp();

        public static MajorVersion10.MajorVersion10Properties Get_Win10_VersionProp()
        {
            // default.
            MajorVersion10.MajorVersion10Properties verProp = null;

            try
            {
                // Below major version 10, or when the properties call throws, the result is null.
                if (WindowsVersionInfo.WinVer_Major >= 10)
                {
                    verProp = OSVersion.MajorVersion10Properties();
                }
            }
            catch
            {
                verProp = null;
            }
            return verProp;
        }
    }

    public static class Global_WindowsVersionInfos
    {
        /// <summary>
        /// These hold 0, false, empty or null until some caller assigns real values.
        /// </summary>
        public static int WinVer_Major { get; set; } = 0;
        public static int WinVer_Minor { get; set; } = 0;
        public static int WinVer_Build { get; set; } = 0;
        public static OSVersionExtension.OperatingSystem OS_Type { get; set; } = default(OSVersionExtension.OperatingSystem);
        public static string OS_TypeString { get; set; } = "";
        public static bool IsWorkstation { get; set; } = false;
        public static bool IsServer { get; set; } = false;
        public static bool Is64BitOperatingSystem { get; set; } = false;
        public static MajorVersion10.MajorVersion10Properties Windows10_VersionProp { get; set; } = null;

        /// <summary>
        /// One mutable dictionary, shared by the whole process and created when the type
        /// initialises.
        /// </summary>
        public static Dictionary<string, string> PopupInfos = new Dictionary<string, string>();
    }
}
