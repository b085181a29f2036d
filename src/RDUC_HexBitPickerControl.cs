using System.CodeDom.Compiler;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// DataGrid BitPicker
    /// </summary>
    public partial class RDUC_HexBitPickerControl : UserControl
    {
    }
}
