/*
 * Holds the settings for a virtual panel test: reference and result builder paths, backup paths,
 * results keyed by ParamStream, test status and gathered reference values. Every member starts
 * non-null except ExcelBuilder_Ref, which starts null.
 */
using System.Collections.Generic;
using Main_App;
using System.Windows;

namespace Main_App
{
    public class PanelVirtualTesterInfos
    {
        public string PanelTestBuilderPath_Ref { get; set; } = "";
        public IPanelExcelBuild ExcelBuilder_Ref { get; set; }
        public string BackupPath_RefGather { get; set; } = "";

        public string PanelTestBuilderPath_Result { get; set; } = "";
        public string BackupPath_PanelResult { get; set; } = "";

        public Dictionary<ParamStream, PanelTestResultData> ResultDataSet { get; set; } = new Dictionary<ParamStream, PanelTestResultData>();

        public PanelTestStatus innerPanelTestStatus { get; set; } = new PanelTestStatus();

        public List<int> RefGatheringValues { get; set; } = new List<int>();

    }
}
