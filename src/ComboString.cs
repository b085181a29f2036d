using System;

namespace Main_App
{
    /// <summary>
    /// Combo Box의 항목..! class
    /// </summary>
    [Serializable]
    public class ComboString
    {
        public string StrItem { get; set; } = "";

        /// <summary>
        /// The combo box shows whatever ToString returns, so this text is the visible item label.
        /// </summary>
        public override string ToString()
        {
            return StrItem;
        }
    }
}
