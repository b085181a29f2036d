using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    /// <summary>
    /// The "Add Item" dialog: picks the kind of content view and, for the views that read a memory
    /// range (those whose operation button CONTENT_SETUP_WINDOW_PROP shows), its address, length
    /// and unit, plus the node grid size for the node view.
    /// </summary>
    public partial class DevTabAddition_Settings : Window
    {
        /// <summary>
        /// The modes CONTENT_SETUP_WINDOW_PROP.GetContentName names.
        /// </summary>
        private static readonly DevOprMode[] ContentModes =
        {
            DevOprMode.SIMPLE, DevOprMode.NODE, DevOprMode.GRAPH, DevOprMode.REGISTER,
            DevOprMode.PARAMETER, DevOprMode.PANEL_TEST, DevOprMode.SCREEN,
        };

        private uint address;
        private ushort length;
        private int nodeRow;
        private int nodeColumn;

        /// <summary>
        /// A null layoutItem means a new content; its defaults are those of a new UiContentItemV6.
        /// </summary>
        public DevTabAddition_Settings(UiContentItemV6 layoutItem, string tuningParamVer)
        {
            InitializeComponent();

            UiContentItemV6 sourceItem = layoutItem ?? new UiContentItemV6();
            this.Title = CONTENT_SETUP_WINDOW_PROP.GetContentName(layoutItem);

            _cmb_Mode.ItemsSource = ContentModes;
            _cmb_Mode.SelectedItem = sourceItem.Op;
            _cmb_Unit.ItemsSource = Enum.GetValues(typeof(NumberOfBytes));
            _cmb_Unit.SelectedItem = sourceItem.Unit;

            _txt_Address.Text = string.Format("{0:X8}", sourceItem.Address);
            _txt_Length.Text = sourceItem.Length.ToString();
            _txt_NodeRow.Text = sourceItem.Node_Row.ToString();
            _txt_NodeColumn.Text = sourceItem.Node_Column.ToString();
        }

        private void _cmb_Mode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DevOprMode mode = (DevOprMode)_cmb_Mode.SelectedItem;
            bool readArea = CONTENT_SETUP_WINDOW_PROP.GetOpBtnVisibleState(new UiContentItemV6() { Op = mode });
            Visibility nodeVisible = (mode == DevOprMode.NODE) ? Visibility.Visible : Visibility.Collapsed;

            _grid_ReadArea.Visibility = readArea ? Visibility.Visible : Visibility.Collapsed;
            _lbl_NodeRow.Visibility = _txt_NodeRow.Visibility = nodeVisible;
            _lbl_NodeColumn.Visibility = _txt_NodeColumn.Visibility = nodeVisible;
        }

        private void _btn_OK_Click(object sender, RoutedEventArgs e)
        {
            if (!uint.TryParse(_txt_Address.Text.Trim().Replace("0x", ""), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address)
                || !ushort.TryParse(_txt_Length.Text.Trim(), out length)
                || !int.TryParse(_txt_NodeRow.Text.Trim(), out nodeRow)
                || !int.TryParse(_txt_NodeColumn.Text.Trim(), out nodeColumn))
            {
                MessageBox.Show("Address (hex), Length, Node Row and Node Column must be numbers.", this.Title, MessageBoxButton.OK);
                return;
            }
            this.DialogResult = true;
        }

        /// <summary>
        /// A new item on every call. The name stays "NULL" (no custom name) unless one was typed,
        /// so the caller names the view after its mode.
        /// </summary>
        public UiContentItemV6 get_UiLayoutData()
        {
            UiContentItemV6 item = new UiContentItemV6();
            item.Op = (DevOprMode)_cmb_Mode.SelectedItem;
            if (!string.IsNullOrWhiteSpace(_txt_Name.Text))
                item.Name = _txt_Name.Text.Trim();
            item.Address = address;
            item.Length = length;
            item.Unit = (NumberOfBytes)_cmb_Unit.SelectedItem;
            item.Node_Row = nodeRow;
            item.Node_Column = nodeColumn;
            return item;
        }
    }
}
