using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CustomDataGrid
{
    /// <summary>
    /// Base of the grid's columns that show their own editor control in the cell.
    /// It shares the grid's row heights and hands row layout on to the grid.
    /// </summary>
    public class CustomDataGridTextBoxColumn : DataGridTextBoxColumn
    {
        /// <summary>
        /// Name of the property read by reflection from the entries of a row heights list.
        /// </summary>
        protected const string HEIGHT_PROPERTY = "Height";

        /// <summary>
        /// Set by a column whose editor control takes the place of the inherited text box.
        /// </summary>
        protected bool isInheritTextBox = false;

        private CustomDataGrid Grid
        {
            get { return (CustomDataGrid)this.DataGridTableStyle.DataGrid; }
        }

        /// <summary>
        /// Text heights measured while a row is painted, shared by all columns of the grid.
        /// </summary>
        protected ArrayList RowHeights
        {
            // The list lives on the grid, so all columns of a row write into the same list.
            get { return this.Grid.RowHeights; }
            set { this.Grid.RowHeights = value; }
        }

        /// <summary>
        /// Input limit of the cell's text box.
        /// </summary>
        public int InputLength
        {
            get { return this.TextBox.MaxLength; }
            set { this.TextBox.MaxLength = value; }
        }

        /// <summary>
        /// Raises the row to the tallest text height measured for it.
        /// </summary>
        protected void UpdateRowHeight(int rowNum)
        {
            // An empty list gives 0.
            int tallest = 0;
            foreach (int height in this.RowHeights)
            {
                tallest = Math.Max(tallest, height);
            }

            // A new list is passed by ref each time, and whatever the grid leaves in it is
            // discarded.
            ArrayList rowHeights = new ArrayList();
            this.Grid.SetRowHeight(tallest, rowNum, ref rowHeights);
        }

        protected int ResetHeight()
        {
            return this.Grid.ResetHeight();
        }

        protected void GetRowLocation(int rowIndex, ref int yPos, ref ArrayList rowHeights)
        {
            this.Grid.GetRowLocation(rowIndex, ref yPos, ref rowHeights);
        }

        /// <summary>
        /// Height of a text in a control, by default the control's own text and font.
        /// </summary>
        protected int CalcStringHeight(Control control, string text, Font font)
        {
            Graphics g = control.CreateGraphics();
            // A null text or font falls back to the control's own; the text wraps at the control's
            // width.
            SizeF size = g.MeasureString(text ?? control.Text, font ?? control.Font, control.Width);
            g.Dispose();
            return (int)Math.Ceiling(size.Height);
        }

        /// <summary>
        /// The inherited text box of an editor column holds only what its editor chose, and
        /// an empty one means the cell was left without a choice, so it keeps its value.
        /// </summary>
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            // The base Commit is skipped and true is reported, so the row's stored value stays as
            // it was.
            if (this.isInheritTextBox && this.TextBox.Text.Length == 0)
            {
                return true;
            }
            return base.Commit(dataSource, rowNum);
        }

        /// <summary>
        /// Draws the row's cell into the image of a dragged row.
        /// </summary>
        public void GetCellImage(int row, Graphics g, Rectangle bounds)
        {
            // MappingName must name a column of the DataTable bound to the grid.
            DataTable table = (DataTable)this.Grid.DataSource;
            g.DrawString(table.Rows[row][this.MappingName].ToString(), this.TextBox.Font, Brushes.Black, bounds);
        }
    }
}
