using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// The main window's develop column, whose width the Develop toggle opens and closes.
    /// </summary>
    public class GridMgmt_ColumnDefinitionExtended : ColumnDefinition
    {
    }
}
