/*
 * Two serializable holders of a single name string, empty by default, each cloned through
 * ICloneable.
 */
using System;

namespace Main_App
{
    [Serializable]
    public class SimpleImportFileName : ICloneable
    {
        public String NameList { get; set; }
        public SimpleImportFileName()
        {
            this.NameList = "";
        }

        public Object Clone()
        {
            // The clone is a new object holding the same NameList string.
            return new SimpleImportFileName() { NameList = this.NameList };
        }
    }

    [Serializable]
    public class SimpleExportFileName : ICloneable
    {
        public String NameList { get; set; }

        public SimpleExportFileName()
        {
            this.NameList = "";
        }

        public Object Clone()
        {
            return new SimpleExportFileName() { NameList = this.NameList };
        }
    }
}
