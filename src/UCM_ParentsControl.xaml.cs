/*
 * Test control that fills an inner data grid with randomly made items and then writes values into
 * it, either on a button press or from a worker thread looping at a user-set interval. Text boxes
 * feed GenerateCount and AutoUpdateInterval. Create must run first, because the write routine does
 * nothing until RandomMakeItems holds at least one item. ItemValueSeqUpdateTest_OnlyHex is the
 * write routine shared by the buttons and the loop; it writes either item by item or as one
 * dictionary. Events from the grid return through CustomDataGridContentResultHandler, which writes
 * results and bit-picker syncs back into the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Threading;
using System.Text.RegularExpressions;

namespace Main_App
{
    /// <summary>
    /// UCM_ParentsControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class UCM_ParentsControl : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler to a local before the null check, so the delegate invoked is the one
        /// that was checked.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        /// <summary>
        /// Replaced on each Create press and read by the write routines, including from the
        /// auto-update thread.
        /// </summary>
        public List<CustomDataGridItem> RandomMakeItems { get; set; }

        public static readonly string CUS_DATAGRID_CLASS_NAME_IS = "PARENTS_CONTROL";
        public static readonly int DEPTH_IS = 0;
        private InnerDebugMsg InnerDebugPrint = new InnerDebugMsg(DataGridDebugFeature.UCM_CONTROL, CUS_DATAGRID_CLASS_NAME_IS, DEPTH_IS);

        public UCM_ParentsControl()
        {
            InitializeComponent();
            // Makes bindings in this control's XAML resolve against its own properties.
            DataContext = this;
        }
        
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Auto-repeat events are skipped, so holding the keys runs the check once per press.
            if (e.IsRepeat == false)
            {
                if (TEST_KEY_COMB.getCombMatch(TEST_KEY_COMB_TYPE.TEST_WRITE))
                {
                    Console.WriteLine("");           
                }
            }        
        }

        private void _btn_Create_Click(object sender, RoutedEventArgs e)
        {
            // A count of 0 makes Create do nothing and leaves the current grid in place; 0 is also
            // what an empty or unparsable count box leaves.
            if (GenerateCount > 0)
            {
                RandomMakeItems = TempDataGridMethod.RandomMake_DataGridItems_OnlyHexEdit(GenerateCount);
                InnerDataGridContent.DataGridContentBuild(RandomMakeItems);
            }
        }
        
        /// <summary>
        /// Arguments that are not ICellUserControlEventArgs are ignored. The three type checks
        /// below are separate ifs rather than else-if, so an argument of more than one of these
        /// types is handled by each matching branch in turn.
        /// </summary>
        private void CustomDataGridContentResultHandler(object sender, EventArgs e)
        {
            if (e is ICellUserControlEventArgs)
            {
                String senderTypeStr = "Sender is " + Parser_ObjectValue.GetSenderElementType(sender);

                InnerDebugPrint.LocationInfo("[Inner Event Handler] [" + System.Reflection.MethodBase.GetCurrentMethod().Name +
                    " (" + Parser_ObjectValue.GetContentControlName(this) + ")] // " + senderTypeStr);

                if (e is CUC_ControlValueUpdateResult)
                {
                    CUC_ControlValueUpdateResult resultArgs = e as CUC_ControlValueUpdateResult;
                    String objectValueStr = Parser_ObjectValue.GetObjValStringWithObjectType(resultArgs.NewObjectValue);

                    InnerDebugPrint.DescInfo("[EventReceive] Value Update Result<- " + objectValueStr +
                    " <- " + resultArgs.EvtSrcIdentityName, resultArgs.EvtLogString);                 

                    // Only successful results are written back, with the view-update flag false;
                    // failed ones are just logged. The write-command and sync cases differ only in
                    // the banner printed.
                    bool bUpdateInnerView = false;
                    if(resultArgs.IsSuccess)
                    {
                        if(resultArgs.UpdateReason == NotiReason.WRITE_CMD)
                        {
                            Console.WriteLine("---------------------------------------");
                            Console.WriteLine("   [MAIN - WRITE COMMAND REQUEST CALL]");
                            Console.WriteLine("---------------------------------------");
                        }
                        else
                        {
                            Console.WriteLine("---------------------------------------");
                            Console.WriteLine("   [MAIN - Sync]");
                            Console.WriteLine("---------------------------------------");
                        }
                                                
                        if (InnerDataGridContent != null)
                        {                          
                            InnerDataGridContent.SetValue(resultArgs.EvtSrcIdentityName, resultArgs.NewObjectValue, bUpdateInnerView);                    
                        }
                    }

                }
                // Unlike the result branch above, a bit-picker value is written with the
                // view-update flag set to true.
                if (e is CUC_BitPickerToCellContentSyncRequest)
                {
                    CUC_BitPickerToCellContentSyncRequest resultArgs = e as CUC_BitPickerToCellContentSyncRequest;
                    String objectValueStr = Parser_ObjectValue.GetObjValStringWithObjectType(resultArgs.NewHexValue);

                    InnerDebugPrint.DescInfo("[EventReceive] Sync : [CellContent <- BitPicker] <- " + objectValueStr +
                    " <- " + resultArgs.EvtSrcIdentityName, resultArgs.EvtLogString);

                    bool bUpdateInnerView = false;
                    if (InnerDataGridContent != null)
                    {
                        bUpdateInnerView = true;
                        InnerDataGridContent.SetValue(resultArgs.EvtSrcIdentityName, resultArgs.NewHexValue, bUpdateInnerView);

                    }
                }
                // The reverse direction goes through SetBitPickerValue rather than SetValue.
                if (e is CUC_CellToBitPickerSyncRequest)
                {
                    CUC_CellToBitPickerSyncRequest resultArgs = e as CUC_CellToBitPickerSyncRequest;
                    String objectValueStr = Parser_ObjectValue.GetObjValStringWithObjectType(resultArgs.NewHexValue);

                    InnerDebugPrint.DescInfo("[EventReceive] Sync : [BitPicker <- CellContent] <- " + objectValueStr +
                    " <- " + resultArgs.EvtSrcIdentityName, resultArgs.EvtLogString);

                    if (InnerDataGridContent != null)
                    {
                        InnerDataGridContent.SetBitPickerValue(resultArgs.EvtSrcIdentityName, resultArgs.NewHexValue);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by both test-write buttons and tells them apart by the sender's Name; a Button
        /// with neither name does nothing.
        /// </summary>
        private void _btn_TestWrite_Click(object sender, RoutedEventArgs e)
        { 
            if(sender is Button)
            {
                Button startButton = sender as Button;

                if (_btn_TestWrite.Name.Equals(startButton.Name))
                {
                    ItemValueSeqUpdateTest_OnlyHex();
                }
                else if (_btn_TestWrite_withSeq.Name.Equals(startButton.Name))
                {
                    ItemValueSeqUpdateTest_OnlyHex(true);
                }              
            }
        }

        /// <summary>
        /// Writes a computed uint to every item. It returns without doing anything unless
        /// RandomMakeItems has an item and InnerDataGridContent exists. It runs on the UI thread
        /// from the buttons and on the worker thread from autoUpdateThreadRun.
        /// </summary>
        private void ItemValueSeqUpdateTest_OnlyHex(bool seqWr = false)
        {                      
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this));

            if (RandomMakeItems != null && InnerDataGridContent != null && RandomMakeItems.Count >= 1)
            {                
                // Each call advances ThreadRunningCount, so successive calls write different
                // values; past 30800 the count restarts at 1.
                ThreadRunningCount++;

                if (ThreadRunningCount > 30800)
                {
                    ThreadRunningCount = 1;
                }
                                
                int subACnt = 0;
                
                if(seqWr == true)
                {
                    Dictionary<string, object> lValueDictionary = new Dictionary<string, object>();
                   
                    lValueDictionary.Clear();
                    subACnt = 0;

                    foreach (CustomDataGridItem item in RandomMakeItems)
                    {
                        subACnt++;
                        // The value is item.Id plus ThreadRunningCount plus the item's 1-based
                        // position. For example, Id 5 as the third item with a count of 3 gives 5
                        // + 3 + 3 = 11. Any result above 30000 is written as 1.
                        object objectValue = (uint)(item.Id + ThreadRunningCount);

                        if (objectValue is uint)
                        {
                            objectValue = (uint)objectValue + (uint)subACnt;

                            if ((uint)objectValue > 30000)
                            {
                                objectValue = 1u;
                            }
                            // Dictionary.Add throws ArgumentException if two items share an
                            // IdString, which ends the batch before SetValues runs.
                            lValueDictionary.Add(item.IdString, objectValue);
                        }
                    }

                    // Sequential mode hands all values to the grid in one SetValues call.
                    InnerDataGridContent.SetValues(lValueDictionary, true);
                }
                else
                {
                    subACnt = 0;

                    foreach (CustomDataGridItem item in RandomMakeItems)
                    {
                        subACnt++;

                        object objectValue = (uint)(item.Id + ThreadRunningCount);

                        if (objectValue is uint)
                        {
                            objectValue = (uint)objectValue + (uint)subACnt;

                            if ((uint)objectValue > 30000)
                            {
                                objectValue = 1u;
                            }

                            // Non-sequential mode writes the same values with one SetValue call
                            // per item.
                            InnerDataGridContent.SetValue(item.IdString, objectValue, true);
                        }
                    }
                }            
            }
        }

        /// <summary>
        /// Steps each current grid value by its type. A uint gains 16 when the item's even/odd
        /// position matches toggleTest and wraps to 0 at 65536. An int gains 10 and becomes -2000
        /// on reaching 2000. A bool flips. Because toggleTest flips on each call, the first call
        /// raises positions 0, 2, 4 and the next raises 1, 3, 5. RandomMakeItems must not be null.
        /// </summary>
        private void ItemValueSeqUpdateTest()
        {
            InnerDebugPrint.LocationInfo("[" + System.Reflection.MethodBase.GetCurrentMethod().Name + "] // From : " + Parser_ObjectValue.GetContentControlName(this));

            toggleTest = !toggleTest;

            updateCount = 0;

            foreach (CustomDataGridItem item in RandomMakeItems)
            {
            
                if (InnerDataGridContent != null)
                {
                    var objectValue = InnerDataGridContent.GetValue(item.IdString).ItemValue;

                    if(objectValue is uint)
                    {
                        uint val = 0;
                        val = (uint)objectValue;

                        // Parsed as (updateCount % 2 == 0) == toggleTest.
                        if (updateCount % 2 == 0 == toggleTest)
                        {
                            val += 16;

                            if (val >= 65536)
                            {
                                val &= 0x00;
                            }
                        }
                        // A uint is written back even when it was not stepped.
                        InnerDataGridContent.SetValue(item.IdString, val, true);
                    }
                    else if (objectValue is int)
                    {
                        int val = 0;
                        val = (int)objectValue;
                        val += 10;

                        if (val >= 2000)
                        {
                            val = -2000;
                        }

                        InnerDataGridContent.SetValue(item.IdString, val, true);
                    }     
                    else if (objectValue is bool)
                    {
                        bool val = false;
                        val = (bool)objectValue;

                        val = !val;
                        InnerDataGridContent.SetValue(item.IdString, val, true);
                    }

                    updateCount++;
                }
            }
        }

        /// <summary>
        /// Feeds sample strings to Parser_SpecialFormatString. The first five results are
        /// discarded, and the last three formats split fixed numbers; those results are held only
        /// in locals.
        /// </summary>
        private void btn_TestBreak_Click(object sender, RoutedEventArgs e)
        {
            // Parser_SpecialFormatString
            Parser_SpecialFormatString.GetFormatInfo("$[Pre]123.3[Suf]");
            Parser_SpecialFormatString.GetFormatInfo("$[Pre]123.3[]");
            Parser_SpecialFormatString.GetFormatInfo("$[]123.3[Suf]");
            Parser_SpecialFormatString.GetFormatInfo("$[S][M]123.[L]3[E]");
            Parser_SpecialFormatString.GetFormatInfo("$123.[L]3");

            SpecialFormatInfo fmt = Parser_SpecialFormatString.GetFormatInfo("$[Inch : ]###.#[\"]");
            SpecialFormatInfo fmtVer = Parser_SpecialFormatString.GetFormatInfo("$[Ver : ]##.##");
            SpecialFormatInfo fmtLicen = Parser_SpecialFormatString.GetFormatInfo("$[Inch : ]#####.##[\"]");

            SpecialNumStr strVal = Parser_SpecialFormatString.GetDivSpecNumStr((uint)0x1234, fmt.NumberFormat);
            SpecialNumStr strValVer = Parser_SpecialFormatString.GetDivSpecNumStr((uint)0x5678, fmtVer.NumberFormat);
            SpecialNumStr strValLicen = Parser_SpecialFormatString.GetDivSpecNumStr((uint)0x87654321, fmtLicen.NumberFormat);

            Console.WriteLine("");

        }

        private void _btn_TestRead_Click(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("");
        }

        private void _btn_AutoUpdateStart_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button clickButton = sender as Button;

                if(_btn_AutoUpdateStart.Name.Equals(clickButton.Name))
                {
                    AutoUpdateThread_Control(true, false);
                }
                else if (_btn_AutoUpdateStart_withSeq.Name.Equals(clickButton.Name))
                {
                    AutoUpdateThread_Control(true, true);
                }
            }
        }

        private void _btn_AutoUpdateStop_Click(object sender, RoutedEventArgs e)
        {
            AutoUpdateThread_Control(false, false);
        }

        /// <summary>
        /// Rejects any typed text that contains a non-digit character.
        /// </summary>
        private void _txtBox_IntervalMs_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {              
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void _txtBox_IntervalMs_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox selBox = sender as TextBox;

                try
                {
                    // Empty text, such as after deleting every digit, throws FormatException. The
                    // catch writes "0", which raises TextChanged again and parses to 0.
                    AutoUpdateInterval = Double.Parse(selBox.Text);
                }
                catch (Exception)
                {
                    selBox.Text = "0";
                    AutoUpdateInterval = 0;
                }

            }
        }

        /// <summary>
        /// volatile, so the worker loop reads the stop request set from the UI thread instead of a
        /// cached value.
        /// </summary>
        private volatile bool autoUpdateThreadCancel = false;

        private double AutoUpdateInterval = 0;
        private Thread AutoUpdateThread = null;
        private int ThreadRunningCount = 0;
        private bool SeqWriteOption = false;

        /// <summary>
        /// SeqWriteOption is set even when the thread is already running, so pressing the other
        /// start button switches the running loop's mode without starting a second thread.
        /// </summary>
        private void DoAutoUpdateThread(bool seqOpt)
        {         
            SeqWriteOption = seqOpt;
            if (AutoUpdateThread == null)
            {
                set_AutoUpdateThreadEnable(true);
                ThreadRunningCount = 0;
                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until the stop path sets the cancel flag.
                AutoUpdateThread = new Thread(new ThreadStart(autoUpdateThreadRun));
                AutoUpdateThread.Start();
            }
        }

        private void StopAutoUpdateThread()
        {
            if (AutoUpdateThread != null)
            {
                set_AutoUpdateThreadEnable(false);
                // Join blocks the caller until the loop finishes its current sleep and write,
                // which can take up to AutoUpdateInterval milliseconds. The fields are reset only
                // after that, so a later start begins from a clean state.
                AutoUpdateThread.Join();
                AutoUpdateThread = null;
            }

            SeqWriteOption = false;
            ThreadRunningCount = 0;
        }

        private void set_AutoUpdateThreadEnable(bool enable)
        {
            if (enable == true)
            {
                autoUpdateThreadCancel = false;
            }
            else
            {
                autoUpdateThreadCancel = true;            
            }
        }

        /// <summary>
        /// true starts the loop or changes its sequential option; false stops it and ignores
        /// seqOpt.
        /// </summary>
        public void AutoUpdateThread_Control(bool controlArg, bool seqOpt)
        {
            if (controlArg == true)
            {            
                DoAutoUpdateThread(seqOpt);
            }
            else
            {
                StopAutoUpdateThread();
            }
        }

        public void autoUpdateThreadRun()
        {
            Console.WriteLine("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            Console.WriteLine("Do Auto Update Thread Run !!");
            Console.WriteLine("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");

            // The flag is checked once per iteration, so a stop request takes effect only after
            // the current sleep and write.
            while (autoUpdateThreadCancel != true)
            {
                try
                {
                    // With an interval of 0 there is no sleep, and the loop writes back to back.
                    if (AutoUpdateInterval > 0)
                    {
                        Thread.Sleep((int)AutoUpdateInterval);
                    }
                }
                catch (ThreadInterruptedException e)
                {
                    Console.WriteLine(e);
                }
                catch (ThreadAbortException e1)
                {
                    Console.WriteLine(e1);
                }
                
                ItemValueSeqUpdateTest_OnlyHex(SeqWriteOption);
            }

            Console.WriteLine("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA");
            Console.WriteLine("Exit Auto Update Thread !!");
            Console.WriteLine("VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV");
        }

        public int GenerateCount { get; set; } = 0;

        private bool toggleTest = false;
        private int updateCount = 0;

        private void _txtBox_CreateCount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void _txtBox_CreateCount_TextChanged(object sender, TextChangedEventArgs e)
        {

            if (sender is TextBox)
            {
                TextBox selCountBox = sender as TextBox;

                try
                {
                    // Int32.Parse throws for empty text and for numbers beyond Int32.MaxValue,
                    // such as "9999999999". Both cases reset the box and the count to 0.
                    GenerateCount = Int32.Parse(selCountBox.Text);
                }
                catch (Exception)
                {
                    selCountBox.Text = "0";
                    GenerateCount = 0;
                }

            }
        }

        private const uint SET_VALUE_INC_STEP = (uint)0x00;

        private void _btn_CurrentDictionaryView_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing while the inner grid is null; otherwise it prints the grid's current
            // variables.
            if(InnerDataGridContent != null)
            {
                InnerDataGridContent.DataGridVariablePrint();
            }
        }
    }
}
