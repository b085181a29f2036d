/*
 * Pairs a previous and a new UiContentItemV6 for one change.
 */
namespace Main_App
{
    public struct Layout_History
    {
        public UiContentItemV6 PrevData;
        public UiContentItemV6 NewData;
    }
}
