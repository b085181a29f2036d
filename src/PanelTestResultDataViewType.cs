/*
 * Lists the data sets a panel test result view can show.
 */
namespace Main_App
{
    [System.Serializable]
    public enum PanelTestResultDataViewType
    {
        ResultNode = 0,
        SignalData,
        Tolerance,
        JitterMin,
        JitterMax,
        JitterDiff,
        Offset,
        ReferenceData
    }
}
