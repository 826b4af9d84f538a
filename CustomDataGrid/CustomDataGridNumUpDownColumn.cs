/*
 * Paints a DataGrid column of numbers itself and, on edit, lays a shared numeric up/down control
 * over the cell in place of the inherited text box. The constructor wires the spin control's
 * focus, key, mouse, value and text events to handlers that raise this column's own events, so the
 * page can format cells, decide whether a cell is editable and react to changes; DetachEvents
 * removes those same subscriptions. Paint fills each cell, centres its text and adds its measured
 * height to RowHeights. Edit positions, loads and focuses the spin control. currentRow is set when
 * the spin control gets focus and is then used by the value-change events and ChangeLocation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Collections;
using CustomNumericUpDown;

namespace CustomDataGrid
{
	/// <summary>
	/// DataGrid column style for editing cell with a numericupdown
	/// </summary>
	public class CustomDataGridNumUpDownColumn : CustomDataGridTextBoxColumn
	{
		const int NUM_OFFSET = 1; 
		
		private CustomNumericUpDown.CustomNumericUpDown spinControl; 
		private int currentColumn; 
		/// <summary>
		/// Stays -1 until the spin control first gets focus; ChangeLocation uses it as an index
		/// into heights, so it needs a real row by then.
		/// </summary>
		private int currentRow = -1;
		/// <summary>
		/// Holds the cell text from when editing began, set both in Edit and on the spin control's
		/// Enter event.
		/// </summary>
		private string textBoxEnterString = null; 
		
		/// <summary>
		/// Raised from Paint for rows that are not selected and from Edit; a handler may swap
		/// BackBrush or clear IsEditable in the args.
		/// </summary>
		public event FormatCellEventHandler SetNumCellFormat; 
		public event FormatCellEventHandler ChangeSpinValue;
		/// <summary>
		/// Raised on every spin value change, always before ChangeSpinValue.
		/// </summary>
		public event FormatCellEventHandler DatagridHasModified; 
		/// <summary>
		/// Raised with the spin control as argument after key up, mouse up, text change, focus and
		/// edit start, so the page can re-check edit state.
		/// </summary>
		public event CustomDataGrid.ControlFocusEvent DisableEnableEdit;
		public event CustomDataGrid.ControlEvent ControlEnter;
		
		private bool isHandleUpDown;
		
		public Control FocusedControl
		{
			get { return spinControl; }
		}

		public CustomDataGridNumUpDownColumn(Control cellControl, int column)
		
		{
			// The cast throws InvalidCastException if any other control type is passed in.
			spinControl = (CustomNumericUpDown.CustomNumericUpDown)cellControl;
			spinControl.ImeMode = ImeMode.On; 
			// Each handler is removed before it is added, so this column is never subscribed twice
			// to the same event of the control.
			spinControl.Leave -= new EventHandler(SpinControlLeave);
			spinControl.Leave += new System.EventHandler(this.SpinControlLeave);
			
			spinControl.GotFocus -= new EventHandler(SpinControlGotFocus); 
			spinControl.GotFocus += new System.EventHandler(this.SpinControlGotFocus);

			spinControl.Enter -= new EventHandler(SpinControlEnter);
			spinControl.Enter += new System.EventHandler(this.SpinControlEnter);
			
			spinControl.KeyUp -= new KeyEventHandler(SpinControlKeyUp);
			spinControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SpinControlKeyUp);

			spinControl.MouseUp -= new MouseEventHandler(SpinControlMouseUp); 
			spinControl.MouseUp += new MouseEventHandler(this.SpinControlMouseUp);
			
			spinControl.ValueChanged -= new EventHandler(SpinControlValueChanged);
			spinControl.ValueChanged += new System.EventHandler(this.SpinControlValueChanged);
			
			// SaveValue uses the same handler as ValueChanged, so both raise the same modified
			// events.
			spinControl.SaveValue -= new CustomNumericUpDown.CustomNumericUpDown.ValueChangedDelegate(SpinControlValueChanged);
			spinControl.SaveValue += new CustomNumericUpDown.CustomNumericUpDown.ValueChangedDelegate(SpinControlValueChanged);

			spinControl.TextChanged -= new EventHandler(SpinControlTextChanged); 
			spinControl.TextChanged += new EventHandler(SpinControlTextChanged);

			currentColumn = column;
			base.isInheritTextBox = true; 
			isHandleUpDown = false; 
		}

		/// <summary>
		/// Handle the arrow (scroll up and down) event for certain input types
		/// </summary>
		public bool IsUpDown
		{
			get{ return isHandleUpDown; }
			set{ isHandleUpDown = value; }
		}

		protected override void Paint(System.Drawing.Graphics g, Rectangle bounds, System.Windows.Forms.CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			// The grid's DataSource must be a DataTable. Column 0 re-creates RowHeights, and the
			// column at index Count-1 passes the row to UpdateRowHeight.
			DataTable originalTable = (DataTable)this.DataGridTableStyle.DataGrid.DataSource;
			//Initialize the array of rowheights
			if(this.currentColumn == 0)
				this.RowHeights = new ArrayList(originalTable.Columns.Count);
			
			// Used only to measure the height; the drawn text is centred by hand whatever
			// Alignment is.
			StringFormat stringFormat = new StringFormat();
			if(this.Alignment == HorizontalAlignment.Left)
				stringFormat.Alignment = StringAlignment.Near;
			else if(this.Alignment == HorizontalAlignment.Right)
				stringFormat.Alignment = StringAlignment.Far;
			else
				stringFormat.Alignment = StringAlignment.Center;
			
			// Selected rows get SelectionBackColor and white text, and SetNumCellFormat is not
			// raised for them.
			if(((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedRowsContains(rowNum))
			{
				object value = this.GetColumnValueAtRow(source, rowNum);
				string text = value.ToString(); 

				using(SolidBrush selectionBrush = new SolidBrush(DataGridTableStyle.SelectionBackColor))
					g.FillRectangle(selectionBrush, bounds );
				SizeF size = g.MeasureString(text, this.TextBox.Font, this.Width, stringFormat);
				// Height is measured wrapped to the column width and rounded up, e.g. 14.2 becomes
				// 15.
				int rowHeight = (int)Math.Ceiling(size.Height) ; 
				
				// Centres vertically with integer division: bounds Y 40, height 20, font height 13
				// gives 40 + 10 - 6 = 44.
				int yPos = bounds.Y + (bounds.Height/2) - ((CustomDataGrid)this.DataGridTableStyle.DataGrid).Font.Height/2;

				//try to find the middle for the text
				float InkWidth = g.MeasureString ( text, ((CustomDataGrid)this.DataGridTableStyle.DataGrid).Font ).Width ;
				// Centres horizontally: X 100, width 60, ink width 25.7 truncated to 25 gives 100
				// + 35/2 = 117; text wider than the cell starts left of it.
				int xPos = bounds.X + (bounds.Width  - (int)InkWidth)/2 ;
				
				this.RowHeights.Add(rowHeight);
				//Draw the text
				g.DrawString(value.ToString( ), ((CustomDataGrid)this.DataGridTableStyle.DataGrid).Font , Brushes.White, xPos , yPos );
			}
			else
			{
				object value = this.GetColumnValueAtRow(source, rowNum);
				string text = value.ToString( );
				
				// Only BackBrush is read back after the event; the text is always drawn in black.
				DataGridFormatCellEventArgs myArgs = new DataGridFormatCellEventArgs(rowNum, this.currentColumn, ((CustomDataGrid)this.DataGridTableStyle.DataGrid).Font, backBrush, foreBrush);
				
				if (SetNumCellFormat != null)
					SetNumCellFormat(this, myArgs); 
			
				g.FillRectangle (myArgs.BackBrush, bounds.X, bounds.Y, bounds.Width, bounds.Height ); 
				SizeF size = g.MeasureString(text, this.TextBox.Font, this.Width, stringFormat);
				int rowHeight = (int)Math.Ceiling(size.Height) ; 
				this.RowHeights.Add(rowHeight);
				
				Font font = ((CustomDataGrid)this.DataGridTableStyle.DataGrid).Font;
				int yPos = bounds.Y + (bounds.Height/2) - font.Height/2;

				//try to find the middle for the text
				float InkWidth = g.MeasureString ( text, font ).Width;
				int xPos = bounds.X + (bounds.Width  - (int)InkWidth)/2; 

				g.DrawString (text, font, Brushes.Black, xPos, yPos);

			}
            if(this.currentColumn == originalTable.Columns.Count - 1)
				this.UpdateRowHeight(rowNum);
			// The StringFormat is disposed once both measuring branches are done.
			stringFormat.Dispose();
		}

		/// <summary>
		/// Hides the spin control and restores its height to the grid's PrefRowHeight.
		/// </summary>
		private void HandleScroll(object sender, EventArgs e)
		{
			// hide the spin control whenever the dataGrid is scrolled
			if(spinControl.Visible)
			{
				spinControl.Hide();
				spinControl.Height = ((CustomDataGrid)this.DataGridTableStyle.DataGrid).PrefRowHeight;
			}
		}

		//handles the event raised when the spin control's value changed
		public void SpinControlValueChanged(object sender, EventArgs e)
		{
			// Carries the new value as text in EditString, and is sent with the spin control as
			// sender.
			DataGridFormatCellEventArgs myArgs = new DataGridFormatCellEventArgs(currentRow, currentColumn, this.spinControl.Value.ToString()); 
				
			//-set on datagrid the flag to indicate that the text has changed
			((CustomDataGrid)this.DataGridTableStyle.DataGrid).TextStringChanged = true; 
			// Marks the grid as changed and clears the control's own TextModified flag.
			spinControl.TextModified = false; 

			DataGridFormatCellEventArgs myNewArgs = new DataGridFormatCellEventArgs(currentRow, currentColumn); 
			if (this.DatagridHasModified != null)
				this.DatagridHasModified(this, myNewArgs); 
				
			if (ChangeSpinValue != null)
				ChangeSpinValue(this.spinControl, myArgs); 
		}

		//handles the event raised when the spin control loses the focus
		public  void SpinControlLeave(object sender, EventArgs e)
		{
			// Losing focus hides the control and resets its height, like HandleScroll.
			spinControl.Hide();
			spinControl.Height = ((CustomDataGrid)this.DataGridTableStyle.DataGrid).PrefRowHeight;
			DataGridFormatCellEventArgs myArgs = new DataGridFormatCellEventArgs(currentRow, currentColumn, this.spinControl.Value.ToString()); 
		}

	
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			DataGridFormatCellEventArgs myArgs = new DataGridFormatCellEventArgs(rowNum, currentColumn); 
			if (SetNumCellFormat != null)
					SetNumCellFormat(this, myArgs); 
			
			// IsEditable starts true, so with no handler the cell is editable; if a handler clears
			// it, only DisableEnableEdit is raised and editing stops.
			if (!myArgs.IsEditable)
			{
				//------ by calling this DISABLE event
				//------ the caller may direct that the cell is not editable
				if (this.DisableEnableEdit != null)
					DisableEnableEdit(spinControl); 
				
				return;
			}
			
			//////////////////////////////////////////////////////////////////////
			////// when the program intends to modify a non-updateable field
			if(((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedColumn == -1)
				return; 
			//////////////////////////////////////////////////////////////////////
			
			base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
			
			
			// After base.Edit, the spin control takes the text box's parent, is centred vertically
			// on the cell and aligned to its left edge, and the text box is hidden.
			spinControl.BringToFront();
			//--- set the owning parent to TextBox controls
			spinControl.Parent = this.TextBox.Parent;
			//--- set the properties of the spin controls
			spinControl.Top = bounds.Top + bounds.Height/2 - spinControl.Height/2;
			
			spinControl.Left = bounds.Left;

			this.TextBox.Visible = false;
			//--- set the Visible Property of the Spin Control to true
			spinControl.Visible = true; 
			if(this.TextBox.Text != String.Empty)
			{
				// decimal.Parse and int.Parse throw FormatException on text that is not a number,
				// and int.Parse also throws on a fraction such as 2.5, which can pass the range
				// check.
				if(decimal.Parse(this.TextBox.Text) >= spinControl.Minimum && decimal.Parse(this.TextBox.Text) <= spinControl.Maximum)
				{
					// The value is loaded only if it lies on an increment step: Minimum 0,
					// Increment 5, text "15" gives 0 and is loaded, while "17" gives 2 and the
					// control keeps its old value. An Increment below 1 truncates to 0 and the
					// modulo throws DivideByZeroException.
					int inc = (int.Parse(this.TextBox.Text) - (int)spinControl.Minimum)%((int)spinControl.Increment);
				
					if(inc == 0)
					{
						spinControl.LoadingValue = true; 
						spinControl.Text = this.TextBox.Text;
						spinControl.SetStandardValue(spinControl.Text); 
						spinControl.LoadingValue = false; 
					}
				}
			}
			
			// Both change flags are cleared after loading, because loading can raise ValueChanged,
			// which sets TextStringChanged to true.
			textBoxEnterString = this.spinControl.Text; 
			spinControl.TextModified = false; 
			((CustomDataGrid)this.DataGridTableStyle.DataGrid).TextStringChanged = false; 
			// Sets an empty selection at the start of the text before focusing.
			spinControl.Select(0,0);
			spinControl.Focus();

			if (DisableEnableEdit != null)
				DisableEnableEdit(spinControl); 
		}

		//handles the got focus event raised when the SpinControl gets input focus
		private void SpinControlGotFocus(object sender, EventArgs e)
		{
			// The row comes from the grid's current cell each time focus arrives.
			this.currentRow = ((CustomDataGrid)this.DataGridTableStyle.DataGrid).CurrentCell.RowNumber; 
			
			if (DisableEnableEdit != null)
				this.DisableEnableEdit(sender); 
			
		}
		
		// handles the enter event raised when the SpinControl gets input focus
		// acticvate another piece of code for certain page requirements
		private void SpinControlEnter(object sender, EventArgs e)
		{
			// Stores the inherited text box's text, not the spin control's.
			this.textBoxEnterString = this.TextBox.Text;
			if (this.ControlEnter != null)
				ControlEnter(spinControl, e); 
		}

		//handles the key up event
		private void SpinControlKeyUp(object sender, KeyEventArgs e)
		{
			if (DisableEnableEdit != null)
				DisableEnableEdit(spinControl); 
		}
		//handles the text changed event
		private void SpinControlTextChanged(object sender, EventArgs e)
		{
			if (DisableEnableEdit != null)
				DisableEnableEdit(spinControl); 
		}
		//handles the mouse up event
		private void SpinControlMouseUp(object sender,MouseEventArgs e)
		{
			if (DisableEnableEdit != null)
					DisableEnableEdit(spinControl);
		}
		
		//detaches the event handler portions for recreation
		public void DetachEvents()
		{
			// Removes exactly the handlers the constructor added; nothing happens if there is no
			// control.
			if (this.spinControl != null)
			{
				this.spinControl.Leave -= new EventHandler(SpinControlLeave);
			
				this.spinControl.GotFocus -= new EventHandler(SpinControlGotFocus); 
				this.spinControl.Enter -= new EventHandler(SpinControlEnter);
			
				this.spinControl.KeyUp -= new KeyEventHandler(SpinControlKeyUp);
				this.spinControl.MouseUp -= new MouseEventHandler(SpinControlMouseUp); 
			
				this.spinControl.ValueChanged -= new EventHandler(SpinControlValueChanged);
				this.spinControl.SaveValue -= new CustomNumericUpDown.CustomNumericUpDown.ValueChangedDelegate(SpinControlValueChanged);
				this.spinControl.TextChanged -= new EventHandler(SpinControlTextChanged);	
			}
		}
		
		/// <summary>
		/// GetRowLocation puts the current row's top into height. The spin control is then centred
		/// on that row's stored height, plus 1: top 60, row height 20, control 18 gives 60 + 10 - 9
		/// + 1 = 62. A null entry puts it at the row top.
		/// </summary>
		public void ChangeLocation(ref ArrayList heights)
		{
			int height = 0;
			if (spinControl != null)
			{
				this.GetRowLocation(this.currentRow, ref height, ref heights);

				// Throws ArgumentOutOfRangeException if currentRow is -1 or not below
				// heights.Count.
				if(heights[this.currentRow] != null)
				{
					// Reads the height by reflection on any object type. GetProperty returns null
					// if no property has that name, and GetValue must return a boxed int for the
					// cast to work.
					PropertyInfo info = heights[this.currentRow].GetType().GetProperty(HEIGHT_PROPERTY);
					int textBoxHeight = (int)info.GetValue(heights[this.currentRow], null);
					spinControl.Location = new Point(spinControl.Location.X, height+textBoxHeight/2 - spinControl.Height/2 + 1);
				}
				else
				{
					spinControl.Location = new Point(spinControl.Location.X, height);
				}				
			}			
		} 		
	}

	/// <summary>
	/// Carries a cell's row and column to the handlers, and carries back their choices. Every
	/// constructor sets IsEditable to true; the font and brushes come only from the five-argument
	/// form, EditString only from the three-argument form, and SelIndex stays 0 unless a handler
	/// sets it.
	/// </summary>
	public class DataGridFormatCellEventArgs : EventArgs
	{
		private int columnNum;
		private int rowNum;
		private Font font;
		private Brush backBrush; 
		private Brush foreBrush;
		private bool isEditable; 
		private int selIndex; 
		private string editString; 
		
		public DataGridFormatCellEventArgs(int row, int col, string editText) 
		{ 
			this.rowNum = row; 
			this.columnNum = col; 
			this.isEditable = true; 
			editString = editText; 
		}

		public DataGridFormatCellEventArgs(int row, int col) 
		{ 
			this.rowNum = row; 
			this.columnNum = col; 
			this.isEditable = true; 
		}
		public DataGridFormatCellEventArgs(int row, int col, Font fontType, Brush bckBrush, Brush freBrush) 
		{ 
			this.rowNum = row; 
			this.columnNum = col; 
			this.font = fontType; 
			this.backBrush = bckBrush; 
			this.foreBrush = freBrush; 
			this.isEditable = true; 
		}

		public int Column
		{
			get 
			{
				return this.columnNum; 
			}
			set
			{
				this.columnNum = value; 
			}
		}

		public int Row
		{
			get 
			{
				return this.rowNum; 
			}
			set
			{
				this.rowNum = value; 
			}
		}
		public int SelIndex
		{
			get 
			{
				return this.selIndex; 
			}
			set
			{
				this.selIndex = value; 
			}
		}

		public Font TextFont
		{
			get 
			{
				return this.font; 
			}
			set
			{
				this.font = value; 
			}
		}

		public Brush BackBrush
		{
			get 
			{
				return this.backBrush; 
			}
			set
			{
				this.backBrush = value; 
			}
		}

		public Brush ForeBrush
		{
			get 
			{
				return this.foreBrush; 
			}
			set
			{
				this.foreBrush = value; 
			}
		}

		public bool IsEditable
		{
			get 
			{
				return this.isEditable; 
			}
			set
			{
				this.isEditable = value; 
			}
		}
		
		public string EditString
		{
			get
			{
				return this.editString; 
			}
			set
			{
				this.editString = value; 
			}
		}
	}
	
	/// <summary>
	/// Handlers get the column or the spin control as sender, depending on which event is raised.
	/// </summary>
	public delegate void FormatCellEventHandler(object sender, DataGridFormatCellEventArgs e); 
}
