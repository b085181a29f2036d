/*
 * Provides a helper returning the initial enabled flag for the default-document feature, and a
 * dictionary-backed property bag implementing ICustomTypeDescriptor, so a property grid or other
 * TypeDescriptor consumer sees each stored CustomProperty as a property. Add and Remove edit the
 * dictionary keyed by property name. GetProperties wraps the current entries in
 * CustomPropertyDescriptor objects, and the other descriptor members defer to TypeDescriptor's
 * defaults for this type.
 */
using System;
using System.Windows;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media.Media3D;

namespace Main_App
{
    /// <summary>
    /// 參數轉換類
    /// </summary>
    public static class DEFAULT_DOC_FEATURE_UTIL
    {
        /// <summary>
        /// DefaultDocEnable:初始值為true
        /// </summary>
        /// <returns></returns>
        public static bool GetDefaultDocEnableInitValue()
        {
            return true;
        }
    }

    /// <summary>
    /// 動態列表類
    /// </summary>
    [Serializable]
    public class RegisterVariables : ICustomTypeDescriptor
    {
        /// <summary>
        /// 動態列表參數
        /// </summary>
        private Dictionary<string, CustomProperty> items = new Dictionary<string, CustomProperty>();

        /// <summary>
        /// 屬性添加
        /// </summary>
        public void Add(CustomProperty Value)
        {
            // Keyed by Value.Name; Dictionary.Add throws ArgumentException if that name is already
            // present, so a duplicate is rejected rather than replacing the entry.
            this.items.Add(Value.Name, Value);
        }
        /// <summary>
        /// 屬性刪除
        /// </summary>
        public void Remove(string Name)
        {
            // Removing a missing name has no effect; Dictionary.Remove returns false, which is
            // discarded.
            this.items.Remove(Name);
        }
        /// <summary>
        /// 屬性取得
        /// </summary>
        public Dictionary<string, CustomProperty> getList()
        {
            // Returns the live dictionary, not a copy, so caller edits change what the next
            // GetProperties call reports.
            return this.items;
        }
        public string GetClassName()
        {
            // Passing true as noCustomTypeDesc makes TypeDescriptor skip this
            // ICustomTypeDescriptor and use default metadata, which avoids recursing back into
            // these methods.
            return TypeDescriptor.GetClassName(this, true);
        }
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored, so filtered and unfiltered requests get the same
            // full list.
            return GetProperties();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (items == null)
            {
                return null;
            }
            // Descriptors follow the dictionary's enumeration order, and each is built with a null
            // attribute array.
            PropertyDescriptor[] newProps = new PropertyDescriptor[this.items.Count];
            int i = 0;
            foreach (CustomProperty Value in this.items.Values)
            {
                if (newProps.Length <= i)
                {
                    break;
                }
                newProps[i] = new CustomPropertyDescriptor(Value, null);
                i++;
            }
            return new PropertyDescriptorCollection(newProps);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }
}
