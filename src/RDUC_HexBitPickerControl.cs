using System.CodeDom.Compiler;
using System.Windows.Controls;
using static Main_App.AppInstance;

namespace Main_App
{
    /// <summary>
    /// DataGrid BitPicker
    /// </summary>
    public partial class RDUC_HexBitPickerControl : UserControl
    {
    }
}
