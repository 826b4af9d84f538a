using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using common;
using CustomNumericUpDown;

namespace CustomDataGrid
{
    /// <summary>
    /// Summary description for CustomDataGrid.
    /// </summary>
    public class CustomDataGrid : DataGrid
    {
        #region Local Variable Declaration

        /// <summary>
        /// Raised after a Ctrl+Up or Ctrl+Down row move, with the row's index before the move and
        /// the current row index after it.
        /// </summary>
        public delegate void MoveListItemEvent(object sender, int sourceIndex, int destIndex);
        public event MoveListItemEvent MoveListItem;

        public delegate void ControlFocusEvent(object sender);
        /// <summary>
        /// Raised from AddSelectedItem while row editing is on, when DeleteRows empties the table,
        /// at the end of any mouse press outside a cell, and relayed from column editors by
        /// DisableEnableEditHandler.
        /// </summary>
        public event ControlFocusEvent DisableEnableEdit;

        public delegate void ControlEvent(object sender, EventArgs e);
        /// <summary>
        /// ControlEnter is raised by SelectRow with the grid as sender, and relayed from column
        /// editors by ControlEnterHandler with the editor as sender; ColumnEnter is raised on a
        /// left press on a column header, with that column's editor control as sender.
        /// </summary>
        public event ControlEvent ControlEnter;
        public event ControlEvent ColumnEnter;
        /// <summary>
        /// Relayed from the column styles through CustomDatagridHasModified, and also raised
        /// directly after a keyboard row move with the new current row and column.
        /// </summary>
        public event FormatCellEventHandler DatagridHasModified;
        /// <summary>
        /// A row and column pair both equal to this value makes FindNextRow and FindNextCell start
        /// from cell (0, 0); NavigateKeyPress also tests the returned column against it.
        /// </summary>
        public const int INVALID_VALUE = -1;
        /// <summary>
        /// Lets SetAutoScrollPosition be queued with BeginInvoke, so the parent's scroll position
        /// changes only after the current message has been handled.
        /// </summary>
        private delegate void AutoScrollPositionDelegate(ScrollableControl parent, Point loc);
        public delegate void SelectTargetNode(string nodeText, string nodeTage, string nodeId);
        /// <summary>
        /// Invoked by TriggerSelectTarget, which passes its three strings through in the order it
        /// receives them.
        /// </summary>
        public SelectTargetNode SelectTargetTreeNode;

        /// <summary>
        /// Modes for PasteInsert: AFTER places the rows after the target row and is the value
        /// OnMouseUp passes for a drop, BEFORE places them in front of it, and END appends them to
        /// the table.
        /// </summary>
        private const int PASTEINSERT_AFTER = 0;
        private const int PASTEINSERT_BEFORE = 1;
        private const int PASTEINSERT_END = 2;

        /// <summary>
        /// Message ids compared against Message.Msg in ProcessKeyPreview and ProcessCmdKey.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_KEYUP = 0x0100;
        /// <summary>
        /// Index passed to GetWindowLong to read a window's style bits.
        /// </summary>
        private const int GWL_STYLE = (-16);
        /// <summary>
        /// Besides being the vertical scroll bar style bit, 0x200000 equals MouseButtons.Right, and
        /// the mouse handlers cast this constant to MouseButtons to recognise a right-button press.
        /// </summary>
        private const int WS_VSCROLL = 0x200000;
        /// <summary>
        /// 0x100000 is both the horizontal scroll bar style bit tested by HasHorizontalScrollbar
        /// and the value of MouseButtons.Left, which the mouse handlers cast it to for left-button
        /// presses.
        /// </summary>
        private const int WS_HSCROLL = 0x100000;

        /// <summary>
        /// Appended after a space to a column name in DataView.Sort to request a descending sort;
        /// OnMouseUp checks for it to toggle the direction.
        /// </summary>
        private const string DESC = "DESC";
        /// <summary>
        /// Property that each column style is expected to expose; FocusedControl and the column
        /// header press read it by reflection to get that column's editor control.
        /// </summary>
        private const string FOCUSED_CONTROL_METHOD = "FocusedControl";
        /// <summary>
        /// Used both as the DataTable name and as the table style's MappingName, which must match
        /// for the style to apply to the bound table.
        /// </summary>
        private const string TABLE_DATA = "tableData";
        /// <summary>
        /// Method each column style must provide; GetRowImage invokes it with a row number, a
        /// Graphics and the cell bounds to paint one cell of the drag image.
        /// </summary>
        private const string GET_CELL_IMAGE = "GetCellImage";

        /// <summary>
        /// GetSelectedText, CopyRows and CutRows write END_COLUMN between cells and END_ROW after
        /// every row; GetClipboardRows and GetClipboardColumns split on the same strings when text
        /// is pasted back.
        /// </summary>
        private const string END_ROW = "\r\n";
        private const string RETURN = "\r";
        private const string END_LINE = "\n";
        private const string END_COLUMN = "\t";

        /// <summary>
        /// Property ProcessUpDown reads from the current column style; combo box and numeric
        /// up-down columns set it true, text box and check box columns false.
        /// </summary>
        private const string ISUPDOWN_METHOD = "IsUpDown";

        /// <summary>
        /// Height property of the base grid's row objects, read and written by reflection in
        /// ResetHeight, GetRowLocation and SetRowHeight.
        /// </summary>
        private const string HEIGHT_PROPERTY = "Height";
        /// <summary>
        /// Non-public field of the base DataGrid holding the header font height;
        /// SetColumnHeaderHeight adds 6 to it and falls back to 21 when it cannot be read.
        /// </summary>
        private const string HEADERFONTHEIGHT_PROPERTY = "headerFontHeight";
        /// <summary>
        /// Method on the current column style that SizeChangedHandler invokes with the list of row
        /// objects after a resize.
        /// </summary>
        private const string CHANGELOCATION_PROPERTY = "ChangeLocation";
        /// <summary>
        /// Method invoked on every column style by DetachEvents.
        /// </summary>
        private const string DETACHEVENTS_METHOD = "DetachEvents";
        /// <summary>
        /// Getter of the base DataGrid's non-public DataGridRows property; CalculateHeights invokes
        /// it to reach the row objects.
        /// </summary>
        private const string GETDATAGRIDROWS_METHOD = "get_DataGridRows";
        /// <summary>
        /// Suffix matched against each row object's ToString text so that only the grid's data rows
        /// are kept.
        /// </summary>
        private const string DATAGRIDRELATIONSHIPROW = "DataGridRelationshipRow";

        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Row text captured by GetSelectedRows on a row header press when AllowDrop is on, and
        /// reinserted by PasteInsert on drop; PasteOverwrite replaces it with the clipboard text.
        /// </summary>
        private string cutRowText = null;

        /// <summary>
        /// Set true by every operation that changes rows and by DataSourceChanged outside loading;
        /// it is reset only through DataSourceModified or by CreateDataGrid.
        /// </summary>
        private bool dataSourceModified = false;
        /// <summary>
        /// True only while CreateDataGrid runs, so that method's own DataSource assignment does not
        /// mark the grid as modified.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// SaveEditedText writes an editor's text into the table only while this flag is true; it
        /// is changed only through this field or TextStringChanged.
        /// </summary>
        public bool textStringChanged = false;
        /// <summary>
        /// List of CellPosition values; IsCellReadOnly tests membership with ArrayList.IndexOf, so
        /// matching relies on CellPosition's Equals, while FormatGridCells compares RowNum and
        /// ColomnNum directly.
        /// </summary>
        ArrayList readOnlyCells;
        /// <summary>
        /// Created by CreateDataGrid; most members use it without a null check.
        /// </summary>
        System.Data.DataTable tableData;
        /// <summary>
        /// Values copied by ToString into the columns of each row created by AddRow and InsertRow,
        /// matched by index.
        /// </summary>
        ArrayList defaultRowData;
        /// <summary>
        /// The grid's own list of selected rows as boxed ints, kept separate from DataGrid's visual
        /// selection; the copy, cut, paste and delete operations read this list, and many of them
        /// sort it in place.
        /// </summary>
        public ArrayList selectedRowNumbers;
        /// <summary>
        /// Snapshot of the selection taken by GetSelectedRows, CopyRows and CutRows; when isCutRows
        /// or isDragDrop is set, the next paste deletes these rows, and each paste then clears the
        /// list.
        /// </summary>
        ArrayList cutRowNumbers = null;
        /// <summary>
        /// Rows written by the last PasteOverwrite; they become the new selection unless cut rows
        /// had to be removed.
        /// </summary>
        ArrayList overwriteRowNumbers = null;
        /// <summary>
        /// Anchor for Shift+click range selection on row headers; plain and Ctrl clicks and the
        /// add, insert and delete methods move it.
        /// </summary>
        int currentRowNumber = 0;
        private int selectedColumn = -1;
        /// <summary>
        /// True after CutRows or during a keyboard row move; it makes the next PasteInsert delete
        /// the cut rows first and makes PasteOverwrite remove cut rows that were not overwritten.
        /// </summary>
        private bool isCutRows = false;
        /// <summary>
        /// True from a left press on a row header until the mouse is released; PasteInsert then
        /// also deletes the source rows and places the rows according to
        /// dropBeforeFirstSelectedRow.
        /// </summary>
        private bool isDragDrop;
        /// <summary>
        /// Set by a left press on a column header, so only a release that follows such a press
        /// sorts the table.
        /// </summary>
        private bool isColumnHeader;
        /// <summary>
        /// Row under the most recent mouse press, and the row a keyboard move starts from.
        /// </summary>
        private int sourceRowNumber = 0;
        /// <summary>
        /// Row the dragged or moved rows are placed relative to; DeleteCutRows lowers it by the
        /// number of removed rows above it so it still names the same row.
        /// </summary>
        private int dragRowNumber = 0;
        /// <summary>
        /// Row and column under the pointer at the last mouse move, used for the cursor border
        /// check.
        /// </summary>
        private int mouseMoveRow;
        private int mouseMoveCol;
        /// <summary>
        /// Public leave positions that CreateDataGrid resets to -1.
        /// </summary>
        public int currentLeaveRow = -1;
        public int currentLeaveColumn = -1;
        public bool isLeaveOccured = false;
        /// <summary>
        /// True when the drop row lies above the first selected row; PasteInsert then inserts one
        /// position earlier so the rows land on the drop row and not after it.
        /// </summary>
        private bool dropBeforeFirstSelectedRow;
        private bool allowMultiSelect = false;
        public bool isInDropArea = false;
        /// <summary>
        /// DraggedDataGridRow entries that OnPaint draws during a drag; OnMouseMove fills it from
        /// draggedRowImagesCopy, and presses and releases clear it.
        /// </summary>
        ArrayList draggedRowImages = null;
        /// <summary>
        /// Images built on a row header press; they are handed to draggedRowImages only once the
        /// mouse moves with the button held.
        /// </summary>
        ArrayList draggedRowImagesCopy = null;
        /// <summary>
        /// When false, presses and moves on column or row resize borders are ignored, so the base
        /// grid never starts a resize.
        /// </summary>
        private bool columnResize = false;
        private bool rowResize = false;
        /// <summary>
        /// Stored only for callers; no member here reads it.
        /// </summary>
        private int dataGridHeight = 0;
        /// <summary>
        /// When false, Delete and Ctrl+Delete are swallowed while the grid itself has focus.
        /// </summary>
        public bool allowDelete = true;
        /// <summary>
        /// One HorizontalAlignment value per control passed to CreateDataGrid, read at the same
        /// index; it must be filled before that call.
        /// </summary>
        public ArrayList stringAlignment = new ArrayList();
        /// <summary>
        /// Stored only for callers; no member here reads it.
        /// </summary>
        private bool hasPositionColumn = false;
        private int positionColumn = -1;

        // For column re-sizing, the max column width allowed for every column must be fixed
        // so that all columns are shown wholly.

        ArrayList fixedColumnWidth = null;
        /// <summary>
        /// Whether cells can take focus for editing; it drives Select, the cell press handler,
        /// keyboard navigation and the cell search helpers.
        /// </summary>
        private bool canEditCells = false;
        /// <summary>
        /// Enables the Ctrl+Up and Ctrl+Down row moves in ProcessCmdKey.
        /// </summary>
        private bool canMoveRows = false;
        /// <summary>
        /// Gates the copy, paste and selected-text queries, right-click row selection and the
        /// DisableEnableEdit event from AddSelectedItem.
        /// </summary>
        private bool canEditRows = false;

        /// <summary>
        /// Computed by SetColumnHeaderHeight and added to the row heights in ResetHeight and
        /// GetRowLocation.
        /// </summary>
        private int columnHeaderHeight = 0;
        private int rowHeight = 0;
        /// <summary>
        /// Height of the row measured last: the first row in ResetHeight, the row above the target
        /// in GetRowLocation; it sizes the drag image and the lower scroll threshold.
        /// </summary>
        private int currentRowHeight = 0;
        /// <summary>
        /// Stored only for callers through SpaceHeight.
        /// </summary>
        private int gridSpaceHeight;
        /// <summary>
        /// True between a row header press and the release; OnMouseMove hands the drag images over
        /// only while it is set.
        /// </summary>
        private bool isClickDownRowHeader = false;
        /// <summary>
        /// Set when the current cell changes; the next paint clears it and scrolls the parent so
        /// that row is in view.
        /// </summary>
        private bool isCellChange = false;
        /// <summary>
        /// Set by Ctrl-clicks on row headers; the next Shift+Up or Shift+Down then restarts the
        /// range from the current row.
        /// </summary>
        private bool hasMultiSelected = false;
        /// <summary>
        /// Flipped by every ScrollVertical call, which scrolls only when it was false on entry, so
        /// during a drag at most every other mouse move scrolls the parent.
        /// </summary>
        private bool toggleScroll = false;
        /// <summary>
        /// Stays -1 until a caller sets MaxRowCount; CanAdd and CanPasteAdd take their limit as a
        /// parameter instead.
        /// </summary>
        private int maxNumberRows = -1;
        /// <summary>
        /// Height of the tallest template control seen by CreateDataGrid, with combo boxes counted
        /// two pixels taller.
        /// </summary>
        private int preferredRowHeight = 0;
        /// <summary>
        /// Exposed for callers; the height helpers take their own lists as parameters.
        /// </summary>
        ArrayList rowHeights;        

        private char[] END_COLUMN_CHAR = new char[] { '\t' };
        /// <summary>
        /// Rows 0 up to this index ignore plain left presses on their headers, and a left release
        /// over them clears the selection; -1 freezes nothing.
        /// </summary>
        private int freezingRowUpto = -1;
        #endregion

        #region Constructor

        /// <summary>
        /// Starts with empty selection, cut and drag state, attaches the grid's own handlers and
        /// turns on double-buffered user painting; navigation to child tables is off and the grid
        /// is not a tab stop.
        /// </summary>
        public CustomDataGrid()
        {
            selectedRowNumbers = new ArrayList();
            cutRowNumbers = new ArrayList();
            overwriteRowNumbers = new ArrayList();
            currentRowNumber = 0;
            isCutRows = false;
            isDragDrop = false;
            isColumnHeader = false;
            rowResize = false;
            columnResize = false;
            sourceRowNumber = 0;
            selectedColumn = -1;
            readOnlyCells = new ArrayList();
            draggedRowImages = new ArrayList();
            canEditCells = false;
            canEditRows = false;
            canMoveRows = false;
            currentRowHeight = 0;
            preferredRowHeight = 0;
            columnHeaderHeight = 0;
            rowHeights = new ArrayList();
            maxNumberRows = -1;
            this.MoveListItem = null;
            // Removing each handler before adding it keeps it attached only once even if the same
            // sequence runs again.
            this.DataSourceChanged -= new EventHandler(DataSourceChangedHandler);
            this.DataSourceChanged += new EventHandler(DataSourceChangedHandler);
            this.SizeChanged -= new EventHandler(SizeChangedHandler);
            this.SizeChanged += new EventHandler(SizeChangedHandler);
            this.CurrentCellChanged += new EventHandler(CurrentCellChangedHandler);
            this.Enter -= new EventHandler(CustomDataGridEnter);
            this.Enter += new EventHandler(CustomDataGridEnter);
            
            IsAllowMutiSelect = false;
            base.AllowNavigation = false;
            this.TabStop = false;
            this.ResizeRedraw = false;
            // With double buffering and user painting, the drag overlay drawn in OnPaint is
            // composed off-screen together with the grid before it is shown.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        }

        #endregion

        #region Public Properties

        public int FreezingRowUpto
        {
            get { return freezingRowUpto; }
            set { freezingRowUpto = value; }
        }

        public bool IsLeaveOccured
        {
            get { return isLeaveOccured; }
            set { isLeaveOccured = value; }
        }

        public bool IsInDropArea
        {
            get { return isInDropArea; }
        }

        /// <summary>
        /// Must hold one HorizontalAlignment per template control before CreateDataGrid runs, or
        /// the cast there throws.
        /// </summary>
        public ArrayList StringAlignment
        {
            get { return stringAlignment; }
            set { stringAlignment = value; }
        }

        public bool IsDragDrop
        {
            get { return isDragDrop; }
            set { isDragDrop = value; }
        }

        /// <summary>
        /// Cells listed here are painted in the header colour by FormatGridCells and skipped by Tab
        /// and arrow navigation.
        /// </summary>
        public ArrayList ReadOnlyCells
        {
            get { return readOnlyCells; }
            set { readOnlyCells = value; }
        }

        public int SourceRowNumber
        {
            get { return sourceRowNumber; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so a caller's changes alter the grid's selection.
        /// </summary>
        public ArrayList SelectedRows
        {
            get { return selectedRowNumbers; }
        }

        public int CurrentLeaveColumn
        {
            get { return currentLeaveColumn; }
        }

        public int CurrentLeaveRow
        {
            get { return currentLeaveRow; }
        }

        public int PrefRowHeight
        {
            get { return preferredRowHeight; }
            set { preferredRowHeight = value; }
        }

        /// <summary>
        /// Index of the currently selected column, if applicable.
        /// Index will be -1 if no column has focus.
        /// </summary>
        public int SelectedColumn
        {
            get { return selectedColumn; }
            set { this.selectedColumn = value; }
        }

        public ArrayList RowHeights
        {
            get { return rowHeights; }
            set { rowHeights = value; }
        }

        public bool AllowDelete
        {
            get { return allowDelete; }
            set { allowDelete = value; }
        }

        public int DataGridHeight
        {
            get { return dataGridHeight; }
            set { dataGridHeight = value; }
        }

        /// <summary>
        /// TextStringChanged
        /// </summary>
        public bool TextStringChanged
        {
            get { return textStringChanged; }
            set { textStringChanged = value; }
        }

        /// <summary>
        /// Get/set default datarow values
        /// </summary>
        public ArrayList DefaultDataRow
        {
            get { return this.defaultRowData; }
            set { this.defaultRowData = value; }
        }

        public bool IsAllowMutiSelect
        {
            get { return allowMultiSelect; }
            set { allowMultiSelect = value; }
        }

        public bool IsRowResizable
        {
            get { return rowResize; }
            set { rowResize = value; }
        }

        public bool IsColumnResizable
        {
            get { return columnResize; }
            set { columnResize = value; }
        }
      
        public bool CanEditCells
        {
            get { return canEditCells; }
            set { canEditCells = value; }
        }

        public bool IsRowMove
        {
            get { return canMoveRows; }
            set { canMoveRows = value; }
        }

        public bool IsRowEdit
        {
            get { return canEditRows; }
            set { canEditRows = value; }
        }

        public bool HasPosition
        {
            get { return hasPositionColumn; }
            set { hasPositionColumn = value; }
        }

        public int PositionColumn
        {
            get { return positionColumn; }
            set { positionColumn = value; }
        }

        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; }
        }

        public int ColumnHeaderHeight
        {
            get { return this.columnHeaderHeight; }
        }

        public int SpaceHeight
        {
            get { return this.gridSpaceHeight; }
            set { this.gridSpaceHeight = value; }
        }

        /// <summary>
        /// Reads the FocusedControl property of the current cell's column style by reflection; it
        /// throws when there is no table style or the style lacks that property.
        /// </summary>
        public Control FocusedControl
        {
            get
            {
                object style = TableStyles[0].GridColumnStyles[CurrentCell.ColumnNumber];
                Control ctrl = (Control)style.GetType().InvokeMember(FOCUSED_CONTROL_METHOD, BindingFlags.GetProperty, null, style, null);
                return ctrl;
            }
        }

        /// <summary>
        /// Stored for callers; the capacity checks CanAdd and CanPasteAdd receive their limit as an
        /// argument.
        /// </summary>
        public int MaxRowCount
        {
            get { return maxNumberRows; }
            set { maxNumberRows = value; }
        }

        public bool DataSourceModified
        {
            get { return dataSourceModified; }
            set { dataSourceModified = value; }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the base grid releases its own
            // resources.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Win32

        /// <summary>
        /// Retrieves information about the specified window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        #region Create/Load Grid

        /// <summary>
        /// Create the grid.
        /// </summary>
        public bool CreateDataGrid(Control[] CtrlArray, ArrayList DataArray)
        {
            // Rebuilds the grid from scratch: one column style and one table column per template
            // control, optional rows from DataArray, then binding and selection reset. Any
            // exception makes it return false, possibly leaving a partly built table or style.
            try
            {
                // Invokes DetachEvents on the previous column styles before TableStyles is cleared
                // and replaced below.
                this.DetachEvents();

                // Keeps DataSourceChangedHandler from marking the grid modified while the new
                // table is bound.
                this.isLoading = true;

                DataGridTableStyle tableStyle = new DataGridTableStyle();
                tableStyle.BackColor = SystemColors.Window;

                tableData = new System.Data.DataTable(TABLE_DATA);

                tableStyle.MappingName = tableData.TableName;

                // Collects the indices of check box controls in ascending order, so the schema
                // loop can walk it with a single cursor.
                ArrayList boolColumns = new ArrayList();

                BringToFront();
                Visible = true;
                CaptionVisible = false;

                this.BackgroundColor = SystemColors.Window;
                this.dataSourceModified = false;

                this.Show();
                bool isCalculated = false;  // comboBox preferred row height

                int totWidth = 0;

                fixedColumnWidth = new ArrayList();
                this.MoveListItem = null;
                this.currentRowHeight = 0;
                this.preferredRowHeight = 0;
                // The header height measured here is used by ResetHeight and GetRowLocation.
                this.SetColumnHeaderHeight();
                this.maxNumberRows = -1;

                // Controls are matched by exact type, so subclasses of these four types get no
                // column style, although the schema loop below still gives every control a table
                // column. Each control's Tag string becomes both the mapping name and the header
                // text, and its width is recorded in fixedColumnWidth.
                for (int x = 0; x < CtrlArray.Length; x++)
                {
                    if (CtrlArray[x].GetType().Equals(typeof(CustomTextBox.CCustomTextBox)))
                    {
                        CustomDataGridCustomTextBoxColumn col = new CustomDataGridCustomTextBoxColumn(CtrlArray[x], x);
                        col.MappingName = (string)CtrlArray[x].Tag;
                        col.HeaderText = (string)CtrlArray[x].Tag;
                        col.InputLength = ((CustomTextBox.CCustomTextBox)CtrlArray[x]).MaxLength;

                        Graphics g = this.CreateGraphics();
                        float w = g.MeasureString(CtrlArray[x].Name, this.Font).Width;
                        g.Dispose();

                        col.Width = CtrlArray[x].Width + 5; // +5 to avoid cell contents from being clipped
                        fixedColumnWidth.Add(CtrlArray[x].Width + 5);
                        // stringAlignment is indexed by control position and cast to
                        // HorizontalAlignment, so it needs a value for every control.
                        col.Alignment = (HorizontalAlignment)this.stringAlignment[x];
                        col.ReadOnly = ((CustomTextBox.CCustomTextBox)CtrlArray[x]).ReadOnly;
                        col.NullText = string.Empty;
                        col.WidthChanged -= new System.EventHandler(this.ColumnWidthChanged);
                        col.WidthChanged += new System.EventHandler(this.ColumnWidthChanged);
                        col.SetTextBoxCellFormat -= new FormatCellEventHandler(this.FormatGridCells);
                        col.SetTextBoxCellFormat += new FormatCellEventHandler(this.FormatGridCells);
                        col.DatagridHasModified -= new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DatagridHasModified += new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DisableEnableEdit -= new CustomDataGrid.ControlFocusEvent(this.DisableEnableEditHandler);
                        col.DisableEnableEdit += new CustomDataGrid.ControlFocusEvent(this.DisableEnableEditHandler);
                        col.ControlEnter -= new CustomDataGrid.ControlEvent(this.ControlEnterHandler);
                        col.ControlEnter += new CustomDataGrid.ControlEvent(this.ControlEnterHandler);
                        // Leaving a text cell writes the edited text back through SaveEditedText.
                        col.CurrentCellLeave += new FormatCellEventHandler(this.SaveEditedText);

                        tableStyle.GridColumnStyles.Add(col);
                        ((TextBoxBase)col.TextBox).AutoSize = true;
                        col.IsUpDown = false;

                        // preferredRowHeight ends as the tallest template height.
                        if (CtrlArray[x].Height > this.preferredRowHeight)
                        {
                            this.preferredRowHeight = CtrlArray[x].Height;
                        }

                        totWidth = totWidth + col.Width;
                    }
                    else if (CtrlArray[x].GetType().Equals(typeof(CheckBox)))
                    {
                        CustomDataGridBoolColumn col = new CustomDataGridBoolColumn(x);
                        col.MappingName = (string)CtrlArray[x].Tag;
                        col.HeaderText = (string)CtrlArray[x].Tag;

                        Graphics g = this.CreateGraphics();
                        float w = g.MeasureString(((CheckBox)(CtrlArray[x])).Name, this.Font).Width;
                        g.Dispose();

                        col.Width = CtrlArray[x].Width;
                        fixedColumnWidth.Add(CtrlArray[x].Width);
                        col.AllowNull = false;
                        col.Alignment = (HorizontalAlignment)this.stringAlignment[x];
                        col.WidthChanged -= new System.EventHandler(this.ColumnWidthChanged);
                        col.WidthChanged += new System.EventHandler(this.ColumnWidthChanged);
                        col.SetCellFormat -= new FormatCellEventHandler(this.FormatGridCells);
                        col.SetCellFormat += new FormatCellEventHandler(this.FormatGridCells);
                        col.DatagridHasModified -= new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DatagridHasModified += new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.IsUpDown = false;
                        tableStyle.GridColumnStyles.Add(col);
                        boolColumns.Add(x);
                        totWidth = totWidth + col.Width;
                    }
                    else if (CtrlArray[x].GetType().Equals(typeof(ComboBox)))
                    {
                        CustomDataGridComboBoxColumn col = new CustomDataGridComboBoxColumn(CtrlArray[x], x);
                        col.MappingName = (string)CtrlArray[x].Tag;
                        col.HeaderText = (string)CtrlArray[x].Tag;

                        Graphics g = this.CreateGraphics();
                        float w = g.MeasureString(((ComboBox)CtrlArray[x]).Name, this.Font).Width;
                        g.Dispose();

                        col.Width = CtrlArray[x].Width;
                        fixedColumnWidth.Add(CtrlArray[x].Width);
                        col.NullText = string.Empty;
                        col.Alignment = (HorizontalAlignment)this.stringAlignment[x];
                        col.WidthChanged -= new System.EventHandler(this.ColumnWidthChanged);
                        col.WidthChanged += new System.EventHandler(this.ColumnWidthChanged);
                        col.SetComboCellFormat -= new FormatCellEventHandler(this.FormatGridCells);
                        col.SetComboCellFormat += new FormatCellEventHandler(this.FormatGridCells);
                        col.DatagridHasModified -= new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DatagridHasModified += new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DisableEnableEdit -= new CustomDataGrid.ControlFocusEvent(this.DisableEnableEditHandler);
                        col.DisableEnableEdit += new CustomDataGrid.ControlFocusEvent(this.DisableEnableEditHandler);
                        col.ControlEnter -= new CustomDataGrid.ControlEvent(this.ControlEnterHandler);
                        col.ControlEnter += new CustomDataGrid.ControlEvent(this.ControlEnterHandler);
                        // Leaving a combo cell writes its text back through LeaveComboCell.
                        col.LeaveComboCell += new FormatCellEventHandler(this.LeaveComboCell);

                        col.IsUpDown = true;
                        tableStyle.GridColumnStyles.Add(col);

                        // Combo boxes count two pixels taller than their height when finding the
                        // tallest template.
                        if (CtrlArray[x].Height + 2 > this.preferredRowHeight)
                        {
                            this.preferredRowHeight = CtrlArray[x].Height + 2;
                        }

                        // Only the first combo box sets the style's row height, from the column's
                        // ComboBoxHeight plus 2.
                        if (isCalculated == false)  // Grid will take comboBox's Height as row's Height.
                        {
                            tableStyle.PreferredRowHeight = col.ComboBoxHeight + 2;
                            isCalculated = true;
                        }
                    }
                    else if (CtrlArray[x].GetType().Equals(typeof(CustomNumericUpDown.CustomNumericUpDown)))
                    {
                        CustomDataGridNumUpDownColumn col = new CustomDataGridNumUpDownColumn(CtrlArray[x], x);
                        col.MappingName = (string)CtrlArray[x].Tag;
                        col.HeaderText = (string)CtrlArray[x].Tag;

                        Graphics g = this.CreateGraphics();
                        float w = g.MeasureString(((NumericUpDown)CtrlArray[x]).Name, this.Font).Width;
                        g.Dispose();

                        col.Width = CtrlArray[x].Width;
                        fixedColumnWidth.Add(CtrlArray[x].Width);
                        col.Alignment = (HorizontalAlignment)this.stringAlignment[x];
                        col.ReadOnly = ((NumericUpDown)(CtrlArray[x])).ReadOnly;
                        col.NullText = string.Empty;
                        col.WidthChanged -= new System.EventHandler(this.ColumnWidthChanged);
                        col.WidthChanged += new System.EventHandler(this.ColumnWidthChanged);
                        col.SetNumCellFormat -= new FormatCellEventHandler(this.FormatGridCells);
                        col.SetNumCellFormat += new FormatCellEventHandler(this.FormatGridCells);
                        col.DatagridHasModified -= new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DatagridHasModified += new FormatCellEventHandler(this.CustomDatagridHasModified);
                        col.DisableEnableEdit -= new CustomDataGrid.ControlFocusEvent(this.DisableEnableEditHandler);
                        col.DisableEnableEdit += new CustomDataGrid.ControlFocusEvent(this.DisableEnableEditHandler);
                        col.ControlEnter -= new CustomDataGrid.ControlEvent(this.ControlEnterHandler);
                        col.ControlEnter += new CustomDataGrid.ControlEvent(this.ControlEnterHandler);
                        // Every spin change writes the value back through SaveEditedText.
                        col.ChangeSpinValue += new FormatCellEventHandler(this.SaveEditedText);
                        col.IsUpDown = true;

                        if (CtrlArray[x].Height > this.preferredRowHeight)
                        {
                            this.preferredRowHeight = CtrlArray[x].Height;
                        }

                        tableStyle.GridColumnStyles.Add(col);
                    }
                }

                // boolPos walks boolColumns in step with the control index: a control whose index
                // matches the next recorded check box index gets a bool column and advances the
                // cursor, every other control gets a string column, the DataTable default.
                // Example: check boxes at 1 and 3 among five controls give string, bool, string,
                // bool, string.
                int boolPos = 0;

                // Build Schema from the Controls
                for (int w = 0; w < CtrlArray.Length; w++)
                {
                    if (boolPos < boolColumns.Count)
                    {
                        int boolMark = int.Parse(boolColumns[boolPos].ToString());
                        if (w == boolMark)
                        {
                            this.tableData.Columns.Add((string)CtrlArray[w].Tag, typeof(bool));
                            boolPos++;
                        }
                        else
                        {
                            this.tableData.Columns.Add((string)CtrlArray[w].Tag);
                        }
                    }
                    else
                    {
                        this.tableData.Columns.Add((string)CtrlArray[w].Tag);
                    }
                }

                // Bind data to the datatable first

                if (DataArray != null)
                {
                    // Each DataArray entry is an ArrayList holding one row's values by column
                    // position, stored through ToString; an entry with more values than columns
                    // throws, and the method returns false.
                    for (int y = 0; y < DataArray.Count; y++)
                    {
                        DataRow dataRow = tableData.NewRow();

                        for (int k = 0; k < ((ArrayList)DataArray[y]).Count; k++)
                        {
                            dataRow[k] = ((ArrayList)DataArray[y])[k].ToString();
                        }

                        // Rows are added without AcceptChanges, so they stay in the Added state
                        // until a later operation accepts them.
                        tableData.Rows.Add(dataRow);
                    }
                }

                // This assignment raises DataSourceChanged, which isLoading causes to be ignored.
                this.DataSource = tableData;

                tableStyle.GridLineColor = Color.DarkGray;
                tableStyle.GridLineStyle = DataGridLineStyle.Solid;

                // The new style's MappingName equals the table name, so it applies to the table
                // just bound.
                this.TableStyles.Clear();
                this.TableStyles.Add(tableStyle);

                // Turn control on
                this.Enabled = true;
                this.Visible = true;

                this.Focus();

                // Has to set to allowNew false from here to avoid circular loop
                (this.DataSource as System.Data.DataTable).DefaultView.AllowNew = false;
                // Sorting is turned off on the style; OnMouseUp sorts by itself when the grid's
                // AllowSorting is set.
                this.TableStyles[0].AllowSorting = false;

                this.isLoading = false;
                // The new grid starts with no rows in the selection list and no recorded leave
                // position.
                this.ClearSelectedItems();
                this.currentLeaveColumn = -1;
                this.currentLeaveRow = -1;

                return true;
            }
            catch (Exception)
            {
                // isLoading is reset on failure as well, so later DataSource changes mark the grid
                // modified again.
                this.isLoading = false;

                return false;
            }
        }   //end of CreateDataGrid()

        #endregion

        #region Selection

        /// <summary>
        /// To add selected item.
        /// </summary>
        /// <param name="item">A row number.</param>
        public void AddSelectedItem(object item)
        {
            // Row numbers are stored without duplicates; ArrayList.IndexOf compares with Equals,
            // so boxed ints match by value. The visual selection is left to SelectRow.
            // DisableEnableEdit is raised on every call while row editing is on, even when the row
            // was already listed.
            if (this.selectedRowNumbers.Count > 0)
            {
                if (this.selectedRowNumbers.IndexOf(item) < 0)
                    selectedRowNumbers.Add(item);
            }
            else
            {
                selectedRowNumbers.Add(item);
            }

            if (this.IsRowEdit == true)
            {
                if (DisableEnableEdit != null)
                {
                    DisableEnableEdit(this);
                }
            }
        }

        /// <summary>
        /// To clear selected item.
        /// </summary>
        public void ClearSelectedItems()
        {
            // Resets hasMultiSelected too, so the next Shift+arrow starts a new range; the visual
            // selection is left unchanged.
            if (this.selectedRowNumbers != null && selectedRowNumbers.Count > 0)
            {
                selectedRowNumbers.Clear();
            }
            hasMultiSelected = false;
        }

        #endregion

        #region Add Rows

        /// <summary>
        /// To add a row at the end of the grid.
        /// </summary>
        public bool AddRow()
        {
            // Appends a row filled from DefaultDataRow and makes it the current and only selected
            // row; if anything throws, for example when DefaultDataRow was never set, the method
            // returns false.
            try
            {
                DataRow dataRow = tableData.NewRow();

                for (int x = 0; x < defaultRowData.Count; x++)
                {
                    dataRow[x] = defaultRowData[x].ToString();
                }

                // InsertAt with an index equal to Count appends the row at the end.
                tableData.Rows.InsertAt(dataRow, tableData.Rows.Count);
                // Accepting at once leaves the new row Unchanged, so a later Delete only marks it
                // until the next AcceptChanges.
                tableData.AcceptChanges();

                if (tableData.Rows.Count > 0)
                {
                    SelectRow(tableData.Rows.Count - 1);
                    this.CurrentRowIndex = tableData.Rows.Count - 1;
                }

                if (tableData.Rows.Count > 0)
                {
                    currentRowNumber = tableData.Rows.Count - 1;
                }
                // The list is emptied so the new row becomes the only selected row.
                selectedRowNumbers.Clear();
                AddSelectedItem(currentRowNumber);
                // -1 means no column has focus.
                this.selectedColumn = -1;

                dataSourceModified = true;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To insert a row.
        /// </summary>
        /// <param name="IsInsertAfter">To specify where to insert the row.</param>
        public bool InsertRow(bool IsInsertAfter)
        {
            // Inserts a default row next to the lowest selected row: at its index, or one below
            // when IsInsertAfter. Example: selection {4, 2} sorts to {2, 4}, and inserting after
            // puts the row at index 3 and selects it. With nothing selected the index lookup
            // throws and the method returns false.
            try
            {
                DataRow dataRow = tableData.NewRow();

                for (int x = 0; x < defaultRowData.Count; x++)
                {
                    dataRow[x] = defaultRowData[x].ToString();
                }

                // Sorting happens in place, so the stored selection order changes for later
                // callers.
                selectedRowNumbers.Sort();
                int selectedRowNum = int.Parse(selectedRowNumbers[0].ToString());
                if (IsInsertAfter)
                {
                    tableData.Rows.InsertAt(dataRow, selectedRowNum + 1);
                }
                else
                {
                    tableData.Rows.InsertAt(dataRow, selectedRowNum);
                }
                this.tableData.AcceptChanges();

                this.ClearSelectedItems();

                if (IsInsertAfter)
                {
                    SelectRow(selectedRowNum + 1);
                    this.CurrentRowIndex = selectedRowNum + 1;
                    currentRowNumber = selectedRowNum + 1;
                    AddSelectedItem(selectedRowNum + 1);
                }
                else
                {
                    SelectRow(selectedRowNum);
                    this.CurrentRowIndex = selectedRowNum;
                    currentRowNumber = selectedRowNum;
                    AddSelectedItem(selectedRowNum);
                }

                this.selectedColumn = -1;

                this.dataSourceModified = true;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To delete rows that have been cutted during the operation.
        /// </summary>
        private bool DeleteCutRows()
        {
            // Deletes the rows listed in cutRowNumbers and moves dragRowNumber so it still names
            // the same row once they are gone.
            try
            {
                // removedPos ends as the highest cut row index.
                int removedPos = 0;
                cutRowNumbers.Sort();

                // Walking downwards keeps the lower indices valid whether Delete removes a row at
                // once (a row never accepted) or only marks it until AcceptChanges.
                for (int x = cutRowNumbers.Count - 1; x >= 0; x--)
                {
                    if ((int)cutRowNumbers[x] > removedPos)
                        removedPos = (int)cutRowNumbers[x];
                    tableData.Rows[int.Parse(cutRowNumbers[x].ToString())].Delete();
                }

                // Example: cut rows {2, 3} with dragRowNumber 6: removedPos is 3 and 6 > 3 - 2, so
                // the loop lowers 6 to 5 (6 >= 3) and then to 4 (5 >= 2), which is where the old
                // row 6 sits after rows 2 and 3 are removed.
                if (this.dragRowNumber > (removedPos - cutRowNumbers.Count))
                {
                    for (int x = cutRowNumbers.Count - 1; x >= 0; x--)
                    {
                        if (this.dragRowNumber >= (int)cutRowNumbers[x])
                            this.dragRowNumber--;
                    }
                }
                // Unbound while the deletions are accepted: Mono's DataGrid would keep its current cell on a row that is gone.
                this.DataSource = null;
                tableData.AcceptChanges();
                this.DataSource = this.tableData;
                dataSourceModified = true;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Remove Rows

        /// <summary>
        /// To delete selected rows.
        /// </summary>
        public bool DeleteRows()
        {
            // Deletes every row in the selection list and then selects the row that followed the
            // first run of selected rows, or row 0 when that run reached the end of the table.
            try
            {
                // Returns false without changes when there is no table, the table is empty or
                // nothing is selected.
                if (tableData != null && tableData.Rows.Count > 0 &&
                    selectedRowNumbers.Count > 0)
                {
                    selectedRowNumbers.Sort();

                    // The loop counts the run of consecutive selected rows starting at the first
                    // one and stops just past it, so firstSelectedRow - rowCount is where the row
                    // after that run lands once the selection is deleted. Example: {2, 3, 4} in
                    // ten rows stops at 5 with a count of 3, selecting new row 2, which was row 5;
                    // {2, 5} stops at 3 with a count of 1, selecting new row 2, which was row 3.
                    int rowCount = 0;

                    int firstSelectedRow = 0;
                    int lastSelectedRow = int.Parse(selectedRowNumbers[selectedRowNumbers.Count - 1].ToString());

                    firstSelectedRow = int.Parse(selectedRowNumbers[0].ToString());
                    for (; firstSelectedRow <= lastSelectedRow; firstSelectedRow++)
                    {
                        if (selectedRowNumbers.Contains(firstSelectedRow))
                        {
                            rowCount++;
                        }
                        else
                        {
                            break;
                        }

                        // When the selection is one run that ends at the last row, both values
                        // become 0 so row 0 is selected afterwards. Example: {7, 8, 9} in ten
                        // rows.
                        if (int.Parse(selectedRowNumbers[selectedRowNumbers.Count - 1].ToString()) == tableData.Rows.Count - 1 &&
                           selectedRowNumbers.Count == rowCount)
                        {
                            firstSelectedRow = 0;
                            rowCount = 0;
                            break;
                        }
                    }

                    // Deleting from the highest index down keeps the remaining indices valid, as
                    // in DeleteCutRows.
                    for (int x = selectedRowNumbers.Count - 1; x >= 0; x--)
                    {
                        tableData.Rows[int.Parse(selectedRowNumbers[x].ToString())].Delete();
                    }

                    ClearSelectedItems();
                    tableData.AcceptChanges();

                    // With rows left, the chosen row becomes the current row and the only selected
                    // one; with none left, DisableEnableEdit is raised instead.
                    if (tableData.Rows.Count > 0)
                    {
                        this.SelectRow(firstSelectedRow - rowCount);
                        CurrentRowIndex = firstSelectedRow - rowCount;
                        currentRowNumber = CurrentRowIndex;
                        ClearSelectedItems();
                        AddSelectedItem(firstSelectedRow - rowCount);
                    }
                    else
                    {
                        //all rows deleted
                        if (DisableEnableEdit != null)
                        {
                            DisableEnableEdit(this);
                        }
                    }

                    this.dataSourceModified = true;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// To check whether the rows in the clipboard can be pasted into the grid.
        /// </summary>
        public bool CanPaste()
        {
            // True only when the table has rows, row editing is on, at least one row is selected
            // and the clipboard's Unicode text contains a CRLF, the row terminator the copy
            // methods write; any clipboard failure gives false.
            bool IsCanPaste = false;
            try
            {
                if (tableData != null &&
                   tableData.Rows.Count > 0 &&
                   this.IsRowEdit == true)
                {
                    System.Windows.Forms.IDataObject ClipData = Clipboard.GetDataObject();

                    string RowString = (string)ClipData.GetData(DataFormats.UnicodeText, true);

                    if (RowString != null &&
                        RowString.IndexOf(END_ROW) != -1 &&
                        this.selectedRowNumbers.Count > 0)
                    {
                        IsCanPaste = true;
                    }
                }
                return IsCanPaste;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To check whether the clipboard can be pasted into grid.
        /// It is used when users want to append the rows at the bottom of the grid.
        /// </summary>
        public bool CanPasteAdd(int Max)
        {
            // Refuses a paste that would push rows past Max. Example: 5 clipboard rows onto 2
            // selected rows whose last is row 7 give LastSelectedRow 8 and FinalRow 8 + 3 = 11, so
            // with Max 10 the paste is refused. When the clipboard holds no more rows than are
            // selected the answer is true, and any exception gives false.
            bool isCanPaste = true;
            try
            {
                int ClipRowCount = GetClipboardRowCount();
                int SelectedRowCount = selectedRowNumbers.Count;

                if (ClipRowCount > SelectedRowCount)
                {
                    int LastSelectedRow = GetLastSelectedRow() + 1;
                    int FinalRow = LastSelectedRow + (ClipRowCount - SelectedRowCount);
                    if (FinalRow > Max)
                    {
                        isCanPaste = false;
                    }
                }
                return isCanPaste;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To check whether new row can be added to the grid.
        /// </summary>
        public bool CanAdd(int Max)
        {
            // False when there is no table or one more row would exceed Max; with Max 10 and 10
            // rows the answer is false.
            bool isCanAdd = true;
            try
            {
                if (tableData != null)
                {
                    if (tableData.Rows.Count + 1 > Max)
                    {
                        isCanAdd = false;
                    }
                }
                else
                {
                    isCanAdd = false;
                }
                return isCanAdd;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To check whether there are any selected rows can be copied.
        /// </summary>
        public bool CanCopy()
        {
            // True when the table has rows and row editing is on; unlike GetSelectedText it does
            // not require a selection.
            bool isCanCopy = false;
            try
            {
                if (tableData != null &&
                    tableData.Rows.Count > 0 &&
                    this.IsRowEdit == true)
                {
                    isCanCopy = true;
                }
                return isCanCopy;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// To get selected text.
        /// </summary>
        public string GetSelectedText()
        {
            // Returns the selected rows' text without touching the clipboard or the cut state, for
            // example "A\t1\r\nB\t2\r\n" for two selected rows of two columns; an empty string
            // when the conditions fail or anything throws.
            try
            {
                string RowText = string.Empty;
                if (tableData != null &&
                    tableData.Rows.Count > 0 &&
                    this.IsRowEdit == true &&
                    selectedRowNumbers.Count > 0)
                {
                    StringBuilder RowBuild = new StringBuilder();

                    // Sorting in place puts the rows in table order and also reorders the shared
                    // list.
                    selectedRowNumbers.Sort();

                    for (int x = 0; x < selectedRowNumbers.Count; x++)
                    {
                        for (int y = 0; y < tableData.Columns.Count; y++)
                        {
                            RowBuild.Append(tableData.Rows[int.Parse(selectedRowNumbers[x].ToString())][y].ToString());
                            // No tab follows the last cell of a row; CRLF follows every row,
                            // including the last.
                            if (y < tableData.Columns.Count - 1)
                            {
                                RowBuild.AppendFormat(END_COLUMN);
                            }
                        }
                        RowBuild.AppendFormat(END_ROW);
                    }
                    RowText = RowBuild.ToString();
                }
                return RowText;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// To get selected rows.
        /// </summary>
        private string GetSelectedRows()
        {
            // Builds the same text as GetSelectedText without its checks, and also snapshots the
            // selection into cutRowNumbers with isCutRows false; the drag and keyboard move paths
            // use it so the following PasteInsert knows which rows to remove.
            try
            {
                StringBuilder RowBuild = new StringBuilder();

                selectedRowNumbers.Sort();

                for (int x = 0; x < selectedRowNumbers.Count; x++)
                {
                    for (int y = 0; y < tableData.Columns.Count; y++)
                    {
                        RowBuild.Append(tableData.Rows[int.Parse(selectedRowNumbers[x].ToString())][y].ToString());
                        if (y < tableData.Columns.Count - 1)
                        {
                            RowBuild.AppendFormat(END_COLUMN);
                        }
                    }
                    RowBuild.AppendFormat(END_ROW);
                }

                cutRowNumbers = (ArrayList)selectedRowNumbers.Clone();

                this.isCutRows = false;

                return RowBuild.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// To copy the selected rows to the clipboard.
        /// </summary>
        public string CopyRows()
        {
            // Puts the same text on the clipboard; cutRowNumbers is snapshotted but isCutRows
            // stays false, so a later paste leaves the source rows in place.
            try
            {
                StringBuilder RowBuild = new StringBuilder();

                selectedRowNumbers.Sort();

                for (int x = 0; x < selectedRowNumbers.Count; x++)
                {
                    for (int y = 0; y < tableData.Columns.Count; y++)
                    {
                        RowBuild.Append(tableData.Rows[int.Parse(selectedRowNumbers[x].ToString())][y].ToString());
                        if (y < tableData.Columns.Count - 1)
                        {
                            RowBuild.AppendFormat(END_COLUMN);
                        }
                    }
                    RowBuild.AppendFormat(END_ROW);
                }

                Clipboard.SetDataObject(RowBuild.ToString());

                cutRowNumbers = (ArrayList)selectedRowNumbers.Clone();

                this.isCutRows = false;

                return RowBuild.ToString();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// To cut the selected rows to the clipboard.
        /// </summary>
        public bool CutRows()
        {
            // The rows are not removed here: they stay in the table, marked by cutRowNumbers and
            // isCutRows, until the next PasteInsert or PasteOverwrite deletes them, yet the grid
            // is marked modified at once.
            try
            {
                StringBuilder RowBuild = new StringBuilder();

                selectedRowNumbers.Sort();

                for (int x = 0; x < selectedRowNumbers.Count; x++)
                {
                    for (int y = 0; y < tableData.Columns.Count; y++)
                    {
                        RowBuild.Append(tableData.Rows[int.Parse(selectedRowNumbers[x].ToString())][y].ToString());
                        if (y < tableData.Columns.Count - 1)
                        {
                            RowBuild.AppendFormat(END_COLUMN);
                        }
                    }
                    RowBuild.AppendFormat(END_ROW);
                }

                Clipboard.SetDataObject(RowBuild.ToString());

                cutRowNumbers = (ArrayList)selectedRowNumbers.Clone();

                this.isCutRows = true;

                this.dataSourceModified = true;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To paste the rows in the clipboard into the grid.
        /// It can decide whether to paste by overwrite or 
        /// by insert.
        /// </summary>
        public bool PasteRows(bool IsOverwrite, int PasteInsertPosition, string pasteString)
        {
            // PasteOverwrite ignores pasteString and reads the clipboard itself, while PasteInsert
            // uses pasteString and PasteInsertPosition.
            try
            {
                if (IsOverwrite == true)
                {
                    return PasteOverwrite();
                }
                else
                {
                    return PasteInsert(PasteInsertPosition, pasteString);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region Select Row

        /// <summary>
        /// To select the row in the grid.
        /// </summary>
        public void SelectRow(int row)
        {
            // Changes only DataGrid's visual selection; callers add the row to selectedRowNumbers
            // themselves. With no table or an out-of-range row the selection step is skipped but
            // the focus and event steps still run, and ControlEnter is raised on every call.
            try
            {
                if (tableData != null && row >= 0 && row < tableData.Rows.Count)
                {
                    if (!IsSelected(row))
                    {
                        Select(row);
                    }
                }

                //if focus is on the same window, retain focus
                if (this.ContainsFocus)
                {
                    // When focus is inside a child such as a cell editor, it moves to the grid
                    // itself.
                    if (!this.Focused)
                    {
                        this.Focus();
                    }
                }

                if (ControlEnter != null) ControlEnter(this, new EventArgs());
            }
            catch
            {
                // On failure the grid simply takes focus.
                this.Focus();
            }
        }

        protected override void Select(bool directed, bool forward)
        {
            // Mono selects the control on every mouse click; a click only focuses the grid, as on Windows.
            if (Control.MouseButtons != MouseButtons.None) { this.Focus(); return; }
            // Entering a grid with rows: with cell editing, the cell from FindFirstCell gets the
            // edit when it is editable, and otherwise, or without cell editing, row 0 becomes
            // current and selected. tableData must exist, because this test reads its rows without
            // a null check.
            if ((this.ContainsFocus == false) && (tableData.Rows.Count > 0))
            {
                if (this.CanEditCells == true)
                {
                    CellPosition startCell = new CellPosition();

                    this.FindFirstCell(ref startCell);

                    if (this.IsCellReadOnly(startCell.RowNum, startCell.ColomnNum) == false)
                    {
                        this.selectedColumn = startCell.ColomnNum;
                        // The found cell becomes current, editing begins in its column and the row
                        // selection list is emptied.
                        this.CurrentCell = new DataGridCell(startCell.RowNum, startCell.ColomnNum);
                        this.CurrentRowIndex = this.CurrentCell.RowNumber;
                        this.BeginEdit(this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber], this.CurrentCell.RowNumber);
                        this.ClearSelectedItems();
                        this.Invalidate();
                    }
                    else
                    {
                        this.selectedRowNumbers.Clear();
                        this.CurrentCell = new DataGridCell(0, 0);
                        this.SelectRow(0);
                        AddSelectedItem(0);
                        this.Invalidate();
                        base.Select(directed, forward);
                    }
                }
                else
                {
                    this.selectedRowNumbers.Clear();
                    this.CurrentCell = new DataGridCell(0, 0);
                    this.SelectRow(0);
                    AddSelectedItem(0);
                    this.Invalidate();
                    base.Select(directed, forward);
                }
            }
            else
            {
                // Leaving a focused grid: GetNextControl walks the parent's children from this
                // grid, skipping controls that are not tab stops, hidden or disabled; for a
                // container it tries the control after each of its children in turn. With nothing
                // found, the top-level control selects its next control, wrapping around.
                if (base.ContainsFocus)
                {
                    Control c = base.Parent.GetNextControl(this, forward);
                    while (c != null && (c.TabStop == false || c.Visible == false || c.Enabled == false))
                    {
                        if (c.Controls.Count > 0)
                        {
                            for (int i = 0; i < c.Controls.Count; i++)
                            {
                                c = c.GetNextControl(c.Controls[i], forward);
                                if (c == null || (c != null && c.TabStop == true && c.Enabled == true && c.Visible == true))
                                    break;
                            }
                        }
                        else
                            c = base.Parent.GetNextControl(c, forward);
                    }
                    if (c != null)
                        c.Focus();
                    else
                        base.TopLevelControl.SelectNextControl(this, forward, true, true, true);
                }
                else
                    base.Select(directed, forward);
            }
        }

        /// <summary>
        /// Keeps a y position of this grid inside the visible area of its parent by shifting the
        /// parent's scroll offset; returns true when a scroll was queued.
        /// </summary>
        private bool ScrollVertical(int yLocation)
        {
            bool hit = false;
            int lowerCoordinate = 0;
            int upperCoordinate = 0;

            try
            {
                Object parent = this.Parent;
                ScrollableControl scrollableControl = null;

                this.GetScrollableControl(parent, ref scrollableControl);

                if (scrollableControl != null)
                {
                    int scrollHeight = 0;

                    // A visible horizontal scroll bar lowers the bottom limit by its height.
                    if (HasHorizontalScrollbar(scrollableControl))
                    {
                        scrollHeight = SystemInformation.HorizontalScrollBarHeight;
                    }

                    // Points within 10 pixels of the parent's top count as above the visible area.
                    lowerCoordinate = 10;

                    // Example: parent height 300, row height 20 and a 17-pixel horizontal bar give
                    // 263; a point 250 pixels down a grid placed 30 pixels down the parent sits at
                    // 280, so the parent scrolls down by 17.
                    upperCoordinate = (scrollableControl).Bounds.Height -
                                      currentRowHeight -
                                      scrollHeight;

                    // Above the top band the parent scrolls up by the point's distance from the
                    // parent's top.
                    if (yLocation + this.Bounds.Y <= lowerCoordinate && (toggleScroll != true))
                    {
                        Point position = new Point();
                        // AutoScrollPosition reads back negative offsets, so absolute values give
                        // the positive offsets its setter expects.
                        position.X = System.Math.Abs(scrollableControl.AutoScrollPosition.X);
                        position.Y = System.Math.Abs(scrollableControl.AutoScrollPosition.Y) - System.Math.Abs(yLocation + this.Bounds.Y);
                        ChangeVerticalPosition(scrollableControl, position);
                        hit = true;
                    }
                    else if (yLocation + this.Bounds.Y > upperCoordinate && (toggleScroll != true))
                    {
                        Point position = new Point();
                        position.X = System.Math.Abs(scrollableControl.AutoScrollPosition.X);
                        position.Y = System.Math.Abs(scrollableControl.AutoScrollPosition.Y) +
                                                     System.Math.Abs(yLocation + this.Bounds.Y - upperCoordinate);
                        ChangeVerticalPosition(scrollableControl, position);
                        hit = true;
                    }
                }
                // Flipped on every call, including calls that did not scroll.
                this.toggleScroll = !this.toggleScroll;
                return hit;
            }
            catch
            {
                hit = false;
                return hit;
            }
        }

        /// <summary>
        /// Returns the object cast to ScrollableControl when its type derives from it, otherwise
        /// null; IsSubclassOf is false for ScrollableControl itself.
        /// </summary>
        private void GetScrollableControl(Object scrollObject, ref ScrollableControl scrollControl)
        {
            Type scrollType = typeof(ScrollableControl);

            scrollControl = null;

            if (scrollObject.GetType().IsSubclassOf(scrollType))
            {
                scrollControl = (ScrollableControl)scrollObject;
            }
        }

        /// <summary>
        /// The new position is applied later through BeginInvoke, which requires this grid's handle
        /// to exist.
        /// </summary>
        private void ChangeVerticalPosition(ScrollableControl scrollableControl, Point position)
        {
            AutoScrollPositionDelegate positionDelegate =
                                       new AutoScrollPositionDelegate(this.SetAutoScrollPosition);
            object[] paramList = { scrollableControl, new Point(position.X, position.Y) };
            this.BeginInvoke(positionDelegate, paramList);
        }

        /// <summary>
        /// Reads the control's window style bits and tests the horizontal scroll bar bit.
        /// </summary>
        private bool HasHorizontalScrollbar(Control scrollableControl)
        {
            return ((GetWindowLong
                    (scrollableControl.Handle,
                    GWL_STYLE) &
                    WS_HSCROLL) > 0);
        }

        #endregion

        #region Mouse Event

        /// <summary>
        /// Handles selection, editing, sorting and drag start by button and area: right presses
        /// reselect rows, left presses on row headers select with Ctrl and Shift rules and start
        /// drags, left presses on cells begin editing, and any press on a row header builds the
        /// drag images.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Each flag compares the whole modifier set, so Ctrl+Shift counts as neither Ctrl nor
            // Shift.
            bool isControl = (Control.ModifierKeys == Keys.Control);
            bool isShift = (Control.ModifierKeys == Keys.Shift);
            bool isAltGr = (Control.ModifierKeys == (Keys.Control | Keys.Alt));
            bool isAlt = (Control.ModifierKeys == (Keys.Alt));
            HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);

            // Returning before base.OnMouseDown keeps the base grid from seeing the press at all.
            if ((hitTestInfo.Type == DataGrid.HitTestType.RowResize && this.IsRowResizable == false) ||
                (hitTestInfo.Type == DataGrid.HitTestType.ColumnResize && this.IsColumnResizable == false))
            {
                return;
            }

            // Mono's DataGrid sorts on a header click by the grid's AllowSorting alone, not the table style's;
            // OnMouseUp sorts here.
            bool allowSorting = this.AllowSorting;
            this.AllowSorting = false;
            base.OnMouseDown(e);
            // The grid's own AllowSorting is restored right after the base call.
            this.AllowSorting = allowSorting;

            // Right button: a press on a row header, or on a cell of another row while row editing
            // is on, replaces the selection with that row unless it is already listed. && binds
            // tighter than ||, so the row editing test applies only to the cell case.
            if (e.Button == (MouseButtons)WS_VSCROLL)
            {
                isDragDrop = false;

                if ((hitTestInfo.Type == DataGrid.HitTestType.RowHeader ||
                    (hitTestInfo.Type == DataGrid.HitTestType.Cell && hitTestInfo.Row != this.CurrentRowIndex) &&
                    IsRowEdit == true) &&
                    !selectedRowNumbers.Contains(hitTestInfo.Row))
                {
                    // Every visually selected row is unselected before the new one is selected.
                    for (int x = 0; x < tableData.Rows.Count; x++)
                    {
                        if (IsSelected(x))
                            UnSelect(x);
                    }
                    ClearSelectedItems();
                    SelectRow(hitTestInfo.Row);
                    this.CurrentRowIndex = hitTestInfo.Row;
                    AddSelectedItem(hitTestInfo.Row);
                }
            }
            else if (e.Button == (MouseButtons)WS_HSCROLL)
            {
                // Left button.
                switch (hitTestInfo.Type)
                {
                    case DataGrid.HitTestType.RowHeader:

                        if (isControl == false && isShift == false)
                        {
                            // Frozen rows ignore a plain press on their header.
                            if (hitTestInfo.Row <= this.freezingRowUpto)
                            {
                                return;
                            }
                            //if no item was selected, select row.
                            if (!selectedRowNumbers.Contains(hitTestInfo.Row))
                            {
                                // A plain press on an unselected row makes it current, the only
                                // selected row and the Shift anchor, and starts a possible drag.
                                ClearSelectedItems();
                                this.CurrentRowIndex = hitTestInfo.Row;
                                SelectRow(hitTestInfo.Row);
                                currentRowNumber = hitTestInfo.Row;
                                AddSelectedItem(hitTestInfo.Row);
                                sourceRowNumber = hitTestInfo.Row;
                                this.selectedColumn = -1;
                                isDragDrop = true;
                            }
                            else
                            {
                                // A plain press on an already selected row starts a drag of that
                                // row alone, narrowing the selection list to it.
                                isDragDrop = true;
                                sourceRowNumber = hitTestInfo.Row;

                                ClearSelectedItems();
                                AddSelectedItem(hitTestInfo.Row);
                                SelectRow(hitTestInfo.Row);
                            }
                        }
                        else if (isControl == true && isShift == false)
                        {
                            // Ctrl+press toggles the row: an unselected row is added when
                            // multi-select is on and otherwise replaces the selection; a selected
                            // row is only removed from the list, and the row becomes the Shift
                            // anchor either way.
                            if (!selectedRowNumbers.Contains(hitTestInfo.Row))
                            {
                                if (IsAllowMutiSelect == true)
                                {
                                    hasMultiSelected = true;
                                    AddSelectedItem(hitTestInfo.Row);
                                    SelectRow(hitTestInfo.Row);
                                }
                                else
                                {
                                    ClearSelectedItems();
                                    AddSelectedItem(hitTestInfo.Row);
                                    SelectRow(hitTestInfo.Row);
                                }
                            }
                            else
                            {
                                selectedRowNumbers.Remove(hitTestInfo.Row);
                                if (IsAllowMutiSelect == true)
                                {
                                    hasMultiSelected = true;
                                }
                                this.Focus();
                            }
                            currentRowNumber = hitTestInfo.Row;
                        }
                        else if (isControl == false && isShift == true)
                        {
                            // Shift+press selects the inclusive range between the anchor and the
                            // pressed row; with multi-select off the list is just emptied.
                            // Example: anchor 2 and a press on row 5 give {2, 3, 4, 5}; a press on
                            // row 0 gives {0, 1, 2}.
                            int firstSelectedRow = 0;
                            int lastSelectedRow = 0;
                            ClearSelectedItems();
                            if (hitTestInfo.Row >= this.currentRowNumber)
                            {
                                firstSelectedRow = this.currentRowNumber;
                                lastSelectedRow = hitTestInfo.Row;
                            }
                            else if (hitTestInfo.Row < this.currentRowNumber)
                            {
                                firstSelectedRow = hitTestInfo.Row;
                                lastSelectedRow = this.currentRowNumber;
                            }

                            if (IsAllowMutiSelect == true)
                            {
                                for (int x = firstSelectedRow; x <= lastSelectedRow; x++)
                                {
                                    AddSelectedItem(x);
                                }
                                SelectRow(lastSelectedRow);
                            }
                        }
                        break;

                    case DataGrid.HitTestType.Cell:
                        // A cell press records its column and empties the row selection list.
                        this.selectedColumn = hitTestInfo.Column;
                        ClearSelectedItems();

                        // Editing begins only when the grid already has focus, the cell is not
                        // read-only and cell editing is on.
                        if (this.Focused && !IsCellReadOnly(hitTestInfo.Row, hitTestInfo.Column) && this.CanEditCells == true)
                        {
                            this.BeginEdit(this.TableStyles[0].GridColumnStyles[hitTestInfo.Column], hitTestInfo.Row);
                        }
                        break;

                    case DataGrid.HitTestType.ColumnHeader:
                        // The header press reports that column's editor through ColumnEnter;
                        // reflection failures are ignored.
                        try
                        {
                            object control = this.TableStyles[0].GridColumnStyles[hitTestInfo.Column];
                            Control ctrl = (Control)control.GetType().InvokeMember(FOCUSED_CONTROL_METHOD, BindingFlags.GetProperty, null, control, null);
                            if (ctrl != null && ColumnEnter != null)
                            {
                                ColumnEnter(ctrl, new EventArgs());
                            }
                        }

                        catch
                        {
                        }
                        ClearSelectedItems();

                        this.Focus();
                        // Marks the header press so the matching release sorts.
                        isColumnHeader = true;
                        break;
                }
            }
            // With any button, a press on a row header builds one translucent image per selected
            // row for OnPaint to draw while dragging.
            if (hitTestInfo.Type == DataGrid.HitTestType.RowHeader)
            {
                this.isClickDownRowHeader = true;
                // The selected rows' text is kept for the drop only when AllowDrop is on.
                if (this.AllowDrop == true)
                    cutRowText = GetSelectedRows();

                int origX = 2; // originX of drawn picture StartX = 0, + 2
                // Top pixel of the pressed row's header.
                int origY = this.GetTopmostHeaderYCoordinate(e.X, e.Y);

                int w = 0;
                // The image width covers every column plus the row header.
                for (int x = 0; x < base.TableStyles[0].GridColumnStyles.Count; x++)
                {
                    w += base.TableStyles[0].GridColumnStyles[x].Width;
                }

                w += base.RowHeaderWidth;
                // Height of the row header in pixels plus one for the row border.
                int h = this.GetHeaderHeight(e.X, origY) + 1; // 1 = row border

                for (int y = 0; y < draggedRowImages.Count; y++)
                {
                    draggedRowImages[y] = null;
                }

                draggedRowImages.Clear();

                for (int n = 0; n < selectedRowNumbers.Count; n++)
                {
                    // Each selected row's region is placed relative to the pressed row, h - 1
                    // pixels per row of distance, and then snapped to that row's top. Example: h
                    // 21 and a press at y 110 on row 5 give 110 - 2 * 20 = 70 for selected row 3,
                    // two rows higher.
                    int origYSelection = e.Y - (hitTestInfo.Row - int.Parse(selectedRowNumbers[n].ToString())) * (h - 1);

                    int xpos = origX;
                    int ypos = this.GetTopmostHeaderYCoordinate(e.X, origYSelection);

                    Point origin = new Point(xpos, ypos);
                    int width = w;
                    int height = h;

                    Rectangle dragRegion = new Rectangle(xpos, ypos, width, height);
                    // The press point relative to the region's corner, so OnMouseMove can keep the
                    // image under the pointer.
                    Point cursorLocation = new Point(e.X - xpos, e.Y - ypos);
                    Size dragImageSize = new Size(width, height);

                    Bitmap image = null;

                    // GetRowImage draws sourceRowNumber's row as 32-bit RGB without an alpha
                    // channel, so the branch below copies it into an ARGB bitmap.
                    GetRowImage(sourceRowNumber, ref image);
                    Bitmap newImage = null;

                    bool hasAlpha = (Bitmap.IsAlphaPixelFormat(image.PixelFormat));

                    if (!hasAlpha)
                    {
                        // The image type must be Alpha indexed, (32-bit ARGB).
                        // Draw the image into a new Bitmap to get an image with a known and usable PixelFormat.
                        newImage =
                            new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
                        Graphics g1 = Graphics.FromImage(newImage);
                        g1.DrawImage(image, 0, 0);
                        g1.Dispose();
                        image.Dispose();
                    }
                    else
                    {
                        newImage = image;
                    }

                    if (newImage != null)
                    {
                        // The Alpha channel value to apply. The value for this image
                        // remains unchanged when set to 255.
                        int nAlpha = 155;

                        Rectangle dirtyRect = new Rectangle(0, 0, newImage.Width, newImage.Height);

                        BitmapData newData =
                            newImage.LockBits(dirtyRect, ImageLockMode.ReadWrite, newImage.PixelFormat);

                        // In a 32-bit bitmap each pixel is one int and each scan line is exactly
                        // four bytes per pixel, so stepping an int pointer Width × Height times
                        // visits every pixel, replacing only its alpha.
                        unsafe
                        {
                            int* pPixelNew = (int*)newData.Scan0;

                            int numIterationsNew = (int)(newData.Width * newData.Height);
                            for (int c = 0; c < numIterationsNew; c++)
                            {
                                Color clrNew = Color.FromArgb(*pPixelNew);
                                clrNew = Color.FromArgb(nAlpha, clrNew);

                                *pPixelNew = clrNew.ToArgb();

                                pPixelNew++;
                            }
                        }

                        // UnlockBits commits the changed pixels to the bitmap.
                        newImage.UnlockBits(newData);
                    }

                    DraggedDataGridRow selectedRowImage = new DraggedDataGridRow
                        (hitTestInfo.Row,
                         dragRegion,
                         cursorLocation,
                         newImage);

                    selectedRowImage.CurrentRegion = dragRegion;
                    // Images are collected only when AllowDrop is on; OnMouseMove takes them over
                    // on the first move of the drag.
                    draggedRowImagesCopy = new ArrayList();

                    //To solve grid has no IDataObject type after we created a table without inserting any rows
                    if (this.AllowDrop == true)
                        draggedRowImagesCopy.Add(selectedRowImage);

                    selectedRowImage = null;
                    //Code to refresh grid
                    Rectangle refrestRec = new Rectangle(xpos, ypos, width, height);
                    // Repaints the row's area so the drag start shows at once.
                    Invalidate(refrestRec);
                }
            }
            // Records the pressed row for every press, whichever area was hit.
            this.sourceRowNumber = hitTestInfo.Row;
            if (hitTestInfo.Type != DataGrid.HitTestType.Cell && DisableEnableEdit != null)
                DisableEnableEdit(this);
        }

        /// <summary>
        /// Completes a drag drop, a header sort or a click on a selected row, then always ends the
        /// drag, discards the drag images and repaints.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            this.isInDropArea = false;
            HitTestInfo hitTest = this.HitTest(e.X, e.Y);
            // The release row is where dropped rows are placed.
            dragRowNumber = hitTest.Row;
            int pos = 0;

            HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);

            if (e.Button == (MouseButtons)WS_HSCROLL)
            {
                // A left release over a frozen row only clears the selection list.
                if (hitTestInfo.Row >= 0 && hitTestInfo.Row <= this.freezingRowUpto)
                {
                    this.ClearSelectedItems();
                    this.Invalidate();
                    return;
                }

                if (hitTestInfo.Type == DataGrid.HitTestType.RowHeader)
                {
                    // Drop on a row header: the dragged rows move when AllowDrop is on, a drag is
                    // active and the release row differs from the pressed row.
                    if (this.AllowDrop == true && selectedRowNumbers.Count > 0 && isDragDrop == true && sourceRowNumber != dragRowNumber)
                    {
                        for (int x = 0; x < selectedRowNumbers.Count; x++)
                        {
                            if (int.Parse(selectedRowNumbers[x].ToString()) < dragRowNumber)
                            {
                                pos = pos + 1;
                            }
                        }

                        selectedRowNumbers.Sort();

                        // Decides whether PasteInsert places the rows on the drop row or after it.
                        if (dragRowNumber < int.Parse(selectedRowNumbers[0].ToString()))
                        {
                            this.dropBeforeFirstSelectedRow = true;
                        }
                        else
                        {
                            this.dropBeforeFirstSelectedRow = false;
                        }

                        // Example: dragging row 1 onto row 4 makes DeleteCutRows remove row 1 and
                        // lower the target to 3, so the text goes after new row 3 and lands at 4;
                        // dragging row 4 onto row 1 inserts after row 0, landing at 1.
                        if (isDragDrop == true && this.AllowDrop == true)
                            PasteInsert(0, cutRowText);

                        this.isInDropArea = true;
                    }
                    else if (selectedRowNumbers.Contains(hitTestInfo.Row) && isDragDrop == true)
                    {
                        // Releasing on a selected row without moving narrows the selection to that
                        // row.
                        ClearSelectedItems();

                        currentRowNumber = hitTestInfo.Row;
                        AddSelectedItem(hitTestInfo.Row);
                        sourceRowNumber = hitTestInfo.Row;
                        this.selectedColumn = -1;
                    }
                    SelectRow(hitTestInfo.Row);
                    (this.DataSource as System.Data.DataTable).DefaultView.Sort = null;

                }
                else if (hitTestInfo.Type == DataGrid.HitTestType.ColumnHeader)
                {
                    // After a header press, the release clears the selection and, when the grid's
                    // AllowSorting is set, toggles the view's sort on that column, starting with
                    // descending, then reorders the rows through Sort.
                    if (isColumnHeader == true)
                    {
                        selectedRowNumbers.Clear();
                        this.ResetSelection();
                        if (this.AllowSorting == true)
                        {
                            System.Data.DataTable dataTable = (System.Data.DataTable)this.DataSource;

                            DataView dataView = dataTable.DefaultView;
                            bool desc = true;

                            string colName = dataTable.Columns[hitTestInfo.Column].ColumnName;

                            // Example: the first release on "Name" sets "Name DESC" and sorts
                            // descending; the next sets "Name" and sorts ascending.
                            if (dataView.Sort.CompareTo(colName + " " + DESC) == 0)
                            {
                                desc = false;
                                dataView.Sort = colName;
                            }
                            else
                            {
                                desc = true;
                                dataView.Sort = colName + " " + DESC;
                            }

                            // Sort rewrites the rows of the view's table, which is the bound table
                            // itself, and returns it, so DataSource is assigned the same table
                            // again.
                            System.Data.DataTable newTable = this.Sort(dataView.Table, desc, hitTestInfo.Column);

                            this.DataSource = newTable;
                        }
                        isColumnHeader = false;
                    }
                }
                else if (hitTestInfo.Type == DataGrid.HitTestType.Cell)
                {
                    // A release on a cell drops dragged rows the same way as a release on a row
                    // header.
                    if (this.AllowDrop == true)
                    {
                        if (selectedRowNumbers.Count > 0 && isDragDrop == true && sourceRowNumber != dragRowNumber)
                        {
                            for (int x = 0; x < selectedRowNumbers.Count; x++)
                            {
                                if (int.Parse(selectedRowNumbers[x].ToString()) < dragRowNumber)
                                {
                                    pos = pos + 1;
                                }
                            }

                            selectedRowNumbers.Sort();

                            if (dragRowNumber < int.Parse(selectedRowNumbers[0].ToString()))
                            {
                                this.dropBeforeFirstSelectedRow = true;
                            }
                            else
                            {
                                this.dropBeforeFirstSelectedRow = false;
                            }

                            if (isDragDrop == true && this.AllowDrop == true)
                                PasteInsert(0, cutRowText);

                            this.isInDropArea = true;
                        }
                        else if (this.AllowDrop == true && selectedRowNumbers.Contains(hitTestInfo.Row) && isDragDrop == true)
                        {
                            ClearSelectedItems();

                            currentRowNumber = hitTestInfo.Row;
                            AddSelectedItem(hitTestInfo.Row);
                            sourceRowNumber = hitTestInfo.Row;
                            this.selectedColumn = -1;
                        }
                    }
                }
            }
            else if (e.Button == (MouseButtons)WS_VSCROLL)
            {
                // A right release ends any drag and removes the view's sort.
                isDragDrop = false;
                (this.DataSource as System.Data.DataTable).DefaultView.Sort = null;
            }

            // The drag images are released on every button up so OnPaint stops drawing them.
            for (int x = 0; x < draggedRowImages.Count; x++)
            {
                draggedRowImages[x] = null;
            }

            isClickDownRowHeader = false;
            isDragDrop = false;
            draggedRowImages.Clear();
            // The base grid handles the release after the grid's own logic.
            base.OnMouseUp(e);
            this.Invalidate();
        }

        /// <summary>
        /// Outside a drag it only records the row and column under the pointer; during a row drag
        /// it moves each image with the pointer, scrolls the parent near its edges and repaints.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            HitTestInfo hitTestInfo = this.HitTest(e.X, e.Y);
            this.mouseMoveRow = hitTestInfo.Row;
            this.mouseMoveCol = hitTestInfo.Column;

            if ((hitTestInfo.Type == DataGrid.HitTestType.RowResize &&
                this.IsRowResizable == false) ||
                (hitTestInfo.Type == DataGrid.HitTestType.ColumnResize &&
                this.IsColumnResizable == false))
            {
                return;
            }

            if (!isDragDrop) // The mouse button is released but we need this value to retrieve x,y values. Takes care of exceptions also.
            {
                return;
            }

            // The images built on the press are handed over on the first move of the drag.
            if (isClickDownRowHeader == true && draggedRowImagesCopy != null &&
                draggedRowImagesCopy.Count > 0)
            {
                draggedRowImages = draggedRowImagesCopy;
            }

            if (this.VisibleColumnCount > 0 && this.VisibleRowCount > 0)
            {
                if (this.HitTest(e.X, e.Y).Type == DataGrid.HitTestType.Cell)
                {
                    // The arrow cursor is set unless the pointer is within 2 pixels of the row's
                    // bottom border.
                    if (this.mouseMoveRow >= 0 && this.mouseMoveRow <= this.VisibleRowCount - 1 &&
                        this.mouseMoveCol >= 0 && this.mouseMoveCol <= this.VisibleColumnCount - 1)
                    {
                        //check if cursor does not fall on the bottom border of the cell.
                        int rowBottom = this.GetCellBounds(this.mouseMoveRow, this.mouseMoveCol).Y +
                                        this.GetCellBounds(this.mouseMoveRow, this.mouseMoveCol).Height + 1;

                        if (e.Y < (rowBottom - 2) || e.Y > (rowBottom + 2))
                        {
                            this.Cursor = Cursors.Arrow;
                        }
                    }
                }
                else
                {
                    this.Cursor = Cursors.Arrow;
                }

                if (isDragDrop == true && draggedRowImages.Count > 0)
                {
                    // Each image keeps its X and its grab offset, so the dragged rows follow the
                    // pointer only vertically.
                    for (int x = 0; x < selectedRowNumbers.Count; x++)
                    {
                        if (draggedRowImages[x] != null)
                        {
                            // Calculate how much we should offset new region by to stay consistent with cursor position
                            int regionY = e.Y - ((DraggedDataGridRow)draggedRowImages[x]).CursorLocation.Y;

                            // Update with new region
                            ((DraggedDataGridRow)draggedRowImages[x]).CurrentRegion = new Rectangle(
                                                                                         ((DraggedDataGridRow)draggedRowImages[x]).InitialRegion.X,
                                                                                                    regionY,
                                                                                         ((DraggedDataGridRow)draggedRowImages[x]).InitialRegion.Width,
                                                                                         ((DraggedDataGridRow)draggedRowImages[x]).InitialRegion.Height);

                            if (this.HitTest(e.X, e.Y).Type == DataGrid.HitTestType.Cell ||
                                this.HitTest(e.X, e.Y).Type == DataGrid.HitTestType.RowHeader)
                            {
                                // Scrolls the parent when the pointer nears its top or bottom
                                // edge.
                                ScrollVertical(e.Y);
                            }
                        }
                    }
                    this.Invalidate(); // Force redraw
                }

                if (this.HitTest(e.X, e.Y).Type == DataGrid.HitTestType.ColumnResize)
                {
                    this.Cursor = Cursors.Arrow;
                }
            }

            base.OnMouseMove(e);
        }

        #endregion

        #region Misc Functions

        /// <summary>
        /// To check whether the specified item is in the selected row.
        /// </summary>
        public bool SelectedRowsContains(object listItem)
        {
            // Boxed row numbers match by value through Equals.
            if (selectedRowNumbers.Contains(listItem)) return true;
            return false;
        }

        /// <summary>
        /// To check whether the specified cell is read-only.
        /// </summary>
        public bool IsCellReadOnly(int row, int col)
        {
            // ArrayList.IndexOf matches through CellPosition's Equals.
            CellPosition thisCell = new CellPosition();
            thisCell.RowNum = row;
            thisCell.ColomnNum = col;
            if (readOnlyCells.IndexOf(thisCell) >= 0)
                return true;
            else return false;
        }

        #endregion

        #region Process Key

        /// <summary>
        /// Filters dialog keys only when the table has rows; tableData must exist. Keys not
        /// consumed here go on to the base grid.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // the grid cannot be editable if there is no data in it.
            if (tableData.Rows.Count > 0)  // Press Ctrl+A on empty datagrid causes exception
            {
                // Paging and jump keys are swallowed while the grid itself has focus and passed on
                // while an editor has it.
                switch (keyData)
                {
                    case Keys.Home:
                    case Keys.End:
                    case Keys.PageUp:
                    case Keys.PageDown:
                    case Keys.Control | Keys.Home:
                    case Keys.Control | Keys.End:
                    case Keys.Alt | Keys.Up:
                    case Keys.Alt | Keys.Down:
                        if (this.Focused)
                            return true;
                        else
                            return false;

                    // Delete is swallowed while the grid has focus and deletion is disallowed,
                    // passed on when an editor has focus, and otherwise left to the base grid.
                    case Keys.Delete:

                        if ((this.Focused && allowDelete == false) ||
                             tableData.Rows.Count == 0)
                        {
                            return true;
                        }

                        if (!this.Focused)
                        {
                            return false;
                        }
                        break;

                    // Delete combined with Shift, Ctrl or Alt is always swallowed.
                    case Keys.Shift | Keys.Delete:
                    case Keys.Control | Keys.Delete:
                    case Keys.Control | Keys.Shift | Keys.Delete:
                    case Keys.Alt | Keys.Delete:
                    case Keys.Alt | Keys.Shift | Keys.Delete:
                    {
                        return true;
                    }

                    // Ctrl+A, C, D, V and X never reach the base grid from here.
                    case Keys.Control | Keys.A:
                    case Keys.Control | Keys.C:
                    case Keys.Control | Keys.D:
                    case Keys.Control | Keys.V:
                    case Keys.Control | Keys.X:
                    {
                        return true;
                    }

                    // Shift+Up grows or shrinks the range by one row. Example: current row 3 with
                    // {3} selected adds 2 and moves to row 2; pressing again adds 1; Shift+Down
                    // then finds 2 already listed, so it removes row 1 and moves back to row 2.
                    case Keys.Shift | Keys.Up:
                    {
                        if (this.IsAllowMutiSelect == false)
                        {
                            return true;
                        }

                        if (this.CurrentRowIndex == 0)
                        {
                            return true;
                        }

                        // After Ctrl-clicks the range restarts from the current row alone.
                        if (hasMultiSelected == true)
                        {
                            this.ClearSelectedItems();
                            this.AddSelectedItem(this.CurrentRowIndex);
                            this.Invalidate();
                        }
                        
                        if (!selectedRowNumbers.Contains((CurrentRowIndex - 1)))
                        {
                            if (this.CurrentRowIndex > 0)
                            {
                                AddSelectedItem(this.CurrentRowIndex - 1);
                                this.CurrentRowIndex -= 1;

                                this.SelectRow(this.CurrentRowIndex);
                            }
                            else
                            {
                                AddSelectedItem(this.CurrentRowIndex);
                                this.SelectRow(this.CurrentRowIndex);
                            }

                        }
                        else
                        {
                            selectedRowNumbers.Remove(this.CurrentRowIndex);
                            this.CurrentRowIndex -= 1;
                            this.SelectRow(this.CurrentRowIndex);
                        }
                        
                        return true;
                    }

                    // Mirrors Shift+Up downwards, stopping at the last row.
                    case Keys.Shift | Keys.Down:
                    {
                        if (this.IsAllowMutiSelect == false)
                        {
                            return true;
                        }

                        if (this.CurrentRowIndex == (tableData.Rows.Count - 1))
                        {
                            return true;
                        }


                        if (hasMultiSelected == true)
                        {
                            this.ClearSelectedItems();
                            this.AddSelectedItem(this.CurrentRowIndex);
                            this.Invalidate();
                        }

                        if (!selectedRowNumbers.Contains((CurrentRowIndex + 1)))
                        {
                            if (this.CurrentRowIndex < (tableData.Rows.Count - 1))
                            {
                                AddSelectedItem(this.CurrentRowIndex + 1);
                                this.CurrentRowIndex += 1;

                                this.SelectRow(this.CurrentRowIndex);
                            }
                            else
                            {
                                AddSelectedItem(this.CurrentRowIndex);
                                this.SelectRow(this.CurrentRowIndex);
                            }
                        }
                        else
                        {
                            selectedRowNumbers.Remove(this.CurrentRowIndex);
                            this.CurrentRowIndex += 1;
                            this.SelectRow(this.CurrentRowIndex);
                        }

                        return true;                        
                    }

                    // Ctrl+Up and Ctrl+Down are swallowed here; ProcessCmdKey performs the row
                    // moves.
                    case Keys.Control | Keys.Up:
                    {
                        return true;
                    }

                    case Keys.Control | Keys.Down:
                    {
                        return true;
                    }

                    // Up empties the list, reselects the current row visually and lists the row
                    // above it, or the current row at the top, before the navigation step below.
                    case Keys.Up:
                    {    
                        if (tableData.Rows.Count > 0)
                        {
                            this.ClearSelectedItems();
                            this.SelectRow(CurrentRowIndex);
                            
                            if (this.CurrentRowIndex > 0)
                            {
                                AddSelectedItem(this.CurrentRowIndex - 1);
                            }
                            else
                            {
                                AddSelectedItem(this.CurrentRowIndex);
                            }
                        }
                        else
                        {
                            return true;
                        }
                        break;
                    }

                    // Down mirrors Up, listing the row below or the last row.
                    case Keys.Down:
                    {
                        if (tableData.Rows.Count > 0)
                        {
                            this.ClearSelectedItems();
                            this.SelectRow(CurrentRowIndex);

                            if (this.CurrentRowIndex < (tableData.Rows.Count - 1))
                            {
                                AddSelectedItem(this.CurrentRowIndex + 1);
                            }
                            else
                            {
                                AddSelectedItem(this.CurrentRowIndex);
                            }
                        }
                        else
                        {
                            return true;
                        }
                        break;
                    }
                }

                // Navigation keys go to NavigateKeyPress; the selection list is then emptied and
                // the key is consumed only when it was handled.
                bool isHandled = false;
                bool isHandle = true;

                if (IsNavigateKey(keyData))
                {
                    this.NavigateKeyPress(keyData, ref isHandled, ref isHandle);

                    this.ClearSelectedItems();
                    this.Invalidate();
                    if (isHandled)
                    {
                        return true;
                    }
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override bool ProcessKeyPreview(ref System.Windows.Forms.Message m)
        {
            // The key code comes from WParam without modifiers.
            Keys keyCode = ((Keys)(int)m.WParam & Keys.KeyCode);

            // Tab messages aimed at a child window, such as a cell editor, are consumed here.
            if (keyCode == Keys.Tab && m.HWnd != this.Handle)
            {
                return true;
            }

            if (tableData.Rows.Count > 0)
            {
                // Navigation on WM_KEYDOWN goes to NavigateKeyPress: the key is consumed when
                // handled, returned unprocessed when NavigateKeyPress cleared isHandle, and
                // otherwise left to the base; on WM_SYSKEYDOWN it is returned unprocessed.
                if (m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN)
                {
                    if (IsNavigateKey(keyCode))
                    {
                        if (m.Msg == WM_KEYDOWN)
                        {
                            bool isHandled = true;
                            bool isHandle = true;
                            this.NavigateKeyPress(keyCode, ref isHandled, ref isHandle);

                            this.ClearSelectedItems();
                            this.Invalidate();
                            if (isHandled == true)
                            {
                                return true;
                            }
                            else if (isHandle == false)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Paging and jump keys are consumed while the grid itself has focus.
                        switch (keyCode)
                        {
                            //The PageUp and PageDwon key scrolls all the form, because the grids total height has increased.
                            case Keys.PageDown:
                            case Keys.PageUp:
                            case Keys.Home:
                            case Keys.End:
                            {
                                if (this.Focused)
                                    return true;
                                else
                                    return false;
                            }
                        }
                    }
                }
            }
            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Handles Ctrl shortcuts and keyboard row moves, and keeps letter keys from starting an
        /// edit in selected rows; only when the table has rows.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (tableData.Rows.Count > 0)  // Press Ctrl+A on empty datagrid causes exception.
            {
                if (msg.Msg == WM_KEYDOWN)
                {
                    Keys modifiers = keyData & Keys.Modifiers;
                    Keys key = keyData & Keys.KeyCode;

                    if (modifiers == Keys.Control)
                    {
                        switch (key)
                        {
                            // Ctrl+A selects all text in a focused custom text box editor when the
                            // current row is not visually selected; the key is always consumed.
                            case Keys.A:
                            {
                                if (!base.IsSelected(base.CurrentRowIndex))
                                {
                                    if (!this.Focused)
                                        if ((this.FocusedControl != null) && (this.FocusedControl.GetType().Equals(typeof(CustomTextBox.CCustomTextBox))))
                                            (this.FocusedControl as CustomTextBox.CCustomTextBox).SelectAll(); ;
                                }
                                return true;
                            }
                                //ctrl + shift + down/up when 2 rows are selected causes selection disappear from the top row.
                            case Keys.Up:
                            {
                                if (selectedRowNumbers.Contains(this.CurrentRowIndex) && 
                                    (this.CurrentRowIndex > 0) && 
                                    (this.IsRowMove == true))
                                {
                                    this.SelectRow(this.CurrentRowIndex);
                                    this.ClearSelectedItems();
                                    this.AddSelectedItem(this.CurrentRowIndex);
                                    Cursor.Current = Cursors.WaitCursor;
                                    string RowText = GetSelectedRows();
                                    this.isDragDrop = true;
                                    this.isCutRows = true;
                                    this.sourceRowNumber = this.CurrentRowIndex;
                                    this.dragRowNumber = this.CurrentRowIndex - 1;
                                    this.dropBeforeFirstSelectedRow = false;

                                    // Example: moving row 3: DeleteCutRows removes row 3 and
                                    // leaves the target at 2, and the text is inserted after row
                                    // 1, so the row lands at index 2 and becomes current.
                                    PasteInsert(PASTEINSERT_BEFORE, RowText);
                                    this.isDragDrop = false;
                                    this.isCutRows = false;
                                    // Reports the old index and the new current index.
                                    if (MoveListItem != null)
                                    {
                                        MoveListItem(this, sourceRowNumber, this.CurrentRowIndex);
                                    }

                                    if (DatagridHasModified != null)
                                    {
                                        DataGridFormatCellEventArgs args = new DataGridFormatCellEventArgs(base.CurrentRowIndex, base.CurrentCell.ColumnNumber);
                                        DatagridHasModified(this, args);
                                    }

                                    this.SelectRow(base.CurrentRowIndex);
                                    return true;
                                }
                                else
                                {
                                    return true;
                                }
                                
                            }

                            case Keys.Down:
                            {
                                // Ctrl+Down mirrors Ctrl+Up, stopping at the last row.
                                if (selectedRowNumbers.Contains(this.CurrentRowIndex) &&
                                    (this.CurrentRowIndex < (tableData.Rows.Count - 1)) &&
                                    (this.IsRowMove == true))
                                {
                                    this.SelectRow(this.CurrentRowIndex);
                                    this.ClearSelectedItems();
                                    this.AddSelectedItem(this.CurrentRowIndex);
                                    Cursor.Current = Cursors.WaitCursor;
                                    string RowText = GetSelectedRows();
                                    this.isDragDrop = true;
                                    this.isCutRows = true;
                                    this.sourceRowNumber = this.CurrentRowIndex;
                                    this.dragRowNumber = this.CurrentRowIndex + 1;
                                    this.dropBeforeFirstSelectedRow = false;
                                    // Example: moving row 3: DeleteCutRows removes it and lowers
                                    // the target from 4 to 3, and the text is inserted after new
                                    // row 3, so the row lands at index 4.
                                    PasteInsert(PASTEINSERT_AFTER, RowText);
                                    this.isDragDrop = false;
                                    this.isCutRows = false;
                                    this.dataSourceModified = true;
                                    if (MoveListItem != null)
                                    {
                                        MoveListItem(this, sourceRowNumber, this.CurrentRowIndex);
                                    }

                                    if (DatagridHasModified != null)
                                    {
                                        DataGridFormatCellEventArgs args = new DataGridFormatCellEventArgs(base.CurrentRowIndex, base.CurrentCell.ColumnNumber);
                                        DatagridHasModified(this, args);
                                    }
                                    this.SelectRow(base.CurrentRowIndex);

                                    return true;
                                }
                                else
                                {
                                    return true;
                                }
                            }                            

                            case Keys.Delete:
                            {
                                // Ctrl+Delete is swallowed while the grid has focus and deletion
                                // is disallowed; otherwise it continues to the checks below.
                                if ((this.Focused && allowDelete == false) || 
                                    tableData.Rows.Count == 0)
                                {
                                    return true;
                                }

                                break;
                            }

                            // Ctrl+V, C and X are always swallowed.
                            case Keys.V:
                            case Keys.C:
                            case Keys.X:
                            {
                                return true;
                            }
                        }
                    }
                }

                // Keys with no modifier or with Shift alone.
                if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
                {
                    Keys modifiers = keyData & Keys.Modifiers;
                    Keys key = keyData & Keys.KeyCode;

                    if (modifiers == Keys.None || modifiers == Keys.Shift)
                    {
                        if (modifiers == Keys.Shift)
                        {
                            switch (key)
                            {
                                // Allows Shift + space selection.

                                case Keys.Space:
                                {
                                    // Shift+Space makes the current cell's row the only selected
                                    // row.
                                    this.ClearSelectedItems();
                                    AddSelectedItem(base.CurrentCell.RowNumber);
                                    SelectRow(base.CurrentCell.RowNumber);
                                    break;
                                }
                            }
                        }


                        // While the current row is visually selected, letter keys are swallowed so
                        // they do not start editing a cell; other keys go to the base.
                        if (base.IsSelected(base.CurrentRowIndex))
                        {
                            switch (key)
                            {
                                //if row is in selected rows, alphabets key will prevent the cell goes into edit mode if it is editable.
                                case Keys.A:
                                case Keys.B:
                                case Keys.C:
                                case Keys.D:
                                case Keys.E:
                                case Keys.F:
                                case Keys.G:
                                case Keys.H:
                                case Keys.I:
                                case Keys.J:
                                case Keys.K:
                                case Keys.L:
                                case Keys.M:
                                case Keys.N:
                                case Keys.O:
                                case Keys.P:
                                case Keys.Q:
                                case Keys.R:
                                case Keys.S:
                                case Keys.T:
                                case Keys.U:
                                case Keys.V:
                                case Keys.W:
                                case Keys.X:
                                case Keys.Y:
                                case Keys.Z:
                                    return true;

                                default:
                                    return base.ProcessCmdKey(ref msg, keyData);
                            }
                        }
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Moves the current cell up or down through FindNextRow. With cell editing on and an
        /// IsUpDown property on the style, it moves only for columns reporting false whose current
        /// cell is not read-only, and returns false otherwise; without cell editing, or for a style
        /// lacking the property, it always moves and returns true.
        /// </summary>
        private bool ProcessUpDown(Keys keyCode)
        {
            object ctrl = this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber];
            if (this.CanEditCells == true && ctrl.GetType().GetProperty(ISUPDOWN_METHOD) != null)
            {
                bool isUpDown = (bool)ctrl.GetType().InvokeMember(ISUPDOWN_METHOD, BindingFlags.GetProperty, null, ctrl, null);
                if (isUpDown == false)
                {
                    if (!this.IsCellReadOnly(this.CurrentCell.RowNumber, this.CurrentCell.ColumnNumber))
                    {
                        // Down moves down; any other key moves up.
                        CellPosition position = this.FindNextRow(CurrentCell.RowNumber, this.CurrentCell.ColumnNumber, (keyCode == Keys.Down));
                        this.CurrentCell = new DataGridCell(position.RowNum, position.ColomnNum);
                        return true;
                    }
                }
                return false;
            }
            else
            {
                CellPosition position = this.FindNextRow(CurrentCell.RowNumber, this.CurrentCell.ColumnNumber, (keyCode == Keys.Down));
                this.CurrentCell = new DataGridCell(position.RowNum, position.ColomnNum);
                return true;
            }       
        }

        /// <summary>
        /// Tab, Shift+Tab and the four arrow keys count as navigation keys.
        /// </summary>
        private bool IsNavigateKey(Keys keyCode)
        {
            switch (keyCode)
            {
                case Keys.Tab:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Tab | Keys.Shift:
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Misc

        /// <summary>
        /// To paste the rows after a specific position in the clipboard.
        /// </summary>
        public bool PasteInsert(int pasteInsPosition, string pasteString)
        {
            // Splits pasteString into rows, removes pending cut or dragged rows first, then
            // inserts each row relative to dragRowNumber in the given mode; the last placed row
            // becomes current and the only selected row. Returns false on any exception.
            try
            {
                int tRow = 0;
                ArrayList columnList = new ArrayList();
                int clipCount = 0;
                string tString = pasteString;
                GetClipboardRows(tString, ref columnList);
                clipCount = columnList.Count;

                selectedRowNumbers.Sort();

                // Deleting first lets DeleteCutRows adjust dragRowNumber so the insert position
                // still names the intended row.
                if (isDragDrop == true || isCutRows == true)
                {
                    DeleteCutRows();
                }

                for (int x = 0; x < clipCount; x++)
                {
                    // Successive pasted rows go to successive positions after the target.
                    int rowNum = dragRowNumber + x;
                    tString = (string)columnList[x];

                    switch (pasteInsPosition)
                    {
                        case PASTEINSERT_AFTER:
                        {
                            if (isDragDrop == true)
                            {
                                // For a drop above the selection each row is inserted one position
                                // earlier, so it lands on the drop row itself.
                                if (dropBeforeFirstSelectedRow == true)
                                {
                                    AddStringToPlace(tString, rowNum - 1, true);
                                    tRow = rowNum;
                                }
                                else
                                {
                                    AddStringToPlace(tString, rowNum, true);
                                    tRow = rowNum + 1;
                                }
                            }
                            else
                            {
                                AddStringToPlace(tString, rowNum, true);
                                tRow = rowNum + 1;
                            }
                            break;
                        }

                        // BEFORE inserts each row after rowNum - 1, placing it at rowNum; rowNum 0
                        // puts it at the top.
                        case PASTEINSERT_BEFORE:
                        {
                            if (rowNum >= 0)
                            {
                                AddStringToPlace(tString, rowNum - 1, true);
                                tRow = rowNum;
                            }                            
                            break;
                        }

                        case PASTEINSERT_END:
                        {
                            // Example: five rows and three pasted rows are appended at 5, 6 and 7;
                            // tRow is 5 after each step, so the first pasted row becomes current.
                            AddStringToPlace(tString, tableData.Rows.Count + x, true);
                            tRow = tableData.Rows.Count - x - 1;
                            break;
                        }
                    }
                    // Accepting after each row keeps every row Unchanged before the next rebuild.
                    tableData.AcceptChanges();
                }

                // A negative target row is clamped to 0.
                if (tRow < 0)
                    tRow = 0;
                this.SelectRow(tRow);
                this.CurrentRowIndex = tRow;
                this.ClearSelectedItems();
                AddSelectedItem(tRow);
                // The cut and overwrite lists are emptied after every successful paste.
                cutRowNumbers.Clear();
                overwriteRowNumbers.Clear();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To paste the rows to the grid in overwrite mode.
        /// </summary>
        public bool PasteOverwrite()
        {
            // Overwrites rows starting at the selection with the clipboard's text rows, continuing
            // past the selection or appending when there are more rows, and removes pending cut
            // rows; the written rows become the new selection. Returns false on any exception.
            try
            {
                int Counter = 0;
                ArrayList fixList = new ArrayList();

                System.Windows.Forms.IDataObject d = Clipboard.GetDataObject();
                overwriteRowNumbers.Clear();
                ArrayList columnList = new ArrayList();
                string tString = string.Empty;

                int clipCount = 0;
                int cSelected = 0;

                // cutRowText then holds the pasted text; without text on the clipboard it keeps
                // its previous value.
                if (d.GetDataPresent(DataFormats.Text))
                {
                    cutRowText = (string)d.GetData(DataFormats.Text);
                }

                GetClipboardRows(cutRowText, ref columnList);
                clipCount = columnList.Count;
                cSelected = selectedRowNumbers.Count;

                int lastSelectedRow = 0;
                // lastSelectedRow ends as the highest selected row.
                for (int x = 0; x < cSelected; x++)
                {
                    if (int.Parse(selectedRowNumbers[x].ToString()) > lastSelectedRow)
                        lastSelectedRow = int.Parse(selectedRowNumbers[x].ToString());
                }

                int RowCountBeforeOverwrites = tableData.Rows.Count;

                cutRowNumbers.Sort();
                selectedRowNumbers.Sort();

                // With no more clipboard rows than selected rows, the lowest selected rows are
                // overwritten and the rest are untouched. Example: selection {1, 4, 6} and two
                // clipboard rows overwrite rows 1 and 4.
                if (clipCount <= cSelected)
                {
                    for (int x = 0; x < clipCount; x++)
                    {
                        tString = (string)columnList[x];
                        AddStringToPlace(tString, int.Parse(selectedRowNumbers[x].ToString()), false);
                        overwriteRowNumbers.Add(int.Parse(selectedRowNumbers[x].ToString()));
                    }
                }
                else
                {
                    // With more rows, every selected row is overwritten and the remaining rows go
                    // to the rows after the last selected one, appended once past the original
                    // end. Example: selection {1, 2} and three rows in a five-row table overwrite
                    // 1, 2 and 3; in a three-row table the third row is appended as row 3.
                    for (int x = 0; x < cSelected; x++)
                    {
                        tString = (string)columnList[x];
                        AddStringToPlace(tString, int.Parse(selectedRowNumbers[x].ToString()), false);
                        overwriteRowNumbers.Add(int.Parse(selectedRowNumbers[x].ToString()));
                    }

                    for (int x = 0; x < clipCount - cSelected; x++)
                    {
                        tString = (string)columnList[cSelected + x];
                        if (lastSelectedRow + x + 1 < RowCountBeforeOverwrites)
                        {
                            AddStringToPlace(tString, lastSelectedRow + x + 1, false);
                        }
                        else
                        {
                            AddStringToPlace(tString, lastSelectedRow + x, true);
                        }
                        overwriteRowNumbers.Add(lastSelectedRow + x + 1);
                    }
                }

                overwriteRowNumbers.Sort();

                // Each written row's index is lowered by the number of cut, unselected rows above
                // it, because those rows are removed next. Example: cut {0} and a write at row 3
                // give 2.
                if (this.isCutRows == true)
                {
                    for (int n = 0; n < overwriteRowNumbers.Count; n++)
                    {
                        Counter = 0;
                        for (int k = 0; k < int.Parse(overwriteRowNumbers[n].ToString()); k++)
                        {
                            if (cutRowNumbers.Contains(k) && !selectedRowNumbers.Contains(k))
                                Counter++;
                        }
                        fixList.Add(int.Parse(overwriteRowNumbers[n].ToString()) - Counter);
                    }

                    // Only cut rows that were not overwritten are removed, from the highest index
                    // down so the lower indices stay valid.
                    for (int x = cutRowNumbers.Count - 1; x >= 0; x--)
                    {
                        if (!selectedRowNumbers.Contains(int.Parse(cutRowNumbers[x].ToString())))
                            tableData.Rows.RemoveAt(int.Parse(cutRowNumbers[x].ToString()));
                    }
                }
                this.tableData.AcceptChanges();
                this.ClearSelectedItems();

                // After a cut the adjusted indices become the selection; otherwise the written
                // rows do.
                if (this.isCutRows == true)
                {
                    selectedRowNumbers = (ArrayList)fixList.Clone();
                    this.isCutRows = false;
                }
                else
                {
                    selectedRowNumbers = (ArrayList)overwriteRowNumbers.Clone();
                }

                selectedRowNumbers.Sort();
                // The lowest written row becomes the current row.
                this.CurrentRowIndex = int.Parse(selectedRowNumbers[0].ToString());
                cutRowNumbers.Clear();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// To append a row to a specific position in the grid.
        /// </summary>
        private void AddStringToPlace(System.String rowString, Int32 newplace, bool IsAdd)
        {
            // Rebuilds the whole table with one row inserted or replaced; Clone copies only the
            // schema, so the copy starts empty.
            System.Data.DataTable newTable = this.tableData.Clone();
            System.Data.DataRowCollection rowCollect = newTable.Rows;
            rowCollect.Clear();

            // A custom DataRow to push the pasted string item into the Grid.
            DataRow row = newTable.NewRow();
            ArrayList columnList = new ArrayList();

            GetClipboardColumns(rowString, ref columnList);

            // column data from clipboard is transferred into custom DataRow.
            if (this.tableData.Columns.Count <= columnList.Count)
            {
                for (int x = 0; x < this.tableData.Columns.Count; x++)
                {
                    row[x] = columnList[x];
                }
            }

            // if new row is need to be appended, this portion of code will record the 'rows'
            // before 'newplace' and the rest of them after 'newplace'. The new row data is inserted into the 'newplace' of
            // rows collection. Then the whole 'rows' collection will be inserted into the datasource in order. 

            if (IsAdd == true)
            {
                // The new row goes just before original row newplace + 1, that is after newplace:
                // newplace -1 puts it first, and newplace at or past the last index appends it.
                // Example: rows A, B, C with newplace 0 give A, new, B, C.
                bool IsAdded = false;
                // Re-insert the items of the original data table at the index specified

                for (int x = 0; x < this.tableData.Rows.Count; x++)
                {
                    if (x == newplace + 1)
                    {
                        IsAdded = true;
                        rowCollect.Add(row);
                    }
                    rowCollect.Add(this.tableData.Rows[x].ItemArray);
                }

                if (IsAdded == false)
                    rowCollect.Add(row);
            }

                // Otherwise, intert the new data into the 'newplace' record or overwrite it.
            else
            {
                // Change the table's contents         
                for (int x = 0; x < this.tableData.Rows.Count; x++)
                {
                    if (x == newplace)
                    {
                        rowCollect.Add(row);
                    }
                    else
                    {
                        rowCollect.Add(this.tableData.Rows[x].ItemArray);
                    }
                }
            }

            // The rows are cleared and then re-added from the built copy.
            this.tableData.Rows.Clear();
            // Unbound while the rows are added back: Mono's DataGrid would move its current cell to rows it has not made yet.
            this.DataSource = null;

            for (int x = 0; x < rowCollect.Count; x++)
            {
                DataRow rowNew = this.tableData.NewRow();

                // Copying ItemArray into rows made by tableData.NewRow keeps them in tableData's
                // schema; every re-added row is in the Added state until the caller accepts.
                rowNew.ItemArray = rowCollect[x].ItemArray;

                // Insert Table Data
                this.tableData.Rows.Add(rowNew);
            }
            // Rebinding shows the rebuilt rows.
            this.DataSource = this.tableData;
        }

        /// <summary>
        /// To split the string.
        /// </summary>
        private string TrimCurrentRowString(string inputString)
        {
            // Returns the text before the first CRLF, or the whole string when there is none; both
            // branches trim the same way. Example: "a\tb\r\nc" gives "a\tb".
            string RowEndString = END_ROW;
            string tString = inputString;

            string trimString = null;

            int trimPoint = inputString.IndexOf(END_ROW, 0);

            if (trimPoint == -1)
            {
                return tString;
            }
            else
            {
                if (inputString.Length == trimPoint + RowEndString.Length)
                {
                    trimString = tString.Substring(0, trimPoint);

                    return trimString;
                }
                else
                {
                    trimString = tString.Substring(0, trimPoint);

                    return trimString;
                }
            }
        }
        #endregion

        #region Get the Clipboard Data

        /// <summary>
        /// Counts the rows in the clipboard's text format, after one trailing CRLF is dropped.
        /// </summary>
        private int GetClipboardRowCount()
        {
            // Get the Clipboard data.
            IDataObject ClipData = Clipboard.GetDataObject();

            // columnList stores the rows end with "\r\n"
            ArrayList columnList = new ArrayList();

            string rowString = string.Empty;

            if (ClipData.GetDataPresent(DataFormats.Text))
            {
                rowString = (string)ClipData.GetData(DataFormats.Text);
            }
            this.GetClipboardRows(rowString, ref columnList);
            return columnList.Count;
        }

        public int GetLastSelectedRow()
        {
            // Highest selected row; returns 0 when nothing is selected, the same as when only row
            // 0 is selected.
            int SelectedCount = selectedRowNumbers.Count;
            int SelectedRow = 0;

            for (int x = 0; x < SelectedCount; x++)
            {
                if (int.Parse(selectedRowNumbers[x].ToString()) > SelectedRow)
                    SelectedRow = int.Parse(selectedRowNumbers[x].ToString());
            }

            return SelectedRow;
        }

        private void GetClipboardRows(string origStr, ref ArrayList rowList)
        {
            // One trailing CRLF is dropped before splitting, so "a\tb\r\nc\td\r\n" gives two rows;
            // text ending with two CRLFs keeps an empty last row.
            string RowEndString = END_ROW;
            if (origStr.IndexOf(RowEndString, origStr.Length - RowEndString.Length) >= 0)
            {
                origStr = origStr.Substring(0, origStr.Length - RowEndString.Length);
            }

            string[] columnStringList = SplitByString(origStr, RowEndString);

            rowList = new ArrayList(columnStringList);
        }

        private void GetClipboardColumns(string rowText, ref ArrayList columnList)
        {
            // Splits on tabs, keeping empty cells: "a\t\tb" gives "a", "", "b".
            char[] lineDelimiterChar = END_COLUMN_CHAR;

            string[] columnStringList = rowText.Split(lineDelimiterChar);
            columnList = new ArrayList(columnStringList);
        }

        /// <summary>
        /// The string.Split(char[] charArray) will take out the char '\r' from the column text string,
        /// So the SplitByString method will split the original string with <b>string delimeter</b>
        /// </summary>
        /// <param name="source">string to be splitted.</param>
        /// <param name="delimeter">string as delimeter.</param>
        /// <returns>string array</returns>
        private string[] SplitByString(string source, string delimeter)
        {
            // Records where each delimiter occurs and cuts the pieces between them. Example:
            // "a\r\nb\r\nc" finds positions 1 and 4, giving "a", "b" from index 3 with length 4 -
            // 1 - 2 = 1, and "c" from index 6.
            int resCount = 0;
            int start = 0;
            // A string can hold at most as many delimiter matches as its length, so this array is
            // large enough.
            int[] positionArray = new int[source.Length + 1];
            int occur;

            while (start < source.Length)
            {
                occur = source.IndexOf(delimeter, start);
                if (occur != -1)
                {
                    positionArray[resCount++] = occur;
                    start = occur + delimeter.Length;
                }
                else
                {
                    start = source.Length;
                }
            }
            // n delimiters give n + 1 pieces; with none the whole string is the only piece.
            string[] result = new string[resCount + 1];
            if (resCount == 0)
                result[0] = source;
            else
            {
                resCount--;

                result[0] = source.Substring(0, positionArray[0]);
                for (int x = 0; x < resCount; x++)
                {
                    result[x + 1] = source.Substring(positionArray[x] + delimeter.Length, positionArray[x + 1] - positionArray[x] - delimeter.Length);
                }
                result[resCount + 1] = source.Substring(positionArray[resCount] + delimeter.Length);
            }
            return result;
        }

        #endregion

        #region Column Sorting

        /// <summary>
        /// To sort the grid's columns.
        /// </summary>
        private System.Data.DataTable Sort(System.Data.DataTable toBeSorted, bool desc, int sortByCol)
        {
            // Sorts the rows of toBeSorted in place by giving each row a rank, the number of other
            // rows that belong before it, and copying the row into that slot; the same table is
            // returned. Takes time proportional to the square of the row count.
            System.Data.DataTable rtn = new System.Data.DataTable();
            string[,] buffer = new string[toBeSorted.Rows.Count, toBeSorted.Columns.Count];

            string aValue;
            int aValueInt = 0;
            double aValueDouble = 0;
            string bValue;
            int bValueInt = 0;
            double bValueDouble = 0;

            int rank;
            bool testValueInt = false;
            bool testValueDouble = false;

            // Int32 and Double columns compare numerically after decimal.Parse of the text; other
            // types compare their text with CompareTo. Tables built by CreateDataGrid have only
            // string and bool columns, so "10" sorts before "9".
            if (toBeSorted.Columns[sortByCol].DataType.ToString().Equals("System.Int32"))
                testValueInt = true;
            if (toBeSorted.Columns[sortByCol].DataType.ToString().Equals("System.Double"))
                testValueDouble = true;

            for (int x = 0; x < toBeSorted.Rows.Count; x++)
            {
                aValue = toBeSorted.Rows[x][sortByCol].ToString();
                if (testValueInt == true)
                    aValueInt = (int)decimal.Parse(aValue);
                if (testValueDouble == true)
                    aValueDouble = (double)decimal.Parse(aValue);

                // For ascending order rank counts the other rows with a smaller value, for
                // descending order those with a larger one.
                rank = 0;
                for (int y = 0; y < toBeSorted.Rows.Count; y++)
                {
                    if (x != y)
                    {
                        bValue = toBeSorted.Rows[y][sortByCol].ToString();

                        if (testValueInt == true)
                            bValueInt = (int)decimal.Parse(bValue);
                        if (testValueDouble == true)
                            bValueDouble = (double)decimal.Parse(bValue);

                        if (desc == false)
                        {
                            if (testValueInt == true)
                            {
                                if (aValueInt > bValueInt)
                                    rank++;
                            }
                            else if (testValueDouble == true)
                            {
                                if (aValueDouble > bValueDouble)
                                    rank++;
                            }
                            else
                            {
                                if (aValue.CompareTo(bValue) > 0)
                                    rank++;
                            }
                        }
                        else
                        {
                            if (testValueInt == true)
                            {
                                if (aValueInt < bValueInt)
                                    rank++;
                            }
                            else if (testValueDouble == true)
                            {
                                if (aValueDouble < bValueDouble)
                                    rank++;
                            }
                            else
                            {
                                if (aValue.CompareTo(bValue) < 0)
                                    rank++;
                            }
                        }
                    }
                }

                // Equal values get the same rank, so each later one takes the next free slot.
                // Example: ascending "b", "a", "b" gives ranks 1, 0 and 1; the third moves to slot
                // 2, giving a, b, b.
                while (true)
                {
                    if (buffer[rank, 0] != null)
                    {
                        rank++;
                    }
                    else
                    {
                        break;
                    }
                }

                string[] temp = new string[toBeSorted.Columns.Count];
                for (int y = 0; y < toBeSorted.Columns.Count; y++)
                {
                    // Every cell is stored as text.
                    buffer[rank, y] = toBeSorted.Rows[x][y].ToString();
                }
            }

            // The sorted text is written back over the same rows.
            for (int x = 0; x < toBeSorted.Rows.Count; x++)
            {
                for (int y = 0; y < toBeSorted.Columns.Count; y++)
                {
                    toBeSorted.Rows[x][y] = buffer[x, y];
                }
            }
            return toBeSorted;
        }

        #endregion

        #region GridWidth Adjustment Functions

        /**
         * (Column resizing handling)
        * 
        * Called when a user changes the column width, it will complete 
        * reposition and resize the columns, and call the setWidth method to 
        * set the width of the datagrid. The scrollbar will be intelligently shown 
        * by the DataGrid class depending on the width.
        */
        private void ColumnWidthChanged(object sender, System.EventArgs e)
        {
            /** First position the grid columns to overlap next to each other.
                * This is to handle cases where the customer tries to manually
                * resize the columns by dragging on the edges of the columns.
                * Because the table is composed of several columns, hence we position
                * them such that they are consecutive.
                */
            int currentX = 0;
            // Every column is set back to the width recorded at creation, so a dragged column edge
            // snaps back; the grid width then follows the total.
            for (int i = 0; i < this.TableStyles[0].GridColumnStyles.Count; i++)
            {
                this.TableStyles[0].GridColumnStyles[i].Width = (int)fixedColumnWidth[i];
                DataGridColumnStyle col = this.TableStyles[0].GridColumnStyles[i];
                currentX += col.Width;
            }

            setWidth(currentX);
        }

        /**
       * Adjust the width of the data grid based on the sum of column width 
       * plus add on (border size if necessary). The mothod is called after a 
       * user completes a column resize.
       *
       * @param width sum of column widths
       */
        private void setWidth(int width)
        {
            // Adjust for row selector column
            width += this.RowHeaderWidth;

            // Set the width of the data grid
            if (this.BorderStyle == System.Windows.Forms.BorderStyle.Fixed3D ||
                this.BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
                //add in border size for Fixed3D and FixedSingle BorderStyle.
                this.Width = width + common.DPI.DPISize(this, SystemInformation.Border3DSize.Width * 2, true);
            else
                this.Width = width;
        }

        #endregion
        
#region Format GridCells

        /// <summary>
        /// Paints read-only cells in the header colour, or in the selection colour when their row
        /// is listed as selected, and marks them not editable; other cells get a white background.
        /// A new brush is created on every call.
        /// </summary>
        private void FormatGridCells(object sender, DataGridFormatCellEventArgs e)
        {
            try
            {
                bool bIsReadOnly = false;

                // The whole read-only list is scanned for each cell painted.
                foreach (CellPosition pos in this.readOnlyCells)
                {
                    if (e.Row == pos.RowNum && e.Column == pos.ColomnNum)
                    {
                        bIsReadOnly = true;
                    }
                }

                if (bIsReadOnly)
                {
                    if (!this.selectedRowNumbers.Contains(e.Row))
                    {
                        e.BackBrush = new SolidBrush(this.HeaderBackColor);
                    }
                    else
                    {
                        e.BackBrush = new SolidBrush(this.SelectionBackColor);
                    }
                    e.IsEditable = false;
                }
                else
                {
                    CellPosition handle = new CellPosition();

                    handle.RowNum = e.Row;
                    handle.ColomnNum = e.Column;

                    if (this.readOnlyCells.IndexOf(handle) == -1)
                    {
                        e.BackBrush = new SolidBrush(Color.White);
                    }
                }
            }
            catch (Exception)
            {
                // On any error the cell is drawn white and left editable.
                e.BackBrush = new SolidBrush(Color.White);
                e.IsEditable = true;
            }
        }

        #endregion

        #region GridHeight Adjustment Functions

        /// <summary>
        /// Pixel distance from y to the first point below it that is no longer row header. Example:
        /// y at a row's top pixel and a 20-pixel row give 20.
        /// </summary>
        private int GetHeaderHeight(int x, int y)
        {
            return (this.GetBottommostHeaderYCoordinate(x, y) - y);
        }

        /// <summary>
        /// Steps down one pixel per recursive call while the point is still on a row header.
        /// </summary>
        private int GetBottommostHeaderYCoordinate(int x, int currentY)
        {
            DataGrid.HitTestInfo hitInfo =
                    this.HitTest(x, currentY);
            int result = currentY;
            switch (hitInfo.Type)
            {
                case DataGrid.HitTestType.RowHeader:
                    {
                        result = GetBottommostHeaderYCoordinate(x, ++currentY);
                        break;
                    }

                default:
                    {
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Steps up one pixel per recursive call while on a row header and returns the topmost row
        /// header pixel, or one pixel below the starting point when that point is not on a row
        /// header; with column headers hidden it returns 0.
        /// </summary>
        private int GetTopmostHeaderYCoordinate(int currentX, int currentY)
        {
            DataGrid.HitTestInfo hitInfo =
                    this.HitTest(currentX, currentY);
            int result = currentY;
            if (!(this.ColumnHeadersVisible))
                result = 0;
            else
                switch (hitInfo.Type)
                {
                    case DataGrid.HitTestType.RowHeader:
                        {
                            result = GetTopmostHeaderYCoordinate(currentX, --currentY);

                            break;
                        }
                    default:
                        {
                            result++;
                            break;
                        }
                }
            return result;
        }

        /// <summary>
        /// The temporary grid only supplies the getter's MethodInfo, which is then invoked on this
        /// grid; the resulting list holds the grid's row objects, not numbers.
        /// </summary>
        public void CalculateHeights(ref ArrayList heights)
        {
            DataGrid temp = new DataGrid();
            temp.DataSource = this.DataSource;

            MethodInfo mi = temp.GetType().GetMethod(GETDATAGRIDROWS_METHOD, (BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy));
            temp.Dispose();

            System.Array drows = (System.Array)mi.Invoke(this, null);

            heights = new ArrayList();

            foreach (object o in drows)
            {
                if (o.ToString().EndsWith(DATAGRIDRELATIONSHIPROW))
                {
                    heights.Add(o);
                }
            }
        }

        /// <summary>
        /// Sizes the grid to show every row without its own scrolling. Example: three rows of 20
        /// pixels, a 21-pixel header and 2-pixel 3D borders give 60 + 21 + 4 = 85. It runs on every
        /// paint and resize.
        /// </summary>
        public int ResetHeight()
        {
            int totalRow = 0;

            ArrayList heights = new ArrayList();

            this.CalculateHeights(ref heights);

            for (int i = 0; i < heights.Count; i++)
            {
                PropertyInfo propInfo = heights[i].GetType().GetProperty(HEIGHT_PROPERTY);

                totalRow = totalRow + (int)propInfo.GetValue(heights[i], null);

                if (i == 0)
                {
                    currentRowHeight = (int)propInfo.GetValue(heights[i], null);
                }
            }
            this.Height = totalRow + this.columnHeaderHeight + SystemInformation.Border3DSize.Width * 2;
            return this.Height;
        }

        private void SetColumnHeaderHeight()
        {
            try
            {
                // GetType().BaseType is DataGrid only when the instance is exactly this class.
                FieldInfo value = this.GetType().BaseType.GetField(HEADERFONTHEIGHT_PROPERTY, (BindingFlags.NonPublic | BindingFlags.Instance));
                this.columnHeaderHeight = (int)value.GetValue(this) + 6;
            }
            catch
            {
                this.columnHeaderHeight = 21;
            }
        }

        /// <summary>
        /// Y of a row's top: the heights of all rows above plus the header height, also recording
        /// the height of the row just above. Example: rows of 20 and 25 and a 21-pixel header give
        /// 66 for row 2, with currentRowHeight 25.
        /// </summary>
        public void GetRowLocation(int rowIndex, ref int yPos, ref ArrayList rowHeights)
        {
            int totalRow = 0;

            for (int i = 0; i < rowIndex; i++)
            {
                PropertyInfo propInfo = rowHeights[i].GetType().GetProperty(HEIGHT_PROPERTY);

                totalRow = totalRow + (int)propInfo.GetValue(rowHeights[i], null);

                if (i == rowIndex - 1)
                {
                    this.currentRowHeight = (int)propInfo.GetValue(rowHeights[i], null);
                }
            }

            yPos = totalRow + this.columnHeaderHeight;
        }

        /// <summary>
        /// Only grows a row: its Height is raised when drawHeight is larger and never lowered;
        /// errors are ignored.
        /// </summary>
        public void SetRowHeight(int drawHeight, int rowNum, ref ArrayList rowHeights)
        {
            try
            {
                this.CalculateHeights(ref rowHeights);

                PropertyInfo propInfo = rowHeights[rowNum].GetType().GetProperty(HEIGHT_PROPERTY);

                int rowHeight = (int)propInfo.GetValue(rowHeights[rowNum], null);

                if (drawHeight > rowHeight)
                {
                    propInfo.SetValue(rowHeights[rowNum], drawHeight, null);
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// After the base paint, resizes the grid to its rows, draws the drag overlay and scrolls
        /// to a newly current row; any exception is swallowed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                base.OnPaint(e);

                this.ResetHeight();

                if (this.selectedRowNumbers != null &&
                   this.selectedRowNumbers.Count > 0)
                {
                    for (int i = 0; i < this.selectedRowNumbers.Count; i++)
                    {
                        // An image is drawn only while its index is below the selected row count.
                        if (this.draggedRowImages.Count > i &&
                            this.draggedRowImages[i] != null)
                        {
                            System.Drawing.Graphics graphics = e.Graphics;

                            int x = ((DraggedDataGridRow)draggedRowImages[i]).InitialRegion.X;
                            int y = ((DraggedDataGridRow)draggedRowImages[i]).InitialRegion.Y;
                            int width = ((DraggedDataGridRow)draggedRowImages[i]).InitialRegion.Width;
                            int height = ((DraggedDataGridRow)draggedRowImages[i]).InitialRegion.Height;

                            Rectangle rec = new Rectangle(x, y, width, height);

                            SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(100, 0, 0, 0));
                            SolidBrush calcFillBrush = new SolidBrush(Color.FromArgb(150, 50, 50, 50));
                            Pen shadPen = new Pen(shadowBrush, 2);

                            // Darkens the row's starting position so the dragged rows show where
                            // they came from.
                            graphics.FillRectangle(calcFillBrush, ((DraggedDataGridRow)draggedRowImages[i]).InitialRegion);

                            graphics.DrawRectangle(shadPen, rec);

                            shadowBrush.Dispose();
                            calcFillBrush.Dispose();
                            shadPen.Dispose();

                            // cursor location is part of the region, to ensure consistent
                            // cursor/drag relationship with row dragging
                            graphics.DrawImage(((DraggedDataGridRow)draggedRowImages[i]).RowImage,
                                                                                        ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.X,
                                                                                        ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.Y);

                            // A light bluish fill over the moving image and a border offset down
                            // by the pen width mark where the rows are being dragged.
                            Pen boundingPen = new Pen(Color.FromArgb(100, 200, 200, 230), 2);
                            SolidBrush boundingInsetBrush = new SolidBrush(Color.FromArgb(50, 200, 200, 255));
                            graphics.FillRectangle(boundingInsetBrush,
                                                   ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.X,
                                                   ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.Y,
                                                   ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.Width,
                                                    ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.Height);

                            graphics.DrawRectangle(boundingPen, new Rectangle(((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.X,
                                                                              ((DraggedDataGridRow)draggedRowImages[i]).CurrentRegion.Y + Convert.ToInt16(boundingPen.Width),
                                                                              width, height));

                            boundingPen.Dispose();
                            boundingInsetBrush.Dispose();
                        }
                    }
                }

                // After the current cell changes, toggleScroll is reset so this ScrollVertical
                // call is allowed to scroll the row into view.
                if (this.isCellChange == true)
                {
                    this.isCellChange = false;

                    int yPos = 0;
                    ArrayList rowHeights = new ArrayList();
                    this.CalculateHeights(ref rowHeights);

                    this.GetRowLocation(this.CurrentCell.RowNumber, ref yPos, ref rowHeights);

                    this.toggleScroll = false;

                    this.ScrollVertical(yPos);
                }
            }
            catch (Exception)
            {
            }
        }

        #region Combobox Editing

        /// <summary>
        /// Writes the combo editor's text into the table; empty text leaves the cell's old value.
        /// </summary>
        private void LeaveComboCell(object sender, DataGridFormatCellEventArgs e)
        {
            System.Data.DataRow aRow = this.tableData.Rows[e.Row];

            // An empty text box means that the cell is left without a choice.
            if (((CustomDataGridComboBoxColumn)sender).TextBox.Text.Length > 0)
                aRow[e.Column] = ((CustomDataGridComboBoxColumn)sender).TextBox.Text;
        }

        /// <summary>
        /// Writes the text that a cell's editor changed into the table.
        /// </summary>
        private void SaveEditedText(object sender, DataGridFormatCellEventArgs e)
        {
            if (this.textStringChanged)
            {
                this.tableData.Rows[e.Row][e.Column] = e.EditString;
            }
        }

        #endregion

        #region DataGrid Events Handlers

        /// <summary>
        /// Any DataSource change outside CreateDataGrid marks the grid as modified.
        /// </summary>
        private void DataSourceChangedHandler(object sender, EventArgs e)
        {
            if (!this.isLoading)
            {
                this.dataSourceModified = true;
            }
        }

        /// <summary>
        /// Resizes the grid to its rows, then lets the current column's style reposition its editor
        /// through ChangeLocation with the row objects; the second step needs a table style and at
        /// least one row.
        /// </summary>
        private void SizeChangedHandler(object sender, EventArgs e)
        {
            this.ResetHeight();

            if (this.TableStyles != null && this.TableStyles.Count > 0 &&
                tableData != null && tableData.Rows.Count > 0)
            {
                ArrayList heights = new ArrayList(tableData.Rows.Count + 1);
                this.CalculateHeights(ref heights);
                object[] parameters = new object[] { heights };

                MethodInfo mi =
                this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber].GetType().
                                  GetMethod(CHANGELOCATION_PROPERTY);
                mi.Invoke(this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber], parameters);
            }
        }

        /// <summary>
        /// Relays the column style's event with the grid as sender.
        /// </summary>
        private void CustomDatagridHasModified(object sender, DataGridFormatCellEventArgs e)
        {
            DataGridFormatCellEventArgs args = e;

            if (DatagridHasModified != null)
            {
                DatagridHasModified(this, args);
            }
        }

        /// <summary>
        /// Keeps selectedColumn and the current row in step with the current cell, and asks the
        /// next paint to scroll that row into view.
        /// </summary>
        private void CurrentCellChangedHandler(object sender, EventArgs e)
        {
            this.selectedColumn = this.CurrentCell.ColumnNumber;
            if (this.CurrentCell.RowNumber != this.CurrentRowIndex)
            {
                this.CurrentRowIndex = this.CurrentCell.RowNumber;
            }
            this.isCellChange = true;
        }

        #endregion

        /// <summary>
        /// Invokes DetachEvents on every column style of the first table style; every column style
        /// must provide that method.
        /// </summary>
        public void DetachEvents()
        {
            if (this.TableStyles.Count > 0)
            {
                for (int i = 0; i < this.TableStyles[0].GridColumnStyles.Count; i++)
                {
                    MethodInfo mi = this.TableStyles[0].GridColumnStyles[i].GetType().GetMethod(DETACHEVENTS_METHOD);

                    mi.Invoke(this.TableStyles[0].GridColumnStyles[i], null);
                }
            }
        }

        /// <summary>
        /// Draws a row as the grid would show it: a white bitmap the grid's width and
        /// currentRowHeight tall, with each column style painting its cell left to right, starting
        /// after the row header.
        /// </summary>
        private void GetRowImage(int sourceRow,
                         ref System.Drawing.Bitmap image)
        {
            Bitmap drawImage = new Bitmap(this.Width, this.currentRowHeight, PixelFormat.Format32bppRgb);
            Graphics gDrawImage = Graphics.FromImage(drawImage);

            gDrawImage.FillRectangle(Brushes.White, 0, 0, this.Width, this.currentRowHeight);

            try
            {
                if (this.TableStyles.Count > 0)
                {
                    // Cells start after the row header's width, which stays white.
                    int currentX = this.RowHeaderWidth;

                    for (int x = 0; x < this.TableStyles[0].GridColumnStyles.Count; x++)
                    {
                        Rectangle bounds = new Rectangle(new Point(currentX, 0), new Size(this.TableStyles[0].GridColumnStyles[x].Width,
                                                                                          this.currentRowHeight));

                        object[] parameters = 
                            { 
                                sourceRow, 
                                gDrawImage, 
                                bounds
                            };

                        MethodInfo mi =
                        this.TableStyles[0].GridColumnStyles[x].GetType().
                                          GetMethod(GET_CELL_IMAGE);
                        mi.Invoke(this.TableStyles[0].GridColumnStyles[x], parameters);
                        currentX += this.TableStyles[0].GridColumnStyles[x].Width;
                    }
                }
                image = drawImage;

                gDrawImage.Dispose();
            }
            catch
            {
                // On failure the partly drawn bitmap is still returned.
                image = drawImage;

                gDrawImage.Dispose();
            }
        }

        /// <summary>
        /// Sets isHandled when the key was consumed by moving the cell or by being swallowed, and
        /// clears isHandle when the caller should return the key unprocessed instead of passing it
        /// on.
        /// </summary>
        private void NavigateKeyPress(Keys keyData, ref bool isHandled, ref bool isHandle)
        {
            bool movingForward = false;
            bool canLeave = true;
            isHandle = true;
            if (keyData == Keys.Right || keyData == Keys.Tab)
            {
                movingForward = true;
            }
            else if (keyData == Keys.Left || keyData == (Keys.Tab | Keys.Shift))
                movingForward = false;

            if (keyData == Keys.Right || keyData == Keys.Left)
            {
                // When "Left" or "Right" key is pressed, grid is supposed to check whether the 
                // the cell is readonly. If the cell is read only, the cursor moves from cell to cell.
                // Otherwise the key is left to the cell's own control, so the cursor is able to move
                // within the cell contents.

                if (this.IsCellReadOnly(this.CurrentCell.RowNumber, this.CurrentCell.ColumnNumber))
                {
                    // In a read-only cell the grid moves between cells itself and does not let
                    // focus leave at the grid's ends.
                    canLeave = false;
                }
                else
                {
                    isHandled = false;
                    isHandle = false;
                    return;
                }
            }

            if (keyData == Keys.Up || keyData == Keys.Down)
            {
                // When readOnly cell is trying to move up or down, grid is supposed move to next
                // accessible and editable cell row-wise. If cell is not readonly, then DataGridColumn/
                // DataGrid's KeyPress/ProcessCmdKey will intercept and process these keys appropriately.
                if (this.IsCellReadOnly(this.CurrentCell.RowNumber, this.CurrentCell.ColumnNumber))
                {
                    // Up and Down out of a read-only cell move through ProcessUpDown, which
                    // reports whether it moved.
                    isHandled = this.ProcessUpDown(keyData);
                    isHandle = false;
                }
                else
                {
                    isHandled = false;
                    isHandle = false;
                }
            }
            // If customized cell focus is not allowed, and the row is already the first row or
            // the last row, then it is expected that the form will loss focus.
            else if (!this.CanEditCells &&
                      (this.CurrentCell.RowNumber == tableData.Rows.Count - 1 &&
                       movingForward == true ||
                       this.CurrentCell.RowNumber == 0 &&
                       movingForward == false))
            {
                // Without cell editing, moving forward from the last row or backward from the
                // first is consumed and the caller returns it unprocessed.
                isHandled = true;
                isHandle = false;
            }
            else
            {
                // Otherwise the next cell that is not read-only becomes current, and editing
                // begins when cell editing is on and that row is visually selected.
                CellPosition newCell = this.FindNextCell(CurrentCell.RowNumber, this.CurrentCell.ColumnNumber, movingForward, canLeave, ref isHandled);
                if (newCell.ColomnNum != INVALID_VALUE)
                {
                    this.CurrentCell = new DataGridCell(newCell.RowNum, newCell.ColomnNum);

                    if (this.CanEditCells && this.IsSelected(this.CurrentCell.RowNumber))
                        this.BeginEdit(this.TableStyles[0].GridColumnStyles[this.CurrentCell.ColumnNumber],
                                                        this.CurrentCell.RowNumber);
                }
            }
        }

        /// <summary>
        /// Scans cells row by row from (0, 0) for the first one that is not read-only, only when
        /// cell editing is on; with it off, or when every cell is read-only, the result is (0, 0).
        /// Example: three columns with (0, 0) and (0, 1) read-only give (0, 2).
        /// </summary>
        public void FindFirstCell(ref CellPosition startCell)
        {
            int totalSize = tableData.Rows.Count - 1;
            int totalColuSize = tableData.Columns.Count - 1;
            bool atLast = false;


            startCell = new CellPosition();
            startCell.RowNum = 0;
            startCell.ColomnNum = 0;

            while (this.IsCellReadOnly(startCell.RowNum, startCell.ColomnNum) && (startCell.RowNum <= totalSize) && (startCell.ColomnNum <= totalColuSize) && this.CanEditCells)
            {
                atLast = (startCell.RowNum == totalSize) && (startCell.ColomnNum == totalColuSize);
                if (atLast) // all cells are read-only
                {
                    startCell = new CellPosition(0, 0);
                    break;
                }

                if (startCell.ColomnNum == totalColuSize)
                    startCell = new CellPosition(startCell.RowNum + 1, 0);
                else
                    startCell = new CellPosition(startCell.RowNum, startCell.ColomnNum + 1);
            }

            if ((startCell.RowNum > totalSize) || (startCell.ColomnNum > totalColuSize))
            {
                startCell = new CellPosition(0, 0);
            }
        }

        /// <summary>
        /// Moves one row at a time in the same column, and with cell editing on keeps going past
        /// read-only cells; reaching the first or last row returns the starting cell. Example: rows
        /// 0 to 4 with (2, 1) and (3, 1) read-only: Down from (1, 1) gives (4, 1), or (1, 1) again
        /// if (4, 1) is also read-only.
        /// </summary>
        private CellPosition FindNextRow(int startRow, int startCol, bool isDown)
        {
            int totalSize = tableData.Rows.Count - 1;
            int totalColuSize = tableData.Columns.Count;
            bool atStart = false;
            bool atLast = false;
            CellPosition current = new CellPosition();
            current.RowNum = startRow;
            current.ColomnNum = startCol;
            CellPosition orgItem = current;
            if (startRow == INVALID_VALUE && startCol == INVALID_VALUE)
            {
                current.RowNum = 0;
                current.ColomnNum = 0;
            }
            do
            {
                atStart = (current.RowNum == 0);
                atLast = (current.RowNum == totalSize);

                if ((isDown) && (atLast))
                    return orgItem;
                else if ((!isDown) && (atStart))
                    return orgItem;

                if (isDown)
                    current = new CellPosition(current.RowNum + 1, orgItem.ColomnNum);
                else if (!isDown)
                    current = new CellPosition(current.RowNum - 1, orgItem.ColomnNum);

            }
            while (this.IsCellReadOnly(current.RowNum, current.ColomnNum) && this.CanEditCells == true);

            return current;
        }

        /// <summary>
        /// Steps cell by cell in reading order, wrapping to the next or previous row, until a cell
        /// that is not read-only. At the first or last cell it returns the start cell as handled
        /// when the grid must not be left, or the end cell as unhandled otherwise. Example: two
        /// rows of three columns with (0, 2) read-only: Tab from (0, 1) gives (1, 0).
        /// </summary>
        private CellPosition FindNextCell(int startRow, int startCol, bool movingForward, bool canLeave, ref bool isHandled)
        {
            int totalSize = tableData.Rows.Count - 1;
            int totalColuSize = tableData.Columns.Count - 1;
            bool atStart = false;
            bool atLast = false;

            CellPosition current = new CellPosition();
            current.RowNum = startRow;
            current.ColomnNum = startCol;
            CellPosition orgItem = current;
            isHandled = true;
            if (startRow == INVALID_VALUE && startCol == INVALID_VALUE)
            {
                current.RowNum = 0;
                current.ColomnNum = 0;
            }
            do
            {
                atStart = (current.RowNum == 0) && (current.ColomnNum == 0);
                atLast = (current.RowNum == totalSize) && (current.ColomnNum == totalColuSize);

                if (movingForward && atLast)
                {
                    if (canLeave == false) // Explicitly made grid opaque to keyboard press
                    {
                        isHandled = true;
                        return orgItem;
                    }
                    else
                    {
                        isHandled = false;
                        return current;
                    }
                }

                else if ((!movingForward) && (atStart))
                {
                    if (canLeave == false)  // Explicitly made grid opaque to keyboard press
                    {
                        isHandled = true;
                        return orgItem;
                    }
                    else
                    {
                        isHandled = false;
                        return current;
                    }
                }

                if (movingForward)
                {
                    if (current.ColomnNum == totalColuSize)
                        current = new CellPosition(current.RowNum + 1, 0);
                    else
                        current = new CellPosition(current.RowNum, current.ColomnNum + 1);
                }
                else if (!movingForward)
                {
                    if (current.ColomnNum == 0)
                        current = new CellPosition(current.RowNum - 1, totalColuSize);
                    else
                        current = new CellPosition(current.RowNum, current.ColomnNum - 1);
                }

            }
            while (this.IsCellReadOnly(current.RowNum, current.ColomnNum) == true);

            return current;
        }
        

        #region Focus And Scrolling
        // To detect whether grid has focus or not
        private void DisableEnableEditHandler(object sender)
        {
            Control ctrl = (Control)sender;

            if (DisableEnableEdit != null)
            {
                if (ctrl != null)
                {
                    bool isEqual = ctrl.GetType().Equals(typeof(CustomDataGrid));
                    if (isEqual)
                    {
                        if (ctrl.Focused)
                            DisableEnableEdit(sender);
                    }
                    else
                    {
                        if ((IsCellReadOnly(this.CurrentCell.RowNumber, this.CurrentCell.ColumnNumber) == false) && ctrl.Focused)
                        {
                            DisableEnableEdit(sender);
                        }
                        else
                        {
                            DisableEnableEdit(this);
                        }
                    }
                }
                else
                {
                    DisableEnableEdit(this);
                }
            }
        }

        /// <summary>
        /// Relays an editor's ControlEnter with the editor as sender.
        /// </summary>
        private void ControlEnterHandler(object sender, EventArgs e)
        {
            Control ctrl = (Control)sender;
            if ((ControlEnter != null) && (ctrl != null))
            {
                ControlEnter(ctrl, e);
            }
        }

        /// <summary>
        /// Captures the parent's scroll position on Enter and queues it to be reapplied, so the
        /// parent ends at the position it had when the grid gained focus.
        /// </summary>
        private void CustomDataGridEnter(object sender, EventArgs e)
        {
            ScrollableControl scrollableControl = null;
            this.GetScrollableControl(this.Parent, ref scrollableControl);
            if (scrollableControl != null)
            {
                Point position = (Point)scrollableControl.AutoScrollPosition;
                AutoScrollPositionDelegate positionDelegate =
                               new AutoScrollPositionDelegate(this.SetAutoScrollPosition);
                object[] paramList = { scrollableControl, position };
                this.BeginInvoke(positionDelegate, paramList);
            }
            return;
        }

        /// <summary>
        /// The setter takes positive offsets, so both coordinates are made positive first.
        /// </summary>
        private void SetAutoScrollPosition(System.Windows.Forms.ScrollableControl parent, System.Drawing.Point p)
        {
            p.X = System.Math.Abs(p.X);
            p.Y = System.Math.Abs(p.Y);
            parent.AutoScrollPosition = p;
        }
        #endregion

        #region Select Target
        /// <summary>
        /// Calls SelectTargetTreeNode with the three strings when a handler is set.
        /// </summary>
        public void TriggerSelectTarget(string id, string name, string typeId)
        {
            if (SelectTargetTreeNode != null)
                SelectTargetTreeNode(id, name,typeId);
        }
        #endregion

    }
}
