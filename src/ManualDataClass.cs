/*
 * Supplies the FastGrid control with cells built from a ManualNodeDataSet: each cell's text is
 * formatted from the stored value and its background is shaded by the set's colour-range settings.
 * GetCell first converts the value to an integer reference and stores it in the shared
 * NodeColorRangeInfoV2s through UpdateRefValue. CellColorProcess then reads that reference back to
 * pick a colour, and getCellColor builds the colour by lowering the channels that RgbDecMap flags.
 * GetCell also tracks the longest cell text up to five characters and raises
 * CellFontInfomationSender when that limit changes, while edited cell text is kept in a dictionary
 * and ClipBoardCopy copies a rectangular block of values as comma-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ManualFastGrid;
using System.Windows.Markup;
using System.Windows.Controls;

namespace Main_App
{
    public class ManualFastGridModel : FastGridModelBase
    {
        /// <summary>
        /// Source of cell values, counts and formatting; it is replaced through
        /// set_NodeData_Update, and the grid reads the new set on its next requests.
        /// </summary>
        private ManualNodeDataSet innerNodeDataSet = null;


        /// <summary>
        /// Text length, capped at 5, that GetCell last applied. It starts from
        /// FontSizeVerifyMethod.NODE_CELL_FONT_DEFAULT_LENGTH and GetCell only raises it, except
        /// that a starting value above 5 is cut to 5.
        /// </summary>
        public int InnerFontMaxLength { get; set; }

        /// <summary>
        /// Raised from GetCell with a NodeCellFontInformation as the event args whenever the
        /// applied maximum length changes.
        /// </summary>
        public event EventHandler CellFontInfomationSender;

        /// <summary>
        /// Text set through SetCellText, keyed by (row, column); these entries are separate from
        /// the values held in the data set.
        /// </summary>
        private Dictionary<Tuple<int, int>, string> _editedCells = new Dictionary<Tuple<int, int>, string>();
        private DataParserClass DataParser = new DataParserClass();

        public ManualFastGridModel(ManualNodeDataSet creatorData)
        {
            innerNodeDataSet = creatorData;
            InnerFontMaxLength = FontSizeVerifyMethod.NODE_CELL_FONT_DEFAULT_LENGTH;
        }


        public void set_NodeData_Update(ManualNodeDataSet d)
        {
            innerNodeDataSet = d;
        }

        public void clear_NodeCellData()
        {
            _editedCells = new Dictionary<Tuple<int, int>, string>();
        }

        private static string[] _columnBasicNames = { "", "Value:", "Long column value:" };

        public override int ColumnCount
        {
            get { return innerNodeDataSet.Column; }
        }

        public override int RowCount
        {
            get { return innerNodeDataSet.Row; }
        }

        public override string GetColumnHeaderText(int column)
        {
            return column.ToString();
        }

        public override string GetRowHeaderText(int row)
        {
            return row.ToString();
        }

        /// <summary>
        /// Starts from white and subtracts dec_num from every channel RgbDecMap marks. With
        /// ColorPicker.Red and dec_num 255, green and blue drop to 0 and the result is pure red;
        /// dec_num 0 always gives white.
        /// </summary>
        private Color getCellColor(ColorPicker color_Select, Byte dec_num)
        {
            Color ReturnColor = Colors.White;
            Byte R = 0;
            Byte G = 0;
            Byte B = 0;

            RgbDecMap rgbMap = new RgbDecMap(color_Select);


            if (rgbMap.DEC_RED)
            {
                R = dec_num;
            }
            if (rgbMap.DEC_GREEN)
            {
                G = dec_num;
            }
            if (rgbMap.DEC_BLUE)
            {
                B = dec_num;
            }


            return Color.FromRgb((Byte)(255 - R), (Byte)(255 - G), (Byte)(255 - B));
        }

        /// <summary>
        /// Chooses the picker and the min/max span used to shade the current ReferenceValue. In
        /// VariableMinMax mode, which is also the fallback, the span is the Manualnfos range and
        /// the picker depends on the sign: the _P picker for zero and above, the _N picker below
        /// zero.
        /// </summary>
        private Color CellColorProcess(NodeColorRangeInfoV2s CellColorProp)
        {
            Color ReturnColor = Colors.White;
            ColorPicker currSel = ColorPicker.Black;

            int targetMax = 0;
            int targetMin = 0;           

            switch (CellColorProp.Type)
            {
                case ColorRangeType.VariableMinMax:
                default:
                    targetMin = CellColorProp.Manualnfos.Min;
                    targetMax = CellColorProp.Manualnfos.Max;
                    currSel = (CellColorProp.ReferenceValue >= 0) ? CellColorProp.Manualnfos.VariableMinMaxColor_P : CellColorProp.Manualnfos.VariableMinMaxColor_N;
                    break;
                case ColorRangeType.RangeSelector:
                    bool rangeMatched = false;
                    // Ranges are tested in list order on a copy of the list, and the first one
                    // whose inclusive Min..Max holds the reference wins. A single-colour match
                    // returns its colour directly, while a dimm match still shades over the
                    // Manualnfos span.
                    foreach(ColorRangeOption item in new List<ColorRangeOption>(CellColorProp.RangeInfoV2s))
                    {
                        if(CellColorProp.ReferenceValue >= item.Min && CellColorProp.ReferenceValue <= item.Max)
                        {
                            targetMin = CellColorProp.Manualnfos.Min;
                            targetMax = CellColorProp.Manualnfos.Max;
                            rangeMatched = true;

                            switch (item.ColorType)
                            {
                                case ColorSelType.ColorSingle:
                                    return item.SingleColorSel;
                                case ColorSelType.ColorDimm:
                                default:
                                    currSel = item.DimmColorSel;
                                    break;
                            }
                            break;
                        }
                        else
                        {
                            // A single-colour range that does not match is skipped and the
                            // search goes on with the next range.
                            if(item.ColorType == ColorSelType.ColorSingle)
                            {
                                continue;
                            }
                        }
                    }
                    // When no range matches, the cell stays white.
                    if (!rangeMatched)
                    {
                        return Colors.White;
                    }
                    break;
            }


            float ref_Width = 0f;
            float ref_Size = 0f;

            Byte ref_color_dec = 0;

            // Spreads 255 shade steps over the span; an empty span uses 255 per unit, so any value
            // above the minimum saturates.
            if ((targetMax - targetMin) != 0)
            {
                ref_Width = (255f / (targetMax - targetMin));
            }
            else
            {
                ref_Width = 255;
            }

            // The magnitude of the reference is used, so negative values shade like positive ones.
            // Example: a span of 0..100 gives 2.55 per unit, and a reference of -50 becomes 50 ×
            // 2.55 = 127.5, truncated to 127, then clamped into 0..255.
            ref_Size = (int)((Math.Abs(CellColorProp.ReferenceValue) - targetMin) * ref_Width);

            if (ref_Size < 0)
            {
                ref_color_dec = 0;
            }
            else if(ref_Size > 255)
            {
                ref_color_dec = 255;
            }
            else
            {
                ref_color_dec = (Byte)ref_Size;
            }
            

            return getCellColor(currSel, ref_color_dec);

        }

        /// <summary>
        /// Called for each cell the grid shows; the grid's (row, column) is passed to
        /// get_ManualNodeCellData in (column, row) order.
        /// </summary>
        public override IFastGridCell GetCell(IFastGridView view, int row, int column)
        {
            FastGridCellImpl retCell = new FastGridCellImpl();
            Color cellColorValue = Colors.White;
            int val_Int = 0;

            object objectVal =  innerNodeDataSet.get_ManualNodeCellData(column, row);
            string cellString = "";

            if(objectVal is double)
            {
                cellString = DataParser.FloatingValueToString((double)objectVal , innerNodeDataSet.FloatTypeInfo.FloatCount);
                // Double cells are scaled by RangeSampling and converted through Int64 before
                // colouring, so the colour uses integer units while the text keeps the decimals.
                val_Int = (int)((Int64)((double)objectVal * innerNodeDataSet.FloatTypeInfo.RangeSampling));
            }
            else
            {
                // Non-double values are cast to int, which includes the boxed -1 returned for an
                // index outside the data.
                cellString = DataParser.ValueToString((int)objectVal, innerNodeDataSet.UnitNumBase, innerNodeDataSet.CellNumSign, innerNodeDataSet.UnitLength);


                long a = 0;

                // For decimal display, the integer used for colouring is parsed back from the
                // formatted text, signed or unsigned according to CellNumSign; other bases use the
                // raw stored int.
                if (innerNodeDataSet.UnitNumBase == NumberBase.Decimal)
                {
                    if (innerNodeDataSet.CellNumSign == Sign.Signed)
                        a = Convert.ToInt32(cellString, 10);
                    else
                        a = Convert.ToUInt32(cellString, 10) & 0xFFFFFFFF;


                }
                else
                {
                    a = ((int)objectVal);
                }

                val_Int = (int)a;
            }


            // The reference is written into the data set's shared range object before colouring,
            // because CellColorProcess reads it from there rather than from a parameter.
            innerNodeDataSet.ColorRangeInfoV2s.UpdateRefValue(val_Int);

          

            
              cellColorValue = CellColorProcess(innerNodeDataSet.ColorRangeInfoV2s);

            retCell.AddTextBlock(cellString);
            // Keeps the larger of this text's length and the running maximum, capped at 5. With a
            // running maximum of 3, the text "1234" gives 4 and "123456" gives 5.
            int ApplyFontMaxLength = Math.Min(Math.Max(cellString.Length, InnerFontMaxLength) , 5);

            if (InnerFontMaxLength != ApplyFontMaxLength)
            {
                
                Console.WriteLine(String.Format("MAX Font Size Diff :: CurrMax [{0}] / InnerMax[{1}]", cellString.Length, InnerFontMaxLength));

                if(CellFontInfomationSender != null)
                {
                    NodeCellFontInformation cellFont = new NodeCellFontInformation();
                    cellFont.MaxLength = ApplyFontMaxLength;

                    CellFontInfomationSender.Invoke(this, cellFont);
                }
            }

            InnerFontMaxLength = ApplyFontMaxLength;

            retCell.BackgroundColor = cellColorValue;


            



            return retCell;
        }

        /// <summary>
        /// Returns the edited text for the cell, or "-" when none was set.
        /// </summary>
        public override string GetCellText(int row, int column)
        {
            var key = Tuple.Create(row, column);
            if (_editedCells.ContainsKey(key))
                return _editedCells[key];
            return "-";
        }

        public override void SetCellText(int row, int column, string value)
        {
            var key = Tuple.Create(row, column);
            _editedCells[key] = value;
        }

        public override IFastGridCell GetGridHeader(IFastGridView view)
        {
            return new FastGridCellImpl();
        }

        /// <summary>
        /// After the base handling, any string command parameter is shown in a message box.
        /// </summary>
        public override void HandleCommand(IFastGridView view, FastGridCellAddress address, object commandParameter, ref bool handled)
        {
            base.HandleCommand(view, address, commandParameter, ref handled);
            if (commandParameter is string)
                MessageBox.Show(commandParameter.ToString());
        }

        public override int? SelectedRowCountLimit
        {
            get { return 1000; }
        }

        public override void HandleSelectionCommand(IFastGridView view, string command)
        {
        }

        /// <summary>
        /// Copies the bounding rectangle of the selection, so unselected cells inside it are
        /// included. For example, cells at (row 1, column 2) and (row 3, column 4) copy rows 1–3 by
        /// columns 2–4, nine values in all. Each value is followed by a comma and each row by a
        /// line break, and an empty selection leaves the text empty.
        /// </summary>
        public void ClipBoardCopy(HashSet<FastGridCellAddress> selItems, string cmd)
        {
            try
            {
                int rStart = Int32.MaxValue;
                int rEnd = 0;

                int cStart = Int32.MaxValue;
                int cEnd = 0;
                String CopyData = "";

                foreach (FastGridCellAddress item in selItems)
                {
                    FastGridCellAddress cur = item;

                    // An address with a null Column or Row compares false here and does not move
                    // the bounds.
                    if (cur.Column < cStart) cStart = cur.Column.Value;
                    if (cur.Column > cEnd) cEnd = cur.Column.Value;

                    if (cur.Row < rStart) rStart = cur.Row.Value;
                    if (cur.Row > rEnd) rEnd = cur.Row.Value;
                }

                for (int row_idx = rStart; row_idx <= rEnd; row_idx++)
                {
                    for (int col_idx = cStart; col_idx <= cEnd; col_idx++)
                    {
                        // A null cell value adds only the comma.
                        CopyData += innerNodeDataSet.get_ManualNodeCellData( col_idx,row_idx)?.ToString() + ",";
                    }
                    CopyData += Environment.NewLine;
                }

                // Clipboard.SetText can fail while another process holds the clipboard, so it is
                // tried up to three times; if all three tries fail, nothing is copied and no
                // message is shown.
                for (int i = 0; i < 3; i++)
                {
                    try
                    {
                        Clipboard.SetText(CopyData);
                        break;
                    }
                    catch
                    {
                    }
                }

            }
            catch
            {
                // Failures outside the clipboard retries, such as reading a cell, are reported
                // together with the command name.
                MessageBox.Show("Operation fail - " + cmd);
            }
        }

    }

   



    /// <summary>
    /// Tells getCellColor which RGB channels to lower. The picker's own colour components stay at
    /// 255 and the rest drop toward 0 as the shade value grows, so Yellow keeps red and green and
    /// lowers blue, and Black lowers all three. A picker not listed leaves every flag false, so its
    /// cells stay white.
    /// </summary>
    public class RgbDecMap
    {
        public bool DEC_RED { get; private set; }
        public bool DEC_GREEN { get; private set; }
        public bool DEC_BLUE { get; private set; }

        public RgbDecMap(ColorPicker selColor)
        {
            switch (selColor)
            {
                case ColorPicker.Red:
                    this.DEC_RED = false;
                    this.DEC_GREEN = true;
                    this.DEC_BLUE = true;
                    break;
                case ColorPicker.Green:
                    this.DEC_RED = true;
                    this.DEC_GREEN = false;
                    this.DEC_BLUE = true;
                    break;
                case ColorPicker.Blue:
                    this.DEC_RED = true;
                    this.DEC_GREEN = true;
                    this.DEC_BLUE = false;
                    break;
                case ColorPicker.Yellow:
                    this.DEC_RED = false;
                    this.DEC_GREEN = false;
                    this.DEC_BLUE = true;
                    break;
                case ColorPicker.Purple:
                    this.DEC_RED = false;
                    this.DEC_GREEN = true;
                    this.DEC_BLUE = false;
                    break;
                case ColorPicker.Skyblue:
                    this.DEC_RED = true;
                    this.DEC_GREEN = false;
                    this.DEC_BLUE = false;
                    break;
                case ColorPicker.Black:
                    DEC_RED = true;
                    DEC_GREEN = true;
                    DEC_BLUE = true;
                    break;
                default:
                    break;


            }
        }
    }

   



}
