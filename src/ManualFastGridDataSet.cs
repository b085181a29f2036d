/*
 * Holds the data behind the node grid and the settings it is built from. ManualNodeInfo is the
 * editable configuration: size, number format, value range, float handling and colour ranges.
 * ManualNodeDataSet copies it in ManualNodeDataSet_Update and allocates a zero-filled row-major
 * list of Int32 or Double cells. UpdateManualNodeCellData later takes new values, finds the peak
 * values and writes the scaled range into the colour settings so that shading follows the data,
 * while ManualNodeSpecialStyle_DoubleVlaue carries the decimal setting and the factor that turns
 * doubles into integers and ObjectMinMaxValue holds the peaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace Main_App
{
    /// <summary>
    /// Both values are forced to at least 1 on set and on get, so a default instance reports 1 and
    /// 1 rather than 0. FloatCount is passed to FloatingValueToString, and RangeSampling multiplies
    /// a double before it becomes an integer for colouring and range checks.
    /// </summary>
    public class ManualNodeSpecialStyle_DoubleVlaue
    {
        private int _floatCount;
        private double _rangeSampling;

        public int FloatCount
        {
            get
            {
                _floatCount = _floatCount <= 0 ? 1 : _floatCount;
                return _floatCount;
            }
            set
            {
                _floatCount = value <= 0 ? 1 : value;
            }

        }

        public double RangeSampling
        {
            get
            {
                _rangeSampling = _rangeSampling <= 0 ? 1 : _rangeSampling;
                return _rangeSampling;
            }
            set
            {
                _rangeSampling = value <= 0 ? 1 : value;
            }
        }


    }


    /// <summary>
    /// Min and Max are the boxed peak cell values, Int32 or Double to match the cells; VariableMin
    /// and VariableMax are those peaks converted to int and scaled by the margin percentages.
    /// </summary>
    public class ObjectMinMaxValue
    {
        public object Min { get; set; }
        public object Max { get; set; }
        public int VariableMin { get; set; }
        public int VariableMax { get; set; }

    }

    /// <summary>
    /// Defaults to 46 rows by 80 columns of signed decimal HWORD values with a range of 0 to 250,
    /// integer cells and no special format.
    /// </summary>
    [Serializable]
    public class ManualNodeInfo : ICloneable
    {


        public NumberOfBytes Unit { get; set; }
        public NumberBase NumBase { get; set; }
        public Sign DataSign { get; set; }
        public RangeInfoV2 ValueRange { get; set; }

        public Int32 DrvCnt_Row { get; set; }
        public Int32 SensCnt_Column { get; set; }

        public ManualNodeCellNumberType CellNumberType { get; set; }


        public ManualNodeSpecialStyle_DoubleVlaue FloatTypeInfo { get; set; }
        public NodeColorRangeInfoV2s ColorRangeInfoV2s { get; set; }

        public bool UseSpecialFormat { get; set; }
        public Object SpecialStyle { get; set; }


        public ManualNodeInfo()
        {
            this.Unit = NumberOfBytes.HWORD;
            this.NumBase = NumberBase.Decimal;
            this.DataSign = Sign.Signed;
            this.ValueRange = new RangeInfoV2(false, 0, 250);

            this.DrvCnt_Row = 46;
            this.SensCnt_Column = 80;

            this.CellNumberType = ManualNodeCellNumberType.Integer;

            this.FloatTypeInfo = new ManualNodeSpecialStyle_DoubleVlaue();
            this.FloatTypeInfo.FloatCount = 1;
            this.FloatTypeInfo.RangeSampling = 1;

            this.ColorRangeInfoV2s = new NodeColorRangeInfoV2s();
            this.UseSpecialFormat = false;
            this.SpecialStyle = new Object();



        }

        /// <summary>
        /// Copies the value range, float settings and colour ranges into new objects. SpecialStyle
        /// is shared with the original, and the cloned colour-range list reuses the same
        /// ColorRangeOption objects.
        /// </summary>
        public object Clone()
        {
            ManualNodeInfo newItem = new ManualNodeInfo();

            newItem.Unit = this.Unit;
            newItem.NumBase = this.NumBase;

            newItem.DataSign = this.DataSign;
            newItem.ValueRange = (this.ValueRange.Clone() as RangeInfoV2);

            newItem.DrvCnt_Row = this.DrvCnt_Row;
            newItem.SensCnt_Column = this.SensCnt_Column;

            newItem.CellNumberType = this.CellNumberType;

            newItem.FloatTypeInfo = new ManualNodeSpecialStyle_DoubleVlaue();
            newItem.FloatTypeInfo.FloatCount = this.FloatTypeInfo.FloatCount;
            newItem.FloatTypeInfo.RangeSampling = this.FloatTypeInfo.RangeSampling;

            newItem.ColorRangeInfoV2s = (this.ColorRangeInfoV2s.Clone() as NodeColorRangeInfoV2s);

            newItem.UseSpecialFormat = this.UseSpecialFormat;

            newItem.SpecialStyle = this.SpecialStyle;            

            return newItem;
        }

    }

    [Serializable]
    public class ManualNodeDataSet
    {
        private int _column;
        private int _row;
        private UInt16 _nodecellCount;

        /// <summary>
        /// Setting either dimension clamps it to at least 1 and recomputes CellCount from both. The
        /// count is right only once both have been set, which ManualNodeDataSet_Update does column
        /// first, then row.
        /// </summary>
        public int Column
        {
            get
            {
                return this._column;
            }
            set
            {
                this._column = value < 1 ? 1 : value;
                // The product is cut to 16 bits, so 46 × 80 = 3680 fits but 300 × 300 = 90000
                // becomes 24464.
                this._nodecellCount = (ushort)(this._row * this._column);
            }
        }

        public int Row
        {
            get
            {
                return this._row;
            }
            set
            {
                this._row = value < 1 ? 1 : value;
                this._nodecellCount = (ushort)(this._row * this._column);
            }
        }

        /// <summary>
        /// Can also be set directly, clamped to at least 1, but the next change to Column or Row
        /// recomputes it.
        /// </summary>
        public ushort CellCount
        {
            get
            {
                return this._nodecellCount;
            }
            set
            {
                this._nodecellCount = (value >= 1 ? value : (ushort)(1));
            }
        }


        public NumberOfBytes UnitLength { get; set; }
        public RangeInfoV2 CellValueRange { get; set; }
        public Sign CellNumSign { get; set; }
        public NumberBase UnitNumBase { get; set; }

        /// <summary>
        /// Number of cells times the numeric value of the NumberOfBytes unit.
        /// </summary>
        public int RawByteLength { get; set; }



        public ObjectMinMaxValue ObjectPeakValue { get; set; }

        public ManualNodeCellNumberType CellNumberType { get; set; }

        public ManualNodeSpecialStyle_DoubleVlaue FloatTypeInfo { get; set; }

        public NodeColorRangeInfoV2s ColorRangeInfoV2s { get; set; }


        private DataParserClass DataParser = new DataParserClass();


        /// <summary>
        /// Cell values in row-major order, where the index is Column × row + column.
        /// </summary>
        public List<Object> NodeCellViewData = new List<object>();



        public ManualNodeDataSet(ManualNodeInfo item)
        {
            this.ManualNodeDataSet_Update(item);
        }

        /// <summary>
        /// Reinitialises the set from a configuration: dimensions, format and ranges are copied.
        /// Existing cell values and peaks are replaced by CellCount zeros of the configured type,
        /// which is Double for Double cells and Int32 for Integer or any other type.
        /// </summary>
        public void ManualNodeDataSet_Update(ManualNodeInfo item)
        {
            this.Column = item.SensCnt_Column;
            this.Row = item.DrvCnt_Row;
            this.RawByteLength = item.SensCnt_Column * item.DrvCnt_Row * (int)item.Unit;

            this.CellValueRange = (item.ValueRange.Clone() as RangeInfoV2);
            this.CellNumSign = item.DataSign;


            this.UnitNumBase = item.NumBase;
            this.UnitLength = item.Unit;

            this.CellNumberType = item.CellNumberType;

            this.ObjectPeakValue = new ObjectMinMaxValue();

            this.FloatTypeInfo = new ManualNodeSpecialStyle_DoubleVlaue();
            this.FloatTypeInfo.FloatCount = item.FloatTypeInfo.FloatCount;
            this.FloatTypeInfo.RangeSampling = item.FloatTypeInfo.RangeSampling;

            this.ColorRangeInfoV2s = (item.ColorRangeInfoV2s.Clone() as NodeColorRangeInfoV2s);


            switch (this.CellNumberType)
            {
                case ManualNodeCellNumberType.Integer:
                    this.NodeCellViewData = new List<object>(Enumerable.Repeat<object>((Int32)0 , (int)this.CellCount).ToArray());
                    this.ObjectPeakValue.Max = (Int32)0;
                    this.ObjectPeakValue.Min = (Int32)0;
                    break;
                case ManualNodeCellNumberType.Double:
                    this.NodeCellViewData = new List<object>(Enumerable.Repeat<object>((Double)0, (int)this.CellCount).ToArray());
                    this.ObjectPeakValue.Max = (Double)0;
                    this.ObjectPeakValue.Min = (Double)0;
                    break;
                default:
                    this.NodeCellViewData = new List<object>(Enumerable.Repeat<object>((Int32)0, (int)this.CellCount).ToArray());
                    this.ObjectPeakValue.Max = (Int32)0;
                    this.ObjectPeakValue.Min = (Int32)0;
                    break;


            }


                this.ObjectPeakValue.VariableMin = 0;
                this.ObjectPeakValue.VariableMax = 0;
            

        }

        /// <summary>
        /// Replaces all cells with Int32 zeros and keeps the count, even when the cells were
        /// Double; an empty list is left as it is.
        /// </summary>
        public void ZeroSet_ManualNodeCellData()
        {
            if (this.NodeCellViewData.Count > 0)
            {
                this.NodeCellViewData = new List<object>(Enumerable.Repeat<object>((Int32)0, (int)this.NodeCellViewData.Count).ToArray());
                this.ObjectPeakValue.Max = (Int32)0;
                this.ObjectPeakValue.Min = (Int32)0;
                this.ObjectPeakValue.VariableMin = 0;
                this.ObjectPeakValue.VariableMax = 0;
            }
        }

        /// <summary>
        /// Takes a copy of the new list, so later changes to the caller's list are not seen. After
        /// the peak scan, double peaks are scaled by RangeSampling, and each end is multiplied by
        /// its margin percentage unless that is exactly 1.0. Example: peaks of -20 and 200 with
        /// margins 1.5 and 0.9 give -30 and 180. If the scan fails or CellValueRange is null, the
        /// range becomes 0..0.
        /// </summary>
        public void UpdateManualNodeCellData(List<object> newItems)
        {
            int ChkMin = 0;
            int ChkMax = 0;

            this.NodeCellViewData = new List<Object>( newItems);

            if (this.getMinMaxVal())
            {
                if (this.CellValueRange != null)
                {
                    if (this.ObjectPeakValue.Max is Double)
                    {
                        // Double peaks are scaled by RangeSampling and converted through Int64,
                        // the same way GetCell converts cell values.
                        ChkMin = (int)((Int64)((double)this.ObjectPeakValue.Min * this.FloatTypeInfo.RangeSampling));
                        ChkMax = (int)((Int64)((double)this.ObjectPeakValue.Max * this.FloatTypeInfo.RangeSampling));
                    }
                    else
                    {
                        ChkMin = (int)this.ObjectPeakValue.Min;
                        ChkMax = (int)this.ObjectPeakValue.Max;
                    }

                    if (this.CellValueRange.MinMarginPercent != 1.0)
                    {
                        ChkMin = (int)(ChkMin * this.CellValueRange.MinMarginPercent);

                    }

                    if (this.CellValueRange.MaxMarginPercent != 1.0)
                    {
                        ChkMax = (int)(ChkMax * this.CellValueRange.MaxMarginPercent);
                    }
                }

            }
            else
            {
                this.ObjectPeakValue.Max = (Int32)(0);
                this.ObjectPeakValue.Min = (Int32)(0);

            }

            // This is where VariableMinMax colour mode gets its span; GetCell uses it through
            // ColorRangeInfoV2s.Manualnfos.
            this.ColorRangeInfoV2s.Manualnfos.Min = this.ObjectPeakValue.VariableMin = ChkMin;
            this.ColorRangeInfoV2s.Manualnfos.Max = this.ObjectPeakValue.VariableMax = ChkMax;
            


            return;
        }

        /// <summary>
        /// Seeds both peaks with the first value that is not an infinite double, or with the first
        /// value if all are infinite, then scans every cell. Infinities are ignored, and any cell
        /// whose type differs from the seed resets both peaks to Int32 zero and returns false. An
        /// empty list also returns false.
        /// </summary>
        private bool getMinMaxVal()
        {
            if (this.NodeCellViewData.Count <= 0)
            {
                return false;
            }


            object firstVal = this.NodeCellViewData.FirstOrDefault(x => !(x is Double) || !Double.IsInfinity((double)x)) ?? this.NodeCellViewData.ToArray()[0];
            this.ObjectPeakValue.Max = firstVal;
            this.ObjectPeakValue.Min = firstVal;


            foreach (Object item in this.NodeCellViewData)
            {

                if (this.ObjectPeakValue.Max.GetType().Equals(item.GetType()))
                {
                    if (item is Double)
                    {
                        if (!Double.IsInfinity((double)item))
                        {
                            if ((double)this.ObjectPeakValue.Max < (double)item)
                            {
                                this.ObjectPeakValue.Max = item;
                            }

                            if ((double)this.ObjectPeakValue.Min > (double)item)
                            {
                                this.ObjectPeakValue.Min = item;
                            }

                        }
                    }
                    else
                    {
                        if ((int)this.ObjectPeakValue.Max < (int)item)
                        {
                            this.ObjectPeakValue.Max = item;
                        }

                        if ((int)this.ObjectPeakValue.Min > (int)item)
                        {
                            this.ObjectPeakValue.Min = item;
                        }

                        


                    }
                }
                else
                {
                    this.ObjectPeakValue.Min = (Int32)(0);
                    this.ObjectPeakValue.Max = (Int32)(0);                    
                    return false;
                }
            }


            return true;

        }

        private void TestObjectALU()
        {
            int IntegerMaxVal = 0;
            int IntegerMinVal = 0;
            int dobleMaxVal = 0;
            int doubleMinVal = 0;
            object combineMaxTest1 = null;

            int dobleInfinitCnt = 0;



            List<int> firebox_IntegerValueArray = new List<int>();
            firebox_IntegerValueArray.Clear();

            List<double> firebox_Double_ValueArray = new List<double>();
            firebox_Double_ValueArray.Clear();

            List<Object> retObject = new List<object>();
            retObject.Clear();
            


            foreach (Object i in NodeCellViewData)
            {
                if (i is Int32)
                {
                    firebox_IntegerValueArray.Add((Int32)i);
                }
            }

            foreach (Object i in NodeCellViewData)
            {
                if (i is Double)
                {
                    firebox_Double_ValueArray.Add((Double)i);
                }
            }


            if (firebox_IntegerValueArray.Count > 0)
            {
                IntegerMaxVal = firebox_IntegerValueArray.Max();
                IntegerMinVal = firebox_IntegerValueArray.Min();
            }

            if (firebox_Double_ValueArray.Count > 0)
            {
                dobleMaxVal = (int)firebox_Double_ValueArray.Max();
                doubleMinVal = (int)firebox_Double_ValueArray.Min();
            }

            if (NodeCellViewData.Count > 0)
            {
                combineMaxTest1 = NodeCellViewData.Max();
                NodeCellViewData.Min();
            }


            if (combineMaxTest1 is Double && combineMaxTest1 is Double)
            {
                foreach (Double item in new List<Object>(NodeCellViewData))
                {
                    if (Double.IsInfinity(item))
                    {
                        dobleInfinitCnt += 1;
                    }
                }
            }



        }

        /// <summary>
        /// Maps (column, row) to the row-major index; with 80 columns, column 5 of row 2 is index
        /// 165. An index at or beyond the list size is logged to the console and answered with a
        /// boxed -1 instead of throwing.
        /// </summary>
        public object get_ManualNodeCellData(int idx_Col, int idx_Row)
        {
            int strtIdx = this.Column * idx_Row + idx_Col;

            if (this.NodeCellViewData.Count <= strtIdx)
            {
                Console.WriteLine("-----------------------------------");
                Console.WriteLine("ManualNodeData View Index Over !! -> MaxIndex : [" + (NodeCellViewData.Count - 1).ToString() + "], Selected Index : [" + strtIdx.ToString() + "]");
                Console.WriteLine("-----------------------------------");
                return -1;
            }


            return NodeCellViewData[strtIdx];
        }


    }




}
