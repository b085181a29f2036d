/*
 * Turns a file path string into a property-grid editor that lets the user pick a .bin file through
 * a Windows Forms open dialog. The grid calls ResolveEditor, which binds Value to the grid item's
 * Value, so a chosen path flows back to the edited property. Click_button starts the dialog in the
 * current path's folder, shows it with the VirtualMouse flag raised, and stores the picked file
 * name only on OK.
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
    public partial class UserControlBinFileEditor : UserControl, ITypeEditor
    {
        #region UserControlBinFileEditor Dependency Property 정의
        /// <summary>
        /// Defaults to null and binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(UserControlBinFileEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public UserControlBinFileEditor()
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
            // Read-only items get a one-way binding, so the editor shows the value but never
            // writes it back.
            bind.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(this, ValueProperty, bind);
            return this;
        }
        #endregion

        #region private void Click_button(object sender, RoutedEventArgs e) 해당 함수 에서 확장자 .bin 파일 선택 기능을 구현 합니다.
        /// <summary>
        /// (production_bin), (patch_bin) 관련 기능
        /// 해당 함수 에서 확장자 .bin 파일 선택 기능을 구현 합니다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_button(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.DefaultExt = ".bin";
            openFileDialog.Title = "Select F/W file";
            openFileDialog.Filter = "Talnevia F/W binary file (.bin)|*.bin|All files (*.*)|*.*";
            openFileDialog.Multiselect = false;
            // A null path becomes an empty string before LastIndexOf; with a two-way binding this
            // empty string also reaches the bound property.
            if (Value == null)
            {
                Value = "";
            }
            // For C:\fw\a.bin, Idx is 5 and Remove gives C:\fw; no backslash gives -1, and a
            // backslash at index 0 is also skipped, so the dialog keeps its default folder.
            int Idx = Value.LastIndexOf("\\");

            if (Idx > 0)
            {
                string d = Value.Remove(Idx);
                if (Directory.Exists(d))
                {
                    openFileDialog.InitialDirectory = d;
                }
            }
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

            // The VirtualMouse flag is raised only for the span of the modal ShowDialog call and
            // lowered once it returns.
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
