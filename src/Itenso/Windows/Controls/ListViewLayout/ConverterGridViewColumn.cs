/*
 * ConverterGridViewColumn is a GridViewColumn whose DisplayMemberBinding passes each row item
 * through the column itself, which acts as the converter. Convert first checks that the item is an
 * instance of the type given to the constructor, then hands it to the subclass's ConvertValue.
 * Binding is one-way only, and ConvertBack always throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Itenso.Windows.Controls.ListViewLayout {

	/// <summary>
	/// Represents a GridViewColumn that automatically converts the supplied value.
	/// </summary>
	public abstract class ConverterGridViewColumn : GridViewColumn, IValueConverter {

		private readonly Type bindingType;

		protected ConverterGridViewColumn( Type bindingType ) {

			if ( bindingType == null ) {
				throw new ArgumentNullException( "bindingType" );
			} // if

			this.bindingType = bindingType;

			// The binding has no Path, so the source is the whole row item (the cell's
			// DataContext) and not one of its properties.
			Binding columnBinding = new Binding();
			columnBinding.Mode = BindingMode.OneWay;
			columnBinding.Converter = this;
			DisplayMemberBinding = columnBinding;
		} // ConverterGridViewColumn

		public Type BindingType {
			get { return bindingType; }
			
		} // BindingType

		#region IValueConverter implementation

		object IValueConverter.Convert(
			object value,
			Type targetType,
			object parameter,
			System.Globalization.CultureInfo culture ) {
			// IsInstanceOfType returns false for null, so a null item also throws here and never
			// reaches ConvertValue.
			if ( !bindingType.IsInstanceOfType( value ) ) {
				throw new InvalidOperationException();
			}
			return ConvertValue( value );
		} // Convert

		object IValueConverter.ConvertBack(
			object value,
			Type targetType,
			object parameter,
			System.Globalization.CultureInfo culture ) {
			throw new NotImplementedException();
		} // ConvertBack

		protected abstract object ConvertValue( object value );

		#endregion

	} // ConverterGridViewColumn
} // namespace Itenso.Windows.Controls.ListViewLayout
