/*
 * ImageGridViewColumn builds a CellTemplate holding one Image per cell. The Image's Source binds
 * to the row item through this column as converter, and its Stretch binds to a fixed value chosen
 * at construction. Convert hands the raw item to the subclass's GetImageSource with no type check.
 * Binding is one-way, and ConvertBack always throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Itenso.Windows.Controls.ListViewLayout {

	/// <summary>
	/// Converts the supplied value to an ImageSource.
	/// </summary>
	public abstract class ImageGridViewColumn : GridViewColumn, IValueConverter {

		/// <summary>
		/// The default Stretch.None shows each image at its natural size, without scaling.
		/// </summary>
		protected ImageGridViewColumn() : this( Stretch.None ) { }

		protected ImageGridViewColumn( Stretch imageStretch ) {

			FrameworkElementFactory factory = new FrameworkElementFactory( typeof( Image ) );

			Binding imageBinding = new Binding();
			imageBinding.Converter = this;
			imageBinding.Mode = BindingMode.OneWay;

			factory.SetBinding( Image.SourceProperty, imageBinding );

			Binding stretchBinding = new Binding();
			// Setting Source to the enum value gives every cell the same constant Stretch, with no
			// dependence on the row item.
			stretchBinding.Source = imageStretch;
			factory.SetBinding( Image.StretchProperty, stretchBinding );

			// The factory becomes the template's visual tree, so each cell gets its own Image with
			// both bindings.
			DataTemplate template = new DataTemplate();
			template.VisualTree = factory;
			CellTemplate = template;

		} // ImageGridViewColumn

		#region IValueConverter Members

		object IValueConverter.Convert(
			object value,
			Type targetType,
			object parameter,
			System.Globalization.CultureInfo culture ) {
			return GetImageSource( value );
		} // Convert

		protected abstract ImageSource GetImageSource( object value );

		object IValueConverter.ConvertBack(
			object value,
			Type targetType,
			object parameter,
			System.Globalization.CultureInfo culture ) {
			throw new NotImplementedException();
		} // ConvertBack

		#endregion

	} // ImageGridViewColumn
} // namespace Itenso.Windows.Controls.ListViewLayout
