/*
 * Paints the cells of one DataGrid column and, during editing, covers the grid's own edit box with
 * a supplied CCustomTextBox. Paint fills a selected row with the selection colour and white text,
 * and any other row with a back brush that the SetTextBoxCellFormat subscriber may replace, with
 * black text. Each cell's measured text height goes into RowHeights: the last column calls
 * UpdateRowHeight and the last row calls ResetHeight. Edit asks the same subscriber whether the
 * cell is editable, then moves the custom box into the base box's place. The box's leave,
 * focus-loss and move events raise DatagridHasModified for pending edits and CurrentCellLeave with
 * the text, and ChangeLocation moves the box to the current row's top.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Reflection;
using CustomTextBox;
using System.Windows.Forms;

namespace CustomDataGrid
{
	/// <summary>
	///  This class draws CustomTextBox cell in DataGrid
	/// </summary>
	public class CustomDataGridCustomTextBoxColumn : CustomDataGridTextBoxColumn
	{
		#region events

		public event FormatCellEventHandler SetTextBoxCellFormat;
		public event FormatCellEventHandler DatagridHasModified;
		public event FormatCellEventHandler CurrentCellLeave;

		public event CustomDataGrid.ControlFocusEvent DisableEnableEdit;
		public event CustomDataGrid.ControlEvent ControlEnter;

		#endregion

		//isPainted is checked to see whether the cell is painted for the first time
		private static bool isPainted=false;

		/// <summary>
		/// The control supplied to the constructor; the cast there throws InvalidCastException if
		/// it is not a CCustomTextBox.
		/// </summary>
		public CustomTextBox.CCustomTextBox textBoxControl;

		/// <summary>
		/// Column index given at construction, compared with the grid's current column to block
		/// typing and with the last column index to trigger the row height update.
		/// </summary>
		int currentColumn;
		/// <summary>
		/// Captured from the grid's CurrentCell on GotFocus; used for event arguments and by
		/// ChangeLocation to index the heights list.
		/// </summary>
		int currentRow;

		/// <summary>
		/// Assigned in Paint only while the static isPainted is still false, that is, before the
		/// first unselected paint by any instance of this class.
		/// </summary>
		private DataGrid dataGridControl;

		/// <summary>
		/// Text held at the start of an edit; ChangeLocation treats null as a cue to clear the box.
		/// </summary>
		private string textBoxEnterString=null;

		public Control FocusedControl
		{
			get
			{
				return textBoxControl;
			}
		}

		private bool isHandleUpDown=false;

		public bool IsUpDown
		{
			set
			{
				isHandleUpDown=value;
			}
			get
			{
				return isHandleUpDown;
			}
		}

		/// <summary>
		/// Every -= then += pair leaves exactly one subscription of that handler; delegates compare
		/// equal by target and method, so the fresh delegate in -= matches an earlier one.
		/// </summary>
		public CustomDataGridCustomTextBoxColumn(Control cellControl,int column)
		{
		    textBoxControl=(CCustomTextBox)cellControl;
		    textBoxControl.ScrollBars=RichTextBoxScrollBars.None;
		    textBoxControl.BorderStyle=BorderStyle.None;
			
		    textBoxControl.GotFocus -=new EventHandler(CustomTextBoxGotFocus);
		    textBoxControl.GotFocus +=new EventHandler(CustomTextBoxGotFocus);
		    textBoxControl.Enter -=new EventHandler(CustomTextBoxEnter);
		    textBoxControl.Enter +=new EventHandler(CustomTextBoxEnter);
		    textBoxControl.TextChanged -=new EventHandler(CustomTextBoxTextChanged);
		    textBoxControl.TextChanged +=new EventHandler(CustomTextBoxTextChanged);
		    textBoxControl.LostFocus -=new EventHandler(CustomTextBoxLostFocus);
		    textBoxControl.LostFocus +=new EventHandler(CustomTextBoxLostFocus);
		    textBoxControl.Leave +=new EventHandler(CustomTextBoxLeave);

		    textBoxControl.KeyPress +=new KeyPressEventHandler(CustomTextBoxKeyPress);
		    textBoxControl.KeyDown +=new KeyEventHandler(CustomTextBoxKeyDown);

		    textBoxControl.LocationChanged -=new EventHandler(CustomTextBoxLocationChanged);
		    textBoxControl.LocationChanged +=new EventHandler(CustomTextBoxLocationChanged);
		    textBoxControl.MouseUp -=new MouseEventHandler(CustomTextBoxMouseUp);
		    textBoxControl.MouseUp +=new MouseEventHandler(CustomTextBoxMouseUp);

		    // Single-line, borderless and without scroll bars, so the box looks like the cell it
		    // covers.
		    textBoxControl.Multiline=false;
		    currentColumn=column;
		    isInheritTextBox=true;
		    isHandleUpDown=false;
		}

	    protected override void Paint(Graphics g,Rectangle bounds,CurrencyManager source,int rowNum,Brush backBrush,Brush foreBrush,bool alignToRight)
		{
			// Assumes the grid's DataSource is a DataTable; any other source makes this cast
			// throw.
			DataTable dtable=(DataTable)((CustomDataGrid)this.DataGridTableStyle.DataGrid).DataSource;
			// Column 0 starts a new list for the row, so each row gathers one height per column,
			// provided columns are painted in order 0 to n-1.
			if(currentColumn==0)
			{
				RowHeights = new ArrayList(dtable.Columns.Count);
			}
			
			StringFormat strFormat=new StringFormat();
			if(Alignment==HorizontalAlignment.Left)
				strFormat.Alignment=StringAlignment.Near;
			else if(Alignment==HorizontalAlignment.Right)
				strFormat.Alignment=StringAlignment.Far;
			else
				strFormat.Alignment=StringAlignment.Center;
			if(((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedRowsContains(rowNum))
			{
				object objValue=GetColumnValueAtRow(source,rowNum);
				objValue.ToString();
				// The using statement covers only FillRectangle, so the brush is disposed before
				// the text is drawn.
				using(SolidBrush selectionBrush=new SolidBrush(this.DataGridTableStyle.SelectionBackColor))
					g.FillRectangle(selectionBrush,bounds);
					object objString=GetColumnValueAtRow(source,rowNum);
					string textBoxString;
					// A null value shows NullText, and so does a failing ToString; DBNull.Value is
					// not null and prints as an empty string.
					if(objString==null)
						textBoxString=NullText;
					else
					{
						try
						{
							textBoxString=GetColumnValueAtRow(source,rowNum).ToString();
						}
						catch
						{
							textBoxString=NullText;
						}
					}

					RectangleF paintRect=new RectangleF(bounds.X,bounds.Y,bounds.Width,bounds.Height);

					// Measured at the column width, so long text wraps; a height of 13.2 pixels is
					// rounded up to 14 below.
					SizeF textSize=g.MeasureString(textBoxString,TextBox.Font,this.Width,strFormat);
					int textHeight=(int)Math.Ceiling(textSize.Height);
					this.RowHeights.Add(textHeight);

					g.DrawString(textBoxString,TextBox.Font,Brushes.White,paintRect,strFormat);
			}
			else
			{
				if(!isPainted)
					dataGridControl=this.DataGridTableStyle.DataGrid;
				
				// The subscriber receives row, column, grid font and both brushes, and may swap
				// the BackBrush used next.
				DataGridFormatCellEventArgs dgFormatCellEventArgs=new DataGridFormatCellEventArgs(rowNum,currentColumn,DataGridTableStyle.DataGrid.Font,backBrush,foreBrush);
				if(SetTextBoxCellFormat!=null)
				{
					SetTextBoxCellFormat(this,dgFormatCellEventArgs);
				}
				g.FillRectangle(dgFormatCellEventArgs.BackBrush,bounds);
					object objString=GetColumnValueAtRow(source,rowNum);
					string textBoxString;
					if(objString==null)
						textBoxString=NullText;
					else
					{
						try
						{
							textBoxString=GetColumnValueAtRow(source,rowNum).ToString();
						}
						catch
						{
							textBoxString=NullText;
						}
					}

					RectangleF paintRect=new RectangleF(bounds.X,bounds.Y,bounds.Width,bounds.Height);

					SizeF textSize=g.MeasureString(textBoxString,TextBox.Font,this.Width,strFormat);
					int textHeight=(int)Math.Ceiling(textSize.Height);
					this.RowHeights.Add(textHeight);
				
					((CustomDataGrid)this.DataGridTableStyle.DataGrid).DataGridHeight=0;

					g.DrawString(textBoxString,TextBox.Font,Brushes.Black,paintRect,strFormat);
					isPainted=true;
			}

			// Once the last column has added its height, the row's collected heights are applied.
			if(currentColumn==dtable.Columns.Count-1)
			{
				UpdateRowHeight(rowNum);
			}

			// Painting the last row of the table ends a pass and resets the height bookkeeping.
			if(rowNum==dtable.Rows.Count-1)
			{
				ResetHeight();
			}			
			strFormat.Dispose();
		}

		/// <summary>
		/// Hides a visible box and restores its height to the grid's preferred row height.
		/// </summary>
		private void HandleScroll(object sender,EventArgs e)
		{
			if(textBoxControl.Visible)
			{
				textBoxControl.Hide();
				textBoxControl.Height=((CustomDataGrid)this.DataGridTableStyle.DataGrid).PrefRowHeight;
			}
		}

		/// <summary>
		/// TextModified is cleared before DatagridHasModified is raised, so LostFocus or
		/// LocationChanged firing afterwards does not report the same change again; unlike those
		/// handlers this one ignores ReadOnly, and it raises CurrentCellLeave whether or not
		/// anything changed.
		/// </summary>
		public void CustomTextBoxLeave(object sender,EventArgs e)
		{
			textBoxControl.Hide();
			if(textBoxControl.TextModified)
			{
				((CustomDataGrid)this.DataGridTableStyle.DataGrid).TextStringChanged=true;
				textBoxEnterString=textBoxControl.Text;
				textBoxControl.TextModified=false;
				DataGridFormatCellEventArgs dgFormatCellEventArgsTextModified=new DataGridFormatCellEventArgs(currentRow,currentColumn);
				if(DatagridHasModified!=null)
				{
					DatagridHasModified(this,dgFormatCellEventArgsTextModified);
				}
			}

			DataGridFormatCellEventArgs dgFormatCellEventArgsCurrent=new DataGridFormatCellEventArgs(currentRow,currentColumn,textBoxControl.Text);
			if(CurrentCellLeave!=null)
			{
				CurrentCellLeave(this,dgFormatCellEventArgsCurrent);
			}
		}

		#region Edit cells ... method

	    /// <summary>
	    /// Returns without calling base.Edit when the subscriber clears IsEditable or the grid has
	    /// no selected column (-1), so no edit box appears.
	    /// </summary>
	    protected override void Edit(CurrencyManager source,int rowNum,Rectangle bounds,bool readOnly,string instantText,bool cellIsVisible)
		{
			DataGridFormatCellEventArgs dgFormatCellEventArgs=new DataGridFormatCellEventArgs(rowNum,currentColumn);
			if(SetTextBoxCellFormat!=null)
			{
				SetTextBoxCellFormat(this,dgFormatCellEventArgs);
			}			
			if(!dgFormatCellEventArgs.IsEditable)
			{
				if(DisableEnableEdit!=null)
				{
					DisableEnableEdit(textBoxControl);
				}
				return;
			}

			if(((CustomDataGrid)this.DataGridTableStyle.DataGrid).SelectedColumn==-1)
				return;

			// base.Edit positions the grid's own TextBox; the steps below copy its text, parent,
			// location and height to the custom box.
			base.Edit(source,rowNum,bounds,readOnly,instantText,cellIsVisible);
			if(ControlEnter!=null)
			{
				ControlEnter(textBoxControl,dgFormatCellEventArgs);
			}
			textBoxControl.BringToFront();
			textBoxControl.Text=TextBox.Text;
			textBoxEnterString=textBoxControl.Text;
			// Cleared after the text is copied in, so the box starts each edit unmodified.
			textBoxControl.TextModified=false;
			((CustomDataGrid)this.DataGridTableStyle.DataGrid).TextStringChanged=false;

			textBoxControl.Parent=this.TextBox.Parent;
			textBoxControl.Location=this.TextBox.Location;
			// Keeps the box's own width but takes the base box's height.
			textBoxControl.Size=new Size(textBoxControl.Width,this.TextBox.Height);
			// Shrinking the base box to zero size leaves only the custom box visible in the cell.
			this.TextBox.Size=new Size(0,0);
			textBoxControl.Visible=true;
			textBoxControl.Focus();
			if(DisableEnableEdit!=null)
			{
				DisableEnableEdit(textBoxControl);
			}
		}

		/// <summary>
		/// Resyncs the text from the base TextBox on every focus and records the row being edited.
		/// </summary>
		private void CustomTextBoxGotFocus(object sender,EventArgs e)
		{
			textBoxControl.Text=TextBox.Text;
			textBoxControl.TextModified=false;
			currentRow=((CustomDataGrid)this.DataGridTableStyle.DataGrid).CurrentCell.RowNumber;
			if(DisableEnableEdit!=null)
			{
				DisableEnableEdit(textBoxControl);
			}
		}

		private void CustomTextBoxEnter(object sender,EventArgs e)
		{
			textBoxEnterString=textBoxControl.Text;
		}

		/// <summary>
		/// Any text change, including the copy made in Edit or GotFocus, marks the grid's data
		/// source modified.
		/// </summary>
		private void CustomTextBoxTextChanged(object sender,EventArgs e)
		{
			((CustomDataGrid)this.DataGridTableStyle.DataGrid).DataSourceModified=true;
			if(DisableEnableEdit!=null)
			{
				DisableEnableEdit(sender);
			}
		}

		/// <summary>
		/// Also restores the box to the preferred row height, undoing any height set by
		/// ChangeLocation.
		/// </summary>
		private void CustomTextBoxLostFocus(object sender,EventArgs e)
		{
			((CustomDataGrid)this.DataGridTableStyle.DataGrid).isLeaveOccured=true;
			textBoxControl.Hide();
			textBoxControl.Height=((CustomDataGrid)this.DataGridTableStyle.DataGrid).PrefRowHeight;
			// Only a modified, writable column reports a change here.
			if(textBoxControl.TextModified && !ReadOnly)
			{
				((CustomDataGrid)this.DataGridTableStyle.DataGrid).TextStringChanged=true;
				textBoxEnterString=textBoxControl.Text;
				textBoxControl.TextModified=false;
				DataGridFormatCellEventArgs dgFormatCellEventArgsTextModified=new DataGridFormatCellEventArgs(currentRow,currentColumn);
				if(DatagridHasModified!=null)
				{
					DatagridHasModified(this,dgFormatCellEventArgsTextModified);
				}
			}

			DataGridFormatCellEventArgs dgFormatCellEventArgsCurrent=new DataGridFormatCellEventArgs(currentRow,currentColumn,textBoxControl.Text);
			if(CurrentCellLeave!=null)
			{
				CurrentCellLeave(this,dgFormatCellEventArgsCurrent);
			}
		}

		/// <summary>
		/// Swallows the typed character when the grid's current cell is in another column or this
		/// column is read-only.
		/// </summary>
		private void CustomTextBoxKeyPress(object sender,KeyPressEventArgs e)
		{
			if(((CustomDataGrid)this.DataGridTableStyle.DataGrid).CurrentCell.ColumnNumber!=currentColumn || ReadOnly)
				e.Handled=true;
			
			if(DisableEnableEdit!=null)
			{
				DisableEnableEdit(sender);
			}
		}

		/// <summary>
		/// Same column and read-only test as KeyPress, applied to key-down events.
		/// </summary>
		private void CustomTextBoxKeyDown(object sender,KeyEventArgs e)
		{
			if(((CustomDataGrid)this.DataGridTableStyle.DataGrid).CurrentCell.ColumnNumber!=currentColumn || ReadOnly)
				e.Handled=true;
		}

		/// <summary>
		/// Moving the box, for example through ChangeLocation, reports a pending edit the same way
		/// focus loss does.
		/// </summary>
		private void CustomTextBoxLocationChanged(object sender,EventArgs e)
		{
			if(textBoxControl.TextModified && !ReadOnly)
			{
				((CustomDataGrid)this.DataGridTableStyle.DataGrid).TextStringChanged=true;
				textBoxEnterString=textBoxControl.Text;
				textBoxControl.TextModified=false;
				DataGridFormatCellEventArgs dgFormatCellEventArgsTextModified=new DataGridFormatCellEventArgs(currentRow,currentColumn);
				if(DatagridHasModified!=null)
				{
					DatagridHasModified(this,dgFormatCellEventArgsTextModified);
				}
			}

			DataGridFormatCellEventArgs dgFormatCellEventArgsCurrent=new DataGridFormatCellEventArgs(currentRow,currentColumn,textBoxControl.Text);
			if(CurrentCellLeave!=null)
			{
				CurrentCellLeave(this,dgFormatCellEventArgsCurrent);
			}
		}

		private void CustomTextBoxMouseUp(object sender,MouseEventArgs e)
		{
			if(DisableEnableEdit!=null)
			{
				DisableEnableEdit(sender);
			}
		}

		/// <summary>
		/// Fresh delegates here match the ones attached in the constructor, because delegate
		/// equality compares target and method.
		/// </summary>
		public void DetachEvents()
		{
			if(textBoxControl != null)
			{
				textBoxControl.GotFocus-=new EventHandler(CustomTextBoxGotFocus);
				textBoxControl.Enter-=new EventHandler(CustomTextBoxEnter);
				textBoxControl.TextChanged-=new EventHandler(CustomTextBoxTextChanged);
				textBoxControl.LostFocus-=new EventHandler(CustomTextBoxLostFocus);
				textBoxControl.Leave-=new EventHandler(CustomTextBoxLeave);

				textBoxControl.KeyPress-=new KeyPressEventHandler(CustomTextBoxKeyPress);
				textBoxControl.KeyDown-=new KeyEventHandler(CustomTextBoxKeyDown);

				textBoxControl.LocationChanged-=new EventHandler(CustomTextBoxLocationChanged);
				textBoxControl.MouseUp -=new MouseEventHandler(CustomTextBoxMouseUp);
			}
		}

		#endregion

		/// <summary>
		/// heightsList is indexed by currentRow, and each entry's height is read through the
		/// property named by HEIGHT_PROPERTY; with a top of 40 and a height of 20, a focused box
		/// ends at y 43 with height 17.
		/// </summary>
		public void ChangeLocation(ref ArrayList heightsList)
		{
			try
			{
				int top=0;

				if(textBoxControl!=null)
				{
					GetRowLocation(currentRow,ref top,ref heightsList);
					// A null entry string means no edit has started, so the box is cleared and
					// marked unmodified.
					if(textBoxEnterString==null)
					{
						textBoxEnterString=string.Empty;
						textBoxControl.Text=string.Empty;
						textBoxControl.TextModified=false;
					}
					if(heightsList[currentRow] != null)
					{
						PropertyInfo pInfo=heightsList[currentRow].GetType().GetProperty(HEIGHT_PROPERTY);
						int height=(int)pInfo.GetValue(heightsList[currentRow],null);
						// True whenever the height differs from the box's height; only a focused
						// box is resized, 3 pixels shorter than the row.
						if(height>textBoxControl.Height || height<textBoxControl.Height)
						{
							if(textBoxControl.Focused)
							{
								textBoxControl.Height=height-3;
							}
						}

						textBoxControl.Location=new Point(textBoxControl.Location.X,top+3);
					}
					else
					{
						textBoxControl.Location=new Point(textBoxControl.Location.X,top+3);
					}
				}
			}
			catch(Exception ex)
			{
				// Any exception, such as an index outside heightsList, is discarded and leaves the
				// box where it was.
				ex.Message.ToString();
			}
		}
	}
}
