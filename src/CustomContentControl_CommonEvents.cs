namespace Main_App
{
    /// <summary>
    /// Vocabulary the content views share with the main window.
    /// </summary>
    public static class CustomContentControl_CommonEvents
    {
        /// <summary>
        /// A command the main window gives a content view (ContentItem_CommandControl).
        /// </summary>
        public enum CustomContentControl_Command
        {
            RESET_MFIO_CONTROL = 0,
        }
    }
}
