/*
 * Declares contracts for saving panel test results to a spreadsheet document, for controls that
 * hold a selected custom cell, and for download workers, plus fixed progress margins. Download
 * workers are set up by method calls and report back through three events. The interfaces do not
 * fix the order of these calls. IDownloadWorker repeats the ISilentDownloadWorker members except
 * SetDevice and SourcePath, and is not derived from it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Main_App
{
    public interface IPanelExcelBuild
    {
        string SaveFilePath { get; set; }
        string BackupFilePath { get; set; }
        PanelBasicInfo BasicInfo { get; set; }
        NodeHeaderInfo HeaderInfo { get; set; }

        void Init_ExcelDocumentForm();

        void SaveFile(string path);

        void SetWorkingSheetUpdate(Dictionary<int, PanelTestStatus> yieldValues);

        /// <summary>
        /// 패널 불량의 오진을 방지하기 위하여 pass 여부만 저장하는 것이 아닌 raw data까지 모두 저장
        /// </summary>
        void SetRawData(int count, Dictionary<ParamStream, PanelTestResultData> resultDataSet, Dictionary<int, PanelTestStatus> yield_values);
    }

    /// <summary>
    /// Holds the selected cell content and its properties. UpdateCellProp receives a
    /// CellControlProperties value to apply.
    /// </summary>
    public interface ISelectorCustomCell
    {
        ICellContentControl SelectedCustomCellContent { get; set; }
        CellControlProperties InnerCellProp { get; set; }

        void UpdateCellProp(CellControlProperties selValue);
    }

    public interface ISilentDownloadWorker
    {
        void SetResult(EventArgs arg);
        void Do();
        void SetProgressBar(ProgressBar bar);
        void SetTouch_Interface(ITouch_Communicator TcInterface);
        void RequestStop();
        void SetDevice(Devices device);
        /// <summary>
        /// ext_result is true when the caller leaves it out.
        /// </summary>
        void Set_AutoResetEvent(bool ext_result = true);

        event EventHandler OnWorkerComplete;
        event EventHandler OnWorkerRequest;
        event EventHandler evt_MainCommandRequest;

        string SourcePath { get; set; }
        bool PrepareWorkRun { get; set; }
        bool FinishWorkRun { get; set; }
    }

    /// <summary>
    /// A download-view worker (BaseDownloader): the ISilentDownloadWorker members its callers use.
    /// </summary>
    public interface IDownloadWorker
    {
        void SetResult(EventArgs arg);
        void Do();
        void SetProgressBar(ProgressBar bar);
        void SetTouch_Interface(ITouch_Communicator TcInterface);
        void RequestStop();
        /// <summary>
        /// ext_result is true when the caller leaves it out, as in ISilentDownloadWorker.
        /// </summary>
        void Set_AutoResetEvent(bool ext_result = true);

        event EventHandler OnWorkerComplete;
        event EventHandler OnWorkerRequest;
        event EventHandler evt_MainCommandRequest;

        bool PrepareWorkRun { get; set; }
        bool FinishWorkRun { get; set; }
    }

    /// <summary>
    /// A worker of the main window's start-up sequence (CustomWorker_Base).
    /// </summary>
    public interface IMainSeqWorker
    {
    }

    public static class ProgressMargin
    {
        public const double PrepareWorkByte = 70.0;
        public const double FinishWorkByte = 70.0;
        /// <summary>
        /// The sum of both margins: 70.0 + 70.0 = 140.0.
        /// </summary>
        public const double COMMON_MARGIN = PrepareWorkByte + FinishWorkByte;
    }
}
