using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Main_App
{
    /// <summary>
    /// Property-grid editor of a DefaultDocFileInformation: a combo box of the default document
    /// files, whose selection becomes LastSelectedName (PropGridDocInfoToElementConverter).
    /// </summary>
    public class UC_PropertyGridStringComboBox : UserControl, ITypeEditor
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DefaultDocFileInformation), typeof(UC_PropertyGridStringComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public UC_PropertyGridStringComboBox()
        {
            var converter = new PropGridDocInfoToElementConverter();
            var comboBox = new ComboBox();
            comboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Value") { Source = this, Converter = converter, ConverterParameter = "DefDocFileList", Mode = BindingMode.OneWay });
            comboBox.SetBinding(Selector.SelectedItemProperty, new Binding("Value") { Source = this, Converter = converter, ConverterParameter = "LastSelectedName", Mode = BindingMode.TwoWay });
            Content = comboBox;
        }

        public DefaultDocFileInformation Value
        {
            get => (DefaultDocFileInformation)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        FrameworkElement ITypeEditor.ResolveEditor(PropertyItem propertyItem)
        {
            var bind = new Binding("Value");
            bind.Source = propertyItem;
            bind.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(this, ValueProperty, bind);
            return this;
        }
    }
}
