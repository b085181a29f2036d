/*
 * Builds and updates one workbook of panel reference data, PanelRefData.xlsx, in the SaveFilePath
 * folder, working through the ExcelBuildAutomationNPOI helper. Init_ExcelDocumentForm backs up any
 * existing copy and creates a new workbook with a Working sheet plus one sheet per BuildSheetList
 * entry. It then reopens the file, lays out each sheet and saves it again. Later, SetRawData
 * writes one row per gathering count into Ref_Data or Result_Node, and SetWorkingSheetUpdate
 * refreshes the Panel No. dropdown. Each step reopens the file from disk and saves it back, so the
 * saved file is the state carried between calls. Cell positions come from PAN_EXC_IDX, shared by
 * the form builders and the writers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace Main_App
{
    public class ExcelBuilder_ReferenceNPOI : IPanelExcelBuild
    {
        private const bool EXCEL_FILE_OPEN_SAVE_WHEN_SHEET_BUILD = true;

        /// <summary>
        /// Workbook handle shared by every method. Init_RefFormGenerate, Init_RefDataForm and
        /// Init_ResultNodeForm each replace it with a new instance opened from disk. SaveFile
        /// closes it but leaves the reference set, so SetRawData and SetWorkingSheetUpdate reopen
        /// the file through the same object.
        /// </summary>
        private ExcelBuildAutomationNPOI excelExt;
        /// <summary>
        /// Formula source for the node grid on the Working sheet. It is created in
        /// Init_RefFormGenerate and asked for one formula per node index.
        /// </summary>
        private ExcelFormulaNodeData innerNodeFormula;

        /// <summary>
        /// Used as a folder, not a file. Methods test it with DirectoryInfo and append
        /// "\\PanelRefData.xlsx" to reach the workbook.
        /// </summary>
        public string SaveFilePath { get; set; }
        public string BackupFilePath { get; set; }
        public PanelBasicInfo BasicInfo { get; set; }
        public NodeHeaderInfo HeaderInfo { get; set; }

        /// <summary>
        /// Maps each view type to the name of the sheet it gets. Its keys decide which sheets are
        /// created, which forms are drawn, and which result types SetRawData writes. Any type not
        /// listed here is skipped everywhere.
        /// </summary>
        private Dictionary<PanelGatheringDataViewType, string> BuildSheetList = new Dictionary<PanelGatheringDataViewType, string>();
        private readonly string SelectFileName = "PanelRefData";
        /// <summary>
        /// Top-left cell of the raw gathering table on Ref_Data. Init_RefDataForm places its
        /// headers and average formulas from it, SetRawData writes rows from it, and the chart
        /// range starts from it, so changing it moves all three together.
        /// </summary>
        private readonly RowColInfo RefGatheringRawResultStart = PAN_EXC_IDX.REF_GATHER_RAW_RESULT_START_WITHOUT_GRAPH;
        /// <summary>
        /// Top-left cell of the table on Result_Node. It is shared the same way by
        /// Init_ResultNodeForm and SetRawData.
        /// </summary>
        private readonly RowColInfo RefGatheringResultNodeStart = PAN_EXC_IDX.REF_GATHER_RES_NODE_START;


        public ExcelBuilder_ReferenceNPOI(PanelBasicInfo basicInfo, string savePath, string backupPath)
        {
            this.BasicInfo = basicInfo;
            this.SaveFilePath = savePath;
            this.BackupFilePath = backupPath;
            // Header labels are derived from the driving and sensing counts. ColHeaders are later
            // written across the node grid and RowHeaders down its side, so they are expected to
            // have SensingNumber and DrivingNumber entries.
            this.HeaderInfo = new NodeHeaderInfo(this.BasicInfo.DrivingNumber, this.BasicInfo.SensingNumber);

            // Fills the sheet map right away, so SetRawData can find sheet names even on an
            // instance whose Init_ExcelDocumentForm was never called.
            Init_SheetInfo();
        }


        /// <summary>
        /// The steps must run in this order. Folder creation and backup have to happen before the
        /// new workbook is saved over the old file, and the sheet layouts need that saved file,
        /// because each layout step reopens it from disk.
        /// </summary>
        public void Init_ExcelDocumentForm()
        {
            Console.WriteLine("============================================================");
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("                         Excel Document Form INIT");
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("============================================================");

            // NPOI = .xlsx only available

            // 1. Data Infomation Init
            Init_SheetInfo(); // Making Build Info List
            
            // 2. File Open & Backup
            Init_RefDataFolder();

            // 3. Ref Data Excel Control
            Init_RefDataFile();

            // 4. Ref Data Sheet Build(creating)....
            Init_SheetBuild();
        }

        private void Init_SheetInfo()
        {
            // Builds a fresh dictionary, so calling this again after the constructor replaces the
            // map instead of adding duplicate keys, which Add would reject.
            this.BuildSheetList = new Dictionary<PanelGatheringDataViewType, string>();
            this.BuildSheetList.Clear();

            // Visits every enum value, but only ReferenceData and ResultNode get a sheet. Other
            // values fall to default and are left out of the map.
            foreach (PanelGatheringDataViewType item in Enum.GetValues(typeof(PanelGatheringDataViewType)))
            {
                switch (item)
                {                 
                    case PanelGatheringDataViewType.ReferenceData:
                        this.BuildSheetList.Add(item, "Ref_Data");
                        break;
                    case PanelGatheringDataViewType.ResultNode:
                        this.BuildSheetList.Add(item, "Result_Node");
                        break;
                    default:
                        break;
                }
            }
        }


        private void Init_RefDataFolder()
        {
            // Creates the save and backup folders when missing. Later steps build file paths in
            // these folders and do not check them again.
            DirectoryInfo saveParentDir = new DirectoryInfo(SaveFilePath);
            if (!saveParentDir.Exists)
            {
                saveParentDir.Create();
            }

            DirectoryInfo backupParentDir = new DirectoryInfo(BackupFilePath);
            if (!backupParentDir.Exists)
            {
                backupParentDir.Create();
            }

            foreach (var item in saveParentDir.GetFiles())
            {
                // The name match ignores case, so an existing file named, for example,
                // panelrefdata.XLSX is also backed up.
                if (item.Name.ToLower().Equals((SelectFileName + ".xlsx").ToLower()))
                {
                    string backupFileName = SelectFileName;
                    backupFileName += "_Backup_";
                    // The backup name carries the file's last write time, down to hundredths of a
                    // second, in the fixed en-US culture. Each different save time gives a
                    // distinct name, so earlier backups are kept.
                    backupFileName += item.LastWriteTime.ToString("yyyyMMdd_HHmmss_ff", CultureInfo.CreateSpecificCulture("en-US"));
                    backupFileName += ".xlsx";
                    // Passing true overwrites a backup that already has the same timestamped name,
                    // instead of throwing.
                    item.CopyTo(BackupFilePath + "\\" + backupFileName, true);
                    // Stops after the first match. At most one file is copied per call.
                    break;
                }

                Console.WriteLine();
            }
        }

        private void Init_RefDataFile()
        {
            // file open & save
            DirectoryInfo parentDir = new DirectoryInfo(this.SaveFilePath);
            if (!parentDir.Exists)
            {
                parentDir.Create();
            }
            try
            {
                // Sheet list for the new workbook: Working always comes first, followed by each
                // mapped sheet name once. Contains stops a name that two view types share from
                // being added twice.
                List<string> buildSheetListAdd = new List<string>();
                buildSheetListAdd.Clear();

                buildSheetListAdd.Add("Working");
                foreach (var item in this.BuildSheetList)
                {
                    switch (item.Key)
                    {
                        case PanelGatheringDataViewType.ReferenceData:
                        case PanelGatheringDataViewType.ResultNode:
                            {
                                if (!buildSheetListAdd.Contains(item.Value))
                                {
                                    buildSheetListAdd.Add(item.Value);
                                }
                                break;
                            }
                    }
                }

                // A new helper creates the workbook with the listed sheets and saves it to the
                // fixed file name. This replaces whatever file was backed up in the previous step.
                this.excelExt = null;
                this.excelExt = new ExcelBuildAutomationNPOI(SelectFileName);
                this.excelExt.CreateExcel(buildSheetListAdd);
                this.excelExt.SaveExcelFile(SaveFilePath + "\\" + SelectFileName + ".xlsx");
            }
            catch (Exception)
            {
                // Any exception raised in the try block, from building the list to saving, shows
                // this same message. Nothing is rethrown, so Init_ExcelDocumentForm still goes on
                // to Init_SheetBuild.
                MessageBox.Show("Excel File Folder does not exist", "ExcelFile Generate Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            Console.WriteLine();
        }

        private void Init_SheetBuild()
        {            
            // The Working sheet is laid out first. Each call below opens the file saved by the
            // previous call and saves its own changes, so the layouts pile up in the same file.
            Init_RefFormGenerate("Working");

            foreach (var item in this.BuildSheetList)
            {
                switch (item.Key)
                {
                    case PanelGatheringDataViewType.ReferenceData:
                        Init_RefDataForm(item.Value);
                        break;

                    case PanelGatheringDataViewType.ResultNode:
                        Init_ResultNodeForm(item.Value);
                        break;
                }
            }

            Console.WriteLine();
        }

        #region Save
        public void SaveFile(string path)
        {
            // Saves and then closes the workbook. Anyone calling it must reopen the file, through
            // OpenExcelFromFile, before writing again.
            if (excelExt != null)
            {
                excelExt.SaveExcelFile(path);
                excelExt.CloseExcel();
            }
        }
        #endregion

        /// <summary>
        /// Writes one gathering result set for test number count. It only acts when the save folder
        /// exists and holds PanelRefData.xlsx; otherwise it returns without a message. Each result
        /// goes to a sheet chosen by its parameter type. The method then resets the active sheet
        /// and saves and closes the file.
        /// </summary>
        public void SetRawData(int count, Dictionary<ParamStream, PanelTestResultData> resultDataSet, Dictionary<int, PanelTestStatus> yield_values)
        {
            DirectoryInfo parentDir = new DirectoryInfo(this.SaveFilePath);
            if (parentDir.Exists)
            {
                if (this.excelExt == null)
                {
                    this.excelExt = new ExcelBuildAutomationNPOI(this.SelectFileName);
                }

                foreach (var item in parentDir.GetFiles())
                {
                    if (item.Name.ToLower().Equals((SelectFileName + ".xlsx").ToLower()))
                    {
                        // When the existing file opens, every entry in resultDataSet is written
                        // before a single save. When it fails to open, the error message is shown
                        // and nothing is written.
                        if (this.excelExt.OpenExcelFromFile(item.FullName))  // sheet infomation load
                        {
                            int rowTempStart = 0;
                            int colTempStart = 0;
                            string sheetName = "";
                            foreach (var resultItem in resultDataSet)
                            {
                                // 1. Select Sheet
                                switch (resultItem.Key.Type)
                                {
                                    // Inside the switch, continue applies to the foreach loop, so
                                    // a result whose sheet is not in BuildSheetList, or whose type
                                    // is neither AddrRef nor AddrResNode, is skipped entirely.
                                    case ParamValueType.AddrRef:
                                        {
                                            if (!this.BuildSheetList.ContainsKey(PanelGatheringDataViewType.ReferenceData))
                                            {
                                                continue;
                                            }
                                            rowTempStart = this.RefGatheringRawResultStart.Row;
                                            colTempStart = this.RefGatheringRawResultStart.Col;
                                            sheetName = this.BuildSheetList[PanelGatheringDataViewType.ReferenceData];
                                            break;
                                        }
                                    case ParamValueType.AddrResNode:
                                        {
                                            if (!this.BuildSheetList.ContainsKey(PanelGatheringDataViewType.ResultNode))
                                            {
                                                continue;
                                            }
                                            rowTempStart = this.RefGatheringResultNodeStart.Row;
                                            colTempStart = this.RefGatheringResultNodeStart.Col;
                                            sheetName = this.BuildSheetList[PanelGatheringDataViewType.ResultNode];
                                            break;
                                        }
                                    default:
                                        continue;
                                }

                                // 2. Write Data
                                if (this.excelExt.SelectWorkSheet(sheetName))
                                {
                                    // Table.1. Gather Data Index value
                                    int rowTempNext = count + (rowTempStart - 1);
                                    int colTempNext = colTempStart;
                                    // rowTempNext puts count 1 on the start row itself. With a
                                    // start row of 10, count 1 lands on row 10 and count 3 on row
                                    // 12. The count is written one column left of the start
                                    // column, the column labelled G/IDX by the form builders.
                                    this.excelExt.SetValue(rowTempNext, colTempNext - 1, count.ToString());

                                    // Table.2. Gather Data
                                    List<string> valueString = new List<string>();
                                    valueString = new List<string>();
                                    // The result is turned into a list of strings and written
                                    // across the row from the start column. It uses the same false
                                    // flag as the column headers written across a row in
                                    // Init_RefFormGenerate. An empty list writes nothing, but the
                                    // index cell is still set.
                                    valueString = PanelTestResultMethod.getResultItemToWriteStreamString(resultItem.Value);
                                    if (valueString.Count > 0)
                                    {
                                        // alarm, status byte, Node values each Times
                                        this.excelExt.SetValue(rowTempNext, colTempNext, valueString.ToArray(), false);
                                    }

                                    // Table.3. Update Line-Graph range
                                    switch (resultItem.Key.Type)
                                    {
                                        case ParamValueType.AddrRef:
                                            {
                                                // The chart row count is the largest key in
                                                // yield_values. For example, keys {1, 4, 2} give 4.
                                                // An empty dictionary leaves 0, which
                                                // Init_RefDataLineGraphRangeUpdate raises to 1.
                                                int maxDrvCount = 0;
                                                foreach (var insItem in yield_values)
                                                {
                                                    maxDrvCount = Math.Max(maxDrvCount, insItem.Key);
                                                }
                                                Init_RefDataLineGraphRangeUpdate(maxDrvCount);
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }
                            }

                            // Makes the first sheet the active one before saving. SaveFile then
                            // closes the workbook.
                            this.excelExt.SelectWorkSheetByIndex(0);
                            SaveFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
                        }
                        else
                        {
                            // Returns at once, so no later file in the folder is checked.
                            MessageBox.Show("[RawWrite]Excel File Open Error", "ExcelFile Generate Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    Console.WriteLine();
                }
            }
        }

        /// <summary>
        /// Refreshes the Panel No. dropdown on the Working sheet from the keys of yieldValues and
        /// saves. If the folder or file is missing, it does nothing. If the Working sheet is not
        /// found, it moves to the next file without saving.
        /// </summary>
        public void SetWorkingSheetUpdate(Dictionary<int, PanelTestStatus> yieldValues)
        {
            DirectoryInfo parentDir = new DirectoryInfo(this.SaveFilePath);
            if (parentDir.Exists)
            {
                if (this.excelExt == null)
                {
                    this.excelExt = new ExcelBuildAutomationNPOI(this.SelectFileName);
                }

                foreach (var item in parentDir.GetFiles())
                {
                    if (item.Name.ToLower().Equals((SelectFileName + ".xlsx").ToLower()))
                    {
                        if (this.excelExt.OpenExcelFromFile(item.FullName))  // sheet infomation load
                        {
                            // 1.1. SELECT SHEET
                            if (!this.excelExt.SelectWorkSheet("Working"))
                            {
                                // Continue moves on to the next file in the folder. The opened
                                // workbook is left unsaved and unclosed.
                                continue;
                            }

                            // 2.1. PANEL COUNT
                            if (yieldValues != null && yieldValues.Count > 0)
                            {
                                // Keys are sorted in ascending order before they become dropdown
                                // choices. For example, keys {3, 1, 2} give the list "1", "2",
                                // "3".
                                List<string> keyStringList = new List<string>();
                                keyStringList.Clear();
                                // 2.3. LIST VALIDATION
                                foreach (var item2 in yieldValues.OrderBy(x => x.Key))
                                {
                                    keyStringList.Add(item2.Key.ToString());
                                }

                                // 3.1. Current SELECTED IDV 
                                int idx = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
                                int tgt = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;
                                // Replaces the single-choice list set up by Init_RefFormGenerate
                                // with the current panel numbers.
                                this.excelExt.SetDataValidation(idx, tgt, keyStringList);

                                if (keyStringList.Count > 0)
                                {
                                    // The cell shows the smallest panel number, the first entry
                                    // after sorting. A null or empty yieldValues skips this block
                                    // and only saves.
                                    this.excelExt.SetValue(idx, tgt, keyStringList.ToArray()[0]);
                                }
                            }

                            // Saves even when yieldValues was empty, which also closes the
                            // workbook.
                            SaveFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
                        }
                        else
                        {
                            MessageBox.Show("Working Sheet Update Fail", "ExcelFile Generate Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    Console.WriteLine();
                }
            }
        }
        #region Init

        /// <summary>
        /// Lays out the Working sheet. It sets a ResultType dropdown of sheet names, a Panel No.
        /// dropdown, a count cell that reads through to the chosen sheet, hardware info, and a
        /// driving-by-sensing grid of node formulas. Then it saves.
        /// </summary>
        private void Init_RefFormGenerate(string sheetName)
        {
            // Opens the file written by Init_RefDataFile. The return value of OpenExcelFromFile is
            // not checked here.
            this.excelExt = new ExcelBuildAutomationNPOI(this.SelectFileName);
            this.excelExt.OpenExcelFromFile(SaveFilePath + "\\" + this.SelectFileName + ".xlsx");

            // 0. Select WorkSheet
            if (!this.excelExt.SelectWorkSheet(sheetName))
            {
                // Creates the sheet only when it cannot be selected, so a sheet already created
                // with the workbook is reused.
                this.excelExt.CreateWorkSheet(sheetName);
            }

            // A new formula source is made each time the Working form is built.
            this.innerNodeFormula = new ExcelFormulaNodeData();

            // 1. Set Style
            this.excelExt.SetSheetStyle();

            // 2. Set Basic Form
            this.excelExt.SetValue(
                    PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Row,
                    PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Col,
                    "Result Detail Work");

            // 3. Validation
            // 3.1. ResultType
            {
                int idx = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row;
                int tgt = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col;

                // Labels sit one row above their input cells and are highlighted in yellow. The
                // Panel No. and G/Count blocks follow the same pattern.
                this.excelExt.SetValue(idx - 1, tgt, "ResultType");
                this.excelExt.SetRangeColorStyle(idx - 1, idx - 1, tgt, tgt, Color.Yellow);

                List<string> sheetNameList = new List<string>();
                sheetNameList.Clear();
                // The dropdown offers each mapped sheet name once. The first one is preselected,
                // so the count formula below has a sheet to point at from the start.
                foreach (var item in this.BuildSheetList)
                {
                    switch (item.Key)
                    {
                        case PanelGatheringDataViewType.ReferenceData:
                        case PanelGatheringDataViewType.ResultNode:
                            {
                                if (!sheetNameList.Contains(item.Value))
                                {
                                    sheetNameList.Add(item.Value);
                                }       
                                break;
                            }
                    }
                }

                // The dropdown choices are sheet names, which the INDIRECT formula below joins to
                // a cell address.
                this.excelExt.SetDataValidation(idx, tgt, sheetNameList);
                if (sheetNameList.Count > 0)
                {
                    this.excelExt.SetValue(idx, tgt, sheetNameList.ToArray()[0]);
                }
            }

            // 3.2. PanelNumber
            {
                int idx = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
                int tgt = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

                this.excelExt.SetValue(idx - 1, tgt, "Panel No.");
                this.excelExt.SetRangeColorStyle(idx - 1, idx - 1, tgt, tgt, Color.Yellow);

                // Starts with only "1" as a choice. SetWorkingSheetUpdate replaces it later with
                // the real panel numbers.
                this.excelExt.SetDataValidation(idx, tgt, new List<string> { "1" });
                this.excelExt.SetValue(idx, tgt, 1);
            }

            // 4. Result Count Check
            {
                this.excelExt.SetValue(
                    PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row - 1,
                    PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col,
                    "G/Count");
                // Both addresses are turned into A1-style text for the formula below.
                string sheetName_typeSelect = ExcelSubMethod.GetExcelCellName(
                    PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row,
                    PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col, 
                    false);
                string addrPath_Count = ExcelSubMethod.GetExcelCellName(
                    PAN_EXC_IDX.COMMON_TEST_COUNT.Row,
                    PAN_EXC_IDX.COMMON_TEST_COUNT.Col,
                    false);

                // The formula joins the sheet name in the ResultType cell with "!" and the
                // COMMON_TEST_COUNT address, and reads that cell through INDIRECT. For example,
                // with C3 as the dropdown cell and E5 as the count address, it becomes
                // OFFSET(INDIRECT(C3&"!E5"),0,0). OFFSET by 0,0 returns the same cell. Changing
                // the dropdown therefore switches which sheet's count is shown.
                string formulaRef = "OFFSET";
                formulaRef += "(";
                formulaRef += "INDIRECT(" + sheetName_typeSelect + "&" + "\"" + "!" + addrPath_Count + "\"" + ")";
                formulaRef += "," + 0;
                formulaRef += "," + 0; ;
                formulaRef += ")";

                this.excelExt.SetFormula(
                    PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row,
                    PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col,
                    formulaRef);
            }


            // 5. H/W Test Conditional Info
            this.excelExt.SetValue(
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Row,
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Col,
                "H/W Info");
            this.excelExt.SetValue(
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Row,
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Col,
                "Sensing");
            // The sensing and driving counts are written as text beside their labels. The form
            // builders for Ref_Data and Result_Node repeat this block at their own positions.
            this.excelExt.SetValue(
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Row,
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Col,
                this.BasicInfo.SensingNumber.ToString());
            this.excelExt.SetValue(
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Row,
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Col,
                "Driving");
            this.excelExt.SetValue(
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Row,
                PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Col,
                this.BasicInfo.DrivingNumber.ToString());

            // 6. Create Raw-Data View 
            {
                // 6.1. Header Title
                // 6.1.1. Sensor node view x-header 
                int rowStart = PAN_EXC_IDX.COMMON_RAW_START.Row;
                // COMMON_RAW_START is the first node cell. Column headers go one row above it, row
                // headers one column left of it, and the "NodeView" label two rows up and one
                // column left.
                int colStart = PAN_EXC_IDX.COMMON_RAW_START.Col;

                this.excelExt.SetValue(
                    rowStart - 2,
                    colStart - 1,
                    "NodeView");
                // Column headers are written across a row (false), and the row headers below are
                // written down a column (true).
                this.excelExt.SetValue(
                    rowStart - 1,
                    colStart,
                    this.HeaderInfo.ColHeaders.ToArray(),
                    false);
                this.excelExt.SetNodeHeaderStyle(
                    rowStart - 1,
                    rowStart - 1,
                    colStart,
                    colStart + this.BasicInfo.SensingNumber - 1);

                // 6.1.2. Sensor node view y-header 
                this.excelExt.SetValue(
                    rowStart,
                    colStart - 1,
                    this.HeaderInfo.RowHeaders.ToArray(), true);
                // Styles the row-header column, then the body and the border. The border covers
                // the header row and header column too, so its range starts one row up and one
                // column left of the body.
                this.excelExt.SetNodeHeaderStyle(
                    rowStart,
                    rowStart + this.BasicInfo.DrivingNumber - 1,
                    colStart - 1,
                    colStart - 1);

                // 6.2. ROW-COL Body Lines
                this.excelExt.SetNodeValueStyle(
                    rowStart,
                    rowStart + this.BasicInfo.DrivingNumber - 1,
                    colStart,
                    colStart + this.BasicInfo.SensingNumber - 1);

                // 6.3. Unites All
                this.excelExt.SetNodeBorderLineStyle(
                    rowStart - 1,
                    rowStart + this.BasicInfo.DrivingNumber - 1,
                    colStart - 1,
                    colStart + this.BasicInfo.SensingNumber - 1);

                // 6.3. Value Set
                string ndIdx = "";
                // Each node gets a formula indexed in row-major order: index = driving ×
                // SensingNumber + sensing. With 4 sensing nodes, driving row 1 and sensing column
                // 3 give index 7. The formula for that index is placed at the matching grid cell.
                for (int driving = 0; driving < this.BasicInfo.DrivingNumber; driving++)
                {
                    ndIdx = "";
                    for (int sensing = 0; sensing < this.BasicInfo.SensingNumber; sensing++)
                    {
                        // 6.3.1. Node Count
                        int gatherIndex = (driving * this.BasicInfo.SensingNumber) + sensing;
                        ndIdx += string.Format(" {0:D2}", gatherIndex);

                        // 6.3.2. Node Data Formula
                        string formula = this.innerNodeFormula.getFormula(gatherIndex);
                        this.excelExt.SetFormula(rowStart + driving, colStart + sensing, formula);
                    }
                }

                // 6.4. Col Width is 6
                rowStart = PAN_EXC_IDX.COMMON_RAW_START.Row - 1;
                colStart = PAN_EXC_IDX.COMMON_RAW_START.Col - 1;
                int sensLength = this.BasicInfo.SensingNumber;
                int width = sensLength + 1;
                // The range runs from the row-header column over SensingNumber + 1 more columns,
                // all set to width 6. With 4 sensing nodes it covers the header column plus the
                // next five.
                this.excelExt.SetColumnSize(rowStart, rowStart, colStart, colStart + width, 6);
            }

            // Saves so that Init_RefDataForm, which opens the file from disk, sees this sheet.
            this.excelExt.SaveExcelFile(SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
            Console.WriteLine();
        }

        private void Init_RefDataLineGraphRangeUpdate(int maxDrvCount)
        {
            // 1. Driver Scroll Length Adjust
            int driverCount = maxDrvCount <= 1 ? 1 : maxDrvCount;

            // 2. Column count for Ground and Gathering is Same
            int columnEnd = this.BasicInfo.SensingNumber * this.BasicInfo.DrivingNumber;

            // 3. Raw Position
            int rowStart = this.RefGatheringRawResultStart.Row;
            int colStart = this.RefGatheringRawResultStart.Col;
            // The chart range spans SensingNumber × DrivingNumber columns from the raw start
            // column, and driverCount rows from the raw start row. For example, 4 sensing and 2
            // driving with driverCount 3 give 8 columns and 3 rows. RangeGather receives the two
            // column values before the two row values.
            RangeGather rectRangeAdj = new RangeGather(
                colStart,
                colStart + (columnEnd - 1),
                rowStart,
                rowStart + (driverCount - 1));


            // 4. Graph : Raw Line Chart
            if (!this.excelExt.SelectWorkSheet("Ref_Data"))
            {
                // The sheet name here is written out as "Ref_Data" instead of being read from
                // BuildSheetList. Creating it only happens when selection fails.
                this.excelExt.CreateWorkSheet("Ref_Data");
            }
            // Only the chart named "Gathering Data" on that sheet has its range updated. Nothing
            // is saved here; SetRawData saves after all results are written.
            this.excelExt.LineChartRangeUpdate("Gathering Data", rectRangeAdj);
        }

        /// <summary>
        /// Lays out the Ref_Data sheet: a title, a count formula, hardware info, the raw start
        /// address, and one average formula per node above the raw table's header row. Then it
        /// saves.
        /// </summary>
        private void Init_RefDataForm(string sheetName)
        {
            this.excelExt = new ExcelBuildAutomationNPOI(this.SelectFileName);
            this.excelExt.OpenExcelFromFile(SaveFilePath + "\\" + this.SelectFileName + ".xlsx");

            // 0. Select WorkSheet
            if (!this.excelExt.SelectWorkSheet(sheetName))
            {
                this.excelExt.CreateWorkSheet(sheetName);
            }

            // STEP. 1 CREATE HEAD FORM           
            int rowRefStart = PAN_EXC_IDX.REF_GATHER_RAW_AVG_START.Row;
            int colRefStart = PAN_EXC_IDX.REF_GATHER_RAW_AVG_START.Col;
            // Last row included in each average. Raw rows written beyond it are left out of the
            // Ref-Avg values.
            int maxRefGroup = 100000;

            int rowResultStart = RefGatheringRawResultStart.Row;
            int colResultStart = RefGatheringRawResultStart.Col;

            // Display Title
            this.excelExt.SetValue(
                    PAN_EXC_IDX.REF_GATHER_RAW_TITLE_NAME.Row,
                    PAN_EXC_IDX.REF_GATHER_RAW_TITLE_NAME.Col,
                    "Panel Gathering Result Node");

            // Display Test Count
            this.excelExt.SetValue(
                    PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Row - 1,
                    PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Col,
                    "G/Count");

            {
                string colCharAlphaIndex = ExcelSubMethod.GetExcelColumnNumberToChar(PAN_EXC_IDX.COMMON_RAW_START.Col - 1);
                // Counts every non-empty cell in the column just left of COMMON_RAW_START's column
                // and subtracts 2.
                string countFormula = "COUNTA" + "(" + colCharAlphaIndex + ":" + colCharAlphaIndex + ")" + "-2";

                this.excelExt.SetFormula(
                       PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Row, 
                       PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Col, 
                       countFormula);
            }

            // H/W Test Conditional Info
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_TITLE.Row,
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_TITLE.Col,
                "H/W Info");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_SENS.Row,
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_SENS.Col,
                "Sensing");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_SENSING.Row,
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_SENSING.Col,
                this.BasicInfo.SensingNumber.ToString());
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_DRV.Row,
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_DRV.Col,
                "Driving");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_DRIVING.Row,
                PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_DRIVING.Col,
                this.BasicInfo.DrivingNumber.ToString());

            // Gathering A1 start
            string addrGatherStart = ExcelSubMethod.GetExcelCellName(rowResultStart, colResultStart, false);
            // Stores the raw table's start address as text, labelled RawPos, so the sheet shows
            // where the gathered rows begin.
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Row - 1,
                PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Col,
                "RawPos");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Row,
                PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Col,
                addrGatherStart);


            // Each label is written only when its offset from the start cell stays at least 1. A
            // start row or column of 2 or less skips the label instead of writing outside the
            // sheet.
            if (rowRefStart > 2 && colRefStart > 2)
            {
                this.excelExt.SetValue(
                    rowRefStart - 2, 
                    colRefStart - 2, 
                    "Reference Average");
            }
            if (colRefStart > 1)
            {
                this.excelExt.SetValue(
                    rowRefStart, 
                    colRefStart - 1, 
                    "Ref-Avg");
            }
            if (rowResultStart > 2 && colResultStart > 2)
            {
                this.excelExt.SetValue(
                    rowResultStart - 2, 
                    colResultStart - 2, 
                    "Gathering Raw");
            }
            if (rowResultStart > 1 && colResultStart > 1)
            {
                this.excelExt.SetValue(
                    rowResultStart - 1, 
                    colResultStart - 1, 
                    "G/IDX");
            }

            // For each node header, the loop writes the header above the Ref-Avg row, an average
            // formula in the Ref-Avg row, and the same header above the raw table's first row.
            if (rowRefStart > 1 && rowResultStart > 1)
            {
                for (int hidx = 0; hidx < this.HeaderInfo.SingleLineSeqHeaders.Length; hidx++)
                {
                    // Column = reference start column + header index.
                    // The letter derived from it is used for the average
                    // range. The average therefore reads the same column letter in the raw table,
                    // so the Ref-Avg block and the raw block must start in the same column for
                    // each average to line up with its node.
                    int colTemp1 = colRefStart + hidx;
                    string colCharAlphaIndex = ExcelSubMethod.GetExcelColumnNumberToChar(colTemp1);
                    int colTemp2 = colResultStart + hidx;

                    this.excelExt.SetValue(
                            rowRefStart - 1, 
                            colTemp1, 
                            this.HeaderInfo.SingleLineSeqHeaders[hidx]);

                    {
                        // For example, with column letter F and a raw start row of 12, the formula
                        // reads ROUNDDOWN((AVERAGE(F12:F100000)), 0), which is the average rounded
                        // down to a whole number.
                        string formula = "ROUNDDOWN((AVERAGE";
                        formula += "(";
                        formula += colCharAlphaIndex + rowResultStart.ToString();
                        formula += ":";
                        formula += colCharAlphaIndex + maxRefGroup.ToString();
                        formula += ")), 0)";

                        this.excelExt.SetFormula(rowRefStart, colTemp1, formula);
                    }

                    this.excelExt.SetValue(
                            rowResultStart - 1, 
                            colTemp2, 
                            this.HeaderInfo.SingleLineSeqHeaders[hidx]);
                }
            }
            this.excelExt.SaveExcelFile(SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
            Console.WriteLine();
        }

        /// <summary>
        /// Lays out the Result_Node sheet: a title, a count formula, hardware info, the table start
        /// address, labels, and one header per node above the first data row. Then it saves.
        /// </summary>
        private void Init_ResultNodeForm(string sheetName)
        {
            this.excelExt = new ExcelBuildAutomationNPOI(this.SelectFileName);
            this.excelExt.OpenExcelFromFile(SaveFilePath + "\\" + this.SelectFileName + ".xlsx");

            // 0. Select WorkSheet
            if (!this.excelExt.SelectWorkSheet(sheetName))
            {
                this.excelExt.CreateWorkSheet(sheetName);
            }

            this.excelExt.SetValue(
                    PAN_EXC_IDX.REF_GATHER_RES_NODE_TITLE_NAME.Row,
                    PAN_EXC_IDX.REF_GATHER_RES_NODE_TITLE_NAME.Col,
                    "Result Node View");

            // Display Test Count
            this.excelExt.SetValue(
                    PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Row - 1,
                    PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Col,
                    "G/Count");
            {
                // COUNTA counts every non-empty cell in the G/IDX column, left of the table start,
                // including the G/IDX label itself. The -1 takes one non-index cell out of that
                // count.
                string colCharAlphaIndex = ExcelSubMethod.GetExcelColumnNumberToChar(this.RefGatheringResultNodeStart.Col - 1);
                string formulaRef = "COUNTA" + "(" + colCharAlphaIndex + ":" + colCharAlphaIndex + ")" + "-1";

                this.excelExt.SetFormula(
                    PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Row, 
                    PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Col, 
                    formulaRef);
            }
            // H/W Test Conditional Info
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_TITLE.Row,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_TITLE.Col,
                "H/W Info");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_SENS.Row,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_SENS.Col,
                "Sensing");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_SENSING.Row,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_SENSING.Col,
                this.BasicInfo.SensingNumber.ToString());
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_DRV.Row,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_DRV.Col,
                "Driving");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_DRIVING.Row,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_DRIVING.Col,
                this.BasicInfo.DrivingNumber.ToString());

            // The table's start address is stored as text beside the RawPos label, as on Ref_Data.
            string colCharAlpha = ExcelSubMethod.GetExcelCellName(RefGatheringResultNodeStart.Row, RefGatheringResultNodeStart.Col, false);
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Row - 1,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Col,
                "RawPos");
            this.excelExt.SetValue(
                PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Row,
                PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Col,
                colCharAlpha);

            // Same guard as on Ref_Data: a label is written only when start minus 2, or minus 1,
            // stays at least 1.
            if (RefGatheringResultNodeStart.Row > 2 && RefGatheringResultNodeStart.Col > 2)
            {
                this.excelExt.SetValue(
                    RefGatheringResultNodeStart.Row - 2, RefGatheringResultNodeStart.Col - 2, "Result Node");
            }

            if (RefGatheringResultNodeStart.Row > 1 && RefGatheringResultNodeStart.Col > 1)
            {
                this.excelExt.SetValue(
                        RefGatheringResultNodeStart.Row - 1,
                        RefGatheringResultNodeStart.Col - 1,
                        "G/IDX");
            }

            int rowTempStart = RefGatheringResultNodeStart.Row;
            int colTempStart = RefGatheringResultNodeStart.Col;
            // Node headers go in the row above the first data row, one per column from the start
            // column. SetRawData later fills the rows below them.
            if (rowTempStart > 1)
            {
                for (int hidx = 0; hidx < this.HeaderInfo.SingleLineSeqHeaders.Length; hidx++)
                {
                    int target = colTempStart + hidx;
                    this.excelExt.SetValue(rowTempStart - 1, target, this.HeaderInfo.SingleLineSeqHeaders[hidx]);
                }
            }

            // Saves the last layout step. Init_SheetBuild returns with this workbook still open.
            this.excelExt.SaveExcelFile(SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
            Console.WriteLine();
        }

        #endregion
    }
}
