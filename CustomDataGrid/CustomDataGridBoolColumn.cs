/*
 * Shows a boolean table field as a check box that is edited in place, and lets a SetCellFormat
 * handler choose a cell's back brush and whether it may be edited. Paint asks the handler only for
 * rows the grid does not report as selected, and Edit asks it before any edit starts.
 * SetColumnValueAtRow raises DatagridHasModified only when the stored value really changes. Each
 * event argument carries the column index given to the constructor.
 */
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace CustomDataGrid
{
    /// <summary>
    /// Check box column of the grid. It edits in the cell itself and hosts no editor control.
    /// </summary>
    public class CustomDataGridBoolColumn : DataGridBoolColumn
    {
        /// <summary>
        /// Side of the drawn check box in pixels; GetCellImage centres it, so in a 60 by 20 cell at
        /// (0,0) it lands at (23, 3).
        /// </summary>
        private const int CHECKBOX_SIZE = 13;

        public event FormatCellEventHandler SetCellFormat;
        public event FormatCellEventHandler DatagridHasModified;

        private int currentColumn;
        private bool isHandleUpDown;

        public CustomDataGridBoolColumn(int column)
        {
            this.currentColumn = column;
            this.isHandleUpDown = false;
        }

        public bool IsUpDown
        {
            get { return isHandleUpDown; }
            set { isHandleUpDown = value; }
        }

        public Control FocusedControl
        {
            get { return null; }
        }

        public void DetachEvents()
        {
        }

        public void ChangeLocation(ref ArrayList heightsList)
        {
        }

        /// <summary>
        /// Draws the row's check box into the image of a dragged row.
        /// </summary>
        public void GetCellImage(int row, Graphics g, Rectangle bounds)
        {
            DataTable table = (DataTable)this.DataGridTableStyle.DataGrid.DataSource;
            // The grid's DataSource must be a DataTable and the field must hold a bool for this
            // cast to succeed.
            ButtonState state = (bool)table.Rows[row][this.MappingName] ? ButtonState.Checked : ButtonState.Normal;
            ControlPaint.DrawCheckBox(g, bounds.X + (bounds.Width - CHECKBOX_SIZE) / 2, bounds.Y + (bounds.Height - CHECKBOX_SIZE) / 2,
                                      CHECKBOX_SIZE, CHECKBOX_SIZE, state);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // Rows that SelectedRowsContains reports keep the brushes passed in, and any other row
            // lets the handler replace them.
            if (!((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedRowsContains(rowNum))
            {
                DataGridFormatCellEventArgs e = new DataGridFormatCellEventArgs(rowNum, this.currentColumn, this.DataGridTableStyle.DataGrid.Font, backBrush, foreBrush);
                if (this.SetCellFormat != null)
                {
                    this.SetCellFormat(this, e);
                }
                // Only the back brush is taken back from the handler; foreBrush goes to the base
                // as it came.
                backBrush = e.BackBrush;
            }
            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            DataGridFormatCellEventArgs e = new DataGridFormatCellEventArgs(rowNum, this.currentColumn);
            if (this.SetCellFormat != null)
            {
                this.SetCellFormat(this, e);
            }
            // When the handler leaves IsEditable false, the edit never starts, so a click leaves
            // the value and the focus as they were.
            if (e.IsEditable)
            {
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
                // The cell has no editor control, so the grid takes the focus from the previous cell's editor.
                this.DataGridTableStyle.DataGrid.Focus();
            }
        }

        protected override void SetColumnValueAtRow(CurrencyManager source, int rowNum, object value)
        {
            // The old value is read before the base writes, so setting true over true raises no
            // DatagridHasModified.
            object oldValue = this.GetColumnValueAtRow(source, rowNum);
            base.SetColumnValueAtRow(source, rowNum, value);
            if (!value.Equals(oldValue) && this.DatagridHasModified != null)
            {
                this.DatagridHasModified(this, new DataGridFormatCellEventArgs(rowNum, this.currentColumn));
            }
        }
    }
}
