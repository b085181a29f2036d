using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Main_App
{
    /// <summary>
    /// Interaction logic for LineGraphWindow.xaml
    /// </summary>
    public partial class LineGraphWindow : Window, INotifyPropertyChanged
    {
        public event _lineGraph_Closing_Handler _lineGraphClosing_Sender;

        /// <summary>
        /// These header values do not raise PropertyChanged, so later assignments do not update the
        /// text shown above the plot.
        /// </summary>
        public string rowStart { get; set; }     // The attribute has the type as 'string' and the name as 'rowStart'

        public string rowEnd { get; set; }       // The attribute has the type as 'string' and the name as 'rowEnd'

        public string colStart { get; set; }     // The attribute has the type as 'string' and the name as 'colStart'

        public string colEnd { get; set; }       // The attribute has the type as 'string' and the name as 'colEnd'
        public string cell_Count { get; set; }       // The attribute has the type as 'string' and the name as 'cell_Count'
        public string by_Col { get; set; }       // The attribute has the type as 'string' and the name as 'by_Col'
        public string by_Row { get; set; }       // The attribute has the type as 'string' and the name as 'by_Row'

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private string _graphData;  // Private backing field of 'GraphData'.

        public string GraphData     // The attribute has the type as 'string' and the name as 'GraphData'
        {
            get => _graphData;      // The get method returns the value of the private backing field '_graphData'
            set                     // The set method allows you to change the value of the private backing field '_graphData'
            {
                // The change to the value should only occur if the new value is different to the existing value in the private backing field.
                if (value != _graphData)
                {
                    _graphData = value;     // set the value of the private backing field to the new value.

                    OnPropertyChanged();        // CallerMemberName supplies the name of the attribute.
                }

            }
        }


        private manualNodeSelectCell_info _nodeCell_info;

        public manualNodeSelectCell_info NodeCell_info
        {
            get => _nodeCell_info;
            set
            {
                if (value != _nodeCell_info)
                {
                    _nodeCell_info = value;
                    OnPropertyChanged();
                }
            }
        }

        private DataParserClass DataParser = new DataParserClass();

        private manualSelectedCellData[] InputDataSet;
        private LineGraphCollection[] Data_Collection;

        public LineGraphWindow(manualNodeSelectCell_info node_Pos)
        {
            InitializeComponent();     // initialize the UI of the Window
            this.DataContext = this;    // the data for the window is set on itself

            NodeCell_info = node_Pos;
            rowStart = NodeCell_info.Start_Row.ToString();
            rowEnd = NodeCell_info.End_Row.ToString();
            colStart = NodeCell_info.Start_Col.ToString();
            colEnd = NodeCell_info.End_Col.ToString();
            cell_Count = NodeCell_info.Cell_Count.ToString();
            by_Col = NodeCell_info.By_Col.ToString();
            by_Row = NodeCell_info.By_Row.ToString();
            GraphData = "N/A";


            // InputDataSet must be built before set_DataCollection, which reads each entry's row
            // and column to label its line.
            InputDataSet = init_inputDataSet(NodeCell_info);
            set_DataCollection(NodeCell_info.Cell_Count);

            for (int i = 0;i < Data_Collection.Length ; i++)
            {
                var ds = new EnumerableDataSource<ChartPoint>(Data_Collection[i].Data);
                // X is the time of day converted by the time-span axis, so points line up with its
                // tick labels.
                ds.SetXMapping(x => dateAxis.ConvertToDouble(x.Date));
                ds.SetYMapping(y => y.Value);
                plotter.AddLineGraph(ds, Data_Collection[i].ColorCode, 2, Data_Collection[i].Name);
            }

            plotter.Legend.Visibility = Visibility.Visible;
            plotter.Legend.HorizontalAlignment = HorizontalAlignment.Left;
            plotter.Legend.VerticalAlignment = VerticalAlignment.Center;
            plotter.Legend.Margin = new Thickness(10, 10, 10, 10);
            SetVerticalAxis();
        }

        private manualSelectedCellData[] init_inputDataSet(manualNodeSelectCell_info curr_info)
        {
            // Sized by Cell_Count, so the row and column ranges must hold exactly Cell_Count
            // cells. Rows 1..2 and columns 3..5 give 6 entries, filled row by row:
            // (1,3),(1,4),(1,5),(2,3),(2,4),(2,5).
            manualSelectedCellData[] init_collection = new manualSelectedCellData[curr_info.Cell_Count];
            int idx = 0;
            for (int r_idx = curr_info.Start_Row; r_idx <= curr_info.End_Row; r_idx++)
            {
                for (int c_idx = curr_info.Start_Col; c_idx <= curr_info.End_Col; c_idx++)
                {
                    init_collection[idx] = new manualSelectedCellData(r_idx, c_idx, 0);
                    idx++;
                }
            }

            return init_collection;
        }

        private void set_DataCollection(int channel_num)
        {
            // Entry i here and entry i in InputDataSet describe the same cell, so each line keeps
            // the "(row,col)" label of its slot.
            Data_Collection = new LineGraphCollection[channel_num];
            Color[] randomColors = RandomColorUtility.get_RandomColor_Array(channel_num);
            for (int i = 0; i < channel_num; i++)
            {
                string nameStr = "(";
                nameStr += InputDataSet[i].Row_idx.ToString();
                nameStr += ",";
                nameStr += InputDataSet[i].Col_idx.ToString();
                nameStr += ")";

                Data_Collection[i] = new LineGraphCollection(nameStr, randomColors[i]);
                Data_Collection[i].IsEnabled = true;
            }

        }

        public void clear_DataCollection()
        {
            for (int i = 0; i < Data_Collection.Length; i++)
            {
                Data_Collection[i].Data.Clear();
            }

            // Refits the view to the now-empty lines so the old range is dropped.
            plotter.FitToView();
            SetVerticalAxis();
        }

        public void SetVerticalAxis()
        {
            var verRestriction = new ViewportAxesRangeRestriction();
            verRestriction.YRange = new DisplayRange(-1000, 1000);
            plotter.Viewport.Restrictions.Add(verRestriction);
            plotter.Viewport.Restrictions.Clear();
        }

        public void set_GraphData(List<manualSelectedCellData> inputData)
        {
            // The incoming list must keep the order built in init_inputDataSet and hold no more
            // than Data_Collection.Length items, since values are matched to lines by index.
            InputDataSet = inputData.ToArray();
            // Taken once, so every cell added in one call shares the same X position on the plot.
            DateTime TimeNow = DateTime.Now;

            // The collections feed the plotter, so points are appended on the UI thread. Invoke
            // waits until that append has run.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
                for (int i = 0; i < InputDataSet.Count(); i++)
                {
                    Data_Collection[i].Data.Add(new ChartPoint(InputDataSet[i].Node_data, TimeNow.TimeOfDay));
                }
            }));
        }

        /// <summary>
        /// When the Window is closed, notify Parent that this window need to be terminated
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The owner receives the same CancelEventArgs, so setting Cancel there keeps the
            // window open.
            _lineGraphClosing_Sender(NodeCell_info, e);
        }
    }
}
