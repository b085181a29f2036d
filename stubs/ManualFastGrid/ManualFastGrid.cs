// Stand-in for ManualFastGrid, the maker's grid library (a fork of FastWpfGrid), which no package
// registry serves. It holds only what ManualDataClass.cs and NodeGridMaker.cs use: the model base
// class the program's grid model overrides, the cell the model fills in, and the cell address.
// No grid control is part of it, so nothing is drawn.
using System.Collections.Generic;
using System.Windows.Media;

namespace ManualFastGrid
{
    /// <summary>
    /// The grid that shows a model.
    /// </summary>
    public interface IFastGridView
    {
    }

    /// <summary>
    /// What the model gives the grid to show in one cell or header.
    /// </summary>
    public interface IFastGridCell
    {
    }

    public struct FastGridCellAddress
    {
        public int? Row { get; set; }

        public int? Column { get; set; }
    }

    public class FastGridCellImpl : IFastGridCell
    {
        private readonly List<string> textBlocks = new List<string>();

        public Color BackgroundColor { get; set; }

        public void AddTextBlock(string text)
        {
            textBlocks.Add(text);
        }
    }

    public abstract class FastGridModelBase
    {
        public abstract int ColumnCount { get; }

        public abstract int RowCount { get; }

        public virtual string GetColumnHeaderText(int column)
        {
            return null;
        }

        public virtual string GetRowHeaderText(int row)
        {
            return null;
        }

        public virtual IFastGridCell GetCell(IFastGridView view, int row, int column)
        {
            return null;
        }

        public virtual string GetCellText(int row, int column)
        {
            return null;
        }

        public virtual void SetCellText(int row, int column, string value)
        {
        }

        public virtual IFastGridCell GetGridHeader(IFastGridView view)
        {
            return null;
        }

        /// <summary>
        /// The base model has no commands of its own and leaves <paramref name="handled"/> as it is.
        /// </summary>
        public virtual void HandleCommand(IFastGridView view, FastGridCellAddress address, object commandParameter, ref bool handled)
        {
        }

        /// <summary>
        /// Null: no limit.
        /// </summary>
        public virtual int? SelectedRowCountLimit
        {
            get { return null; }
        }

        public virtual void HandleSelectionCommand(IFastGridView view, string command)
        {
        }
    }
}
