using System;

namespace Main_App
{
    public static class EXCEL_METHOD
    {
        /// <summary>
        /// Only checks that the "Excel.Application" ProgID is registered; no Excel process is
        /// started. Any exception counts as not installed.
        /// </summary>
        public static bool getInstallState()
        {
            bool InstallState = false;
            try
            {
                // CLSID 값 , (GUID) :: {00024500-0000-0000-C000-000000000046}
                // ProgID :: "Excel.Application"

                // 레지스터리 체크
                Type check_type = Type.GetTypeFromProgID("Excel.Application");
                if (check_type == null)
                {
                    // MS Excel Driver Not Found
                    InstallState = false;
                }
                else
                {
                    // MS Excel Driver Found!
                    InstallState = true;
                }
            }
            catch (Exception)
            {
                InstallState = false;
            }
            return InstallState;
        }
    }
}
