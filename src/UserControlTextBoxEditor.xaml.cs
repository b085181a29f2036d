/*
 * Supplies a string editor control for the Xceed WPF property grid: when the grid resolves an
 * editor, the control binds its Value property to the property item's Value and returns itself.
 */
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Main_App
{
    /// <summary>
    /// Interaction logic for UserControlTextBoxEditor.xaml
    /// </summary>
    public partial class UserControlTextBoxEditor : UserControl, ITypeEditor
    {
        public UserControlTextBoxEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Two-way by default, so bindings to Value write edits back unless they set Mode.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
           DependencyProperty.Register("Value", typeof(string), typeof(UserControlTextBoxEditor),
           new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        FrameworkElement ITypeEditor.ResolveEditor(PropertyItem propertyItem)
        {
            System.Windows.Data.Binding binding = new System.Windows.Data.Binding("Value");
            binding.Source = propertyItem;
            // Read-only items bind OneWay, so changes typed here never reach the item.
            binding.Mode = propertyItem.IsReadOnly ? System.Windows.Data.BindingMode.OneWay : System.Windows.Data.BindingMode.TwoWay;
            System.Windows.Data.BindingOperations.SetBinding(this, ValueProperty, binding);
            return this;
        }
    }
}
