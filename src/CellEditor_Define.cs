using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// Whether a cell editor only shows the value it is given (ONLY_SYNC) or lets the user change
    /// it and reports the change (WRITABLE).
    /// </summary>
    public enum EditorCommander
    {
        ONLY_SYNC = 0,
        WRITABLE,
    }

    /// <summary>
    /// 0 and 1 follow the parameter's RW property (DataGridCvt_TuningParam).
    /// </summary>
    [Serializable]
    public enum EditLevel
    {
        ReadOnly = 0,
        ReadWrite = 1,
    }

    /// <summary>
    /// The cell editor a grid cell uses.
    /// </summary>
    public enum CUCellType
    {
        UNKNOWN = 0,
        TEXT_EDITOR,
        INTEGER_EDITOR,
        HEX_EDITOR,
        SPECIAL_STR_EDITOR,
        BOOLEAN_CHECK,
    }

    /// <summary>
    /// A cell editor (CUC_*) hosted by a cell selector.
    /// </summary>
    public interface ICellContentControl
    {
        CellControlProperties InnerCellProperties { get; set; }

        /// <summary>
        /// Raised with an ICellUserControlEventArgs when the value changes or focus moves.
        /// </summary>
        event EventHandler Evt_CustomCellCtrlCommand;

        bool CreateContent(CellControlProperties init_item);
        CellControlProperties GetContentProperties(object extended_option = null);
        object GetCellObjectValue();
        bool Upload_CellObjectValue(bool isCallbackEventExposed, NotiReason notiReason, object param);
    }

    /// <summary>
    /// Event arguments of the cell editors, with the sender's identity and a log line.
    /// </summary>
    public interface ICellUserControlEventArgs
    {
        string EvtSrcIdentityName { get; }
        string EvtLogString { get; }
    }

    /// <summary>
    /// Which debug traces a grid or cell-editor class prints (DataGridDebugFeature, InnerDebugMsg).
    /// </summary>
    public class DebugFeature
    {
        public bool Location { get; set; }
        public bool Desc { get; set; }
    }

    /// <summary>
    /// Text colour of an editor for its edit level: black when the value can be edited, dim grey
    /// when it is read-only (as CUC_SpecialStringEditor colours its boxes).
    /// </summary>
    public class Converter_DataGridEditLevelToTextColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value is EditLevel && (EditLevel)value == EditLevel.ReadWrite) ? Brushes.Black : Brushes.DimGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
