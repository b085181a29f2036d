/*
 * Passes collected panel test results and yield data to an Excel builder as one worker step.
 * Callers fill the worker through ResultInfoUpdate, YieldUpdate and FilePathUpdate, and must
 * install a builder with ExcelBuilderUpdate before Do. Do then hands the raw results and the yield
 * list to the builder, updates its working sheet, and raises OnWorkerComplete with SUCCESS, or
 * with FAIL when no builder is set.
 */
using System;
using System.Collections.Generic;

namespace Main_App
{
    public class PanelTestExcelRawBuildWorker : BaseDownloader
    {
        protected PanelTestType TestType { get; set; }
        protected string SaveFilePath { get; set; }
        protected string BackupFilePath { get; set; }
        protected int PanelTestCount { get; set; }
        protected IPanelExcelBuild innerExcelBuilder  { get; set; }
        public Dictionary<ParamStream, PanelTestResultData> PanelResultData { get; set; }
        public PanelTestResultVariables PanelYieldUpdate { get; set; }
        public PanelTestExcelRawBuildWorker(int panelCount)
        {
            PanelResultData = new Dictionary<ParamStream, PanelTestResultData>();
            PanelResultData.Clear();
            innerExcelBuilder = null;
            PanelTestCount = panelCount;
            PanelYieldUpdate = new PanelTestResultVariables();
        }

        public void ResultInfoUpdate(Dictionary<ParamStream, PanelTestResultData> resultInfos)
        {
            // Copies the entries into a new dictionary, so later adds or removes on the caller's
            // dictionary do not reach this worker; the result objects themselves are still shared.
            PanelResultData = new Dictionary<ParamStream, PanelTestResultData>(resultInfos);
        }
        public void FilePathUpdate(string savePath, string backupPath = null)
        {
            SaveFilePath = savePath;
            BackupFilePath = backupPath;
        }
        public void YieldUpdate(PanelTestResultVariables UpdateData)
        {
            PanelYieldUpdate = UpdateData;
        }

        /// <summary>
        /// A null builder is rejected with false and leaves any previously set builder in place, so
        /// Do keeps using the old one.
        /// </summary>
        public bool ExcelBuilderUpdate(IPanelExcelBuild excelBuilder)
        {
            bool result = false;
            if(excelBuilder != null)
            {
                innerExcelBuilder = excelBuilder;
                result = true;
            }
            return result;
        }
        public override void Do()
        {
            if (innerExcelBuilder != null)
            {
                innerExcelBuilder.SetRawData(PanelTestCount, PanelResultData, PanelYieldUpdate.getPanelYieldList());
                innerExcelBuilder.SetWorkingSheetUpdate(PanelYieldUpdate.getPanelYieldList());
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.SUCCESS));
            }
            else
                OnWorkerComplete?.Invoke(this, new WorkerResult(Touch_Comm_result.FAIL));
        }
        public override event EventHandler OnWorkerComplete;
    }
}
