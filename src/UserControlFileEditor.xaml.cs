/*
 * Turns a file path string into a property-grid editor whose button opens a Windows Forms dialog
 * filtered to .xls and .xlsx files. ResolveEditor binds Value to the grid item's Value, one-way
 * for read-only items, so a picked path reaches the edited property. Click_button starts the
 * dialog in the current path's folder when that folder exists, and stores the selected file name
 * only when the user confirms.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Main_App
{
    public partial class UserControlFileEditor : UserControl, ITypeEditor
    {
        #region UserControlFileEditor Dependency Property 정의
        /// <summary>
        /// Defaults to an empty string rather than null, and binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(UserControlFileEditor), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public UserControlFileEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region public string Value (Getter, + Setter)
        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        #endregion

        #region FrameworkElement ITypeEditor.ResolveEditor()
        FrameworkElement ITypeEditor.ResolveEditor(PropertyItem propertyItem)
        {
            var bind = new Binding("Value");
            bind.Source = propertyItem;
            bind.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(this, ValueProperty, bind);
            return this;
        }
        #endregion

        #region private void Click_button(object sender, RoutedEventArgs e) 해당 함수 에서 Excel 파일 선택 기능을 구현 합니다.
        /// <summary>
        /// (RawData2CSV), (Production BIN) 관련기능
        /// 해당 함수 에서 Excel 파일 선택 기능을 구현 합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_button(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Excel files (*.xls;*.xlsx" + ")|*.xls;*.xlsx";
            openFileDialog.Title = "Select excel file";
            openFileDialog.Multiselect = false;
            // Null is treated as empty only for this search, so Value itself is left unchanged;
            // Idx above 0 means Value is non-null for Remove below. For example, C:\data\x.xlsx
            // gives Idx 7 and the folder C:\data.
            int Idx = (Value ?? "").LastIndexOf("\\");

            if (Idx > 0)
            {
                string d = Value.Remove(Idx);
                if (Directory.Exists(d))
                {
                    openFileDialog.InitialDirectory = d;
                }
            }
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            // The VirtualMouse flag is held up only while the modal dialog is open.
            VirtualMouse.MOUSE_LEFT_DOWN_AUTO_UP = true;
            result = openFileDialog.ShowDialog();
            VirtualMouse.MOUSE_LEFT_DOWN_AUTO_UP = false;
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Value = openFileDialog.FileName;
            }
        }
        #endregion
    }
}
