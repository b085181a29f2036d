/*
 * Plain holders for grid layout sizes, a selected cell block and a single selected cell's value.
 * Only manualNodeSelectCell_info has logic: it derives the block's start, end and span from either
 * a list of grid addresses or a RandomCell_info.
 */
using System;
using System.Linq;
using System.Windows;
using ManualFastGrid;


namespace Main_App
{
    /// <summary>
    /// All sizes and counts start at zero, and nothing in this class computes them.
    /// </summary>
    public class manualFastGridSize_info
    {
        public double ActualHeight { get; set; }
        public double ActualWidth { get; set; }
        public double header_Height { get; set; }
        public double header_Width { get; set; }
        public int row_cnt { get; set; }
        public int col_cnt { get; set; }
        public double cell_Height { get; set; }
        public double cell_Width { get; set; }

        public manualFastGridSize_info()
        {
            this.ActualHeight = 0;
            this.ActualWidth = 0;
            this.header_Height = 0;
            this.header_Width = 0;
            this.row_cnt = 0;
            this.col_cnt = 0;
            this.cell_Height = 0;
            this.cell_Width = 0;
        }
    }


    public class manualNodeSelectCell_info
    {
        public int Start_Col { get; set; }
        public int Start_Row { get; set; }

        public int End_Col { get; set; }
        public int End_Row { get; set; }

        public int Cell_Count { get; set; }
        public int By_Col { get; set; }
        public int By_Row { get; set; }

        /// <summary>
        /// The defaults describe a single cell at (1, 1).
        /// </summary>
        public manualNodeSelectCell_info()
        {
            this.Cell_Count = 1;
            this.Start_Col = 1;
            this.Start_Row = 1;

            this.End_Col = 1;
            this.End_Row = 1;

            this.By_Col = 1;
            this.By_Row = 1;
        }

        /// <summary>
        /// Takes the first and last addresses as the corners, so the array must be non-empty with
        /// the start first, and those two addresses need non-null Column and Row. Cell_Count is the
        /// array length, not the rectangle area; addresses from (row 2, column 3) to (row 4, column
        /// 7) give spans of 5 columns and 3 rows.
        /// </summary>
        public void NodeSelectCell_info_update(FastGridCellAddress[] inputSource)
        {
            this.Cell_Count = inputSource.Count();


            this.Start_Col = inputSource[0].Column.Value;
            this.Start_Row = inputSource[0].Row.Value;

            this.End_Col = inputSource[Cell_Count - 1].Column.Value;
            this.End_Row = inputSource[Cell_Count - 1].Row.Value;

            this.By_Col = (this.End_Col - this.Start_Col) + 1;
            this.By_Row = (this.End_Row - this.Start_Row) + 1;

        }

        /// <summary>
        /// Here the count is the rectangle area, so columns 2–4 and rows 1–2 give 3 × 2 = 6 cells.
        /// </summary>
        public void NodeSelectCell_info_update_randomCell(RandomCell_info inputSource)
        {
            this.Start_Col = inputSource.col_small;
            this.Start_Row = inputSource.row_small;

            this.End_Col = inputSource.col_large;
            this.End_Row = inputSource.row_large;

            this.By_Col = (this.End_Col - this.Start_Col) + 1;
            this.By_Row = (this.End_Row - this.Start_Row) + 1;


            this.Cell_Count = (this.By_Col * this.By_Row);

        }


    }

    public class manualSelectedCellData
    {
        public int Row_idx { get; set; }
        public int Col_idx { get; set; }
        public int Node_data { get; set; }

        public manualSelectedCellData(int row_idx, int col_idx, int nodeData)
        {
            this.Row_idx = row_idx;
            this.Col_idx = col_idx;
            this.Node_data = nodeData;
        }
    }




}
