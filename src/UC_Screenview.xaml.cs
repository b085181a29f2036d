using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// SCREEN view: decodes the touch report read from Address (ByteLength bytes) on every tick of
    /// Update_Interval seconds with DisplayCoordinateParser, and draws it on the canvas in the
    /// drawing mode chosen, with guide lines, coordinate boxes and keys as the item sets them.
    /// </summary>
    public partial class UC_Screenview : UserControl, ICustomContent_Control
    {
        private UiContentItemV6 UiLayoutData;
        private DispatcherTimer readTimer = new DispatcherTimer();

        private ScreenView_OptionSubProp optionProp = new ScreenView_OptionSubProp();
        private UC_ScreenSubOption subOption;
        private IScreenProcessing actioner;
        private GuideLine guideLine;
        private ScreenActioner coordinateBoxes;
        private ScreenKeyDataSub_Control keyBox;

        public UC_Screenview(UiContentItemV6 layoutData)
        {
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            InitializeComponent();

            guideLine = new GuideLine(_inkCanvas_Screen);
            coordinateBoxes = new ScreenActioner(_inkCanvas_Screen);
            keyBox = new ScreenKeyDataSub_Control(_inkCanvas_Screen);

            readTimer.Tick += (s, e) => Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(
                new RequestCommunicationItem(this, UiLayoutData.Address, ReqType.READ, UiLayoutData.ByteLength, null, null), UiLayoutData.priorty));
            ContentItem_Refresh(layoutData);
        }

        private void _chkBox_AutoRunning_Checked(object sender, RoutedEventArgs e)
        {
            UiLayoutData.AutoRunning = _chkBox_AutoRunning.IsChecked == true;
            if (_chkBox_AutoRunning.IsChecked == true)
                readTimer.Start();
            else
                readTimer.Stop();
        }

        private IScreenProcessing MakeActioner(DisplayActionType mode)
        {
            switch (mode)
            {
                case DisplayActionType.DotDraw:
                    return new PointDraw(_inkCanvas_Screen, _txtBox_FilePath, optionProp.SizeOfPenTip);
                case DisplayActionType.Drawing:
                    return new LineDraw(_inkCanvas_Screen, _txtBox_FilePath, optionProp.SizeOfPenTip);
                default:
                    return new NothingActioner(_inkCanvas_Screen, _txtBox_FilePath);
            }
        }

        /// <summary>
        /// The drawing mode and guide line chosen on the sub option are kept in the item.
        /// </summary>
        private void SubOption_Changed(object sender, RoutedEventArgs e)
        {
            optionProp.DrawingMode = (DisplayActionType)subOption._cbBox_DrawingModeSelector.SelectedItem;
            optionProp.GuideLines = subOption._chkBox_GuideLine.IsChecked == true;
            optionProp.LayoutData_Update(ref UiLayoutData);
            actioner = MakeActioner(optionProp.DrawingMode);
            if (!optionProp.GuideLines)
                guideLine.RemoveAllItems();
            Evt_ContentItem_ConfigUpdate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fields at DisplayCoordinateParser's indexes; each finger's fields are ByteSizeOfFingerData
        /// further on than the one before.
        /// </summary>
        private MultiTouchReportData ParseReport(byte[] data)
        {
            TouchCoordinateParser parser = UiLayoutData.DisplayCoordinateParser;
            MultiTouchReportData report = new MultiTouchReportData();
            report.isAutoClear = optionProp.AutoClear;
            report.NumberOfTouch = FieldValue(data, parser.ByteOfTouchCount, 0);
            report.keys = FieldValue(data, parser.TouchKeys, 0);
            for (int i = 0; i < report.NumberOfTouch; i++)
            {
                int offset = i * parser.ByteSizeOfFingerData;
                report.listOfCoordinates.Add(new FingerData(FieldValue(data, parser.ByteOfID, offset),
                    (FieldValue(data, parser.HigherByteOfX, offset) << 8) | FieldValue(data, parser.LowerByteOfX, offset),
                    (FieldValue(data, parser.HigherByteOfY, offset) << 8) | FieldValue(data, parser.LowerByteOfY, offset)));
            }
            return report;
        }

        /// <summary>
        /// Bits LowestBit to HighestBit of the byte; 0 for a field at no byte of the report.
        /// </summary>
        private static int FieldValue(byte[] data, FieldInformation field, int offset)
        {
            if (field.Index < 0 || field.Index + offset >= data.Length)
                return 0;
            return (data[field.Index + offset] >> field.LowestBit) & ((1 << (field.HighestBit - field.LowestBit + 1)) - 1);
        }

        private void Draw(MultiTouchReportData report)
        {
            Point resolution = new Point(optionProp.ResolutionX, optionProp.ResolutionY);
            actioner.Action(resolution, report);
            if (optionProp.GuideLines)
                guideLine.Action(resolution, report);
            if (optionProp.Coordinates)
                coordinateBoxes.Action(resolution, report);
            if (optionProp.Keys)
                keyBox.Action(resolution, report);
        }

        private void _btn_Clear_Click(object sender, RoutedEventArgs e)
        {
            actioner.ButtonCanvasClear_Click();
            guideLine.ButtonErase_Click(false);
            coordinateBoxes.ButtonErase_Click(false);
            keyBox.ButtonErase_Click(false);
        }

        private void _btn_Copy_Click(object sender, RoutedEventArgs e)
        {
            actioner.ButtonScreenSave_Click(true);
        }

        private void _btn_Save_Click(object sender, RoutedEventArgs e)
        {
            actioner.ButtonScreenSave_Click(false);
        }

        private void _chkBox_Background_Checked(object sender, RoutedEventArgs e)
        {
            actioner.ButtonBackground_ImageSet_Click(_chkBox_Background.IsChecked == true);
        }

        #region CustomContent Common Interface

        public string DevelopModeTag { get; set; }
        public bool CustomControlLoaded { get; set; }

        public event EventHandler Evt_ContentItem_ConfigUpdate;
        public event EventHandler Evt_ContentItem_CommunicationRequest;
        public event EventHandler Evt_MainComm_AdditionalRequest;

        /// <summary>
        /// Reads go through Evt_ContentItem_CommunicationRequest, so the view keeps no communicator.
        /// </summary>
        public void SetITouchDelegator(ITouch_Communicator d)
        {
        }

        public void SetUiLayoutDelegator(UiContentItemV6 _uiLayout)
        {
            this.UiLayoutData = _uiLayout;
        }

        public UiContentItemV6 GetUiContentItemDelegator()
        {
            return UiLayoutData;
        }

        /// <summary>
        /// Called on the communicator's thread; the report is drawn on the view's dispatcher.
        /// </summary>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            ResultCommCompleteEventArgs result = arg as ResultCommCompleteEventArgs;
            if (result != null && result.isSuccess == Touch_Comm_result.SUCCESS)
            {
                this.Dispatcher.BeginInvoke(new Action(() => Draw(ParseReport(result.Value.ToArray()))));
            }
            return null;
        }

        public void ContentItem_WorkStop()
        {
            this.Dispatcher.BeginInvoke(new Action(() => _chkBox_AutoRunning.IsChecked = false));
        }

        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
            readTimer.Interval = TimeSpan.FromSeconds(UiLayoutData.Update_Interval);
            _chkBox_AutoRunning.IsChecked = UiLayoutData.AutoRunning;

            optionProp.optionProp_Create(UiLayoutData);
            actioner = MakeActioner(optionProp.DrawingMode);
            subOption = new UC_ScreenSubOption(optionProp);
            subOption._cbBox_DrawingModeSelector.ItemsSource = Enum.GetValues(typeof(DisplayActionType));
            subOption._cbBox_DrawingModeSelector.SelectedItem = optionProp.DrawingMode;
            subOption._chkBox_GuideLine.IsChecked = optionProp.GuideLines;
            subOption._cbBox_DrawingModeSelector.SelectionChanged += SubOption_Changed;
            subOption._chkBox_GuideLine.Checked += SubOption_Changed;
            subOption._chkBox_GuideLine.Unchecked += SubOption_Changed;
            _content_SubOption.Content = subOption;
        }

        #endregion
    }
}
