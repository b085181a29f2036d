/*
 * Exposes a string Value as a property-grid editor and, through ResolveEditor, binds it to the
 * grid item's Value so that the grid and this control share one value. Read-only items get a
 * one-way binding and all others a two-way one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Xceed.Wpf.Toolkit.PropertyGrid;
using Xceed.Wpf.Toolkit.PropertyGrid.Editors;

namespace Main_App
{
    public partial class UserControlHexEditor : UserControl, ITypeEditor
    {
        #region UserControlHexEditor Dependency Property 정의
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(UserControlHexEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public UserControlHexEditor()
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
            // Because read-only items bind one-way, edits made in this control never write back to
            // the property.
            bind.Mode = propertyItem.IsReadOnly ? BindingMode.OneWay : BindingMode.TwoWay;
            BindingOperations.SetBinding(this, ValueProperty, bind);
            return this;
        }
        #endregion
    }
}
