/*
 * Reads a run of integer reference values from one worksheet of an Excel workbook and delivers
 * them through OnWorkerComplete. WorkerMethod opens the file and selects the sheet named in the
 * constructor. It then reads DrivingNumber times SensingNumber cells along a single row, starting
 * at the cell given by PAN_EXC_IDX.REF_GATHER_RAW_AVG_START. A missing sheet, a non-positive
 * count, a blank cell or a thrown exception shows a message box and delivers an empty list, so
 * subscribers get either every value or none.
 */
using System;
using System.Collections.Generic;

namespace Main_App.Std.Class
{
    class FileParsing_PanelRefData
    {
        string filename;
        /// <summary>
        /// Supplies the driving and sensing counts whose product sets how many cells are read.
        /// </summary>
        private PanelBasicInfo BasicInfo { get; set; }

        public delegate void OnWorkerMethodCompleteDelegate(List<int> result);
        public event OnWorkerMethodCompleteDelegate OnWorkerComplete;

        public FileParsing_PanelRefData(string filename, string selectSheetName, PanelBasicInfo basicInfo)
        {
            this.filename = filename;
            SelectedSheetName = selectSheetName;
            BasicInfo = basicInfo;
        }

        string SelectedSheetName;

        public void WorkerMethod()
        {
            List<int> resNodeRefArr = new List<int>();
            ExcelBuildAutomationSpireXLS excl = null;
            excl = new ExcelBuildAutomationSpireXLS("PanelRefData");
            excl.OpenExcelFromFile(filename, "FileParsingWork");

            // A missing sheet ends the call early, but the event is still raised with an empty
            // list, so a subscriber waiting for a result still receives one.
            if (!excl.SelectWorkSheet(SelectedSheetName))
            {
                System.Windows.MessageBox.Show("Reference Sheet does not exist ", "ExcelFile Parsing Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                resNodeRefArr = new List<int>();
                resNodeRefArr.Clear();
                OnWorkerComplete(resNodeRefArr);
                return;
            }          

            List<string> RefStrList = new List<string>();
            int start_row = PAN_EXC_IDX.REF_GATHER_RAW_AVG_START.Row;
            int start_col = PAN_EXC_IDX.REF_GATHER_RAW_AVG_START.Col;

            resNodeRefArr.Clear();


            string debugString = "";

            try
            {
                // Both counts must be positive: with 0 driving lines Math.Min gives 0 and no cell
                // is read.
                if (Math.Min(BasicInfo.DrivingNumber, BasicInfo.SensingNumber) <= 0)
                {
                    System.Windows.MessageBox.Show("Error. Driving/Sensing Count", "ExcelFile Parsing Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    resNodeRefArr = new List<int>();
                    resNodeRefArr.Clear();
                }
                else
                {
                    // One cell per node, read left to right along start_row. With 4 driving and 3
                    // sensing lines, 12 cells are read, from start_col to start_col + 11.
                    int nodeCount = BasicInfo.DrivingNumber * BasicInfo.SensingNumber;

                    bool success = false;
                    for (int idx = 0; idx < nodeCount; idx++)
                    {
                        success = true;
                        // Records the current cell before it is read, so the catch message can
                        // name the cell where the read or int.Parse failed.
                        debugString = "(" + start_row.ToString() + "," + (start_col + idx).ToString() + ")";
                        var strVal = excl.GetValue(start_row, start_col + idx);
                        if (string.IsNullOrWhiteSpace(strVal))
                        {
                            System.Windows.MessageBox.Show("Error. Value is NULL" + debugString, "ExcelFile Parsing Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                            success = false;
                            break;
                        }
                        // Text that is not an integer throws here and lands in the catch below,
                        // which replaces the list with an empty one.
                        int val = int.Parse(strVal);
                        resNodeRefArr.Add(val);
                    }
                    // A blank cell breaks out mid-row; the partly filled list is replaced so no
                    // short result is delivered.
                    if (!success)
                    {
                        resNodeRefArr = new List<int>();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Error. VariablesAddition Fail" + debugString, "ExcelFile Parsing Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                resNodeRefArr = new List<int>();
                resNodeRefArr.Clear();
            }

            OnWorkerComplete(resNodeRefArr);

        }
    }


}
