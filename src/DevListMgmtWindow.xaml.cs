using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace Main_App
{
    /// <summary>
    /// Edits the list of connectable devices. The hidden items (the I2C host board) are kept out
    /// of view and put back on OK, when InnerDevList holds the edited list.
    /// </summary>
    public partial class DevListMgmtWindow : Window
    {
        public List<DeviceConnectInfo> InnerDevList { get; private set; }

        private List<DeviceConnectInfo> workingList;

        public DevListMgmtWindow(List<DeviceConnectInfo> devList)
        {
            InitializeComponent();
            workingList = DevListControl.Get_DefaultHide_Items(devList);
            _comboBox_Section.ItemsSource = SectionDefLoad.getSimpleViewString(SectionDefLoad.getSectionStringList());
            _comboBox_Section.SelectedIndex = 0;
            _listView_DevList.ItemsSource = workingList;
        }

        private void _btn_Add_Click(object sender, RoutedEventArgs e)
        {
            ushort vid, pid;
            if (!ushort.TryParse(_txtBox_VID.Text.Replace("0x", ""), NumberStyles.HexNumber, null, out vid)
                || !ushort.TryParse(_txtBox_PID.Text.Replace("0x", ""), NumberStyles.HexNumber, null, out pid))
            {
                MessageBox.Show("VID and PID are hexadecimal numbers.", "Device List", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            DeviceSectionType type = SectionDefLoad.getSectionTypeOfString(SectionDefLoad.SimpleViewStringToSecString(_comboBox_Section.SelectedItem as string));
            workingList = DevListControl.Get_SelectedItemAddList(workingList, new DeviceConnectInfo(vid, pid, type, _txtBox_Title.Text));
            _listView_DevList.ItemsSource = workingList;
        }

        private void _btn_Delete_Click(object sender, RoutedEventArgs e)
        {
            if (_listView_DevList.SelectedItem is DeviceConnectInfo selected)
            {
                workingList = DevListControl.Get_SelectedItemDeleteList(workingList, selected);
                _listView_DevList.ItemsSource = workingList;
            }
        }

        private void _btn_OK_Click(object sender, RoutedEventArgs e)
        {
            InnerDevList = DevListControl.Set_HidenItemRecovery(workingList);
            DialogResult = true;
        }
    }
}
