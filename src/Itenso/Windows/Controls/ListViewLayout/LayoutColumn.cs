/*
 * LayoutColumn offers static helpers that subclasses use to read a dependency property from a
 * GridViewColumn's local value only. Values that come from styles, inheritance or defaults are
 * ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Itenso.Windows.Controls.ListViewLayout {

	/// <summary>
	/// Defines common methods for the different layout column implementations.
	/// </summary>
	public abstract class LayoutColumn {

		protected LayoutColumn() { }

		protected static bool HasPropertyValue( GridViewColumn column, DependencyProperty dp ) {

			if ( column == null ) {
				throw new ArgumentNullException( "column" );
			} // if

			// With no local value, ReadLocalValue returns DependencyProperty.UnsetValue. Its type
			// does not match dp.PropertyType, so the result is false. A binding expression fails
			// the same check.
			object propertyValue = column.ReadLocalValue( dp );
			if ( propertyValue != null && propertyValue.GetType() == dp.PropertyType ) {
				return true;
			} // if

			return false;
		} // HasPropertyValue

		protected static double? GetColumnWidth( GridViewColumn column, DependencyProperty dp ) {

			if ( column == null ) {
				throw new ArgumentNullException( "column" );
			} // if

			object propertyValue = column.ReadLocalValue( dp );
			// The type check matches exactly, so a double-typed property such as FixedColumn.Width
			// yields its number, and anything else yields null.
			if ( propertyValue != null && propertyValue.GetType() == dp.PropertyType ) {
				return (double)propertyValue;
			} // if

			return null;
		} // GetColumnWidth

	} // LayoutColumn
} // namespace Itenso.Windows.Controls.ListViewLayout
