/*
 * Supplies the MemoryType choices for an Xceed property-grid editor, adding every value that
 * Enum.GetValues returns for MemoryType.
 */
using System;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace Main_App
{
    // 사용자에게 GUI로 보여줄 Enum
    // 표시 목록을 GetValues()에서 자유롭게 선언가능 
    public class WriterItemsSource : IItemsSource
    {
        public ItemCollection GetValues()
        {
            var collection = new ItemCollection();
            foreach (MemoryType item in Enum.GetValues(typeof(MemoryType)))
            {

                collection.Add(item);
            }
            return collection;
        }
    }
}
