/*
 * Serializable holder pairing a float-content flag with a WPF Rect location, both set by the
 * constructor.
 */
using System;
using System.Windows;

namespace Main_App
{
    [Serializable]
    public class FloatContentInfo
    {
        public bool IsFloatContent { get; set; }
        public Rect Location { get; set; }

        public FloatContentInfo(bool enable, Rect location)
        {
            IsFloatContent = enable;
            Location = location;
        }
    }
}
