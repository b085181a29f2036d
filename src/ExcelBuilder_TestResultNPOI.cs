/*
 * Builds a multi-sheet .xlsx workbook of panel test results and fills it, using an
 * ExcelBuildAutomationNPOI wrapper held in one shared field. The constructor fills two lookups
 * keyed by PanelTestResultDataViewType: the sheet name for each view type, and the fixed cell
 * positions of that sheet's form. Init_ExcelDocumentForm must run before any data is written. It
 * backs up an existing PanelTestResult.xlsx, saves a new workbook holding a Working sheet plus one
 * sheet per view type, then reopens, lays out and saves each sheet in turn. SetRawData and
 * SetWorkingSheetUpdate later reopen that saved file, write result rows or refresh the Working
 * sheet's panel dropdown, and then save and close it through SaveFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Media;
using System.Windows;
using System.Data;
using System.Globalization;
using System.Runtime.Remoting.Messaging;

namespace Main_App
{
    /// <summary>
    /// Callers supply a PanelBasicInfo whose DrivingNumber and SensingNumber set the size of the
    /// node grid and the header lists. The save and backup folders are given as plain directory
    /// paths, and file names are appended to them with a backslash.
    /// </summary>
    public class ExcelBuilder_TestResultNPOI : IPanelExcelBuild
    {
        #region NPOI_IMPL

        /// <summary>
        /// Current workbook handle. Init_RefDataFile, Init_RefFormGenerate and InitForm_Common each
        /// assign a new instance. SetRawData and SetWorkingSheetUpdate create one only when it is
        /// null and otherwise reuse it to reopen the file.
        /// </summary>
        private ExcelBuildAutomationNPOI excelExt;
        private const bool EXCEL_FILE_OPEN_SAVE_WHEN_SHEET_BUILD = true;
        /// <summary>
        /// Set in Init_RefFormGenerate and asked for one formula per node index when the Working
        /// sheet grid is filled. It stays null until that method runs.
        /// </summary>
        private ExcelFormulaNodeData innerNodeFormula;

        /*************************************************************/

        /// <summary>
        /// Excel 파일 기본 경로 (Cycle N번차)
        /// </summary>
        public string SaveFilePath { get; set; } = "";
        /// <summary>
        /// Excel 파일 백업 경로 (Cycle당 1번)
        /// </summary>
        public string BackupFilePath { get; set; } = "";

        /// <summary>
        /// Basic Info Initialize Data
        /// </summary>
        public PanelBasicInfo BasicInfo { get; set; }
        /// <summary>
        /// Built in the constructor from the driving and sensing counts. Its ColHeaders and
        /// RowHeaders label the Working grid, and SingleLineSeqHeaders label the columns of every
        /// result sheet.
        /// </summary>
        public NodeHeaderInfo HeaderInfo { get; set; }

        /// <summary>
        /// Excel Sheet :: SheetType , SheetName
        /// </summary>
        private Dictionary<PanelTestResultDataViewType, string> BuildSheetList = new Dictionary<PanelTestResultDataViewType, string>();

        /// <summary>
        /// Base name for the workbook: every open and save targets SaveFilePath plus this name with
        /// .xlsx, and backup copies are named from it as well.
        /// </summary>
        private readonly string SelectFileName = "PanelTestResult";
        /// <summary>
        /// Excel Sheet :: Fixed Content
        /// </summary>
        private Dictionary<PanelTestResultDataViewType, FixedFormInfos> innerFixedFormInfo = new Dictionary<PanelTestResultDataViewType, FixedFormInfos>();

        /// <summary>
        /// The order is two lookups and no file access: Init_FixedFormInfo and Init_SheetInfo only
        /// fill dictionaries, so no workbook exists until Init_ExcelDocumentForm is called.
        /// basicInfo must be non-null, because its counts are read at once for HeaderInfo.
        /// </summary>
        public ExcelBuilder_TestResultNPOI(PanelBasicInfo basicInfo, string savePath, string backupPath)
        {
            this.BasicInfo = basicInfo;

            this.SaveFilePath = savePath;
            this.BackupFilePath = backupPath;
            HeaderInfo = new NodeHeaderInfo(BasicInfo.DrivingNumber, BasicInfo.SensingNumber);
            Init_FixedFormInfo();

            Init_SheetInfo();
        }

        /// <summary>
        ///  엑셀 문서 초기화 
        /// </summary>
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

            // The sheet map is rebuilt first, then the steps run in dependency order. Folders must
            // exist before the old file is backed up and a new one saved, and that saved file must
            // exist before Init_SheetBuild reopens it to lay out each sheet.
            Init_SheetInfo();
            Init_RefDataFolder();
            Init_RefDataFile();
            Init_SheetBuild();
        }

        private void Init_SheetInfo()
        {
            // The dictionary is replaced on every call, so running initialisation again does not
            // raise duplicate-key errors from Add.
            this.BuildSheetList = new Dictionary<PanelTestResultDataViewType, string>();
            this.BuildSheetList.Clear();

            // An enum value with no case below gets no sheet name. Every later loop over
            // BuildSheetList therefore skips that value, and so does every ContainsKey check on
            // it.
            foreach (PanelTestResultDataViewType viewtype in Enum.GetValues(typeof(PanelTestResultDataViewType)))
            {
                switch (viewtype)
                {
                    case PanelTestResultDataViewType.SignalData:
                        this.BuildSheetList.Add(viewtype, "Signal");
                        break;
                    case PanelTestResultDataViewType.Tolerance:
                        this.BuildSheetList.Add(viewtype, "Tolerance");
                        break;

					case PanelTestResultDataViewType.JitterMin:
						this.BuildSheetList.Add(viewtype, "JitterMIN");
						break;
					case PanelTestResultDataViewType.JitterMax:
						this.BuildSheetList.Add(viewtype, "JitterMAX");
						break;
					case PanelTestResultDataViewType.JitterDiff:
                        this.BuildSheetList.Add(viewtype, "JitterDiff");
                        break;

                    case PanelTestResultDataViewType.Offset:
                        this.BuildSheetList.Add(viewtype, "Offset");
                        break;

                    case PanelTestResultDataViewType.ResultNode:
                        this.BuildSheetList.Add(viewtype, "ResultNode");
                        break;
                }
            }
        }

        /// <summary>
        /// Makes sure both folders exist, then copies any current PanelTestResult.xlsx into the
        /// backup folder before Init_RefDataFile saves a new workbook under that name.
        /// </summary>
        private void Init_RefDataFolder()
        {
            DirectoryInfo dirinfo = new DirectoryInfo(SaveFilePath);
            if (!dirinfo.Exists)
            {
                dirinfo.Create();
            }

            DirectoryInfo dirbackupinfo = new DirectoryInfo(BackupFilePath);
            if (!dirbackupinfo.Exists)
            {
                dirbackupinfo.Create();
            }

            foreach (FileInfo fileinfo in dirinfo.GetFiles())
            {
                // The name comparison ignores case, so a file saved with different casing is still
                // found and backed up.
                if (fileinfo.Name.ToLower().Equals((SelectFileName + ".xlsx").ToLower()))
                {
                    string strBackupName = SelectFileName + "_Backup_";
                    // The stamp is the file's last write time in yyyyMMdd_HHmmss_ff form under
                    // en-US culture. Two backups get the same name only when their write times
                    // match to the hundredth of a second, and CopyTo's overwrite flag then
                    // replaces the copy already in the backup folder.
                    strBackupName += fileinfo.LastWriteTime.ToString("yyyyMMdd_HHmmss_ff", CultureInfo.CreateSpecificCulture("en-US"));
                    strBackupName += ".xlsx";

                    fileinfo.CopyTo(BackupFilePath + "\\" + strBackupName, true);

                    // Scanning stops at the first matching file, so at most one backup is made per
                    // call.
                    return;
                }
                Console.WriteLine("");
            }
        }

        /// <summary>
        /// Saves a fresh workbook whose sheet list is Working followed by the distinct names in
        /// BuildSheetList. Sheet layout is left to Init_SheetBuild, which reopens this file.
        /// </summary>
        private void Init_RefDataFile()
        {
            DirectoryInfo dirinfo = new DirectoryInfo(SaveFilePath);
            if (!dirinfo.Exists)
            {
                // 파일 존재 하지 않았음 
                dirinfo.Create();
            }

            try
            {
                List<string> sheetlist = new List<string>();
                sheetlist.Clear();

                // Working is added first, so it comes before every result sheet in the list handed
                // to CreateExcel.
                sheetlist.Add("Working");
                foreach (KeyValuePair<PanelTestResultDataViewType, string> kvp in this.BuildSheetList)
                {
                    switch (kvp.Key)
                    {
                        case PanelTestResultDataViewType.SignalData:
                        case PanelTestResultDataViewType.Tolerance:

                        case PanelTestResultDataViewType.JitterMin:
                        case PanelTestResultDataViewType.JitterMax:
                        case PanelTestResultDataViewType.JitterDiff:

                        case PanelTestResultDataViewType.Offset:
                        case PanelTestResultDataViewType.ResultNode:
                            // The Contains check keeps a name from being listed twice if two view
                            // types ever map to the same sheet name.
                            if (!sheetlist.Contains(kvp.Value))
                            {
                                sheetlist.Add(kvp.Value);
                            }
                            break;
                    }
                }

                this.excelExt = null;
                this.excelExt = new ExcelBuildAutomationNPOI(SelectFileName);

                excelExt.CreateExcel(sheetlist);

                excelExt.SaveExcelFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");
            }
            catch (Exception)
            {
                // Any exception raised while creating or saving the workbook is caught here and
                // shown with this message. Nothing is rethrown, so Init_ExcelDocumentForm still
                // goes on to Init_SheetBuild.
                MessageBox.Show("Excel File Folder does not exist", "ExcelFile Generate Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            Console.WriteLine("");
        }


        /// <summary>
        /// Lays out the Working sheet first, then each result sheet. Each step opens the file from
        /// disk, edits it and saves it again, so each one builds on what the step before it saved.
        /// </summary>
        private void Init_SheetBuild()
        {
            this.Init_RefFormGenerate("Working");
            
            foreach (KeyValuePair<PanelTestResultDataViewType, string> kvp in this.BuildSheetList)
            {
                switch (kvp.Key)
                {
                    case PanelTestResultDataViewType.SignalData:
                        InitForm_SignalData(kvp.Value);
                        break;
                    case PanelTestResultDataViewType.Tolerance:
                        InitForm_FrameTolerance(kvp.Value);
                        break;
                    case PanelTestResultDataViewType.Offset:
                        InitForm_Offset(kvp.Value);
                        break;

                    case PanelTestResultDataViewType.JitterMin:
                        InitForm_JitterMin(kvp.Value);
                        break;
                    case PanelTestResultDataViewType.JitterMax:
                        InitForm_JitterMax(kvp.Value);
                        break;
                    case PanelTestResultDataViewType.JitterDiff:
                        InitForm_JitterDiff(kvp.Value);
                        break;

                    case PanelTestResultDataViewType.ResultNode:
                        InitForm_ResultNode(kvp.Value);
                        break;
                }
            }
            Console.WriteLine("");
        }

        /// <summary>
        /// Writes the current workbook to path and then closes it. SetRawData and
        /// SetWorkingSheetUpdate call this as their last step, so the file has to be opened again
        /// before the next write.
        /// </summary>
        public void SaveFile(string path)
        {
            // 파일이 모든 값은 채워져 있다고 생각 
            if (excelExt != null)
            {
                this.excelExt.SaveExcelFile(path);
            }
            this.excelExt.CloseExcel();
        }


        /// <summary>
        /// For one run number, writes a row on each result sheet. For each stream entry whose type
        /// maps to a view type, count goes in the column left of that sheet's ResultRawStart, and
        /// the stream's values run across the row from ResultRawStart. Nothing happens when
        /// SaveFilePath does not exist or holds no PanelTestResult.xlsx.
        /// </summary>
        public void SetRawData(int count, Dictionary<ParamStream, PanelTestResultData> resultDataSet, Dictionary<int, PanelTestStatus> yield_values)
        {
            DirectoryInfo dirinfo = new DirectoryInfo(SaveFilePath);
            if (dirinfo.Exists)
            {
                // Default Excel Deleted 
                if (excelExt == null)
                {
                    // This applies when the instance has not built the workbook itself. The new
                    // wrapper is used only to open the file already on disk.
                    excelExt = new ExcelBuildAutomationNPOI(SelectFileName);
                }

                foreach (FileInfo fileinfo in dirinfo.GetFiles())
                {
                    if (fileinfo.Name.ToLower().Equals((SelectFileName + ".xlsx").ToLower()))
                    {
                        if (this.excelExt.OpenExcelFromFile(fileinfo.FullName))
                        {
                            int row_start = 0;
                            int col_start = 0;
                            string sheetName = "";
                            PanelTestResultDataViewType currenttype = PanelTestResultDataViewType.SignalData;

                            foreach (KeyValuePair<ParamStream, PanelTestResultData> kvp in resultDataSet)
                            {
                                // These COMMON_RAW_START defaults are replaced below for every
                                // entry that reaches a write, since each view type's layout
                                // supplies its own start cell.
                                row_start = PAN_EXC_IDX.COMMON_RAW_START.Row;
                                col_start = PAN_EXC_IDX.COMMON_RAW_START.Col;

                                sheetName = "common";
                                switch (kvp.Key.Type)
                                {
                                    case ParamValueType.AddrSig:
                                        currenttype = PanelTestResultDataViewType.SignalData;
                                        break;
                                    case ParamValueType.AddrTole:
                                        currenttype = PanelTestResultDataViewType.Tolerance;
                                        break;

                                    case ParamValueType.AddrJitMin:
                                        currenttype = PanelTestResultDataViewType.JitterMin;
                                        break;
                                    case ParamValueType.AddrJitMax:
                                        currenttype = PanelTestResultDataViewType.JitterMax;
                                        break;
                                    case ParamValueType.AddrEmptyJitDiff:
                                        currenttype = PanelTestResultDataViewType.JitterDiff;
                                        break;

                                    case ParamValueType.AddrOfst:
                                        currenttype = PanelTestResultDataViewType.Offset;
                                        break;

                                    case ParamValueType.AddrResNode:
                                        currenttype = PanelTestResultDataViewType.ResultNode;
                                        break;

                                    // Inside the foreach, this continue moves to the next
                                    // dictionary entry, so stream types without a sheet are
                                    // ignored.
                                    default:
                                        continue;
                                }

                                // An entry is written only when its view type has both a layout
                                // and a sheet name. Types dropped from either lookup are skipped
                                // silently.
                                if (this.innerFixedFormInfo.ContainsKey(currenttype) && this.BuildSheetList.ContainsKey(currenttype))
                                {
                                    row_start = this.innerFixedFormInfo[currenttype].ResultRawStart.Row;
                                    col_start = this.innerFixedFormInfo[currenttype].ResultRawStart.Col;
                                    sheetName = this.BuildSheetList[currenttype];

                                    if (excelExt.SelectWorkSheet(sheetName))
                                    {
                                        // With count 1 the row is row_start itself. For a start
                                        // row of 10, count 3 writes to row 12. Calling again with
                                        // the same count overwrites that row.
                                        int setRow = count + (row_start - 1);
                                        int setCol = col_start;
                                        // The run number goes in the column just left of the data.
                                        // That is the column counted by the sheet's G/Count COUNTA
                                        // formula.
                                        excelExt.SetValue(setRow, setCol - 1, count.ToString(), null);

                                        List<string> list_string = new List<string>();
                                        list_string = new List<string>();
                                        // The flag false writes the list across the row from
                                        // setCol, matching how the column headers are written in
                                        // Init_RefFormGenerate. An empty list leaves only the
                                        // index cell on that row.
                                        list_string = PanelTestResultMethod.getResultItemToWriteStreamString(kvp.Value);
                                        if (list_string.Count > 0)
                                        {
                                            excelExt.SetValue(setRow, setCol, list_string.ToArray(), false);
                                        }
                                    }
                                }
                            }
                            // Sheet index 0 is made the selected sheet before the workbook is
                            // saved and closed.
                            excelExt.SelectWorkSheetByIndex(0);


                            // 파일이 모든 값은 채워져 있다고 생각 
                            SaveFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");
                        }
                        else
                        {
                            // A failed open stops the whole method and saves nothing, and entries
                            // already looped over are not retried.
                            MessageBox.Show("[RawWrite]Excel File Open Error", "ExcelFile Generate Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    Console.WriteLine("");
                }
            }

            return;
        }

        /// <summary>
        /// Working Sheet Panel No. List Update
        /// </summary>
        /// <param name="yieldValues"></param>
        public void SetWorkingSheetUpdate(Dictionary<int, PanelTestStatus> yieldValues)
        {
            // Replaces the Working sheet's Panel No. dropdown with the keys of yieldValues in
            // ascending order, and puts the smallest key in the cell as the current choice.
            DirectoryInfo dirinfo = new DirectoryInfo(SaveFilePath);
            if (dirinfo.Exists)
            {
                // Node Info 에 따른 파일 값 완료 
                // #1. 엑셀 파일 오픈 

                // Default Excel Deleted 
                if (excelExt == null)
                {
                    excelExt = new ExcelBuildAutomationNPOI(SelectFileName);
                }

                foreach (FileInfo fileinfo in dirinfo.GetFiles())
                {
                    if (fileinfo.Name.ToLower().Equals((SelectFileName + ".xlsx").ToLower()))
                    {
                        if (this.excelExt.OpenExcelFromFile(fileinfo.FullName))
                        {
                            // If the opened file has no Working sheet, it is left unsaved and the
                            // loop moves on to the next file.
                            if (!this.excelExt.SelectWorkSheet("Working"))
                            {
                                continue;
                            }

                            // Null or empty input leaves the existing dropdown and cell value
                            // untouched. The file is still saved and closed below.
                            if(yieldValues != null && yieldValues.Count > 0)
                            {
                                List<string> list_yield = new List<string>();
                                list_yield.Clear();
                                // Ordering by key sorts the panel numbers: keys 3, 1, 2 become the
                                // list 1, 2, 3, and 1 is written to the cell.
                                foreach (KeyValuePair<int, PanelTestStatus> kvp_k in yieldValues.OrderBy(x => x.Key))
                                {
                                    list_yield.Add(kvp_k.Key.ToString());
                                }

                                int row = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
                                int col = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

                                excelExt.SetDataValidation(row, col, list_yield);

                                if (list_yield.Count > 0)
                                {
                                    excelExt.SetValue(row, col, list_yield.ToArray()[0]);
                                }
                            }
                            
                            // 파일이 모든 값은 채워져 있다고 생각 
                            SaveFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");
                        }
                        else
                        {
                            // An open failure shows a message and returns without saving.
                            MessageBox.Show("Working Sheet Update Fail", "ExcelFile Generate Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    Console.WriteLine("");
                }
            }

            return;
        }

        #endregion

        #region Excel_Form_Node_header_data_first_startpos

        /// <summary>
        /// SensingNumber..
        /// DrivingNumber..
        /// </summary>
        /// <param name="sheetName">Sheet Name</param>
        private void Init_RefFormGenerate(string sheetName)
        {
            // A fresh wrapper reopens the file Init_RefDataFile saved. The Working sheet is
            // created only if that file does not already contain it.
            excelExt = new ExcelBuildAutomationNPOI(SelectFileName);
            excelExt.OpenExcelFromFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");

            if(!excelExt.SelectWorkSheet(sheetName))
            {
                excelExt.CreateWorkSheet(sheetName);
            }

            innerNodeFormula = new ExcelFormulaNodeData();
            excelExt.SetSheetStyle();


            // Builds the Working sheet. It gets a ResultType dropdown of sheet names, a Panel No.
            // dropdown, a G/Count formula that follows the chosen sheet, the H/W counts, and a
            // driving-by-sensing grid of per-node formulas.
            excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Row, PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Col, "Result Detail Work");
            int validationRow = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row;
            int validationCol = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col;
            // Each dropdown cell gets a yellow label in the row directly above it.
            excelExt.SetValue(validationRow - 1, validationCol, "ResultType");
            excelExt.SetRangeColorStyle(validationRow - 1, validationRow - 1, validationCol, validationCol, System.Drawing.Color.Yellow);

            List<string> vals = new List<string>();
            vals.Clear();
            // The dropdown offers each sheet name once, in BuildSheetList order. The first name
            // becomes the default, so the INDIRECT formula below points at an existing sheet from
            // the start.
            foreach (KeyValuePair<PanelTestResultDataViewType, string> kvp in this.BuildSheetList)
            {
                switch (kvp.Key)
                {
                    case PanelTestResultDataViewType.SignalData:
                    case PanelTestResultDataViewType.Tolerance:

                    case PanelTestResultDataViewType.JitterMin:
                    case PanelTestResultDataViewType.JitterMax:
                    case PanelTestResultDataViewType.JitterDiff:

                    case PanelTestResultDataViewType.Offset:
                    case PanelTestResultDataViewType.ResultNode:

                        if (!vals.Contains(kvp.Value))
                        {
                            vals.Add(kvp.Value);
                        }
                        break;
                }
            }
            excelExt.SetDataValidation(validationRow, validationCol, vals);
            if (vals.Count > 0)
            {
                excelExt.SetValue(validationRow, validationCol, vals.ToArray()[0]);
            }


            // #1. Panel List Show
            // #2. Visualizer Panel No SetValue 
            int row = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
            int col = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

            excelExt.SetValue(row - 1, col, "Panel No.");
            excelExt.SetRangeColorStyle(row - 1, row - 1, col, col, System.Drawing.Color.Yellow);
            // Panel No. starts with the single choice 1. SetWorkingSheetUpdate later swaps in the
            // real panel numbers.
            excelExt.SetDataValidation(row, col, new List<string> { "1" });

            excelExt.SetValue(row, col, 1);


			excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row - 1, PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col, "G/Count");
            // For G/Count, INDIRECT joins the sheet name chosen in the ResultType cell, a "!", and
            // the COMMON_TEST_COUNT cell name into a reference. Choosing Tolerance therefore reads
            // that cell on the Tolerance sheet, and OFFSET with 0,0 returns that same cell.
            string strDD_excel_test_id = ExcelSubMethod.GetExcelCellName(validationRow, validationCol, false);
            string strRef_Test_Count = ExcelSubMethod.GetExcelCellName(PAN_EXC_IDX.COMMON_TEST_COUNT.Row, PAN_EXC_IDX.COMMON_TEST_COUNT.Col, false);
            string strFormula_TestCount = "OFFSET";
            strFormula_TestCount += "(";
            strFormula_TestCount += "INDIRECT(" + strDD_excel_test_id + "&\"!" + strRef_Test_Count + "\")";
            strFormula_TestCount += ",0,0)";
            excelExt.SetFormula(PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row, PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col, strFormula_TestCount);

            excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Col, "H/W Info");
            excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Col, "Sensing");
            excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Col, BasicInfo.SensingNumber.ToString());
            excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Col, "Driving");
            excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Col, BasicInfo.DrivingNumber.ToString());



            // Source Row = COMMON_RAW_START.Row - 1
            // Source Col = COMMON_RAW_START.Col
            int common_row_start = PAN_EXC_IDX.COMMON_RAW_START.Row;
            int common_col_start = PAN_EXC_IDX.COMMON_RAW_START.Col;
            // NodeView is written one row above the column header row, in the column that holds
            // the row headers.
            excelExt.SetValue(common_row_start - 2, common_col_start - 1, "NodeView");

            // 여기서 부터 Setting :: Node Index
            excelExt.SetValue(common_row_start - 1, common_col_start, HeaderInfo.ColHeaders.ToArray(), false);
            excelExt.SetNodeHeaderStyle(common_row_start - 1, common_row_start - 1, common_col_start, common_col_start + BasicInfo.SensingNumber - 1);
            excelExt.SetValue(common_row_start, common_col_start - 1, HeaderInfo.RowHeaders.ToArray(), true);
            excelExt.SetNodeHeaderStyle(common_row_start, common_row_start + BasicInfo.DrivingNumber - 1, common_col_start - 1, common_col_start - 1);
            excelExt.SetNodeValueStyle(common_row_start, common_row_start + BasicInfo.DrivingNumber - 1, common_col_start, common_col_start + BasicInfo.SensingNumber - 1);
            excelExt.SetNodeBorderLineStyle(common_row_start - 1, common_row_start + BasicInfo.DrivingNumber - 1, common_col_start - 1, common_col_start + BasicInfo.SensingNumber - 1);

            string strLogSample = "";
            // Each node cell gets the formula for its flat index r * SensingNumber + c. With 4
            // sensing lines, the node at driving row 2 and sensing column 1 uses index 9.
            for (int r = 0; r < BasicInfo.DrivingNumber; r++)
            {
                strLogSample = "";
                for (int c = 0; c < BasicInfo.SensingNumber; c++)
                {
                    int idx = r * BasicInfo.SensingNumber + c;
                    strLogSample += string.Format(" {0:D2}", idx);
                    string formula_value = innerNodeFormula.getFormula(idx);
                    excelExt.SetFormula(common_row_start + r, common_col_start + c, formula_value);
                }
            }


            // Column Width
            int dataRow = PAN_EXC_IDX.COMMON_RAW_START.Row - 1;
            int dataCol = PAN_EXC_IDX.COMMON_RAW_START.Col - 1;
            int backupIndexSize = (BasicInfo.SensingNumber) + 1; // Idx Col + Sensing Head  
            // Sets width 6 on the row-header column and the SensingNumber + 1 columns after it.
            // With 4 sensing lines that covers dataCol through dataCol + 5.
            excelExt.SetColumnSize(dataRow, dataRow, dataCol, dataCol + backupIndexSize, 6d);

            // Saved here so the InitForm_Common calls that follow, each of which reopens the file,
            // see the finished Working sheet.
            excelExt.SaveExcelFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");
            Console.WriteLine("");
        }


        private void InitForm_Common(string sheetName, FixedFormInfos formInfos)
        {
            // Lays out one result sheet from its FixedFormInfos: a title, a G/Count formula, the
            // H/W counts, a RawPos cell naming where results begin, and the header row above the
            // result rows.
            RowColInfo titleName = formInfos.TitleName;

            RowColInfo test_count = formInfos.TestCount;
            RowColInfo hwinfo_title = formInfos.HwInfoTitle;
            RowColInfo hwinfo_sensName = formInfos.HwInfoSensName;
            RowColInfo hwinfo_sensVal = formInfos.HwInfoSensVal;
            RowColInfo hwinfo_drvName = formInfos.HwInfoDrvName;
            RowColInfo hwinfo_drvVal = formInfos.HwInfoDrvVal;

            RowColInfo raw_start = formInfos.RawStartPos;
            RowColInfo results_start = formInfos.ResultRawStart;

            string strSheetHeader = formInfos.SheetHeader;
            string strTitileName = strSheetHeader + " View";

            // Each result sheet gets its own new wrapper reopened from disk, which is why the
            // previous step's save must have happened.
            excelExt = new ExcelBuildAutomationNPOI(SelectFileName);
            excelExt.OpenExcelFromFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");

            if (!excelExt.SelectWorkSheet(sheetName))
            {
                excelExt.CreateWorkSheet(sheetName);
            }

            excelExt.SetValue(titleName.Row, titleName.Col, strTitileName);

            excelExt.SetValue(test_count.Row - 1, test_count.Col, "G/Count");
            // G/Count counts the non-blank cells in the column left of ResultRawStart, where
            // SetRawData writes each run number and where R/IDX is written below. The -1 drops
            // that header, so after runs 1 to 5 it shows 5, provided nothing else fills that
            // column.
            string end_row_str = ExcelSubMethod.GetExcelColumnNumberToChar(results_start.Col - 1);
            string strFormula_PanelCount = $"COUNTA({end_row_str}:{end_row_str})-1";
            excelExt.SetFormula(test_count.Row, test_count.Col, strFormula_PanelCount);

            excelExt.SetValue(hwinfo_title.Row, hwinfo_title.Col, "H/W Info");
            excelExt.SetValue(hwinfo_sensName.Row, hwinfo_sensName.Col, "Sensing");
            excelExt.SetValue(hwinfo_sensVal.Row, hwinfo_sensVal.Col, BasicInfo.SensingNumber.ToString());
            excelExt.SetValue(hwinfo_drvName.Row, hwinfo_drvName.Col, "Driving");
            excelExt.SetValue(hwinfo_drvVal.Row, hwinfo_drvVal.Col, BasicInfo.DrivingNumber.ToString());


            // Common_RawStart
            // RawSource Strat Cell Name
            // Working Panel Ref... 
            string strRawStartForm = ExcelSubMethod.GetExcelCellName(results_start.Row, results_start.Col, false);
            excelExt.SetValue(raw_start.Row - 1, raw_start.Col, "RawPos");
            excelExt.SetValue(raw_start.Row, raw_start.Col, strRawStartForm);

            //
            // Per Excel Sheet 
            // Result Raw Body 

            if (results_start.Row > 2 && results_start.Col > 2)
            {
                excelExt.SetValue(results_start.Row - 2, results_start.Col - 2, strSheetHeader);
            }
            if (results_start.Row > 1 && results_start.Col > 1)
            {
                excelExt.SetValue(results_start.Row - 1, results_start.Col - 1, "R/IDX");
            }
            int start_row = results_start.Row;
            int start_col = results_start.Col;
            if (start_row > 1)
            {
                // One sequence header per column, starting at start_col on the row just above the
                // first result row. These are the columns SetRawData fills with values.
                for (int i = 0; i < HeaderInfo.SingleLineSeqHeaders.Length; i++)
                {
                    int setCol = start_col + i;
                    excelExt.SetValue(start_row - 1, setCol, HeaderInfo.SingleLineSeqHeaders[i]);
                }
            }

            // Saving here lets the next InitForm_Common call, which reopens the file, keep this
            // sheet's layout.
            excelExt.SaveExcelFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");
            Console.WriteLine("");
        }

        /// <summary>
        /// Each InitForm_ method below passes its view type's layout to InitForm_Common. It does
        /// nothing when Init_FixedFormInfo made no entry for that type.
        /// </summary>
        private void InitForm_SignalData(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.SignalData))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.SignalData]);
            }
        }
        private void InitForm_FrameTolerance(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.Tolerance))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.Tolerance]);
            }
        }
        private void InitForm_Offset(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.Offset))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.Offset]);
            }
        }

        private void InitForm_JitterMin(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.JitterMin))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.JitterMin]);
            }
        }
        private void InitForm_JitterMax(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.JitterMax))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.JitterMax]);
            }
        }
        private void InitForm_JitterDiff(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.JitterDiff))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.JitterDiff]);
            }
        }
        private void InitForm_ResultNode(string sheetName)
        {
            if (this.innerFixedFormInfo.ContainsKey(PanelTestResultDataViewType.ResultNode))
            {
                InitForm_Common(sheetName, this.innerFixedFormInfo[PanelTestResultDataViewType.ResultNode]);
            }
        }



        /// <summary>
        /// Builds the layout table for each view type from PAN_EXC_IDX positions plus a header
        /// text. Only the seven types handled in the switch get an entry.
        /// </summary>
        private void Init_FixedFormInfo()
        {
            var panelIDList = Enum.GetValues(typeof(PanelTestResultDataViewType));
            FixedFormInfos formInfo = new FixedFormInfos();

            // The table is replaced on every call, so Add below never meets a key left from an
            // earlier run.
            this.innerFixedFormInfo = new Dictionary<PanelTestResultDataViewType, FixedFormInfos>();
            this.innerFixedFormInfo.Clear();

            foreach (PanelTestResultDataViewType testResultType in panelIDList)
            {
                // A new FixedFormInfos is made for each type, so no two dictionary entries share
                // one object.
                formInfo = new FixedFormInfos();

                switch (testResultType)
                {
                    case PanelTestResultDataViewType.SignalData:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_SIGNAL_DATA_RAW_START;

                        // SheetHeader is used twice: as the title with " View" appended, and as
                        // the label two rows above and two columns left of the result start.
                        formInfo.SheetHeader = "SignalData Result";
                        break;

                    case PanelTestResultDataViewType.Tolerance:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_TOLERANCE_RAW_START;

                        formInfo.SheetHeader = "Signal Tolerance Result";
                        break;

                    case PanelTestResultDataViewType.Offset:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_OFFSET_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_OFFSET_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_OFFSET_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_OFFSET_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_OFFSET_RAW_START;

                        formInfo.SheetHeader = "Offset Result";
                        break;

                    case PanelTestResultDataViewType.JitterMin:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_JIT_MIN_RAW_START;

                        formInfo.SheetHeader = "Jitter Minimum";
                        break;
                    case PanelTestResultDataViewType.JitterMax:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_JIT_MAX_RAW_START;

                        formInfo.SheetHeader = "Jitter Maximum";
                        break;
                    case PanelTestResultDataViewType.JitterDiff:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_JIT_DIFF_RAW_START;

                        formInfo.SheetHeader = "Jitter Difference";
                        break;

                    case PanelTestResultDataViewType.ResultNode:
                        // ref EXCEL_Index Id
                        formInfo.TitleName = PAN_EXC_IDX.TEST_RESULT_NODE_TITLE_NAME;

                        formInfo.TestCount = PAN_EXC_IDX.TEST_RESULT_NODE_TEST_COUNT;
                        formInfo.HwInfoTitle = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_TITLE;
                        formInfo.HwInfoSensName = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_NAME_SENS;
                        formInfo.HwInfoSensVal = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_SENSING;
                        formInfo.HwInfoDrvName = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_NAME_DRV;
                        formInfo.HwInfoDrvVal = PAN_EXC_IDX.TEST_RESULT_NODE_HW_INFO_DRIVING;

                        formInfo.RawStartPos = PAN_EXC_IDX.TEST_RESULT_NODE_START_POS;
                        formInfo.ResultRawStart = PAN_EXC_IDX.TEST_RESULT_NODE_RAW_START;

                        formInfo.SheetHeader = "TestResult Node";
                        break;

                    // Any other enum value is skipped with no entry. ContainsKey checks on it then
                    // fail, so its sheet is neither laid out nor written.
                    default:
                        continue;
                }

                // Each enum value is visited once here, so every key is added a single time.
                this.innerFixedFormInfo.Add(testResultType, formInfo);
            }
        }

        #endregion
    }
}
