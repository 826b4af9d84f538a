using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace CustomDataGrid
{
    /// <summary>
    /// Text box column whose cell editor is a shared ComboBox. The combo is laid over the inherited
    /// TextBox, which is hidden while the combo shows.
    /// </summary>
    public class CustomDataGridComboBoxColumn : CustomDataGridTextBoxColumn
    {
        #region Event Declaration

        /// <summary>
        /// Before a cell fills with data
        /// </summary>
        public event FormatCellEventHandler SetComboCellFormat;

        /// <summary>
        /// While a cell fills with data
        /// </summary>
        public event FormatCellEventHandler SetComboChoices;

        /// <summary>
        /// While a cell fills with data for 'ccc' combo's.
        /// </summary>
        public event FormatCellEventHandler ComtComboChoices;

        /// <summary>
        /// While a cell leave
        /// </summary>
        public event FormatCellEventHandler LeaveComboCell;

        /// <summary>
        /// While a cell click combo item
        /// </summary>
        public event FormatCellEventHandler ClickComboChoices;

        /// <summary>
        /// Raised when the combo box is edited or gets focus, to enable or disable editing.
        /// </summary>
        public event CustomDataGrid.ControlFocusEvent DisableEnableEdit;

        /// <summary>
        /// Raised when the combo box is entered.
        /// </summary>
        public event CustomDataGrid.ControlEvent ControlEnter;

        /// <summary>
        /// Datagrid has modified.
        /// </summary>
        public event FormatCellEventHandler DatagridHasModified;
        
        #endregion

        #region Private Members

        /// <summary>
        /// Vertical offset of the combo inside its row. It is also trimmed from the masking panel
        /// height.
        /// </summary>
        private const int COMBO_OFFSET = 2;

        private ComboBox comboBoxControl;
        private Panel maskingPanel;
        /// <summary>
        /// Stays -1 until the first editable Edit. ComboBoxLeave reports a negative row as 0.
        /// </summary>
        private int currentRow = -1;
        private int currentColumn;
        private StringFormat drawFormat = new StringFormat();
        private string textBoxEnterString = null;
        private DataGrid dataGridControl;
        private bool isHandleUpDown;
        private bool isSave;
        /// <summary>
        /// Combo height at construction, restored by DetachEvents.
        /// </summary>
        private int height;

        #endregion

        #region Public Properties

        /// <summary>
        /// Height of the Combo Box
        /// </summary>
        public int ComboBoxHeight
        {
            get
            {
                return comboBoxControl.Height;
            }
        }

        /// <summary>
        /// Get returns the combo box control for this column
        /// </summary>
        public ComboBox ComboBoxControl
        {
            get
            {
                return this.comboBoxControl;
            }
        }

        /// <summary>
        /// Gets the control that should have focus in response to a MouseDown event
        /// on the grid. The combo box is always the control with the focus.
        /// </summary>
        public Control FocusedControl
        {
            get
            {
                return this.comboBoxControl;
            }
        }
		#endregion

        #region Constructors
        /// <summary>
        /// cellControl must be a ComboBox, or the cast throws.
        /// </summary>
        public CustomDataGridComboBoxColumn(Control cellControl, int column)
            : base()
        {
            this.comboBoxControl = (ComboBox)cellControl;
            this.height = this.comboBoxControl.Height;

            //
            // ComboBox
            //
            this.comboBoxControl.Leave -= new EventHandler(ComboBoxLeave);
            this.comboBoxControl.Leave += new EventHandler(ComboBoxLeave);

            this.comboBoxControl.SelectedIndexChanged -= new EventHandler(ComboBoxSelectedIndexChanged);
            this.comboBoxControl.SelectedIndexChanged += new EventHandler(ComboBoxSelectedIndexChanged);

            this.comboBoxControl.SelectionChangeCommitted -= new EventHandler(ComboBoxSelectionChangeCommitted);
            this.comboBoxControl.SelectionChangeCommitted += new EventHandler(ComboBoxSelectionChangeCommitted);

            this.comboBoxControl.Enter -= new EventHandler(this.ComboBoxEnter);
            this.comboBoxControl.Enter += new EventHandler(this.ComboBoxEnter);

            this.comboBoxControl.Click -= new EventHandler(ComboBoxClick);
            this.comboBoxControl.Click += new EventHandler(ComboBoxClick);

            this.comboBoxControl.KeyPress -= new KeyPressEventHandler(ComboBoxKeyPress);
            this.comboBoxControl.KeyPress += new KeyPressEventHandler(ComboBoxKeyPress);

            this.comboBoxControl.KeyDown -= new KeyEventHandler(ComboBoxKeyDown);
            this.comboBoxControl.KeyDown += new KeyEventHandler(ComboBoxKeyDown);

            this.comboBoxControl.SelectedValueChanged -= new EventHandler(ComboBoxValueChanged);
            this.comboBoxControl.SelectedValueChanged += new EventHandler(ComboBoxValueChanged);

            this.comboBoxControl.GotFocus -= new EventHandler(ComboBoxGotFocus);
            this.comboBoxControl.GotFocus += new EventHandler(ComboBoxGotFocus);

            // DropDownList allows only listed items, so the cell value always matches an item or
            // nothing.
            this.comboBoxControl.DropDownStyle = ComboBoxStyle.DropDownList;

            this.maskingPanel = new System.Windows.Forms.Panel();

            this.currentColumn = column;
            this.isInheritTextBox = true;
            this.isHandleUpDown = false;
            this.isSave = false;
        }
        #endregion

        #region Properties

        public bool IsUpDown
        {
            get { return isHandleUpDown; }
            set { isHandleUpDown = value; }
        }
        #endregion
        
        #region Event Handlers
     
        /// <summary>
        /// Invoked when the parent control of the Combo Box is scrolled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleScroll(object sender, EventArgs e)
        {
            // The combo is placed at fixed cell coordinates in Edit. Hiding it on scroll keeps it
            // from staying over a row that has moved.
            if (comboBoxControl.Visible)
            {
                comboBoxControl.Hide();
            }
        }
        /// <summary>
        /// Leaves the current combo cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ComboBoxLeave(object sender, EventArgs e)
        {
            // A leave before any edit would otherwise send row -1 to the handlers.
            if (this.currentRow < 0)
            {
                this.currentRow = 0;
            }

            DataGridFormatCellEventArgs f =
                new DataGridFormatCellEventArgs(this.currentRow, this.currentColumn);

            if (LeaveComboCell != null)
            {
                this.LeaveComboCell(this, f);
            }
            // the column has already been set, so its time to hide the combo box and set the
            // appropriate values.
            comboBoxControl.Hide();

            if (maskingPanel != null)
            {
                maskingPanel.Visible = false;
                maskingPanel.Hide();
            }
        }

        /// <summary>
        /// Gets focus to a control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ComboBoxEnter(object sender, EventArgs e)
        {
            if (ControlEnter != null)
            {
                ControlEnter(this.comboBoxControl, e);
            }
        }

        /// <summary>
        /// Handles the Editing of the Combo Box Cell in the grid.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="readOnly"></param>
        /// <param name="instantText"></param>
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            // Do not display the masking panel on edit.
            this.maskingPanel.Visible = false;
            this.textBoxEnterString = TextBox.Text;
            TextBox.Text = string.Empty;

            DataGridFormatCellEventArgs e =
                new DataGridFormatCellEventArgs(rowNum, this.currentColumn);
            // invokes the event

            if (this.SetComboCellFormat != null)
            {
                SetComboCellFormat(this, e);
            }

            // For a read-only cell, listeners are still told, but the combo is not shown and
            // currentRow keeps its previous row.
            if (e.IsEditable == false)
            {
                if (this.DisableEnableEdit != null)
                {
                    this.DisableEnableEdit(this.comboBoxControl);
                }
                return;
            }

            // Set before SetComboChoices, so selection events fired while the items are refilled
            // report this row.
            this.currentRow = rowNum;

            if (this.SetComboChoices != null)
            {
                this.SetComboChoices(this, e);
            }

            if (((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedColumn == -1)
            {
                // Form has been closed while setting other cell combo box choices.
                // So return doing nothing.
                return;
            }

            // base.Edit lays out the TextBox first; the combo and panel then copy its parent and
            // size.
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

            this.maskingPanel.Size = TextBox.Size;
            this.maskingPanel.BackColor = this.comboBoxControl.BackColor;
            this.maskingPanel.Parent = TextBox.Parent;
            this.comboBoxControl.Parent = TextBox.Parent;

            this.comboBoxControl.Location = TextBox.Location;
            // Top and Left replace the location just copied, so the combo ends up at the cell's
            // top-left corner.
            this.comboBoxControl.Top = bounds.Top;
            this.comboBoxControl.Left = bounds.Left;

            // this gets hit when there are no items in the combobox, effectively
            // allowing a user to scroll to a combo control and do nothing, as opposed
            // to WinForms view of leaving the combo box in the edit state.
            if (this.comboBoxControl.Items.Count > 0)
            {
                if (TextBox.Text == string.Empty)
                {
                    // An empty cell selects the first item.
                    this.comboBoxControl.SelectedIndex = 0;
                }
                else
                {
                    // FindStringExact returns -1 when no item matches, which leaves the combo with
                    // no selection.
                    this.comboBoxControl.SelectedIndex = this.comboBoxControl.FindStringExact(TextBox.Text);
                }

                // Setting SelectedIndex above writes the item text into TextBox through
                // ComboBoxSelectedIndexChanged, so it is cleared after that.
                TextBox.Visible = false;
                TextBox.Text = string.Empty;
                this.comboBoxControl.Visible = true;
                this.maskingPanel.Location = this.comboBoxControl.Location;
                this.maskingPanel.Visible = true;
                this.comboBoxControl.BringToFront();
                this.comboBoxControl.Focus();
                // Edit runs on every cell entry. Removing first keeps one Scroll subscription
                // however often it runs.
                this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(this.HandleScroll);
                this.DataGridTableStyle.DataGrid.Scroll += new EventHandler(this.HandleScroll);
            }

            // Notify listeners that the combo box is being edited.
            if (DisableEnableEdit != null)
            {
                this.DisableEnableEdit(this.comboBoxControl);
            }

            DataTable dt = (DataTable)((CustomDataGrid)this.DataGridTableStyle.DataGrid).DataSource;

            if (this.currentRow == dt.Rows.Count - 1)
            {
                ResetHeight();
            }
        }

        /// <summary>
        /// This is static, so every combo column shares it. Once any of them paints an unselected
        /// cell, no instance assigns dataGridControl again.
        /// </summary>
        private static bool isPainted = false;

        /// <summary>
        /// This function handles the paint call through to the DataGridTextBoxColumn and
        /// paints the cell text, measuring each row's height.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rowNum"></param>
        /// <param name="bounds"></param>
        /// <param name="source"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        /// <param name="alignToRight"></param>
        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source,
            int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            DataTable dt = (DataTable)((CustomDataGrid)this.DataGridTableStyle.DataGrid).DataSource;

            // Column 0 starts a fresh height list for the row. Each painted cell adds one entry,
            // and the last column hands the list on and clears it. This relies on columns painting
            // in order 0 to last within a row.
            if (this.currentColumn == 0)
            {
                this.RowHeights = new ArrayList(dt.Columns.Count);
            }

            // Selected rows get the selection back color and white text, and skip
            // SetComboCellFormat.
            if (((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedRowsContains(rowNum))
            {
                object Value = GetColumnValueAtRow(source, rowNum);

                String ValueString = Value.ToString();

                using (SolidBrush selectionBrush = new SolidBrush(this.DataGridTableStyle.SelectionBackColor))
                    g.FillRectangle(selectionBrush, bounds);
                // paint the fore colored text
                object o = this.GetColumnValueAtRow(source, rowNum);
                string columnValue;
                // A DBNull cell is not null here; it shows the empty string from DBNull.ToString.
                // Any ToString failure falls back to NullText.
                if (o == null)
                    columnValue = this.NullText;
                else
                    try
                    {
                        columnValue = this.GetColumnValueAtRow(source, rowNum).ToString();
                    }
                    catch
                    {
                        columnValue = this.NullText;
                    }

                RectangleF rect = new RectangleF((float)bounds.X, (float)bounds.Y,
                    (float)bounds.Width, (float)bounds.Height);

                // Measured against the column width so wrapped text grows the row. A height of
                // 15.2 is rounded up to 16.
                SizeF size = g.MeasureString(columnValue, TextBox.Font, this.Width, this.drawFormat);
                int RowHeight = (int)Math.Ceiling(size.Height);
                this.RowHeights.Add(RowHeight);

                g.DrawString(columnValue, TextBox.Font,
                    Brushes.White, rect, drawFormat);
            }
            else
            {
                if (isPainted == false)
                {
                    this.dataGridControl = this.DataGridTableStyle.DataGrid;
                }

                g.FillRectangle(Brushes.White, bounds);

                // paint the fore colored text
                object o = this.GetColumnValueAtRow(source, rowNum);
                string columnValue;
                if (o == null)
                    columnValue = this.NullText;
                else
                    try
                    {
                        columnValue = this.GetColumnValueAtRow(source, rowNum).ToString();
                    }
                    catch
                    {
                        columnValue = this.NullText;
                    }

                RectangleF rect = new RectangleF((float)bounds.X, (float)bounds.Y,
                    (float)bounds.Width, (float)bounds.Height);

                SizeF size = g.MeasureString(columnValue, TextBox.Font, this.Width, this.drawFormat);
                int RowHeight = (int)Math.Ceiling(size.Height);
                this.RowHeights.Add(RowHeight);

                ((CustomDataGrid)this.DataGridTableStyle.DataGrid).DataGridHeight = 0;

                System.Drawing.Font propFont = this.DataGridTableStyle.DataGrid.Font;
                DataGridFormatCellEventArgs e =
                    new DataGridFormatCellEventArgs(rowNum, this.currentColumn, propFont,
                                                    backBrush, foreBrush);

                // invokes the event
                if (this.SetComboCellFormat != null)
                {
                    // The handler may replace BackBrush. The text is still drawn in black whatever
                    // foreBrush is.
                    SetComboCellFormat(this, e);
                }

                g.FillRectangle(e.BackBrush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                g.DrawString(columnValue, TextBox.Font,
                    Brushes.Black, rect, drawFormat);
                isPainted = true;
            }

            // Only the last column pushes the collected heights to the grid, after every cell of
            // the row has added its entry.
            if (this.currentColumn == dt.Columns.Count - 1)
            {
                // Set datagrid control to update the height.
                base.UpdateRowHeight(rowNum);
                this.RowHeights.Clear();
            }

            if (rowNum == dt.Rows.Count -1)
            {
                ResetHeight();
            }
        }

        /// <summary>
        /// Puts the selected item text in the TextBox.
        /// </summary>
        /// <remarks>
        /// We don't set any combobox value in TextBox, but we do put the text in the TextBox 
        /// so we can call TextBox.Bounds when painting.
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            TextBox.Text = this.comboBoxControl.GetItemText(this.comboBoxControl.SelectedItem);
        }

        /// <summary>
        /// Handles the SelectionChangeCommitted event of the Combo Box.
        /// </summary>
        private void ComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            DataGridFormatCellEventArgs f =
                new DataGridFormatCellEventArgs(this.currentRow, this.currentColumn);
            f.SelIndex = ((ComboBox)sender).SelectedIndex;

            // ComtComboChoices is raised only after a click or key press set isSave. Both
            // selection handlers reset it, so it is raised at most once per click or key. Changes
            // made in code, as in Edit, do not raise it.
            if (this.ComtComboChoices != null && this.isSave == true)
            {
                this.ComtComboChoices(this, f);
            }

            // Raised on every committed change, whether or not isSave is set.
            if (this.DatagridHasModified != null)
            {
                this.DatagridHasModified(this, f);
            }
            this.isSave = false;
        }

        /// <summary>
        /// Handles when combobox selected item value has changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxValueChanged(object sender, EventArgs e)
        {
            DataGridFormatCellEventArgs f =
               new DataGridFormatCellEventArgs(this.currentRow, this.currentColumn);
            f.SelIndex = ((ComboBox)sender).SelectedIndex;

            // Raised on every value change, including those made in code, and with SelIndex -1
            // when nothing is selected.
            if (f.SelIndex != -1)
            {
                if (this.ComtComboChoices != null && this.isSave == true)
                {
                    this.ComtComboChoices(this, f);
                }
            }

            if (this.DatagridHasModified != null)
            {
                this.DatagridHasModified(this, f);
            }

            if (this.maskingPanel != null)
            {
                int iCmbHeight = CalcStringHeight(this.comboBoxControl, null, null);

                this.maskingPanel.Location = this.comboBoxControl.Location;
                // A string height of 20 gives a panel 18 high.
                this.maskingPanel.Height = iCmbHeight - COMBO_OFFSET;
                this.maskingPanel.Visible = true;
            }
            this.isSave = false;
        }

        private void ComboBoxClick(object sender, EventArgs e)
        {
            DataGridFormatCellEventArgs f = new DataGridFormatCellEventArgs(this.currentRow, this.currentColumn);
            f.SelIndex = ((ComboBox)sender).SelectedIndex;
            if (this.ClickComboChoices != null)
            {
                this.ClickComboChoices(this, f);
            }
            // Marks the next selection change as user made, so ComtComboChoices is raised for it.
            this.isSave = true;
        }

        /// <summary>
        /// Handles when combobox control got focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxGotFocus(object sender, EventArgs e)
        {
            if (this.DisableEnableEdit != null)
            {
                this.DisableEnableEdit(sender);
            }
        }

        /// <summary>
        /// Handles when user presses key using keyboard. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            DataGridFormatCellEventArgs f = new DataGridFormatCellEventArgs(this.currentRow, this.currentColumn);
            f.SelIndex = ((ComboBox)sender).SelectedIndex;
            if (this.ClickComboChoices != null)
            {
                this.ClickComboChoices(this, f);
            }
            // A typed key can change the selection in a DropDownList, so it is treated like a
            // click.
            this.isSave = true;
        }

        /// <summary>
        /// Marks the next selection change to be saved when a key is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBoxKeyDown(object sender, KeyEventArgs e)
        {
            this.isSave = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Detaches the events of the cobo
        /// </summary>
        public void DetachEvents()
        {
            if (this.comboBoxControl != null)
            {
                // Removal works because a delegate to the same method on the same instance
                // compares equal to the one added.
                this.comboBoxControl.Leave -= new EventHandler(ComboBoxLeave);
                this.comboBoxControl.SelectedIndexChanged -= new EventHandler(ComboBoxSelectedIndexChanged);
                this.comboBoxControl.SelectionChangeCommitted -= new EventHandler(ComboBoxSelectionChangeCommitted);
                this.comboBoxControl.Click -= new EventHandler(ComboBoxClick);
                this.comboBoxControl.KeyPress -= new KeyPressEventHandler(ComboBoxKeyPress);
                this.comboBoxControl.KeyDown -= new KeyEventHandler(ComboBoxKeyDown);
                this.comboBoxControl.SelectedValueChanged -= new EventHandler(ComboBoxValueChanged);
                this.comboBoxControl.Enter -= new EventHandler(this.ComboBoxEnter);
                this.comboBoxControl.GotFocus -= new EventHandler(ComboBoxGotFocus);
                this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(this.HandleScroll);

                // The combo is detached from the grid and given back its construction height, so
                // it can be reused elsewhere.
                this.comboBoxControl.Parent = null;

                this.comboBoxControl.Size = new Size(this.comboBoxControl.Width, this.height);
            }

        }
        /// <summary>
        /// Changes the location of the combo box to match its row.
        /// </summary>
        /// <remarks>
        /// Both the Grid and the ComboBox determine what is to be painted, so there needs to be a way
        /// to syncronize their locations.
        /// </remarks>
        /// <param name="heightsList"></param>
        public void ChangeLocation(ref ArrayList heightsList)
        {
            // currentRow must index heightsList. Before the first editable Edit it is -1, which is
            // out of range.
            int iRowLocation = 0;

            if (this.comboBoxControl != null)
            {
                GetRowLocation(this.currentRow, ref iRowLocation, ref heightsList);
                if (heightsList[this.currentRow] != null)
                {
                    // Using Propertyinfo Property to get the height.
                    PropertyInfo PInfo = heightsList[this.currentRow].GetType().GetProperty(HEIGHT_PROPERTY);
                    int iHeight = (int)PInfo.GetValue(heightsList[this.currentRow], null);

                    // Set the combobox position in datagrid.
                    this.comboBoxControl.Location =
                        new System.Drawing.Point(this.comboBoxControl.Location.X, iRowLocation + COMBO_OFFSET);

                    if (this.maskingPanel != null)
                    {
                        // Set the masking panel position accroding to the combobox position in datagrid.
                        this.maskingPanel.Location = this.comboBoxControl.Location;
                        // A row height of 20 gives a panel 17 high.
                        this.maskingPanel.Height = iHeight - 3;
                    }
                }

                else
                {
                    this.comboBoxControl.Location =
                            new System.Drawing.Point(this.comboBoxControl.Location.X, iRowLocation + COMBO_OFFSET);
                }
            }
        }
        #endregion
    }
}
