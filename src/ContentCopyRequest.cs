/*
 * Carries the item to copy and the area it occupies when a content-copy request is raised as an
 * event.
 */
using System;
using System.Windows;

namespace Main_App
{
    public class ContentCopyRequest : EventArgs
    {
        public UiContentItemV6 CopyContentItem { get; set; }
        public Rect LocationInfo { get; set; }
        
        /// <summary>
        /// If no location is given, the Rect is all zeros.
        /// </summary>
        public ContentCopyRequest(UiContentItemV6 sourceItem, Rect location = default(Rect))
        {
            this.CopyContentItem = sourceItem;
            this.LocationInfo = location;
        }
    }
}
