using System.Windows;
using System.Windows.Controls;

namespace Itenso.Windows.Controls.ListViewLayout {
	/// <summary>
	/// Represents the columns of a GridView for which you cannot set the Width.
	/// </summary>
	public sealed class FixedColumn : LayoutColumn {

		/// <summary>
		/// A column counts as fixed only when Width is set locally on it. The default of 0 does not
		/// mark it.
		/// </summary>
		public static readonly DependencyProperty WidthProperty =
			DependencyProperty.RegisterAttached( "Width", typeof( double ), typeof( FixedColumn ) );

		/// <summary>
		/// Never instantiated; only the static helpers are used.
		/// </summary>
		private FixedColumn() { }

		public static double GetWidth( DependencyObject obj ) {
			return (double)obj.GetValue( WidthProperty );
		} // GetWidth

		public static void SetWidth( DependencyObject obj, double width ) {
			obj.SetValue( WidthProperty, width );
		} // SetWidth

		public static bool IsFixedColumn( GridViewColumn column ) {
			// A null column gives false rather than the exception HasPropertyValue would throw.
			if ( column == null ) {
				return false;
			} // if
			return HasPropertyValue( column, WidthProperty );
		} // IsFixedColumn

		/// <summary>
		/// Null when no local Width is set. Throws for a null column.
		/// </summary>
		public static double? GetFixedWidth( GridViewColumn column ) {
			return GetColumnWidth( column, WidthProperty );
		} // GetFixedWidth

		public static GridViewColumn ApplyWidth( GridViewColumn gridViewColumn, double width ) {
			// Returns the same column so the call can be used inline.
			SetWidth( gridViewColumn, width );
			return gridViewColumn;
		} // ApplyWidth

	} // FixedColumn
} // namespace Itenso.Windows.Controls.ListViewLayout
