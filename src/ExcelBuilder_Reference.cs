/*
 * Builds and updates the PanelRefData.xlsx workbook used to monitor reference data gathered during
 * panel inspection, with every cell position taken from PAN_EXC_IDX. Init_ExcelDocumentForm must
 * run first. It maps view types to sheet names, backs up any existing workbook, creates a fresh
 * one with Working plus the mapped sheets, then lays out each sheet's labels, formulas, validation
 * lists and charts. SetRawData and SetWorkingSheetUpdate later reopen the saved file, write into
 * those areas, and save and close it through SaveFile. The excelExt field is shared by every step,
 * and each form builder replaces it, so each step works on the file as last saved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace Main_App {
	// ------------------------------------------------------------------------------------------
	// Panel 검사 시, Gathering하고 있는 Reference 값을 모니터링 하기 위한 Excel
	// ------------------------------------------------------------------------------------------
	public class ExcelBuilder_Reference : IPanelExcelBuild {
		public string SaveFilePath { get; set; }
		public string BackupFilePath { get; set; }
		public PanelBasicInfo BasicInfo { get; set; }
		public NodeHeaderInfo HeaderInfo { get; set; }
		/// <summary>
		/// Maps each view type to the name of the sheet built for it. Sheet creation, form layout,
		/// the ResultType validation list and SetRawData all take their sheet names from here, so a
		/// type missing from this map is skipped by all of them.
		/// </summary>
		private Dictionary<PanelGatheringDataViewType, string> BuildSheetList = new Dictionary<PanelGatheringDataViewType, string>();

		// 검사 시, Monitoring용 Excel 이므로, 파일명은 변경 불가능함.
		private readonly string SelectFileName = "PanelRefData";

		// Monitoring Data Sheet를 생성함.
		private readonly RowColInfo RefGatheringRawResultStart = PAN_EXC_IDX.REF_GATHER_RAW_RESULT_START_WITH_GRAPH;
		/// <summary>
		/// Top-left cell of the Result_Node data area. SetRawData writes an AddrResNode row
		/// starting here and puts its gathering index one column to the left.
		/// </summary>
		private readonly RowColInfo RefGatheringResultNodeStart = PAN_EXC_IDX.REF_GATHER_RES_NODE_START;

		/// <summary>
		/// Workbook wrapper shared by every step. Each form builder replaces it with a new instance
		/// and reopens the saved file, and the write methods create one only when it is still null.
		/// </summary>
		private ExcelBuildAutomationSpireXLS excelExt;
		private const bool EXCEL_FILE_OPEN_SAVE_WHEN_SHEET_BUILD = true;
		/// <summary>
		/// Supplies the formula text for each cell of the Working sheet's node grid. It is
		/// recreated on every Init_RefFormGenerate call.
		/// </summary>
		private ExcelFormulaNodeData innerNodeFormula;


		/// <summary>
		/// Only fills the sheet map and the header info built from the driving and sensing counts.
		/// No folder or workbook is touched until Init_ExcelDocumentForm runs.
		/// </summary>
		public ExcelBuilder_Reference(PanelBasicInfo basicInfo, string savePath, string backupPath) {
			this.BasicInfo = basicInfo;
			this.SaveFilePath = savePath;
			this.BackupFilePath = backupPath;
			this.HeaderInfo = new NodeHeaderInfo(this.BasicInfo.DrivingNumber, this.BasicInfo.SensingNumber);
			this.Init_SheetInfo();
		}

		/// <summary>
		/// The order is required. The backup copy must be taken before Init_RefDataFile overwrites
		/// the workbook, and each form builder reopens the file that Init_RefDataFile saved.
		/// </summary>
		public void Init_ExcelDocumentForm() {
			System.Console.WriteLine("============================================================");
			System.Console.WriteLine(""); System.Console.WriteLine(""); System.Console.WriteLine("");
			System.Console.WriteLine("                         Excel Document Form INIT");
			System.Console.WriteLine(""); System.Console.WriteLine(""); System.Console.WriteLine("");
			System.Console.WriteLine("============================================================");
			this.Init_SheetInfo();
			this.Init_RefDataFolder();
			this.Init_RefDataFile();
			this.Init_SheetBuild();
		}

		private void Init_SheetInfo() {
			// Rebuilds the map from empty on every call. Enum values other than ReferenceData and
			// ResultNode fall through the switch and get no sheet.
			this.BuildSheetList = new Dictionary<PanelGatheringDataViewType, string>();
			this.BuildSheetList.Clear();

			// 생성할 Sheet List Define 영역.
			foreach (PanelGatheringDataViewType value in Enum.GetValues(typeof(PanelGatheringDataViewType))) {
				switch (value) {
					case PanelGatheringDataViewType.ReferenceData: {
						this.BuildSheetList.Add(value, "Ref_Data");
						break;
					}
					case PanelGatheringDataViewType.ResultNode: {
						this.BuildSheetList.Add(value, "Result_Node");
						break;
					}
				}
			}
		}

		// ------------------------------------------------------------------------------------------
		// 사전작업 : Working Sheet가 추가되었음.
		// ------------------------------------------------------------------------------------------
		private void Init_RefDataFolder() {
			// Both folders are created when missing, so the file listing below and the later save
			// have a path to work with.
			DirectoryInfo dirInfo = new DirectoryInfo(this.SaveFilePath);
			if (!dirInfo.Exists) { dirInfo.Create(); }

			DirectoryInfo backupInfo = new DirectoryInfo(this.BackupFilePath);
			if (!backupInfo.Exists) { backupInfo.Create(); }

			// Reference Data File 이 model파일과 쌍으로 구성되어 있는 경우,
			// 기존 Reference Data 파일 명을 Backup file명으로 변경한다.
			foreach (FileInfo info in dirInfo.GetFiles()) {
				// The name is compared case-insensitively, so any casing of PanelRefData.xlsx
				// counts as the existing workbook.
				if (info.Name.ToLower().Equals((this.SelectFileName + ".xlsx").ToLower())) {
					string changeName = this.SelectFileName;

					// 1. 기존 파일에 "Ref_Data" Sheet가 없다면 Sheet 구성이 완전하지 않은 것이니,
					//    기존의 파일에 기록된 시간 정보는 부정확할 수 있다.

					// 2. 따라서, 기존 파일의 명으로 "성공/실패의 시간에 연관된 정보를 사용하지 않는다."
					changeName += "_Backup_";

					// 3. 파일의 생성/변경 시간에 관련된 정보를 기록한다.
					changeName += info.LastWriteTime.ToString("yyyyMMdd_HHmmss_ff", CultureInfo.CreateSpecificCulture("en-US"));
					// The backup name is PanelRefData_Backup_ followed by the last-write time as
					// yyyyMMdd_HHmmss_ff, with ff in hundredths of a second. The en-US culture
					// fixes how the digits are formatted.
					changeName += ".xlsx";

					// 4. BackupPath의 경로로 기존 파일을 백업 파일로 백업한다.
					info.CopyTo(this.BackupFilePath + "\\" + changeName, true);
					// The file is copied, not moved, so it stays in place until Init_RefDataFile
					// overwrites it. Copying with overwrite replaces a backup that has the same
					// timestamp, and the break ends the search at the first match.
					break;
				}

				System.Console.WriteLine("");
			}
		}
		/// <summary>
		/// Creates a new workbook holding Working plus every mapped sheet name and saves it over
		/// PanelRefData.xlsx. Any earlier content is discarded, which is why Init_RefDataFolder
		/// backs it up first.
		/// </summary>
		private void Init_RefDataFile() {
			DirectoryInfo dirInfo = new DirectoryInfo(this.SaveFilePath);
			if (!dirInfo.Exists) { dirInfo.Create(); }

			try {
				// Ref_Data Sheet, Result_Node Sheet
				// 1. UI환경에서 defined된 Sheet에 대한 Default 생성만 진행한다.
				// 2. Working Sheet Default 가 추가됨.
				List<string> createSheetName = new List<string>();
				createSheetName.Clear();
				// Working is listed first, ahead of the mapped sheet names. The Contains check
				// below keeps a name from being added twice.
				createSheetName.Add("Working");

				foreach (KeyValuePair<PanelGatheringDataViewType, string> viewType in this.BuildSheetList) {
					switch (viewType.Key) {
						case PanelGatheringDataViewType.ReferenceData:
						case PanelGatheringDataViewType.ResultNode: {
							// Function 확장 시, Working에 대한 중복 생성 방지. ( ref-data*result-node 등 )
							if (!createSheetName.Contains(viewType.Value)) {
								createSheetName.Add(viewType.Value);
							}
							break;
						}
					}
				}

				this.excelExt = null;
				// A fresh wrapper is created, so no sheet state from an earlier workbook carries
				// into the new file.
				this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
				this.excelExt.CreateExcel(createSheetName);
				this.excelExt.SaveExcelFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			}
			catch (Exception) {
				// Any exception from building or saving the workbook lands here and shows this
				// same message, whatever its cause. The method then returns normally, and
				// Init_SheetBuild still runs.
				MessageBox.Show("Excel File Folder does not exist"
								, "ExcelFile Generate Error"
								, MessageBoxButton.OK
								, MessageBoxImage.Hand);
			}

			System.Console.WriteLine("");
		}
		/// <summary>
		/// Lays out Working first, then the form of each mapped sheet. Every builder opens the
		/// file, creates its sheet if missing, writes its layout and saves, so each one sees the
		/// previous builder's result.
		/// </summary>
		private void Init_SheetBuild() {
			// 각각의 Sheet 별로 Init을 진행한다.
			this.Init_RefFormGenerate("Working");

			foreach (KeyValuePair<PanelGatheringDataViewType, string> viewType in this.BuildSheetList) {
				switch (viewType.Key) {
					case PanelGatheringDataViewType.ReferenceData: {
						this.Init_RefDataForm(viewType.Value);
						break;
					}

					case PanelGatheringDataViewType.ResultNode: {
						this.Init_ResultNodeForm(viewType.Value);
						break;
					}
				}
			}
			System.Console.WriteLine("");
		}

		// ------------------------------------------------------------------------------------------
		// File Control. 상기 Reference 들은 작업 완료 후 Close, Save를 수행함.
		// ------------------------------------------------------------------------------------------
		public void SaveFile(string path) {
			// Does nothing when no wrapper exists. Because the workbook is closed after saving,
			// every later write has to reopen it, as SetRawData and SetWorkingSheetUpdate do.
			if (this.excelExt != null) {
				this.excelExt.SaveExcelFile(path);
				this.excelExt.CloseExcel();
			}
		}

		// ------------------------------------------------------------------------------------------
		// Raw로그에 대한 Monitoring Data를 기록하는 함수
		// ------------------------------------------------------------------------------------------
		public void SetRawData(int count
												, Dictionary<ParamStream, PanelTestResultData> resultDataSet
												, Dictionary<int, PanelTestStatus> yield_values) {

			// Writes one gathering row per result item into the sheet that matches its type.
			// Nothing happens if the folder is missing or contains no PanelRefData.xlsx.
			DirectoryInfo dirInfo = new DirectoryInfo(this.SaveFilePath);
			if (dirInfo.Exists) {
				if (this.excelExt == null) { this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName); }

				foreach (FileInfo info in dirInfo.GetFiles()) {
					if (info.Name.ToLower().Equals((this.SelectFileName + ".xlsx").ToLower())) {
						// 1. Refdata raw을 기록하기에 앞서, File이 Open되지 않은 경우,
						//     File Open -> Worksheet Select -> 추가 기록 -> close 및 Save 한다.
						if (this.excelExt.OpenExcelFromFile(info.FullName)) {
							// 2. Worksheet Select.
							int writeStartRow = 0;
							int writeStartColumn = 0;
							string selectSheet = "";

							// Each item picks its own sheet and start cell. Items of other types,
							// or whose view type has no sheet in the map, are skipped by continue.
							foreach (KeyValuePair<ParamStream, PanelTestResultData> item in resultDataSet) {
								switch (item.Key.Type) {
									case ParamValueType.AddrRef: {
										if (!this.BuildSheetList.ContainsKey(PanelGatheringDataViewType.ReferenceData)) { continue; }
										writeStartRow = this.RefGatheringRawResultStart.Row;
										writeStartColumn = this.RefGatheringRawResultStart.Col;
										selectSheet = this.BuildSheetList[PanelGatheringDataViewType.ReferenceData];
										break;
									}
									case ParamValueType.AddrResNode: {
										if (!this.BuildSheetList.ContainsKey(PanelGatheringDataViewType.ResultNode)) { continue; }
										writeStartRow = this.RefGatheringResultNodeStart.Row;
										writeStartColumn = this.RefGatheringResultNodeStart.Col;
										selectSheet = this.BuildSheetList[PanelGatheringDataViewType.ResultNode];
										break;
									}
									default: { continue; }
								}

								if (this.excelExt.SelectWorkSheet(selectSheet)) {
									// The gathering index sets the row, and index 1 lands on the
									// start row. For example, with a start row of 10 and count 3,
									// the data goes on row 12.
									int writeMarginRow = count + (writeStartRow - 1);
									int writeMarginColumn = writeStartColumn;

									// The gathering index goes one column left of the data, in the
									// G/IDX column labelled by the form builders.
									this.excelExt.SetValue(writeMarginRow, writeMarginColumn - 1, count.ToString());
									List<string> raw_out = new List<string>();
									raw_out = new List<string>();
									raw_out = PanelTestResultMethod.getResultItemToWriteStreamString(item.Value);

									// An empty conversion writes no values, but the index cell
									// above has already been set.
									if (raw_out.Count > 0) {
										this.excelExt.SetValue(writeMarginRow, writeMarginColumn, raw_out.ToArray(), false);
									}

									if (item.Key.Type.Equals(ParamValueType.AddrRef)) {
										// The chart height follows the largest panel number in
										// yield_values. An empty dictionary leaves max at 0, which
										// the range update turns into one row.
										int max = 0;
										foreach (KeyValuePair<int, PanelTestStatus> panelNum in yield_values) {
											max = Math.Max(max, panelNum.Key);
										}
										// Graph X range 변경.
										this.Init_RefDataLineGraphRangeUpdate(max);
									}
								}
							}

							// Switches back to the first sheet before the workbook is saved and
							// closed.
							this.excelExt.SelectWorkSheetByIndex(0);
							this.SaveFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
						}
						else {
							MessageBox.Show("[RawWrite]Excel File Open Error"
									, "ExcelFile Generate Error"
									, MessageBoxButton.OK
									, MessageBoxImage.Hand);
							// Returns after an open failure without saving, so nothing from this
							// call reaches the file.
							return;
						}
					}

					System.Console.WriteLine("");
				}
			}
		}

		/// <summary>
		/// Refreshes the Working sheet's Panel No. dropdown with the panel numbers currently in
		/// yieldValues, then saves and closes the file.
		/// </summary>
		public void SetWorkingSheetUpdate(Dictionary<int, PanelTestStatus> yieldValues) {
			DirectoryInfo dirInfo = new DirectoryInfo(this.SaveFilePath);
			if (dirInfo.Exists) {
				if (this.excelExt == null) { this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName); }

				foreach (FileInfo info in dirInfo.GetFiles()) {
					if (info.Name.ToLower().Equals((this.SelectFileName + ".xlsx").ToLower())) {
						// 1. Refdata raw을 기록하기에 앞서, File이 Open되지 않은 경우,
						//     File Open -> Worksheet Select -> 추가 기록 -> close 및 Save 한다.
						if (this.excelExt.OpenExcelFromFile(info.FullName)) {
							// 2. Worksheet Select.
							if (!this.excelExt.SelectWorkSheet("Working")) { continue; }

							// 4. Working Sheet의 PanelNo 정보 갱신.
							if (yieldValues != null && yieldValues.Count > 0) {
								List<string> vSource = new List<string>();
								vSource.Clear();
								// Panel numbers are sorted ascending before being turned into
								// text. Keys {3, 1, 2} give the list "1", "2", "3".
								foreach (KeyValuePair<int, PanelTestStatus> panelNum in yieldValues.OrderBy(x => x.Key)) {
									vSource.Add(panelNum.Key.ToString());
								}

								int row = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
								int column = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

								// Replaces the one-item list that Init_RefFormGenerate put on this
								// cell.
								this.excelExt.SetDataValidation(row, column, vSource);
								if (vSource.Count > 0) {
									// The cell is reset to the smallest panel number, the first
									// entry after sorting.
									this.excelExt.SetValue(row, column, vSource.ToArray()[0]);
								}
							}

							// Saves even when yieldValues is null or empty, in which case the
							// sheet is left unchanged.
							this.SaveFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
						}
						else {
							MessageBox.Show("Working Sheet Update Fail"
											, "ExcelFile Generate Error"
											, MessageBoxButton.OK
											, MessageBoxImage.Hand);
							return;
						}
					}

					System.Console.WriteLine("");
				}
			}
		}

		// ------------------------------------------------------------------------------------------
		// Init_xxx Form Generation
		// ------------------------------------------------------------------------------------------
		private void Init_RefFormGenerate(string sheetName) {
			// Save 이후, 새롭게 Graph를 그리는 Sheet, Data Withdraw 하는 Sheet 등 정보 갱신을 위해 다시 Open 및 select.
			this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
			// Builds the Working sheet: type and panel selectors, a count pulled from the selected
			// sheet, H/W info, a line chart and a node grid below it. The file is reopened here
			// because Init_RefDataFile saved it through a different wrapper instance.
			this.excelExt.OpenExcelFromFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			// A missing sheet is created, so this also works if the sheet list passed to
			// CreateExcel lacked it.
			if (!this.excelExt.SelectWorkSheet(sheetName)) { this.excelExt.CreateWorkSheet(sheetName); }

			this.innerNodeFormula = new ExcelFormulaNodeData();
			this.excelExt.SetSheetStyle();

			// Work Title
			this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Row, PAN_EXC_IDX.RESULT_WORK_TITLE_NAME.Col, "Result Detail Work");

			// 표시할 Sheet 정보 선택
			{
				// The ResultType selector sits on this cell, with its yellow caption on the row
				// above.
				int row = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row;
				int column = PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col;
				this.excelExt.SetValue(row - 1, column, "ResultType");
				this.excelExt.SetRangeColorStyle(row - 1, row - 1, column, column, System.Drawing.Color.Yellow);

				List<string> vSource = new List<string>();
				vSource.Clear();
				foreach (KeyValuePair<PanelGatheringDataViewType, string> viewType in this.BuildSheetList) {
					switch (viewType.Key) {
						// Ref_Data, Result_Node Sheet에 대한 Validation을 추가한다.
						case PanelGatheringDataViewType.ReferenceData:
						case PanelGatheringDataViewType.ResultNode: {
							// Function 확장 시, Working에 대한 중복 생성 방지. ( ref-data, result-node 등 )
							if (!vSource.Contains(viewType.Value)) {
								vSource.Add(viewType.Value);
							}
							break;
						}
					}
				}
				// The dropdown allows only the mapped sheet names and defaults to the first one.
				// The count formula below uses this cell to choose the sheet it reads.
				this.excelExt.SetDataValidation(row, column, vSource);
				if (vSource.Count > 0) {
					this.excelExt.SetValue(row, column, vSource.ToArray()[0]);
				}
			}

			// 표시하고자 하는 Panel Index.
			{
				int row = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Row;
				int column = PAN_EXC_IDX.RESULT_WORK_PANEL_NO.Col;

				this.excelExt.SetValue(row - 1, column, "Panel No.");
				this.excelExt.SetRangeColorStyle(row - 1, row - 1, column, column, System.Drawing.Color.Yellow);

				List<string> vSource = new List<string>();
				vSource.Clear();
				vSource.Add(1.ToString());
				this.excelExt.SetDataValidation(row, column, vSource);

				// Until SetWorkingSheetUpdate runs, the panel selector offers only 1 and is set to
				// 1.
				this.excelExt.SetValue(row, column, 1);
			}

			// 전체 Panel Test count
			{
				this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row - 1, PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col, "G/Count");

				string exCellName_REF = ExcelSubMethod.GetExcelCellName(PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Row, PAN_EXC_IDX.RESULT_WORK_TYPE_VALIDATION.Col, false);
				string exCellName_TestCount = ExcelSubMethod.GetExcelCellName(PAN_EXC_IDX.COMMON_TEST_COUNT.Row, PAN_EXC_IDX.COMMON_TEST_COUNT.Col, false);

				string function = "OFFSET";
				function += "("; function += "INDIRECT(" + exCellName_REF + "&\"!" + exCellName_TestCount + "\")";
				function += ",0,0)";
				// The result has the form OFFSET(INDIRECT(type cell&"!count cell"),0,0). If the
				// type cell holds Result_Node, the count is read from the COMMON_TEST_COUNT
				// position on the Result_Node sheet.
				this.excelExt.SetFormula(PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Row, PAN_EXC_IDX.RESULT_WORK_TEST_COUNT.Col, function);
			}

			// Panel H/W Info. Driving / Sensing Number.
			{
				this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_TITLE.Col, "H/W Info");
				this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_SENS.Col, "Sensing");
				this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_SENSING.Col, this.BasicInfo.SensingNumber.ToString());

				this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_NAME_DRV.Col, "Driving");
				this.excelExt.SetValue(PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Row, PAN_EXC_IDX.RESULT_WORK_HW_INFO_DRIVING.Col, this.BasicInfo.DrivingNumber.ToString());
			}

			// Panel Result Data의 Line Graph 에 대한 X축 설정
			{
				int graphStartRow = PAN_EXC_IDX.COMMON_RAW_START.Row;
				int graphStartColumn = PAN_EXC_IDX.COMMON_RAW_START.Col;

				int graphEndRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT;
				int graphEndColumn = PAN_EXC_IDX.COMMON_RAW_START.Col + PAN_EXC_IDX.LINE_GRAPH_WIDTH;

				int graphRangeRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT + PAN_EXC_IDX.LINE_GRAPH_BOTTOM_MARGIN;
				int graphRangeColumn = PAN_EXC_IDX.COMMON_RAW_START.Col;

				// The chart's data is the node grid written below, one column per sensing channel
				// and one row per driving line. RangeGather takes column start, column end, row
				// start and row end. With 4 sensing and 3 driving, it spans 4 columns by 3 rows
				// starting at the grid's top-left cell.
				RangeGather GraphRange = new RangeGather(graphRangeColumn, graphRangeColumn + (this.BasicInfo.SensingNumber - 1)
																 			, graphRangeRow, graphRangeRow + (this.BasicInfo.DrivingNumber - 1));

				// The chart is placed over a box LINE_GRAPH_WIDTH columns wide and
				// LINE_GRAPH_HEIGHT rows tall, starting at COMMON_RAW_START.
				RangeGather GraphPosRange = new RangeGather(graphStartColumn, graphEndColumn, graphStartRow, graphEndRow);
				this.excelExt.SetLineChart(GraphRange, GraphPosRange, "Panel Data", "Sensing Channel", "Value");
			}

			// Panel Result Data에 대한 Node View 영역 작성
			{
				// The node grid starts LINE_GRAPH_BOTTOM_MARGIN rows below the chart box, the same
				// cell used as the chart's data range above.
				int graphRangeRow = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT + PAN_EXC_IDX.LINE_GRAPH_BOTTOM_MARGIN;
				int graphRangeColumn = PAN_EXC_IDX.COMMON_RAW_START.Col;

				// Node Graph Header indicator
				this.excelExt.SetValue(graphRangeRow - 2, graphRangeColumn - 1, "NodeView");
				// Column headers go on the row above the grid, and row headers go in the column to
				// its left (the last argument true writes them down a column).
				this.excelExt.SetValue(graphRangeRow - 1, graphRangeColumn, this.HeaderInfo.ColHeaders.ToArray(), false);
				this.excelExt.SetNodeHeaderStyle(graphRangeRow - 1, graphRangeRow - 1, graphRangeColumn, graphRangeColumn + this.BasicInfo.SensingNumber - 1);
				this.excelExt.SetValue(graphRangeRow, graphRangeColumn - 1, this.HeaderInfo.RowHeaders.ToArray(), true);
				this.excelExt.SetNodeHeaderStyle(graphRangeRow, graphRangeRow + this.BasicInfo.DrivingNumber - 1, graphRangeColumn - 1, graphRangeColumn - 1);

				// Node Value.
				this.excelExt.SetNodeValueStyle(graphRangeRow, graphRangeRow + this.BasicInfo.DrivingNumber - 1, graphRangeColumn, graphRangeColumn + this.BasicInfo.SensingNumber - 1);
				// Node Border.
				this.excelExt.SetNodeBorderLineStyle(graphRangeRow - 1, graphRangeRow + this.BasicInfo.DrivingNumber - 1, graphRangeColumn - 1, graphRangeColumn + this.BasicInfo.SensingNumber - 1);

				// Node View Formula.
				string cellLog = "";
				for (int iDriving = 0; iDriving < this.BasicInfo.DrivingNumber; iDriving++) {
					cellLog = "";

					for (int iSensing = 0; iSensing < this.BasicInfo.SensingNumber; iSensing++) {
						int index = (iDriving * this.BasicInfo.SensingNumber) + iSensing;

						cellLog += string.Format(" {0:D2}", index);
						string calcFormValue = this.innerNodeFormula.getFormula(index);

						this.excelExt.SetFormula((graphRangeRow + iDriving), (graphRangeColumn + iSensing), calcFormValue);
					}
				}

				int colSet = PAN_EXC_IDX.COMMON_RAW_START.Row + PAN_EXC_IDX.LINE_GRAPH_HEIGHT + PAN_EXC_IDX.LINE_GRAPH_BOTTOM_MARGIN - 1;
				int rowSet = PAN_EXC_IDX.COMMON_RAW_START.Col - 1;
				int sizeSet = (this.BasicInfo.SensingNumber) + 1;
				// Sets width 6.0 on the row just above the grid, from the row-header column
				// through Sensing+1 more columns.
				this.excelExt.SetColumnSize(colSet, colSet, rowSet, rowSet + sizeSet, 6.0);
			}

			this.excelExt.SaveExcelFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			System.Console.WriteLine("");
		}
		/// <summary>
		/// Resizes the Gathering Data chart on Ref_Data to cover one row per gathering step, up to
		/// maxDrvCount rows.
		/// </summary>
		private void Init_RefDataLineGraphRangeUpdate(int maxDrvCount) {
			int yMax = (maxDrvCount <= 1) ? 1 : maxDrvCount;
			int width = (this.BasicInfo.SensingNumber * this.BasicInfo.DrivingNumber);

			int chartPosRow = this.RefGatheringRawResultStart.Row;
			int chartPosColumn = this.RefGatheringRawResultStart.Col;
			// The range is Sensing*Driving columns wide and yMax rows tall. With 4 sensing, 3
			// driving and maxDrvCount 5, it covers 12 columns over the start row through start+4.
			// A maxDrvCount of 0 or 1 still gives one row.
			RangeGather graphRange = new RangeGather(chartPosColumn, chartPosColumn + (width - 1), chartPosRow, chartPosRow + (yMax - 1));

			if (!this.excelExt.SelectWorkSheet("Ref_Data")) { this.excelExt.CreateWorkSheet("Ref_Data"); }
			// The title must match the chart created in Init_RefDataForm for that chart to be
			// found.
			this.excelExt.LineChartRangeUpdate("Gathering Data", graphRange);
		}

		private void Init_RefDataForm(string sheetName) {
			// Builds the Ref_Data sheet: count, H/W info, the raw start position, the gathering
			// chart, and one average formula per node above the gathering area.
			this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
			this.excelExt.OpenExcelFromFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			if (!this.excelExt.SelectWorkSheet(sheetName)) { this.excelExt.CreateWorkSheet(sheetName); }

			int col_ref_average_start = PAN_EXC_IDX.REF_GATHER_RAW_AVG_START.Col;
			int row_ref_average_start = PAN_EXC_IDX.REF_GATHER_RAW_AVG_START.Row;
			// Fixed last row of every average range, so gathering rows written below row 100000
			// are not averaged.
			int max_test_count = 100000;

			int col_gathering_raw_start = this.RefGatheringRawResultStart.Col;
			int row_gathering_raw_start = this.RefGatheringRawResultStart.Row;

			// Title
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_TITLE_NAME.Row, PAN_EXC_IDX.REF_GATHER_RAW_TITLE_NAME.Col, "Panel Gathering Result Node");

			// Panel Sum
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Row - 1, PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Col, "G/Count");
			{
				// COUNTA(M:M) => M Col에 대한 갯수를 Count 한다. ( ref value의 col 과 중복 및 연관 가능성 있음. 변경 x )
				// -2 => title 정보가 2줄 차지.
				string spColName = ExcelSubMethod.GetExcelColumnNumberToChar(PAN_EXC_IDX.COMMON_RAW_START.Col - 1);
				// COUNTA counts every non-empty cell in the column, and the 2 subtracted rows are
				// its label cells. Two labels plus 5 written indices gives a count of 5.
				string calcFormValue = "COUNTA(" + spColName + ":" + spColName + ")-2";
				this.excelExt.SetFormula(PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Row, PAN_EXC_IDX.REF_GATHER_RAW_TEST_COUNT.Col, calcFormValue);
			}

			// Panel H/W Info. Driving / Sensing Number.
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_TITLE.Row, PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_TITLE.Col, "H/W Info");
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_SENS.Row, PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_SENS.Col, "Sensing");
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_SENSING.Row, PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_SENSING.Col, this.BasicInfo.SensingNumber.ToString());
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_DRV.Row, PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_NAME_DRV.Col, "Driving");
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_DRIVING.Row, PAN_EXC_IDX.REF_GATHER_RAW_HW_INFO_DRIVING.Col, this.BasicInfo.DrivingNumber.ToString());

			// Gathering Raw Data가 입력되는 영역.
			{
				string charPos = ExcelSubMethod.GetExcelCellName(row_gathering_raw_start, col_gathering_raw_start, false);
				this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Row - 1, PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Col, "RawPos");
				// RawPos holds the name of the cell where gathering rows begin.
				this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Row, PAN_EXC_IDX.REF_GATHER_RAW_START_POS.Col, charPos);
			}

			// Panel Result Data에 대한 Value View 영역 작성
			{
				this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RAW_GRAPH_START.Row - 2, PAN_EXC_IDX.REF_GATHER_RAW_GRAPH_START.Col - 2, "Panel Gathering Raw Graph");

				int graphStartRow = PAN_EXC_IDX.REF_GATHER_RAW_GRAPH_START.Row;
				int graphStartColumn = PAN_EXC_IDX.REF_GATHER_RAW_GRAPH_START.Col;

				int graphEndRow = PAN_EXC_IDX.REF_GATHER_RAW_GRAPH_START.Row + 46;
				// The chart box is a fixed 46 rows by 50 columns from REF_GATHER_RAW_GRAPH_START.
				int graphEndColumn = PAN_EXC_IDX.REF_GATHER_RAW_GRAPH_START.Col + 50;
				RangeGather GraphPosRange = new RangeGather(graphStartColumn, graphEndColumn, graphStartRow, graphEndRow);

				int width = (this.BasicInfo.SensingNumber * this.BasicInfo.DrivingNumber);
				// The chart initially covers only the first two gathering rows. SetRawData widens
				// it through Init_RefDataLineGraphRangeUpdate as panels are written.
				RangeGather GraphRange = new RangeGather(col_gathering_raw_start, col_gathering_raw_start + (width - 1)
																			, row_gathering_raw_start, row_gathering_raw_start + 1);
				this.excelExt.SetLineChart(GraphRange, GraphPosRange, "Gathering Data"
																		, "NodeNumber", "Value");
			}

			// Ref-Average Label
			if (row_ref_average_start > 2 && col_ref_average_start > 2) {
				// The guards keep every label offset on row and column 1 or above, so a start cell
				// near the sheet edge just drops the label.
				this.excelExt.SetValue(row_ref_average_start - 2, col_ref_average_start - 2, "Reference Average");
			}

			if (col_ref_average_start > 1) {
				this.excelExt.SetValue(row_ref_average_start, col_ref_average_start - 1, "Ref-Avg");
			}

			// Gathering Raw Label
			if (row_gathering_raw_start > 2 && col_gathering_raw_start > 2) {
				this.excelExt.SetValue(row_gathering_raw_start - 2, col_gathering_raw_start - 2, "Gathering Raw");
			}

			if (row_gathering_raw_start > 1 && col_gathering_raw_start > 1) {
				this.excelExt.SetValue(row_gathering_raw_start - 1, col_gathering_raw_start - 1, "G/IDX");
			}

			// Data가 입력되는 영역
			// Reference Average 와 Gather 영역을 같은 Column IDX를 사용하여 값 입력
			if (row_ref_average_start > 1 && row_gathering_raw_start > 1) {

				// Each node gets a header over its average cell and over its gathering column,
				// plus one average formula.
				for (int iIdx = 0; iIdx < this.HeaderInfo.SingleLineSeqHeaders.Length; iIdx++) {
					int cellColValue = col_ref_average_start + iIdx;
					string avgCharColValue = ExcelSubMethod.GetExcelColumnNumberToChar(cellColValue);

					int gatherColValue = col_gathering_raw_start + iIdx;

					this.excelExt.SetValue(row_ref_average_start - 1, cellColValue, this.HeaderInfo.SingleLineSeqHeaders[iIdx]);
					// Ceil, Floor, Round => 반올림, 내림, 올림 이지만 내림으로 구현.
					{
						// The averaged range uses the column letter of the average cell itself,
						// from the gathering start row down to row 100000. It therefore covers
						// gathering data only when both areas share columns, as the comment above
						// states. ROUNDDOWN to 0 digits truncates, so values 10, 11, 12 and 14
						// average 11.75 and show 11.
						string calcFormValue = "ROUNDDOWN((AVERAGE";
						calcFormValue += "(";
						calcFormValue += avgCharColValue + row_gathering_raw_start.ToString();
						calcFormValue += ":";
						calcFormValue += avgCharColValue + max_test_count.ToString();
						calcFormValue += ")), 0)";

						this.excelExt.SetFormula(row_ref_average_start, cellColValue, calcFormValue);
					}

					this.excelExt.SetValue(row_gathering_raw_start - 1, gatherColValue, this.HeaderInfo.SingleLineSeqHeaders[iIdx]);
				}
			}

			// The save is needed so the next builder, which opens a new wrapper on the file, sees
			// this sheet.
			this.excelExt.SaveExcelFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			System.Console.WriteLine("");
		}
		private void Init_ResultNodeForm(string sheetName) {
			// Builds the Result_Node sheet: count, H/W info, the raw start position, and node
			// headers over the result rows. This sheet gets no chart and no average row.
			this.excelExt = new ExcelBuildAutomationSpireXLS(this.SelectFileName);
			this.excelExt.OpenExcelFromFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			if (!this.excelExt.SelectWorkSheet(sheetName)) { this.excelExt.CreateWorkSheet(sheetName); }

			// Title
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_TITLE_NAME.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_TITLE_NAME.Col, "Result Node View");

			// Panel Sum
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Row - 1, PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Col, "G/Count");
			{
				// COUNTA(M:M) => M Col에 대한 갯수를 Count 한다. ( ref value의 col 과 중복 및 연관 가능성 있음. 변경 x )
				// -1 => title 정보가 1줄 차지.
				string spColName = ExcelSubMethod.GetExcelColumnNumberToChar(this.RefGatheringResultNodeStart.Col - 1);
				// Only the G/IDX caption sits in the counted column here, so 1 is subtracted. The
				// caption plus 4 written indices gives 4.
				string calcFormValue = "COUNTA(" + spColName + ":" + spColName + ")-1";
				this.excelExt.SetFormula(PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_TEST_COUNT.Col, calcFormValue);
			}

			// Panel H/W Info. Driving / Sensing Number.
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_TITLE.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_TITLE.Col, "H/W Info");
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_SENS.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_SENS.Col, "Sensing");
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_SENSING.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_SENSING.Col, this.BasicInfo.SensingNumber.ToString());
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_DRV.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_NAME_DRV.Col, "Driving");
			this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_DRIVING.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_HW_INFO_DRIVING.Col, this.BasicInfo.DrivingNumber.ToString());

			// Gathering Raw Data가 입력되는 영역.
			{
				// The RawPos cell here names RefGatheringResultNodeStart, the same cell SetRawData
				// starts from for AddrResNode items.
				string charPos = ExcelSubMethod.GetExcelCellName(this.RefGatheringResultNodeStart.Row, this.RefGatheringResultNodeStart.Col, false);
				this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Row - 1, PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Col, "RawPos");
				this.excelExt.SetValue(PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Row, PAN_EXC_IDX.REF_GATHER_RES_NODE_START_POS.Col, charPos);
			}

			// Panel Result Data의 Value
			{
				// This is System's Rule -> Data will be saved on the following positions below ( 2-row 2-col) ( we need not to save anything on this point
				if (this.RefGatheringResultNodeStart.Row > 2 && this.RefGatheringResultNodeStart.Col > 2) {
					// Each label is written only when its offset stays on row and column 1 or
					// above.
					this.excelExt.SetValue(this.RefGatheringResultNodeStart.Row - 2, this.RefGatheringResultNodeStart.Col - 2, "Result Node");
				}
				if (this.RefGatheringResultNodeStart.Row > 1 && this.RefGatheringResultNodeStart.Col > 1) {
					this.excelExt.SetValue(this.RefGatheringResultNodeStart.Row - 1, this.RefGatheringResultNodeStart.Col - 1, "G/IDX");
				}

				// Data가 입력되는 영역
				int row_gathering_raw_start = this.RefGatheringResultNodeStart.Row;
				int col_gathering_raw_start = this.RefGatheringResultNodeStart.Col;
				if (row_gathering_raw_start > 1) {
					// Node headers go on the row directly above the first result row, one per data
					// column.
					for (int iIdx = 0; iIdx < this.HeaderInfo.SingleLineSeqHeaders.Length; iIdx++) {
						int gatherColValue = col_gathering_raw_start + iIdx;
						this.excelExt.SetValue(row_gathering_raw_start - 1, gatherColValue, this.HeaderInfo.SingleLineSeqHeaders[iIdx]);
					}
				}
			}

			// Saves the finished layout. This is the last builder that Init_SheetBuild calls.
			this.excelExt.SaveExcelFile(this.SaveFilePath + "\\" + this.SelectFileName + ".xlsx");
			System.Console.WriteLine("");
		}
	}
}
