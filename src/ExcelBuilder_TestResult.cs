/*
 * Builds and updates a PanelTestResult.xlsx workbook that holds panel test results, with one sheet
 * per result view plus a Working sheet. Construction only fills two lookup tables keyed by the
 * view enum: sheet names in BuildSheetList and cell layouts in innerFixedFormInfo.
 * Init_ExcelDocumentForm has to run before the write methods. It backs up any existing workbook,
 * creates a fresh file with all sheets, then lays out the Working sheet and each result sheet,
 * reopening and saving the file at every step. SetRawData and SetWorkingSheetUpdate later reopen
 * the same file through the shared excelExt field, write rows or drop-down values, and save
 * through SaveFile, which also closes the workbook.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Clipboard = System.Windows.Clipboard;
using Color = System.Drawing.Color;
using DataFormats = System.Windows.DataFormats;
using MessageBox = System.Windows.MessageBox;

namespace Main_App
{
    /// <summary>
    /// Implements IPanelExcelBuild over a single workbook at SaveFilePath\PanelTestResult.xlsx.
    /// Cell positions come from PAN_EXC_IDX constants plus fixed offsets, so moving a block on a
    /// sheet means changing those constants.
    /// </summary>
    public class ExcelBuilder_TestResult : IPanelExcelBuild
    {
        /// <summary>
        /// Handle to the workbook shared by the methods below. The build steps replace it with a
        /// new instance and reopen the file from disk, while the two write methods reuse it when it
        /// is already set.
        /// </summary>
        private ExcelBuildAutomationSpireXLS excelExt = null;
        private const bool EXCEL_FILE_OPEN_SAVE_WHEN_SHEET_BUILD = true;

        public string SaveFilePath { get; set; }
        public string BackupFilePath { get; set; }
        public PanelBasicInfo BasicInfo { get; set; }
        public NodeHeaderInfo HeaderInfo { get; set; }

        /// <summary>
        /// Source of the cell formulas for the Working sheet node grid; it is recreated each time
        /// the Working sheet is laid out.
        /// </summary>
        private ExcelFormulaNodeData innerNodeFormula;
        /// <summary>
        /// Maps each result view to its worksheet name. Only views listed here get a sheet, an
        /// entry in the ResultType drop-down, or raw data rows.
        /// </summary>
        private Dictionary<PanelTestResultDataViewType, string> BuildSheetList = new Dictionary<PanelTestResultDataViewType, string>();

        /// <summary>
        /// Base name of the workbook and of its backups. File matches compare it, with .xlsx
        /// appended, ignoring case.
        /// </summary>
        private readonly string SelectFileName = "PanelTestResult";
        
        // Sheet 정보를 가지고 있는 ?
        private Dictionary<PanelTestResultDataViewType, FixedFormInfos> innerFixedFormInfo = new Dictionary<PanelTestResultDataViewType, FixedFormInfos>();

        public ExcelBuilder_TestResult(PanelBasicInfo basicInfo, string savePath, string backupPath)
        {
            // Only the lookup tables are prepared here, and no folder or file is touched until
            // Init_ExcelDocumentForm runs. HeaderInfo receives the driving and sensing counts,
            // which fix the size of the node grid and of the header lists used later.
            this.BasicInfo = basicInfo;
            this.SaveFilePath = savePath;
            this.BackupFilePath = backupPath;
            this.HeaderInfo = new NodeHeaderInfo(this.BasicInfo.DrivingNumber, this.BasicInfo.SensingNumber);

            this.Init_FixedFormInfo();
            this.Init_SheetInfo();
        }

        // Test 결과 데이터를 기록하는 Excel에 Header 정보를 구성.
        // df) Raw Data가 저장되는 위치는 각 Case 별 Test Report에서 수정하여 처리함.
        public void Init_ExcelDocumentForm()
        {
            Console.WriteLine("============================================================");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("                         Excel Document Form INIT");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("============================================================");
            // The order matters. The sheet map is rebuilt first, the old workbook is copied to
            // backup before Init_RefDataFile overwrites it, and the sheets can be laid out only
            // once the new file holding all their names exists.
            this.Init_SheetInfo();
            this.Init_RefDataFolder();
            this.Init_RefDataFile();
            this.Init_SheetBuild();
        }

        // SheetList에 저장된 정보에 따라.
        private void Init_SheetInfo()
        {
            // A new dictionary is made on every call, so the Add calls below cannot throw for keys
            // left over from the constructor's earlier call.
            this.BuildSheetList = new Dictionary<PanelTestResultDataViewType, string>();
            this.BuildSheetList.Clear();
            
            // Enum values without a case here get no entry, so no sheet is created, laid out or
            // filled for them.
            foreach (PanelTestResultDataViewType data in Enum.GetValues(typeof(PanelTestResultDataViewType)))
            {
                switch (data)
                {
                    case PanelTestResultDataViewType.SignalData:
                        this.BuildSheetList.Add(data, "Signal");
                        break;
                    case PanelTestResultDataViewType.Tolerance:
                        this.BuildSheetList.Add(data, "Tolerance");
                        break;
                    case PanelTestResultDataViewType.JitterMin:
                        this.BuildSheetList.Add(data, "JitterMIN");
                        break;
                    case PanelTestResultDataViewType.JitterMax:
                        this.BuildSheetList.Add(data, "JitterMAX");
                        break;
                    case PanelTestResultDataViewType.JitterDiff:
                        this.BuildSheetList.Add(data, "JitterDiff");
                        break;
                    case PanelTestResultDataViewType.Offset:
                        this.BuildSheetList.Add(data, "Offset");
                        break;
                    case PanelTestResultDataViewType.ResultNode: // Result Node 추가되었음.
                        this.BuildSheetList.Add(data, "ResultNode");
                        break;
                }
            }
        }

        /// <summary>
        /// Makes sure both folders exist, then copies an existing workbook into the backup folder
        /// before Init_RefDataFile replaces it.
        /// </summary>
        private void Init_RefDataFolder()
        {
            // Original Resource 가 저장될 위치 확인 후 없으면 생성
            DirectoryInfo saveFolder = new DirectoryInfo(this.SaveFilePath);
            if (!saveFolder.Exists)
            {
                saveFolder.Create();
            }

            // Backup 위치 생성
            DirectoryInfo backupFolder = new DirectoryInfo(this.BackupFilePath);
            if (!backupFolder.Exists)
            {
                backupFolder.Create();
            }
            
            DirectoryInfo refDocFolder = new DirectoryInfo(this.SaveFilePath);

            // Only the first file whose name equals PanelTestResult.xlsx, ignoring case, is
            // copied; the loop stops at that file.
            foreach (FileInfo file in refDocFolder.GetFiles())
            {
                // 기존에 Original 파일이 있으면 Backup 파일로 Copy한다.
                if (file.Name.ToLower().Equals((this.SelectFileName + ".xlsx").ToLower()))
                {
                    string backupName = this.SelectFileName;
                    backupName += "_Backup_";
                    // The backup name carries the file's last write time as yyyyMMdd_HHmmss_ff,
                    // where ff is hundredths of a second, giving
                    // PanelTestResult_Backup_<stamp>.xlsx. The fixed en-US culture keeps the
                    // digits and pattern independent of machine settings.
                    backupName += file.LastWriteTime.ToString("yyyyMMdd_HHmmss_ff", CultureInfo.CreateSpecificCulture("en-US"));
                    backupName += ".xlsx";
                    // Overwrite is true, so backing up an unchanged file a second time, which
                    // produces the same stamp, replaces the earlier copy instead of throwing.
                    file.CopyTo(this.BackupFilePath + @"\" + backupName, true);
                    break;
                }
                else
                {
                    Console.WriteLine("");
                }
            }
            return;
        }


        /// <summary>
        /// Creates a new workbook whose sheets are Working followed by each name in BuildSheetList,
        /// and saves it as SaveFilePath\PanelTestResult.xlsx, replacing any earlier file.
        /// </summary>
        private void Init_RefDataFile()
        {
            DirectoryInfo saveFolder = new DirectoryInfo(this.SaveFilePath);
            if (!saveFolder.Exists)
            {
                saveFolder.Create();
            }

            // Any exception while building the name list, creating or saving is caught below and
            // shown in a message box. It is not rethrown, so Init_ExcelDocumentForm goes on to the
            // sheet layout.
            try
            {
                List<string> sheetNameList = new List<string>();
                sheetNameList.Clear();
                sheetNameList.Add("Working");

                foreach (KeyValuePair<PanelTestResultDataViewType, string> kvpSheetList in this.BuildSheetList)
                {
                    switch (kvpSheetList.Key)
                    {
                        case PanelTestResultDataViewType.SignalData:
                        case PanelTestResultDataViewType.Tolerance:
                        case PanelTestResultDataViewType.JitterMin:
                        case PanelTestResultDataViewType.JitterMax:
                        case PanelTestResultDataViewType.JitterDiff:
                        case PanelTestResultDataViewType.Offset:
                        case PanelTestResultDataViewType.ResultNode:
                            // Contains skips a name already listed, so two views mapped to one
                            // sheet name would share a single sheet.
                            if (!sheetNameList.Contains(kvpSheetList.Value))
                            {
                                sheetNameList.Add(kvpSheetList.Value);
                            }
                            break;
                    }
                }
                
                // Original Excel File 생성
                this.excelExt = null;
                this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
                this.excelExt.CreateExcel(sheetNameList);
                this.excelExt.SaveExcelFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");
            }
            catch (Exception)
            {
                MessageBox.Show("Excel File Folder does not exist", "ExcelFile Generate Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }

            Console.WriteLine("");
        }


        /// <summary>
        /// Lays out the Working sheet first, then each result sheet in BuildSheetList order. Every
        /// step opens the file saved by the step before and saves it again, so the layouts build up
        /// on disk one after another.
        /// </summary>
        private void Init_SheetBuild()
        {
            // Common Sheet 기록하기
            this.Init_RefFormGenerate("Working");
            
            // Sub Sheet 생성하기
            foreach (KeyValuePair<PanelTestResultDataViewType, string> kvpSheetKind in this.BuildSheetList)
            {
                switch (kvpSheetKind.Key)
                {
                    case PanelTestResultDataViewType.SignalData:                        
                        this.InitForm_SignalData(kvpSheetKind.Value);
                        break;
                    case PanelTestResultDataViewType.Tolerance:
                        this.InitForm_FrameTolerance(kvpSheetKind.Value);
                        break;
                    case PanelTestResultDataViewType.Offset:
                        this.InitForm_Offset(kvpSheetKind.Value);
                        break;
                    case PanelTestResultDataViewType.JitterMin:
                        this.InitForm_JitterMin(kvpSheetKind.Value);
                        break;
                    case PanelTestResultDataViewType.JitterMax:
                        this.InitForm_JitterMax(kvpSheetKind.Value);
                        break;
                    case PanelTestResultDataViewType.JitterDiff:
                        this.InitForm_JitterDiff(kvpSheetKind.Value);
                        break;
                    case PanelTestResultDataViewType.ResultNode:
                        this.InitForm_ResultNode(kvpSheetKind.Value);
                        break;
                }
            }
            Console.WriteLine("");
        }

        public void SaveFile(string path)
        {
            // Writes the workbook to path when a handle exists, then closes it. Because of this
            // close, each write method opens the file again before its next change.
            if (excelExt != null)
            {
                excelExt.SaveExcelFile(path);
            }
            excelExt.CloseExcel();
        }

        // 수신되는 Data Stream 에 따른 판별 결과를
        public void SetRawData(int count, Dictionary<ParamStream, PanelTestResultData> resultDataSet, Dictionary<int, PanelTestStatus> yield_values)
        {
            // Writes one test's result row to each result sheet. Each entry of resultDataSet is
            // routed by its stream type to a sheet, and its values go on row ResultRawStart.Row +
            // count - 1. Nothing is written when SaveFilePath does not exist, and only the file
            // named PanelTestResult.xlsx is opened.
            DirectoryInfo targetDir = new DirectoryInfo(this.SaveFilePath);
            if (targetDir.Exists)
            {
                if (this.excelExt == null)
                {
                    this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
                }
                
                foreach (FileInfo file in targetDir.GetFiles())
                {
                    if (file.Name.ToLower().Equals((this.SelectFileName + ".xlsx").ToLower()))
                    {
                        // The saved workbook is loaded from disk, so rows written by earlier calls
                        // stay in place and each call adds its own row to each sheet.
                        if (this.excelExt.OpenExcelFromFile(file.FullName))
                        {
                            //  Raw Data 저장
                            int excelSheetRawRow;
                            int excelSheetRawCol;
                            string excelSheetName;
                            PanelTestResultDataViewType viewType = PanelTestResultDataViewType.SignalData;

                            // Totol IC Result에서 사용하는 Data는 여기에서 사용하지 않고
                            // PanelTestResultDataClassification > CaseModel > Create 해당
                            // Result 공통 영역에 저장됨.
                            foreach (KeyValuePair<ParamStream, PanelTestResultData> data in resultDataSet)
                            {
                                excelSheetRawRow = PAN_EXC_IDX.COMMON_RAW_START.Row;
                                excelSheetRawCol = PAN_EXC_IDX.COMMON_RAW_START.Col;
                                excelSheetName = "common";

                                // Stream types with no matching result view are skipped by the
                                // continue in the default branch.
                                switch (data.Key.Type)
                                {
                                    case ParamValueType.AddrSig:
                                        viewType = PanelTestResultDataViewType.SignalData;
                                        break;
                                    case ParamValueType.AddrTole:
                                        viewType = PanelTestResultDataViewType.Tolerance;
                                        break;
                                    case ParamValueType.AddrJitMin:
                                        viewType = PanelTestResultDataViewType.JitterMin;
                                        break;
                                    case ParamValueType.AddrJitMax:
                                        viewType = PanelTestResultDataViewType.JitterMax;
                                        break;
                                    case ParamValueType.AddrEmptyJitDiff:
                                        viewType = PanelTestResultDataViewType.JitterDiff;
                                        break;
                                    case ParamValueType.AddrOfst:
                                        viewType = PanelTestResultDataViewType.Offset;
                                        break;
                                    case ParamValueType.AddrResNode: // Result Node 추가되었음.
                                        viewType = PanelTestResultDataViewType.ResultNode;
                                        break;
                                    default:
                                        continue;
                                }

                                // NOTE: Result 공통 Raw Data는 해당 Case 영역에서 별도 처리됨.
                                // Case 영역에서 처리되는 Sheet와 조건을 일치시킴.
                                if (innerFixedFormInfo.ContainsKey(viewType))
                                {
                                    if (BuildSheetList.ContainsKey(viewType))
                                    {
                                        excelSheetRawRow = innerFixedFormInfo[viewType].ResultRawStart.Row;
                                        excelSheetRawCol = innerFixedFormInfo[viewType].ResultRawStart.Col;
                                        excelSheetName = BuildSheetList[viewType];

                                        // A sheet missing from the file is skipped without a
                                        // message.
                                        if (this.excelExt.SelectWorkSheet(excelSheetName))
                                        {
                                            // With count 1 the row is ResultRawStart.Row itself.
                                            // For example, with ResultRawStart.Row 10, count 3
                                            // lands on row 12, below the column headers that
                                            // InitForm_Common places on row 9.
                                            int curRow = count + (excelSheetRawRow - 1);
                                            int curCol = excelSheetRawCol;

                                            // The test number goes one column left of the data,
                                            // under the R/IDX label. The COUNTA formula on each
                                            // sheet counts these cells to show G/Count.
                                            this.excelExt.SetValue(curRow, curCol - 1, count.ToString());

                                            List<string> dataList = new List<String>();
                                            dataList = new List<string>();
                                            dataList = PanelTestResultMethod.getResultItemToWriteStreamString(data.Value);

                                            // An empty result list leaves the row holding only its
                                            // test number.
                                            if (dataList.Count > 0)
                                                this.excelExt.SetValue(curRow, curCol, dataList.ToArray(), false);
                                        }
                                    }
                                }
                            }

                            // df) Raw Data에 Exception이 발생했던 Issue 확인을 위해 Cell 선택은 제외
                            this.excelExt.SelectWorkSheetByIndex(0);
                            // Saving also closes the workbook through SaveFile, once per call,
                            // after all entries are written.
                            this.SaveFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");
                        }
                        else
                        {
                            // An open failure shows a message box and ends the method without
                            // writing anything.
                            MessageBox.Show("[RawWrite]Excel File Open Error", "ExcelFile Generate Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                            return;
                        }

                    }
                    Console.WriteLine("");
                }
            }
            return;
        }

        // 소자 수신 경과에 따라서 Status 정보를 해당 Sheet에 갱신함.
        public void SetWorkingSheetUpdate(Dictionary<int, PanelTestStatus> yieldValues)
        {
            // Refreshes the Panel No. drop-down on the Working sheet from the keys of yieldValues;
            // the PanelTestStatus values are not read.
            DirectoryInfo targetDir = new DirectoryInfo(this.SaveFilePath);
            if (targetDir.Exists)
            {
                if (this.excelExt == null)
                {
                    this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
                }

                foreach (FileInfo file in targetDir.GetFiles())
                {
                    if (file.Name.ToLower().Equals((this.SelectFileName + ".xlsx").ToLower()))
                    {
                        if (this.excelExt.OpenExcelFromFile(file.FullName))
                        {
                            if (this.excelExt.SelectWorkSheet("Working"))
                            {
                                //Status Info 저장(없는것ㅇㄹ 갱신하는 방식으로 처리)
                                if (yieldValues != null)
                                {
                                    if (yieldValues.Count > 0)
                                    {
                                        List<string> dataList = new List<string>();
                                        dataList.Clear();

                                        // Keys are sorted ascending, so keys 3, 1 and 2 give the
                                        // list "1", "2", "3", and the cell is set to "1", the
                                        // smallest panel number.
                                        foreach (KeyValuePair<int, PanelTestStatus> data in yieldValues.OrderBy(x => x.Key))
                                        {
                                            dataList.Add(data.Key.ToString());
                                        }

                                        int excelSheetRow = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
                                        int excelSheetCol = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

                                        this.excelExt.SetDataValidation(excelSheetRow, excelSheetCol, dataList);
                                        if (dataList.Count > 0)
                                            this.excelExt.SetValue(excelSheetRow, excelSheetCol, dataList.ToArray()[0]);
                                    }
                                }

                                // When yieldValues is null or empty the drop-down is left alone,
                                // but the file is still saved and closed.
                                this.SaveFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");
                            }
                            else
                            {
                                // Without a Working sheet the file is neither changed nor saved,
                                // and the loop moves on to the next file.
                                continue;
                            }
                        }
                        else
                        {
                            MessageBox.Show("Working Sheet Update Fail", "ExcelFile Generate Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                            return;
                        }
                    }
                    Console.WriteLine("");
                }
            }
            return;
        }

        //---------------------------------------------------------------------------
        //
        //                      Common Excel File Form Generate
        //
        //---------------------------------------------------------------------------

        private void Init_RefFormGenerate(string sheetName)
        {
            // Lays out the Working sheet. It adds drop-downs that choose a result sheet and a
            // panel, a test count pulled from the chosen sheet, the hardware counts, a line chart
            // and a node grid of formulas, then saves the file.
            this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);

            this.excelExt.OpenExcelFromFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");

            if (!this.excelExt.SelectWorkSheet(sheetName))
            {
                this.excelExt.CreateWorkSheet(sheetName);
            }


            this.innerNodeFormula = new ExcelFormulaNodeData();
            this.excelExt.SetSheetStyle();

            //  Title Setting
            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Row, PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Col, "Result Detail Work");

            int excelSheetRow = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row;
            int excelSheetCol = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col;

            //  Result Type Drop Box
            this.excelExt.SetValue(excelSheetRow - 1, excelSheetCol, "ResultType");
            // Label cells above the two drop-downs are marked yellow.
            this.excelExt.SetRangeColorStyle(excelSheetRow - 1, excelSheetRow - 1, excelSheetCol, excelSheetCol, Color.Yellow);

            List<string> dataTypes = new List<string>();
            dataTypes.Clear();

            foreach (KeyValuePair<PanelTestResultDataViewType, string> kvpSheetList in this.BuildSheetList)
            {
                switch (kvpSheetList.Key)
                {
                    case PanelTestResultDataViewType.SignalData:
                    case PanelTestResultDataViewType.Tolerance:
                    case PanelTestResultDataViewType.JitterMin:
                    case PanelTestResultDataViewType.JitterMax:
                    case PanelTestResultDataViewType.JitterDiff:
                    case PanelTestResultDataViewType.Offset:
                    case PanelTestResultDataViewType.ResultNode:
                        if (!dataTypes.Contains(kvpSheetList.Value))
                        {
                            dataTypes.Add(kvpSheetList.Value);
                        }
                        break;
                }
            }

            // The ResultType drop-down lists the sheet names in BuildSheetList order and starts on
            // the first one. These names are used directly as sheet references in the G/Count
            // formula below.
            this.excelExt.SetDataValidation(excelSheetRow, excelSheetCol, dataTypes);
            if (dataTypes.Count > 0)
                this.excelExt.SetValue(excelSheetRow, excelSheetCol, dataTypes.ToArray()[0]);

            string cellResultType = ExcelSubMethod.GetExcelCellName(excelSheetRow, excelSheetCol);

            excelSheetRow = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
            excelSheetCol = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

            //  Panel No Drop Box
            this.excelExt.SetValue(excelSheetRow - 1, excelSheetCol, "Panel No.");
            this.excelExt.SetRangeColorStyle(excelSheetRow - 1, excelSheetRow - 1, excelSheetCol, excelSheetCol, Color.Yellow);

            // Panel No. starts with the single choice 1; SetWorkingSheetUpdate later replaces this
            // list with the real panel numbers.
            this.excelExt.SetDataValidation(excelSheetRow, excelSheetCol, new List<string> { "1" });
            this.excelExt.SetValue(excelSheetRow, excelSheetCol, 1);

            //  Test Count
            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row - 1, PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col, "G/Count");

            string cellTestCount = ExcelSubMethod.GetExcelCellName(PAN_EXC_IDX.COMMON_TEST_COUNT.Row, PAN_EXC_IDX.COMMON_TEST_COUNT.Col);
            // The formula joins the selected sheet name with the fixed COMMON_TEST_COUNT cell. If
            // the drop-down holds Tolerance and that cell is B3, INDIRECT resolves Tolerance!B3.
            // This reads a sheet's G/Count only when that sheet's TestCount position equals
            // COMMON_TEST_COUNT. No quotes are added, so the sheet names must be ones Excel
            // accepts unquoted, which rules out names with spaces.
            string cellFormula = "OFFSET";
            cellFormula += "(";
            cellFormula += "INDIRECT(" + cellResultType + "&\"!" + cellTestCount + "\")";
            cellFormula += ",0,0)";
            this.excelExt.SetFormula(PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row, PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col, cellFormula);

            //  H/W Info
            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Col, "H/W Info");

            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Col, "Sensing");
            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Col, this.BasicInfo.SensingNumber.ToString());

            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Col, "Driving");
            this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Col, this.BasicInfo.DrivingNumber.ToString());

            //  Line Graph Position
            int srcStartRow = PAN_EXC_IDX.COMMON_RAW_START.Row;
            int srcStartCol = PAN_EXC_IDX.COMMON_RAW_START.Col;
            int srcEndRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT;
            int srcEndCol = PAN_EXC_IDX.COMMON_RAW_START.Col + PAN_EXC_IDX.LINE_GRAPH_WIDTH;

            int graphDataStartRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT + PAN_EXC_IDX.LINE_GRAPH_BOTTOM_MARGIN;
            int graphDataStartCol = PAN_EXC_IDX.COMMON_RAW_START.Col;
            // The data range is DrivingNumber rows by SensingNumber columns. For example, with
            // start row 30, start column 3, 4 driving and 6 sensing lines, it covers rows 30 to 33
            // and columns 3 to 8. RangeGather takes columns before rows.
            int graphDataEndRow = graphDataStartRow + this.BasicInfo.DrivingNumber - 1;
            int graphDataEndCol = this.BasicInfo.SensingNumber + graphDataStartCol - 1;

            var graphData = new RangeGather(graphDataStartCol, graphDataEndCol, graphDataStartRow, graphDataEndRow);
            var graphPos = new RangeGather(srcStartCol, srcEndCol, srcStartRow, srcEndRow);

            this.excelExt.SetLineChart(graphData, graphPos, "Panel Data", "Sensing Channel", "Value");

            //  Node View
            int excelNodeViewRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT + PAN_EXC_IDX.LINE_GRAPH_BOTTOM_MARGIN;
            int excelNodeViewCol = PAN_EXC_IDX.COMMON_RAW_START.Col;
            this.excelExt.SetValue(excelNodeViewRow - 2, excelNodeViewCol - 1, "NodeView");
            // The false flag lays the column headers along the row, and the true flag below lays
            // the row headers down the column.
            this.excelExt.SetValue(excelNodeViewRow - 1, excelNodeViewCol, this.HeaderInfo.ColHeaders.ToArray(), false);

            this.excelExt.SetNodeHeaderStyle(excelNodeViewRow - 1, excelNodeViewRow - 1, excelNodeViewCol, excelNodeViewCol + this.BasicInfo.SensingNumber - 1);
            this.excelExt.SetValue(excelNodeViewRow, excelNodeViewCol - 1, this.HeaderInfo.RowHeaders.ToArray(), true);

            this.excelExt.SetNodeHeaderStyle(excelNodeViewRow, excelNodeViewRow + this.BasicInfo.DrivingNumber - 1, excelNodeViewCol - 1, excelNodeViewCol - 1);
            this.excelExt.SetNodeValueStyle(excelNodeViewRow, excelNodeViewRow + this.BasicInfo.DrivingNumber - 1, excelNodeViewCol, excelNodeViewCol + this.BasicInfo.SensingNumber - 1);

            // The border spans the header row, the header column and the DrivingNumber by
            // SensingNumber values.
            this.excelExt.SetNodeBorderLineStyle(excelNodeViewRow - 1, excelNodeViewRow + this.BasicInfo.DrivingNumber - 1, excelNodeViewCol - 1, excelNodeViewCol + this.BasicInfo.SensingNumber - 1);

            string debugRidx = "";
            for (int i = 0; i < this.BasicInfo.DrivingNumber; i++)
            {
                debugRidx = "";
                for (int j = 0; j < this.BasicInfo.SensingNumber; j++)
                {
                    // Nodes are numbered row by row. With 6 sensing lines, row 2, column 3 is node
                    // 2*6+3 = 15, and each cell gets the formula innerNodeFormula builds for that
                    // node number.
                    var rawData = i * this.BasicInfo.SensingNumber + j;

                    debugRidx += string.Format(" {0:D2}", rawData);

                    string orgCell = this.innerNodeFormula.getFormula(rawData);
                    this.excelExt.SetFormula(excelNodeViewRow + i, excelNodeViewCol + j, orgCell);
                }
            }

            int colorMarkingStartRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT + PAN_EXC_IDX.LINE_GRAPH_BOTTOM_MARGIN - 1;
            int colorMarkingStartCol = PAN_EXC_IDX.COMMON_RAW_START.Col - 1;
            int colorMarkingEndCol = this.BasicInfo.SensingNumber + 1;

            // Size 6 is applied on the row just above the grid, from the row-header column across
            // SensingNumber + 1 more columns. With that column at 2 and 6 sensing lines, this
            // covers columns 2 to 9.
            this.excelExt.SetColumnSize(colorMarkingStartRow, colorMarkingStartRow, colorMarkingStartCol, colorMarkingStartCol + colorMarkingEndCol, 6);

            // Saving here lets the result sheet steps, which reopen the file, start from a
            // workbook that already has the Working layout.
            this.excelExt.SaveExcelFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");

            Console.WriteLine("");
        }



        private void InitForm_Common(string sheetName, FixedFormInfos formInfos)
        {
            // Writes the header block of one result sheet from its layout: title, G/Count formula,
            // hardware counts, the raw data start as a cell name, labels and column headers, then
            // saves. It opens the file itself and creates the sheet if missing, so it builds on
            // whatever earlier steps left on disk.
            var TITLE_POS = formInfos.TitleName;
            var TEST_COUNT_POS = formInfos.TestCount;
            var HW_INFO_TITLE = formInfos.HwInfoTitle;
            var HW_INFO_NAME_SENS = formInfos.HwInfoSensName;
            var HW_INFO_VAL_SENS = formInfos.HwInfoSensVal;
            var HW_INFO_NAME_DRV = formInfos.HwInfoDrvName;
            var HW_INFO_VAL_DRV = formInfos.HwInfoDrvVal;
            var RAW_START_POS = formInfos.RawStartPos;
            var RAW_RESULT_START_POS = formInfos.ResultRawStart;

            var sheetHeader = formInfos.SheetHeader;
            var titleName = sheetHeader + " View";

            this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
            // A new handle is opened from disk for each sheet, which picks up the Working sheet
            // and the result sheets laid out before this one.
            this.excelExt.OpenExcelFromFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");

            if (!this.excelExt.SelectWorkSheet(sheetName))
            {
                this.excelExt.CreateWorkSheet(sheetName);
            }

            this.excelExt.SetValue(TITLE_POS.Row, TITLE_POS.Col, titleName);

            this.excelExt.SetValue(TEST_COUNT_POS.Row - 1, TEST_COUNT_POS.Col, "G/Count");
            // counterInfo is the letter of the index column, one column left of ResultRawStart,
            // which SetRawData fills with test numbers. COUNTA counts its non-empty cells, and the
            // -1 discounts the R/IDX label this method writes into that column. With the label
            // plus five indices, G/Count shows 5.
            string counterInfo = ExcelSubMethod.GetExcelColumnNumberToChar(RAW_RESULT_START_POS.Col - 1);
            string formula = "COUNTA(" + counterInfo + ":" + counterInfo + ")-1";
            this.excelExt.SetFormula(TEST_COUNT_POS.Row, TEST_COUNT_POS.Col, formula);

            this.excelExt.SetValue(HW_INFO_TITLE.Row, HW_INFO_TITLE.Col, "H/W Info");

            this.excelExt.SetValue(HW_INFO_NAME_SENS.Row, HW_INFO_NAME_SENS.Col, "Sensing");
            this.excelExt.SetValue(HW_INFO_VAL_SENS.Row, HW_INFO_VAL_SENS.Col, this.BasicInfo.SensingNumber.ToString());

            this.excelExt.SetValue(HW_INFO_NAME_DRV.Row, HW_INFO_NAME_DRV.Col, "Driving");
            this.excelExt.SetValue(HW_INFO_VAL_DRV.Row, HW_INFO_VAL_DRV.Col, this.BasicInfo.DrivingNumber.ToString());

            string strRawPos = ExcelSubMethod.GetExcelCellName(RAW_RESULT_START_POS.Row, RAW_RESULT_START_POS.Col);
            this.excelExt.SetValue(RAW_START_POS.Row - 1, RAW_START_POS.Col, "RawPos");
            // RawPos shows, as a cell name below its label, where the result rows begin.
            this.excelExt.SetValue(RAW_START_POS.Row, RAW_START_POS.Col, strRawPos);

            // The guards keep labels placed two and one cells up and to the left inside the sheet,
            // since rows and columns start at 1. A ResultRawStart in row 2 or column 2 gets R/IDX
            // but no sheet header.
            if (RAW_RESULT_START_POS.Row > 2 && RAW_RESULT_START_POS.Col > 2)
            {
                this.excelExt.SetValue(RAW_RESULT_START_POS.Row - 2, RAW_RESULT_START_POS.Col - 2, sheetHeader);
            }

            if (RAW_RESULT_START_POS.Row > 1 && RAW_RESULT_START_POS.Col > 1)
            {
                this.excelExt.SetValue(RAW_RESULT_START_POS.Row - 1, RAW_RESULT_START_POS.Col - 1, "R/IDX");
            }

            int excelSheetRawRow = RAW_RESULT_START_POS.Row;
            int excelSheetRawCol = RAW_RESULT_START_POS.Col;

            if (excelSheetRawRow > 1)
            {
                // Column headers run right from ResultRawStart.Col on the row above the data. With
                // column 5 and three headers they fill columns 5, 6 and 7, lining up with the
                // values SetRawData writes.
                for (int i = 0; i < this.HeaderInfo.SingleLineSeqHeaders.Length; i++)
                {
                    int result_target_pos = excelSheetRawCol + i;

                    this.excelExt.SetValue(excelSheetRawRow - 1, result_target_pos, this.HeaderInfo.SingleLineSeqHeaders[i]);
                }
            }

            this.excelExt.SaveExcelFile(this.SaveFilePath + @"\" + this.SelectFileName + @".xlsx");

            Console.WriteLine("");
        }

        /// <summary>
        /// Each of these wrappers lays out its sheet only when Init_FixedFormInfo gave that view a
        /// layout; otherwise the sheet keeps only the name given by Init_RefDataFile.
        /// </summary>
        private void InitForm_SignalData(string sheetName)
        {
            if(innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.SignalData))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.SignalData]);
            }
        }

        private void InitForm_FrameTolerance(string sheetName)
        {
            if (innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.Tolerance))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.Tolerance]);
            }
        }

        private void InitForm_Offset(string sheetName)
        {
            if (innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.Offset))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.Offset]);
            }
        }

        private void InitForm_JitterMin(string sheetName)
        {
            if (innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.JitterMin))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.JitterMin]);
            }
        }

        private void InitForm_JitterMax(string sheetName)
        {
            if (innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.JitterMax))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.JitterMax]);
            }
        }

        private void InitForm_JitterDiff(string sheetName)
        {
            if (innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.JitterDiff))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.JitterDiff]);
            }
        }

        /// <summary>
        /// Same pattern for ResultNode, whose layout comes from the TEST_RESULT_NODE constants.
        /// </summary>
        private void InitForm_ResultNode(string sheetName)
        {
            if (innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.ResultNode))
            {
                this.InitForm_Common(sheetName, innerFixedFormInfo[PanelTestResultDataViewType.ResultNode]);
            }
        }

        private void Init_FixedFormInfo()
        {
            // Builds one FixedFormInfos per view from PAN_EXC_IDX constants, plus the label shown
            // as that sheet's header. Views without a case are left out by the continue, and the
            // layout wrappers and SetRawData then skip them.
            var keys = Enum.GetValues(typeof(PanelTestResultDataViewType));

            FixedFormInfos tmp = new FixedFormInfos();
            // This runs in the constructor before Init_SheetInfo, and replacing the dictionary
            // keeps Add from throwing if it is called again.
            this.innerFixedFormInfo = new Dictionary<PanelTestResultDataViewType, FixedFormInfos>();
            this.innerFixedFormInfo.Clear();

            foreach (PanelTestResultDataViewType key in keys)
            {
                // A fresh object per view keeps each stored layout separate from the next one
                // filled.
                tmp = new FixedFormInfos();
                switch (key)
                {
                    case PanelTestResultDataViewType.SignalData:                        
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_RAW_START;

                        // SheetHeader is written two cells up and left of the result rows and,
                        // with " View" appended, as the sheet title.
                        tmp.SheetHeader = "SignalData Result";
                        break;
                    case PanelTestResultDataViewType.Tolerance:                        
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_RAW_START;

                        tmp.SheetHeader = "Signal Tolerance Result";
                        break;
                    case PanelTestResultDataViewType.Offset:                        
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_OFFSET_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_OFFSET_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_OFFSET_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_OFFSET_RAW_START;

                        tmp.SheetHeader = "Offset Result";
                        break;
                    case PanelTestResultDataViewType.JitterMin:                        
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_RAW_START;

                        tmp.SheetHeader = "Jitter Minimum";
                        break;
                    case PanelTestResultDataViewType.JitterMax:                        
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_RAW_START;

                        tmp.SheetHeader = "Jitter Maximum";
                        break;
                    case PanelTestResultDataViewType.JitterDiff:
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_RAW_START;

                        tmp.SheetHeader = "Jitter Difference";
                        break;
                    case PanelTestResultDataViewType.ResultNode:                        
                        tmp.TitleName = PAN_EXC_IDX.TEST_RESULT_NODE_TITLE_NAME;
                        tmp.TestCount = PAN_EXC_IDX.TEST_RESULT_NODE_TEST_COUNT;

                        tmp.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_TITLE;
                        tmp.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_NAME_SENS;
                        tmp.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_SENSING;
                        tmp.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_NAME_DRV;
                        tmp.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_DRIVING;

                        tmp.RawStartPos = PAN_EXC_IDX.TEST_RESULT_NODE_START_POS;
                        tmp.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_NODE_RAW_START;

                        tmp.SheetHeader = "TestResult Node";
                        break;
                    default:
                        continue;
                }

                this.innerFixedFormInfo.Add(key, tmp);
            }

            
        }
    }
}
