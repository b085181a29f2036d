/*
 * Caches the last DefaultDocFileInformation it sees and lets a binding read or write one of its
 * four fields, chosen by the ConverterParameter name. Convert stores the incoming object and
 * returns the named field. ConvertBack builds a new object from the cache with only that field
 * taken from the edited value, so a Convert must have run before any ConvertBack.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;
using Main_App;

namespace Main_App
{
    /// <summary>
    /// The last value passed to Convert is kept in a field of this converter instance, shared by
    /// every binding that uses it. ConvertBack rebuilds the object from that cache with one field replaced.
    /// </summary>
    public class PropGridDocInfoToElementConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Filled by Convert and replaced by ConvertBack; null until the first Convert receives a
        /// DefaultDocFileInformation.
        /// </summary>
        private DefaultDocFileInformation InnerValues;

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DefaultDocFileInformation)
            {
                InnerValues = (DefaultDocFileInformation)value;

                // parameter must be non-null because ToString is called on it; a name matching
                // none of the four falls through and returns the whole object.
                if (parameter.ToString() == "DefDocType")
                {
                    return ((DefaultDocFileInformation)value).DefDocType;
                }

                if (parameter.ToString() == "DefFolderPath")
                {
                    return ((DefaultDocFileInformation)value).DefFolderPath;
                }

                if (parameter.ToString() == "DefDocFileList")
                {
                    return ((DefaultDocFileInformation)value).DefDocFileList;
                }

                if (parameter.ToString() == "LastSelectedName")
                {
                    return ((DefaultDocFileInformation)value).LastSelectedName;
                }
            }
            // Reached for an unmatched parameter, returning the object just cached, or for any
            // other value type, returning whatever was cached earlier, possibly null.
            return InnerValues;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter.ToString() == "DefDocType")
            {
                // Each branch copies the three untouched fields from the cache, so value must be
                // of the named field's type for the cast to succeed.
                InnerValues = new DefaultDocFileInformation((DocFileType)value, InnerValues.DefFolderPath, InnerValues.DefDocFileList, InnerValues.LastSelectedName);
            }

            if (parameter.ToString() == "DefFolderPath")
            {
                InnerValues = new DefaultDocFileInformation(InnerValues.DefDocType, (string)value, InnerValues.DefDocFileList, InnerValues.LastSelectedName);
            }

            if (parameter.ToString() == "DefDocFileList")
            {
                InnerValues = new DefaultDocFileInformation(InnerValues.DefDocType, InnerValues.DefFolderPath, (List<string>)value, InnerValues.LastSelectedName);
            }

            if (parameter.ToString() == "LastSelectedName")
            {
                InnerValues = new DefaultDocFileInformation(InnerValues.DefDocType, InnerValues.DefFolderPath, InnerValues.DefDocFileList, (string)value);
            }

            return InnerValues;
        }

        #endregion
    
    }
}
