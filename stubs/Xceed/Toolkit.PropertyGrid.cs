// Stand-in for the Xceed Extended WPF Toolkit (Xceed.Wpf.Toolkit), PropertyGrid part: the attributes the program
// puts on its setting classes, the items-source and type-editor contracts, and the toolkit's WindowState enum.
// Written from the program's calls only; no property grid is drawn.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>Open/closed state of a toolkit window.</summary>
    public enum WindowState
    {
        Closed,
        Open
    }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    // The program only declares these attributes; none of its code reads their values back.

    /// <summary>Position of a property inside its category.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        public PropertyOrderAttribute(int order)
        {
        }
    }

    /// <summary>Position of a category; one per category on the class.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class CategoryOrderAttribute : Attribute
    {
        public CategoryOrderAttribute(string name, int order)
        {
        }
    }

    /// <summary>Marks a property whose own properties are shown nested under it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExpandableObjectAttribute : Attribute
    {
    }

    /// <summary>Names the IItemsSource type that lists the values a property may take.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ItemsSourceAttribute : Attribute
    {
        public ItemsSourceAttribute(Type type)
        {
        }
    }

    /// <summary>Supplies the values (with display names) offered for a property.</summary>
    public interface IItemsSource
    {
        ItemCollection GetValues();
    }

    /// <summary>One value and the name shown for it.</summary>
    public class Item
    {
        public string DisplayName { get; set; }
        public object Value { get; set; }
    }

    /// <summary>The values an IItemsSource returns.</summary>
    public class ItemCollection : List<Item>
    {
        public void Add(object value)
        {
            Add(value, value == null ? null : value.ToString());
        }

        public void Add(object value, string displayName)
        {
            Add(new Item { DisplayName = displayName, Value = value });
        }
    }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    /// <summary>One row of a property grid: the edited value, bound to by editors through the path "Value".</summary>
    public class PropertyItem : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(PropertyItem));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public bool IsReadOnly { get; set; }
    }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid.Editors
{
    /// <summary>A custom editor: returns the element that edits the given row.</summary>
    public interface ITypeEditor
    {
        FrameworkElement ResolveEditor(PropertyItem propertyItem);
    }
}
