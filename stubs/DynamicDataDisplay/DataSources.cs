// Stand-in for DynamicDataDisplay (Microsoft Research D3): EnumerableDataSource<T> and RingArray<T>
// (namespaces Microsoft.Research.DynamicDataDisplay.DataSources and .Common), as used by
// LineGraphWindow.xaml.cs and LineGraphCollection.cs. RingArray keeps at most its capacity of
// items, dropping the oldest when full, and enumerates them from oldest to newest.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public class EnumerableDataSource<T>
    {
        public EnumerableDataSource(IEnumerable<T> data)
        {
        }

        /// <summary>
        /// Nothing is drawn, so the mapping is not applied.
        /// </summary>
        public void SetXMapping(Func<T, double> mapping)
        {
        }

        /// <summary>
        /// Nothing is drawn, so the mapping is not applied.
        /// </summary>
        public void SetYMapping(Func<T, double> mapping)
        {
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Common
{
    public class RingArray<T> : IEnumerable<T>
    {
        private readonly T[] items;
        private int start;
        private int count;

        public RingArray(int capacity)
        {
            items = new T[capacity];
        }

        public void Add(T item)
        {
            if (count < items.Length)
            {
                items[(start + count) % items.Length] = item;
                count++;
            }
            else
            {
                // Full: the new item takes the place of the oldest one.
                items[start] = item;
                start = (start + 1) % items.Length;
            }
        }

        public void Clear()
        {
            Array.Clear(items, 0, items.Length);
            start = 0;
            count = 0;
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < count; i++)
            {
                yield return items[(start + i) % items.Length];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
