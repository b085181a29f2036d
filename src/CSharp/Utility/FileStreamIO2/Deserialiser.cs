using System;
using System.Runtime.InteropServices;

namespace Main_App.CSharp.Utility.FileStreamIO2
{
    public static class Deserialiser
    {
        /// <summary>
        /// Lays the report bytes over a sequential-layout type, first byte first.
        /// </summary>
        public static T ReportToStructure<T>(byte[] report)
        {
            GCHandle handle = GCHandle.Alloc(report, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
