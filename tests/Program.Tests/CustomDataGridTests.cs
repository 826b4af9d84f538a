/*
 * Builds a shown form per test with a CustomDataGrid of three channel rows, one column per editor
 * control (text, check box, combo box and numeric), then drives the grid with synthetic and real
 * mouse and keyboard input. Each test checks the result through the DataTable behind the grid, the
 * sorted selection and the DatagridHasModified records. Editing tests commit a cell by moving to
 * another cell or control, and then read the table. The Grid subclass reaches the protected input
 * overrides so that clicks and keys can be sent without moving the real pointer.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CustomDataGrid;
using CustomTextBox;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// xUnit builds and disposes a fresh instance around every test, so each test starts from rows
    /// Ch1, Ch2, Ch3 and an empty modified list.
    /// </summary>
    public class CustomDataGridTests : IDisposable
    {
        // Reaches the overrides that WinForms calls.
        private class Grid : CustomDataGrid.CustomDataGrid
        {
            public void Click(Point point)
            {
                Down(point, MouseButtons.Left);
                Up(point, MouseButtons.Left);
            }

            public void Down(Point point, MouseButtons button)
            {
                OnMouseDown(new MouseEventArgs(button, 1, point.X, point.Y, 0));
            }

            public void Up(Point point, MouseButtons button)
            {
                // A move to the release point comes first, so a press on one point and a release
                // on another acts as a drag there, which DraggingARowHeaderMovesTheRow relies on.
                OnMouseMove(new MouseEventArgs(button, 0, point.X, point.Y, 0));
                OnMouseUp(new MouseEventArgs(button, 1, point.X, point.Y, 0));
            }

            public void Press(Keys keys)
            {
                // Only the key code bits go into the message; the modifiers travel in the keys
                // argument, and ProcessDialogKey runs only when ProcessCmdKey leaves the key
                // unhandled.
                Message msg = Message.Create(Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
                if (!ProcessCmdKey(ref msg, keys))
                    ProcessDialogKey(keys);
            }
        }

        private readonly Form form = new Form { Text = "CustomDataGridTests", Size = new Size(600, 400) };
        private readonly Grid grid = new Grid { Width = 400 };
        private readonly Button other = new Button { Top = 340 };
        private readonly CCustomTextBox name = new CCustomTextBox { Tag = "Name", Width = 100, MaxLength = 16 };
        private readonly CheckBox on = new CheckBox { Tag = "On", Width = 40 };
        private readonly ComboBox mode = new ComboBox { Tag = "Mode", Width = 80 };
        private readonly CustomNumericUpDown.CustomNumericUpDown power = new CustomNumericUpDown.CustomNumericUpDown { Tag = "Power", Width = 60 };
        private readonly System.Collections.Generic.List<string> modified = new System.Collections.Generic.List<string>();
        private DataTable table;

        public CustomDataGridTests()
        {
            form.Controls.Add(grid);
            form.Controls.Add(other);
            mode.Items.AddRange(new object[] { "Analog", "Digital" });
            // One alignment for each of the four columns, in column order.
            grid.StringAlignment = new ArrayList { HorizontalAlignment.Left, HorizontalAlignment.Center, HorizontalAlignment.Left, HorizontalAlignment.Right };
            ArrayList rows = new ArrayList
            {
                new ArrayList { "Ch1", true, "Analog", 5 },
                new ArrayList { "Ch2", false, "Digital", 10 },
                new ArrayList { "Ch3", true, "Analog", 15 },
            };
            // Each editor's Tag becomes a column name and its kind picks the column type, as
            // CreateDataGridBuildsTheTableFromEditorsAndRows checks.
            Assert.True(grid.CreateDataGrid(new Control[] { name, on, mode, power }, rows));
            // AddRow and InsertRow fill new rows with these values, which is why "New" shows up in
            // the row tests.
            grid.DefaultDataRow = new ArrayList { "New", false, "Analog", 0 };
            // Each modification is recorded as "row,column", e.g. "1,0" for a Name edit in the
            // second row.
            grid.DatagridHasModified += (sender, e) => modified.Add(e.Row + "," + e.Column);
            table = (DataTable)grid.DataSource;
            // Shown and activated by a message loop, as the program shows it.
            ApplicationContext start = new ApplicationContext(form);
            form.Shown += (sender, e) => start.ExitThread();
            // The loop ends once the form is shown, so handles exist and the form is active before
            // any test sends input.
            Application.Run(start);
            Pump();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static void Pump()
        {
            // Several passes let messages that one pass posts, such as focus changes, be handled
            // too.
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

        private string Column(int column)
        {
            ArrayList values = new ArrayList();
            foreach (DataRow row in table.Rows)
                values.Add(row[column].ToString());
            // Gives one column's values in table order, e.g. "Ch1,Ch2,Ch3".
            return string.Join(",", (string[])values.ToArray(typeof(string)));
        }

        private string Selected()
        {
            // The clone is sorted so the grid's own selection order is left alone, e.g. a
            // selection of 2 then 0 reads as "0,2".
            ArrayList rows = (ArrayList)grid.SelectedRows.Clone();
            rows.Sort();
            return string.Join(",", Array.ConvertAll(rows.ToArray(), row => row.ToString()));
        }

        private Point Cell(int row, int column)
        {
            Rectangle bounds = grid.GetCellBounds(row, column);
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        private Point RowHeader(int row)
        {
            // Half the header width on the row's centre line, so the click hits the header and not
            // a cell.
            return new Point(grid.RowHeaderWidth / 2, Cell(row, 0).Y);
        }

        [Fact]
        public void CreateDataGridBuildsTheTableFromEditorsAndRows()
        {
            Assert.Equal(new[] { "Name", "On", "Mode", "Power" }, Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => table.Columns[i].ColumnName));
            Assert.Equal(typeof(bool), table.Columns[1].DataType);
            Assert.Equal(typeof(string), table.Columns[3].DataType);
            Assert.Equal("Ch1,Ch2,Ch3", Column(0));
            Assert.Equal("True,False,True", Column(1));
            Assert.Equal("5,10,15", Column(3));
            GridColumnStylesCollection styles = grid.TableStyles[0].GridColumnStyles;
            Assert.IsType<CustomDataGridCustomTextBoxColumn>(styles[0]);
            Assert.IsType<CustomDataGridBoolColumn>(styles[1]);
            Assert.IsType<CustomDataGridComboBoxColumn>(styles[2]);
            Assert.IsType<CustomDataGridNumUpDownColumn>(styles[3]);
            Assert.Equal(16, ((CustomDataGridTextBoxColumn)styles[0]).InputLength);
        }
    
        private void Edit(int row, int column)
        {
            // Editing is turned on and the grid focused first, so the synthetic click opens the
            // cell's editor.
            grid.CanEditCells = true;
            grid.Focus();
            grid.Click(Cell(row, column));
            Pump();
        }

        // Clicks a cell with the real mouse.
        private void ClickCell(int row, int column)
        {
            grid.CanEditCells = true;
            KeyState.Click(grid, Cell(row, column));
        }

        [Fact]
        public void TextEditorWritesTheTable()
        {
            ClickCell(1, 0);
            // Clicking a Name cell shows and focuses the text editor, and clicking another cell
            // commits the typed text and records "1,0".
            Assert.True(name.Visible && name.Focused);
            KeyState.Xdotool("key ctrl+a");
            KeyState.Xdotool("type --delay 60 Zeta");
            ClickCell(2, 2);
            Assert.Equal("Ch1,Zeta,Ch3", Column(0));
            Assert.Contains("1,0", modified);

            ClickCell(2, 0);
            KeyState.Xdotool("key ctrl+a");
            KeyState.Xdotool("type --delay 60 Eta");
            // Tab commits the text just as clicking away does.
            KeyState.Xdotool("key Tab");
            Assert.Equal("Ch1,Zeta,Eta", Column(0));
        }

        [Fact]
        public void CheckBoxWritesTheTable()
        {
            ClickCell(2, 0);
            KeyState.Xdotool("key ctrl+a");
            KeyState.Xdotool("type --delay 60 Kilo");
            ClickCell(1, 1);
            // A pause between the two clicks; together they turn row 1's False into True, as the
            // later assertion shows.
            KeyState.Xdotool("sleep 0.6"); // two clicks, not a double click
            ClickCell(1, 1);
            // The left part of row 0's Name cell, clicked twice.
            Rectangle first = grid.GetCellBounds(0, 0);
            Point left = new Point(first.X + 8, first.Y + first.Height / 2);
            KeyState.Click(grid, left);
            KeyState.Click(grid, left);
            KeyState.Xdotool("key ctrl+a");
            KeyState.Xdotool("type --delay 60 Lima");
            ClickCell(2, 2);
            Assert.Equal("Lima,Ch2,Kilo", Column(0));
            Assert.Equal("True,True,True", Column(1));
            Assert.Contains("1,1", modified);
        }

        [Fact]
        public void ComboBoxWritesTheTable()
        {
            ClickCell(2, 2);
            Assert.True(mode.Visible && mode.Focused);
            Assert.Equal("Analog", mode.Text);
            // Cleared so that "2,2" can only come from the Down key choosing Digital.
            modified.Clear();
            KeyState.Xdotool("key Down");
            ClickCell(0, 0);
            Assert.Equal("Analog,Digital,Digital", Column(2));
            Assert.Contains("2,2", modified);
        }

        [Fact]
        public void ComboCellLeftWithoutAChoiceKeepsItsValue()
        {
            // The editor still shows Digital from row 1, and moving it onto the read-only cell
            // must not write that into row 2, which stays Analog.
            grid.ReadOnlyCells.Add(new CellPosition(2, 2));
            ClickCell(1, 2);
            Assert.Equal("Digital", mode.Text);
            ClickCell(2, 2);
            ClickCell(0, 0);
            Assert.Equal("Analog,Digital,Analog", Column(2));
        }

        [Fact]
        public void NumericEditorWritesTheTable()
        {
            Edit(0, 3);
            Assert.True(power.Visible && power.Focused);
            Assert.Equal(5, power.Value);
            // The value is set in code, and moving the focus to the other button is what commits
            // 42 and records "0,3".
            power.Value = 42;
            other.Focus();
            Pump();
            Assert.Equal("42,10,15", Column(3));
            Assert.Contains("0,3", modified);
        }
    
        private void RightClick(Point point)
        {
            grid.Down(point, MouseButtons.Right);
            grid.Up(point, MouseButtons.Right);
        }

        [Fact]
        public void RowHeadersAndKeysSelectRows()
        {
            // Clicking a header selects that row alone; Ctrl adds row 2, and Shift then spans from
            // row 2 back to row 0.
            grid.IsAllowMutiSelect = true;
            grid.Click(RowHeader(0));
            Assert.Equal("0", Selected());
            Assert.True(grid.IsSelected(0));
            KeyState.Hold(form.Text, "ctrl", () => grid.Click(RowHeader(2)));
            Assert.Equal("0,2", Selected());
            KeyState.Hold(form.Text, "shift", () => grid.Click(RowHeader(0)));
            Assert.Equal("0,1,2", Selected());

            grid.Click(RowHeader(0));
            // Shift+Down from a single selected row extends it to the next row, and SelectRow adds
            // a row without clearing the others.
            grid.Press(Keys.Shift | Keys.Down);
            Assert.Equal("0,1", Selected());
            Assert.True(grid.IsSelected(1));
            Assert.False(grid.IsSelected(2));
            grid.SelectRow(2);
            Assert.True(grid.IsSelected(2));

            grid.Click(RowHeader(2));
            // Shift+Up from row 2 extends upward to row 1 and leaves row 0 out.
            grid.Press(Keys.Shift | Keys.Up);
            Assert.Equal("1,2", Selected());
            Assert.True(grid.IsSelected(1));
            Assert.False(grid.IsSelected(0));
        }

        [Fact]
        public void RowsAreAddedInsertedAndDeleted()
        {
            // With three rows, the assertions show adding is allowed under a limit of 4 but not 3;
            // the new row is appended and selected.
            Assert.True(grid.CanAdd(4));
            Assert.False(grid.CanAdd(3));
            Assert.True(grid.AddRow());
            Assert.Equal("Ch1,Ch2,Ch3,New", Column(0));
            Assert.Equal("3", Selected());

            grid.Click(RowHeader(1));
            // With row 1 selected, false inserts before it and selects the new row 1, while true
            // with row 2 selected inserts after it and selects row 3.
            Assert.True(grid.InsertRow(false));
            Assert.Equal("Ch1,New,Ch2,Ch3,New", Column(0));
            Assert.Equal("1", Selected());
            grid.Click(RowHeader(2));
            Assert.True(grid.InsertRow(true));
            Assert.Equal("Ch1,New,Ch2,New,Ch3,New", Column(0));
            Assert.Equal("3", Selected());

            // Deleting the selected row 3 leaves the selection on index 3, which is now Ch3.
            Assert.True(grid.DeleteRows());
            Assert.Equal("Ch1,New,Ch2,Ch3,New", Column(0));
            Assert.Equal("3", Selected());
        }

        [Fact]
        public void DeleteRowsWithoutSelectionLeavesTheTable()
        {
            grid.ClearSelectedItems();
            // With nothing selected, DeleteRows reports false and the table keeps its three rows.
            Assert.False(grid.DeleteRows());
            Assert.Equal("Ch1,Ch2,Ch3", Column(0));
        }

        [Fact]
        public void RowsAreCopiedCutAndPastedThroughTheClipboard()
        {
            Assert.False(grid.CanCopy());
            // Copying needs IsRowEdit; a copied row is its fields joined by tabs and ended by
            // CRLF.
            grid.IsRowEdit = true;
            Assert.True(grid.CanCopy());
            grid.Click(RowHeader(0));
            string copied = grid.CopyRows();
            Assert.Equal("Ch1\tTrue\tAnalog\t5\r\n", copied);
            Assert.Equal(copied, grid.GetSelectedText());

            RightClick(RowHeader(2));
            Assert.True(grid.CanPaste());
            Assert.True(grid.CanPasteAdd(4));
            // With false, the copied row goes in after the right-clicked row 2 and becomes row 3.
            Assert.True(grid.PasteRows(false, 0, copied));
            Assert.Equal("Ch1,Ch2,Ch3,Ch1", Column(0));

            RightClick(RowHeader(1));
            // With true and null text, the copied Ch1 row is written over row 1, so its False
            // becomes True as well.
            Assert.True(grid.PasteRows(true, 0, null));
            Assert.Equal("Ch1,Ch1,Ch3,Ch1", Column(0));
            Assert.Equal("True,True,True,True", Column(1));
            // Typing after the pastes checks that the editors still write the right row.
            TypeName(2, "Lima");
            Assert.Equal("Ch1,Ch1,Lima,Ch1", Column(0));

            grid.Click(RowHeader(2));
            string cut = grid.GetSelectedText();
            // The cut row 2 (Lima) is pasted after row 0 and lands at index 1.
            Assert.True(grid.CutRows());
            RightClick(RowHeader(0));
            Assert.True(grid.PasteRows(false, 0, cut));
            Assert.Equal("Ch1,Lima,Ch1,Ch1", Column(0));
        }

        [Fact]
        public void CtrlArrowsMoveTheSelectedRow()
        {
            ArrayList moves = new ArrayList();
            grid.IsRowMove = true;
            // Each move is recorded as "from>to", so two Ctrl+Up presses from row 2 give "2>1"
            // then "1>0".
            grid.MoveListItem += (sender, from, to) => moves.Add(from + ">" + to);
            KeyState.Click(grid, RowHeader(2));
            KeyState.Xdotool("key ctrl+Up");
            KeyState.Xdotool("key ctrl+Up");
            Assert.Equal("Ch3,Ch1,Ch2", Column(0));
            Assert.Equal(new object[] { "2>1", "1>0" }, moves.ToArray());
            TypeName(2, "Kilo");
            Assert.Equal("Ch3,Ch1,Kilo", Column(0));
        }

        // Types a name into a row's Name cell with the real mouse and keyboard, then clicks away.
        private void TypeName(int row, string text)
        {
            ClickCell(row, 0);
            // A pause so the two clicks are not taken as a double click; the first selects the
            // cell and the second reaches the editor.
            KeyState.Xdotool("sleep 0.6");
            ClickCell(row, 0);
            KeyState.Xdotool("key ctrl+a");
            KeyState.Xdotool("type --delay 60 " + text);
            // Clicking row 0's Mode cell commits the typed name.
            ClickCell(0, 2);
        }

        [Fact]
        public void DraggingARowHeaderMovesTheRow()
        {
            grid.AllowDrop = true;
            grid.Down(RowHeader(0), MouseButtons.Left);
            // Pressing on a header builds the dragged row's image, which the test reads from the
            // grid's private draggedRowImagesCopy list.
            DraggedDataGridRow dragged = (DraggedDataGridRow)((ArrayList)typeof(CustomDataGrid.CustomDataGrid)
                .GetField("draggedRowImagesCopy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grid))[0];
            Assert.True(InkPixels(dragged.RowImage) > 0);
            // Releasing on row 2's header moves row 0 to the end, with every field moving along,
            // e.g. Power becomes 10,15,5.
            grid.Up(RowHeader(2), MouseButtons.Left);
            Assert.Equal("Ch2,Ch3,Ch1", Column(0));
            Assert.Equal("10,15,5", Column(3));
        }

        private static int InkPixels(Bitmap image)
        {
            int count = 0;
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                    if (image.GetPixel(x, y).GetBrightness() < 0.5)
                        count++;
            return count;
        }

        [Fact]
        public void ReadOnlyCellIsShadedAndDoesNotEdit()
        {
            grid.ReadOnlyCells.Add(new CellPosition(1, 3));
            grid.ReadOnlyCells.Add(new CellPosition(1, 0));
            grid.Refresh();
            Bitmap image = new Bitmap(grid.Width, grid.Height);
            grid.DrawToBitmap(image, new Rectangle(0, 0, grid.Width, grid.Height));
            foreach (int column in new[] { 3, 0 })
            {
                Rectangle readOnly = grid.GetCellBounds(1, column), editable = grid.GetCellBounds(0, column);
                // A point 2 pixels inside each cell shows the read-only cell painted in the header
                // back colour and the editable one in white.
                Assert.Equal(grid.HeaderBackColor.ToArgb(), image.GetPixel(readOnly.X + 2, readOnly.Y + 2).ToArgb());
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(editable.X + 2, editable.Y + 2).ToArgb());
            }

            Edit(1, 3);
            // The numeric editor must not end up shown and focused on a read-only cell.
            Assert.False(power.Visible && power.Focused);
        }

        [Fact]
        public void ColumnHeaderSortsWhenAllowed()
        {
            // Centre of column 0 in x, and half the column header height in y.
            Point header = new Point(Cell(0, 0).X, grid.ColumnHeaderHeight / 2);
            grid.AllowSorting = false;
            // With sorting off, a header click leaves the order as it was.
            grid.Click(header);
            Assert.Equal("Ch1,Ch2,Ch3", Column(0));
            grid.AllowSorting = true;
            KeyState.Click(grid, header);
            // The first allowed click sorts Name descending, with the whole row moving along, and
            // a second click after a pause gives ascending order again.
            Assert.Equal("Ch3,Ch2,Ch1", Column(0));
            Assert.Equal("15,10,5", Column(3));
            KeyState.Xdotool("sleep 0.6");
            KeyState.Click(grid, header);
            Assert.Equal("Ch1,Ch2,Ch3", Column(0));
        }

        [Fact]
        public void KeyboardNavigationSkipsReadOnlyCells()
        {
            grid.ReadOnlyCells.Add(new CellPosition(0, 1));
            Edit(0, 0);
            grid.Press(Keys.Tab);
            // Tab from (0,0) skips the read-only (0,1) and lands on (0,2), and Shift+Tab skips it
            // on the way back.
            Assert.Equal(new DataGridCell(0, 2), grid.CurrentCell);
            grid.Press(Keys.Shift | Keys.Tab);
            Assert.Equal(new DataGridCell(0, 0), grid.CurrentCell);

            grid.ReadOnlyCells.Add(new CellPosition(1, 1));
            grid.Click(RowHeader(1));
            Assert.Equal("1", Selected());
            // Even from a row selected by its header, Tab skips the read-only (1,1) and opens the
            // combo editor on (1,2).
            grid.Press(Keys.Tab);
            Assert.Equal(new DataGridCell(1, 2), grid.CurrentCell);
            Assert.True(mode.Visible);
        }

        [Fact]
        public void RowHeightsFollowTheText()
        {
            int height = grid.ResetHeight();
            // ResetHeight sets the grid's height and returns it, so the two values match.
            Assert.Equal(height, grid.Height);
            table.Rows[0][0] = "A channel name long enough to wrap over several lines";
            grid.Refresh();
            Pump();
            // A wrapping text makes row 0 taller than row 1, and the grid's total height grows
            // with it.
            Assert.True(grid.GetCellBounds(0, 0).Height > grid.GetCellBounds(1, 0).Height);
            Assert.True(grid.ResetHeight() > height);
        }
    }
}
