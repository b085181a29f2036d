using System;
using System.Collections.Generic;

namespace Main_App
{
    /// <summary>
    /// UiContent Item에서 Register Order를 변경한 후 Notify해줄때 사용하는 이벤트 (*.cs)
    /// </summary>
    public class RegisterListReordering : EventArgs
    {

        /// <summary>
        /// target UiContentItem.cs
        /// </summary>
        public UiContentItemV6 UiContentItem { get; set; }

        /// <summary>
        /// Updated Ordering infomration
        /// </summary>
        public Dictionary<int, string> UpdatedOrdering { get; set; } = new Dictionary<int, string>();


        /// <summary>
        /// UI Event 전달을 위한 생성자
        /// </summary>
        /// <param name="sourceItem">soruce UiContentItem (any UiContentItems)</param>
        /// <param name="new_ordering">changed ordering</param>
        public RegisterListReordering(UiContentItemV6 sourceItem, Dictionary<int, string> new_ordering)
        {
            UiContentItem = sourceItem;
            // Copies the mapping, so later edits to the caller's dictionary do not change what
            // event handlers see. A null new_ordering throws here.
            UpdatedOrdering = new Dictionary<int, string>(new_ordering);
        }
    }
}
