// Stand-in for OSVersionExt (namespaces OSVersionExtension and OSVersionExt), which no package
// registry serves. It holds only what Main_App.cs, UserAccountManagement.cs and WindowMain.DeviceList.cs
// use, and reads the running OS for real: the version .NET reports (Environment.OSVersion), whether
// the OS is 64-bit, and on Windows the version numbers, installation type and Windows 10 version
// values kept in the registry under HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion, whose
// version numbers stand before the ones .NET reports.
using System;
using Microsoft.Win32;

namespace OSVersionExtension
{
    /// <summary>
    /// Windows release, told by version number. Server editions share these numbers
    /// (OSVersion.IsServer tells them apart); anything else is Unknown.
    /// </summary>
    public enum OperatingSystem
    {
        Unknown,
        WindowsXP,
        WindowsVista,
        Windows7,
        Windows8,
        Windows81,
        Windows10,
        Windows11
    }

    public static class OSVersion
    {
        private const string CurrentVersionKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// Without an application manifest .NET Framework reports Windows 8.1 and later as 6.2
        /// (build 9200), so major, minor and build come from the registry where it has them
        /// (Windows 8.1 keeps only the "6.3" text of CurrentVersion).
        /// </summary>
        public static System.OperatingSystem GetOSVersion()
        {
            System.OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
                return os;

            Version v;
            if (!Version.TryParse(CurrentVersionValue("CurrentVersion") as string, out v))
                v = os.Version;
            return new System.OperatingSystem(os.Platform, new Version(
                Convert.ToInt32(CurrentVersionValue("CurrentMajorVersionNumber") ?? v.Major),
                Convert.ToInt32(CurrentVersionValue("CurrentMinorVersionNumber") ?? v.Minor),
                Convert.ToInt32(CurrentVersionValue("CurrentBuildNumber") ?? os.Version.Build)));
        }

        public static OperatingSystem GetOperatingSystem()
        {
            System.OperatingSystem os = GetOSVersion();
            if (os.Platform != PlatformID.Win32NT)
                return OperatingSystem.Unknown;

            Version v = os.Version;
            if (v.Major == 5 && v.Minor >= 1)
                return OperatingSystem.WindowsXP;
            if (v.Major == 6)
            {
                switch (v.Minor)
                {
                    case 0: return OperatingSystem.WindowsVista;
                    case 1: return OperatingSystem.Windows7;
                    case 2: return OperatingSystem.Windows8;
                    case 3: return OperatingSystem.Windows81;
                }
            }
            if (v.Major == 10 && v.Minor == 0)
            {
                // Windows 11 kept version 10.0 and starts at build 22000.
                return (v.Build >= 22000) ? OperatingSystem.Windows11 : OperatingSystem.Windows10;
            }
            return OperatingSystem.Unknown;
        }

        public static bool IsWorkstation
        {
            get { return InstallationType() == "Client"; }
        }

        public static bool IsServer
        {
            get
            {
                string type = InstallationType();
                return type != null && type.StartsWith("Server");
            }
        }

        public static bool Is64BitOperatingSystem
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>
        /// Values Windows 10 and later keep in the registry; each is null where it is not there
        /// (DisplayVersion exists from 20H2 on).
        /// </summary>
        public static OSVersionExt.MajorVersion10.MajorVersion10Properties MajorVersion10Properties()
        {
            return new OSVersionExt.MajorVersion10.MajorVersion10Properties
            {
                ReleaseId = CurrentVersionValue("ReleaseId")?.ToString(),
                DisplayVersion = CurrentVersionValue("DisplayVersion")?.ToString(),
                UBR = CurrentVersionValue("UBR")?.ToString()
            };
        }

        /// <summary>
        /// "Client", "Server" or "Server Core"; null when not on Windows or not recorded.
        /// </summary>
        private static string InstallationType()
        {
            return CurrentVersionValue("InstallationType") as string;
        }

        private static object CurrentVersionValue(string name)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return null;

            // The 64-bit view, so a 32-bit process reads the same values as the OS itself.
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey key = hklm.OpenSubKey(CurrentVersionKey))
            {
                return key?.GetValue(name);
            }
        }
    }
}

namespace OSVersionExt
{
    /// <summary>
    /// A type (not a namespace), so that <c>MajorVersion10.MajorVersion10Properties</c> binds
    /// under <c>using OSVersionExt;</c>.
    /// </summary>
    public static class MajorVersion10
    {
        public class MajorVersion10Properties
        {
            public string ReleaseId { get; internal set; }

            public string DisplayVersion { get; internal set; }

            public string UBR { get; internal set; }
        }
    }
}
