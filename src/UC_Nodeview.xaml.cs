using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Main_App
{
    /// <summary>
    /// NODE view: a Node_Row x Node_Column grid of the values at Address, read in the chunks
    /// NodeDataSet plans on every tick of Update_Interval seconds. The cells selected open a line
    /// graph that follows them while it is open.
    /// </summary>
    public partial class UC_Nodeview : UserControl, ICustomContent_Control
    {
        private UiContentItemV6 UiLayoutData;
        private DispatcherTimer readTimer = new DispatcherTimer();
        private DataParserClass DataParser = new DataParserClass();

        private NodeDataSet nodeData;
        private ListBoxItem[] nodeCells;
        private LineGraphWindow lineGraph = null;

        public UC_Nodeview(UiContentItemV6 layoutData)
        {
            this.Loaded += (s, e) => this.CustomControlLoaded = true;
            InitializeComponent();

            readTimer.Tick += (s, e) =>
            {
                foreach (KeyValuePair<UInt32, int> readSet in nodeData.ReadSetItems)
                {
                    Evt_ContentItem_CommunicationRequest?.Invoke(this, new RequestCommunicationEventArgs(
                        new RequestCommunicationItem(this, readSet.Key, ReqType.READ, readSet.Value, null, null), UiLayoutData.priorty));
                }
            };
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

        private void ShowNodes()
        {
            for (int i = 0; i < nodeCells.Length; i++)
            {
                nodeCells[i].Content = DataParser.ValueToString(nodeData.viewNodeData[i], nodeData.Node_numberBase, nodeData.Node_sign, nodeData.UnitOfLength);
            }
        }

        /// <summary>
        /// The cells of the selected range, row by row, as the line graph lays out its lines.
        /// </summary>
        private List<manualSelectedCellData> GetSelectedCellData(manualNodeSelectCell_info cells)
        {
            List<manualSelectedCellData> data = new List<manualSelectedCellData>();
            for (int row = cells.Start_Row; row <= cells.End_Row; row++)
            {
                for (int col = cells.Start_Col; col <= cells.End_Col; col++)
                {
                    data.Add(new manualSelectedCellData(row, col, nodeData.get_NodeCellData(col, row)));
                }
            }
            return data;
        }

        /// <summary>
        /// The range from the smallest to the largest selected row and column.
        /// </summary>
        private void _btn_LineGraph_Click(object sender, RoutedEventArgs e)
        {
            if (lineGraph != null || _listBox_Nodes.SelectedItems.Count == 0)
                return;

            List<int> selected = _listBox_Nodes.SelectedItems.Cast<ListBoxItem>().Select(c => Array.IndexOf(nodeCells, c)).ToList();
            manualNodeSelectCell_info cells = new manualNodeSelectCell_info();
            cells.NodeSelectCell_info_update_randomCell(new RandomCell_info()
            {
                row_small = selected.Min(i => i / nodeData.Column),
                row_large = selected.Max(i => i / nodeData.Column),
                col_small = selected.Min(i => i % nodeData.Column),
                col_large = selected.Max(i => i % nodeData.Column),
            });

            lineGraph = new LineGraphWindow(cells);
            lineGraph._lineGraphClosing_Sender += (s, args) => lineGraph = null;
            lineGraph.Show();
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
        /// Called on the communicator's thread with one chunk; the line graph gets a point once the
        /// last chunk of a read is in.
        /// </summary>
        public UiContentItemV6 SetResultOfCommunication(EventArgs arg, object extendedInfo = null)
        {
            ResultCommCompleteEventArgs result = arg as ResultCommCompleteEventArgs;
            if (result != null && result.isSuccess == Touch_Comm_result.SUCCESS)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    nodeData.PushNodeViewData(result.requestedItem.address, result.Value);
                    ShowNodes();
                    if (lineGraph != null && result.requestedItem.address == nodeData.ReadSetItems.Keys.Last())
                    {
                        lineGraph.set_GraphData(GetSelectedCellData(lineGraph.NodeCell_info));
                    }
                }));
            }
            return null;
        }

        public void ContentItem_WorkStop()
        {
            this.Dispatcher.BeginInvoke(new Action(() => { _chkBox_AutoRunning.IsChecked = false; lineGraph?.Close(); }));
        }

        /// <summary>
        /// A new layout rebuilds the grid, so an open line graph is closed.
        /// </summary>
        public void ContentItem_Refresh(UiContentItemV6 NewLayoutReg, bool reinit = false)
        {
            this.SetUiLayoutDelegator(NewLayoutReg);
            this.DataContext = UiLayoutData;
            readTimer.Interval = TimeSpan.FromSeconds(UiLayoutData.Update_Interval);
            _chkBox_AutoRunning.IsChecked = UiLayoutData.AutoRunning;

            lineGraph?.Close();
            nodeData = new NodeDataSet(UiLayoutData);
            nodeCells = new ListBoxItem[nodeData.Row * nodeData.Column];
            for (int i = 0; i < nodeCells.Length; i++)
            {
                nodeCells[i] = new ListBoxItem();
            }
            _listBox_Nodes.ItemsSource = nodeCells;
            ShowNodes();
        }

        #endregion
    }
}
