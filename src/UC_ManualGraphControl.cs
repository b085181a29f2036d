/*
 * Draws incoming raw byte frames on a Visifire chart in one of two modes. GraphPropertiesUpload
 * must run first. It sets the axes, labels, chart kind, 3D view, mode and per-series point limit,
 * and then marks the properties as set. GraphCtrl_DataUpload then works on the UI thread: it
 * splits the bytes into integers and builds a name-to-value map from them. In series mode it
 * rewrites the points of one series, and in time mode it appends one point per name to a rolling
 * series for that name. DataSeriesSet keeps the chart's series by key so later frames reuse them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Visifire.Charts;

namespace Main_App
{ 
    public partial class UC_ManualGraphControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Series on the chart by key, kept in step with _chart_GraphView.Series. The key is the
        /// Description in series mode and each item name in time mode.
        /// </summary>
        Dictionary<string,DataSeries> DataSeriesSet = new Dictionary<string, DataSeries>();
        /// <summary>
        /// Names present in the latest time-mode frame. It is rebuilt on each call and used to drop
        /// series whose name no longer arrives.
        /// </summary>
        Dictionary<string, DataSeries> CurrentSeriesSet = new Dictionary<string, DataSeries>();
        /// <summary>
        /// Maximum number of points per series in time mode, copied from NumberOfData.
        /// </summary>
        double numberOfPointForTimePriorty = 0;
        /// <summary>
        /// Label setting remembered so that series created by later frames get the same
        /// LabelEnabled as the existing ones.
        /// </summary>
        bool LastLabel = false;

        public ManualGraphProperties InnerGrapProp = new ManualGraphProperties();
        private GraphPrioty InnerGraphPrioty;
        DataParserClass DataParser = new DataParserClass();

        public UC_ManualGraphControl()
        {
            InitializeComponent();
            InnerGrapProp = new ManualGraphProperties();

            _chart_GraphView.Titles.Clear();

            // The legend lists the time-mode series by the LegendText given to each of them.
            Legend newLegend = new Legend();
            _chart_GraphView.Legends.Add(newLegend);

        }
        
        public void GraphCtrl_ClearItems()
        {
            _chart_GraphView.Series.Clear();
            DataSeriesSet.Clear();
            // Replaces the properties object, so until GraphPropertiesUpload runs again,
            // GraphCtrl_DataUpload reads its gate flag from this fresh object.
            InnerGrapProp = new ManualGraphProperties();
        }
        #region Graph 속성 부여 함수 : GraphPropertiesUpload
        public void GraphPropertiesUpload(ManualGraphProperties prop)
        {
            if (prop.IsAuto)
            {
                // Auto mode swaps both axis collections for single default axes and lets the chart
                // pick the ranges. Manual mode below replaces only the Y axes and leaves the X
                // axes as they are.
                _chart_GraphView.AxesY.Clear();
                _chart_GraphView.AxesY.Add(new Axis());

                _chart_GraphView.AxesX.Clear();
                _chart_GraphView.AxesX.Add(new Axis());
            }
            else
            {
                // Manual mode replaces the Y axes with a single axis for the given range.
                _chart_GraphView.AxesY.Clear();
                this.applyYaxisToManual(prop.Minimum, prop.Maximum);
            }
            numberOfPointForTimePriorty = prop.NumberOfData;

            #region Label 글 글 씨
            // Applies to the series that exist now; LastLabel carries the setting to series
            // created later.
            if (prop.isShowLabel)
            {
                foreach (var item in DataSeriesSet)
                {
                    item.Value.LabelEnabled = true;
                }
                LastLabel = true;
            }
            else
            {
                foreach (var item in DataSeriesSet)
                {
                    item.Value.LabelEnabled = false;
                }
                LastLabel = false;
            }
            #endregion

            #region Graph Type 바차트 꺾은선 차트
            foreach (var item in DataSeriesSet)
            {
                item.Value.RenderAs = prop.KindOfChart;
            }
            #endregion
            

            #region 그래프 표시 우선순위 [ SERIES, TIME ]
            InnerGraphPrioty = prop.GraphType;
            #endregion
            
            #region 3D 그래프 표시 여부
            _chart_GraphView.View3D = prop.isView3D;
            #endregion
            
            InnerGrapProp = prop;
            // Set last; GraphCtrl_DataUpload ignores every frame until this flag is true.
            InnerGrapProp.PROPERTIES_SET_SUCCESS = true;
        }
        #endregion
        #region Graph Data 그래프 표시 Data 쌓는 것 : GraphCtrl_DataUpload
        public void GraphCtrl_DataUpload(List<byte> rawStream)
        {
            // These checks run on the caller's thread before dispatching, and a frame that fails
            // one is dropped without notice.
            if (!InnerGrapProp.PROPERTIES_SET_SUCCESS)
                return;

            if (InnerGrapProp.UnitCount <= 0)
                return;
            if (InnerGrapProp.ByteLength <= 0)
                return;
            //여기서 넘어오는 list는 unitlen으로 나뉘지지 않은 바이트 어레이입니다.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
            () =>
            {
                // Runs through Dispatcher.Invoke, so it executes synchronously on the UI thread
                // where chart objects may be touched. The caller waits until drawing finishes.
                try
                {
                    // Splits the unsplit byte list into integers of UnitOfLength bytes each.
                    List<int> intData = DataParser.ParsingByteToUnit(rawStream, InnerGrapProp.UnitOfLength);
                    int index = 0;
                    DataSeries tmpDataSeies;
                    int num = 0;
                    string NameString = "";
                    double value = 0;
                    // Name-to-value map for this frame; a name that repeats keeps the last value
                    // read.
                    Dictionary<string, double> tmpDict = new Dictionary<string, double>();
                    tmpDict = new Dictionary<string, double>();
                    //기존에 있던 딕셔너리 지우
                    tmpDict.Clear();
                    num = 0;

                    foreach (var TmpInt in intData)
                    {
                        num++;
                        // Non-zigzag: every integer is a value named by its 1-based position,
                        // giving "[1]", "[2]" and so on.
                        if (!InnerGrapProp.IsZigZag)//지그재그 형태가 아닐때
                        {
                            NameString = string.Format("[{0}]", num);
                            value = Double.Parse(DataParser.ValueToString(TmpInt, NumberBase.Decimal, InnerGrapProp.sign, InnerGrapProp.UnitOfLength));
                        }
                        //num - 1 이 홀수이면 값, 그래프 키값은 짝수 인덱스 ( 0부터 시작 )
                        else if ((num - 1) % 2 != 0)
                        {
                            // Zigzag: the integers alternate key, value, starting with a key. A
                            // value at an even 1-based position pairs with the name built from the
                            // key just before it.
                            value = Double.Parse(DataParser.ValueToString(TmpInt, NumberBase.Decimal, InnerGrapProp.sign, InnerGrapProp.UnitOfLength));
                        }
                        else//지그재그 일 때 키값
                        {
                            // A key entry builds prefix + decimal value + suffix and skips the
                            // map, so only the value that follows is stored. Example: integers 10,
                            // 200, 11, 300 with prefix "P" and no suffix give "P10"=200 and
                            // "P11"=300.
                            NameString = "";
                            if (!string.IsNullOrEmpty(InnerGrapProp.ZigzagAxisName_Prefix))
                                NameString += InnerGrapProp.ZigzagAxisName_Prefix;
                            NameString += DataParser.ValueToString(TmpInt, NumberBase.Decimal, InnerGrapProp.sign, InnerGrapProp.UnitOfLength);
                            if (string.IsNullOrEmpty(InnerGrapProp.ZigzagAxisName_Suffix))
                                continue;
                            NameString += InnerGrapProp.ZigzagAxisName_Suffix;
                            continue;
                        }
                        if (!tmpDict.ContainsKey(NameString)) tmpDict.Add(NameString, value);
                        else tmpDict[NameString] = value;
                    }

                    switch (InnerGraphPrioty)
                    {
                        case GraphPrioty.SERIES_GRAPH:
                            // Series mode keeps a single series under Description; a new
                            // Description clears all other series from the set and the chart
                            // first.
                            if (!DataSeriesSet.TryGetValue(InnerGrapProp.Description, out tmpDataSeies))
                            {
                                tmpDataSeies = new DataSeries();
                                DataSeriesSet.Clear();
                                DataSeriesSet.Add(InnerGrapProp.Description, tmpDataSeies);

                                tmpDataSeies.LabelEnabled = LastLabel;
                                tmpDataSeies.RenderAs = InnerGrapProp.KindOfChart;

                                _chart_GraphView.Series.Clear();
                                _chart_GraphView.Series.Add(tmpDataSeies);
                            }

                            // Points are reused by index, so values update in place. Example: with
                            // 5 old points and 3 names, points 0-2 are rewritten, then the loop
                            // below removes points 4 and 3.
                            foreach (var Data in tmpDict)
                            {
                                if (index >= tmpDataSeies.DataPoints.Count)
                                {
                                    DataPoint tmpDataPoint = new DataPoint();

                                    tmpDataPoint.AxisXLabel = Data.Key;
                                    tmpDataPoint.YValue = Data.Value;

                                    tmpDataSeies.DataPoints.Add(tmpDataPoint);
                                }
                                else
                                {
                                    tmpDataSeies.DataPoints[index].AxisXLabel = Data.Key;
                                    tmpDataSeies.DataPoints[index].YValue = Data.Value;
                                }
                                index++;
                            }
                            // Removing from the end keeps the lower indexes valid while the loop
                            // runs.
                            for (int i = tmpDataSeies.DataPoints.Count - 1; i >= index; i--)
                            {
                                tmpDataSeies.DataPoints.RemoveAt(i);
                            }
                            break;

                        // Time mode: each name gets its own series with legend text and gains one
                        // point per frame.
                        case GraphPrioty.TIME_GRAPH:
                            CurrentSeriesSet.Clear();
                            DataSeries tmpSeriesTime;
                            foreach (var Data in tmpDict)
                            {
                                if (!DataSeriesSet.TryGetValue(Data.Key, out tmpDataSeies))
                                {
                                    tmpDataSeies = new DataSeries();
                                    DataSeriesSet.Add(Data.Key, tmpDataSeies);

                                    tmpDataSeies.LegendText = Data.Key;
                                    _chart_GraphView.Series.Add(tmpDataSeies);
                                     
                                    tmpDataSeies.LabelEnabled = LastLabel;
                                    tmpDataSeies.RenderAs = InnerGrapProp.KindOfChart;
                                }
                                CurrentSeriesSet.Add(Data.Key, tmpDataSeies);

                                DataPoint tmpDataPoint = new DataPoint();
                                tmpDataPoint.YValue = Data.Value;

                                int cnt = tmpDataSeies.DataPoints.Count;

                                // Trims the series so there is room for one new point. With limit
                                // 5 and cnt 5, i runs 0..0, one oldest point is dropped, 4 remain,
                                // and the add makes 5. With cnt 7, i runs 0..2, three points are
                                // dropped and the series again ends at 5.
                                if (cnt >= numberOfPointForTimePriorty)
                                {
                                    for (int i = 0; i <= (cnt - numberOfPointForTimePriorty); i++)
                                    {
                                        try
                                        {

                                            // Each pass rebuilds the series from its second point
                                            // onward, using new DataPoint objects that copy only
                                            // YValue.
                                            DataPoint[] tmpDataPoints1 = tmpDataSeies.DataPoints.ToArray();
                                            DataPoint[] tmpDataPoints = new DataPoint[tmpDataSeies.DataPoints.Count - 1];

                                            for (int j = 0; j < tmpDataPoints.Length; j++)
                                            {
                                                tmpDataPoints[j] = new DataPoint();
                                                tmpDataPoints[j].YValue = tmpDataPoints1[j + 1].YValue;
                                            }

                                            tmpDataSeies.DataPoints.Clear();

                                            for (int j = 0; j < tmpDataPoints.Length; j++)
                                            {
                                                tmpDataSeies.DataPoints.Add(tmpDataPoints[j]);
                                            }
                                            Console.WriteLine("");
                                        }
                                        catch (Exception err)
                                        {
                                            Console.WriteLine(err.Message);
                                        }
                                    }
                                }

                                tmpDataSeies.DataPoints.Add(tmpDataPoint);
                            }

                            // Iterates over a copy because removing from DataSeriesSet while
                            // enumerating it would throw. Series whose name was absent from this
                            // frame leave the chart.
                            foreach (var Data in new Dictionary<string, DataSeries>(DataSeriesSet))
                            {
                                if (!CurrentSeriesSet.TryGetValue(Data.Key, out tmpSeriesTime))
                                {
                                    DataSeriesSet.Remove(Data.Key);
                                    _chart_GraphView.Series.Remove(Data.Value);
                                }
                            }
                            break;
                    }
                }
                catch (Exception)
                {
                    
                }
            }));
        }
        #endregion
        #region y축 가변형식으로 만드는 방법
        /// <summary>
        /// Fixes the Y axis to the given range with ten steps; for example, min 0 and max 100 give
        /// an interval of 10. Math.Abs keeps the interval positive when min is above max.
        /// </summary>
        private void applyYaxisToManual(double min, double max)
        {
            Axis tmpAxis = new Axis();
            
            tmpAxis.AxisMinimum = min;
            tmpAxis.AxisMaximum = max;
            tmpAxis.Interval = Math.Abs(max - min) / 10;
            _chart_GraphView.AxesY.Add(tmpAxis);
        }
        #endregion
    }
}
