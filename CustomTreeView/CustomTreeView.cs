using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using bravitix;

namespace CustomTreeView
{
	/// <summary>
	/// This is a customized version of Treeview, it supports the following features:
	/// -Context menu with options: Add/Delete/Rename
	/// -Multiple selection: Ctrl/Shift are supported
	/// </summary>
	public class CustomTreeView : System.Windows.Forms.TreeView
	{
		public delegate void OperateEventHandler(object sender, OperateEventArgs e);
		public delegate void EditMessageDelegate();
        public delegate void DeleOnMouseActivate();
		public delegate void MenuMeasureDelegate(object sender, MeasureItemEventArgs e);
		public delegate void MenuDrawDelegate(object sender, DrawItemEventArgs e);
		private const int RENAME_MENU_COUNT = 5;
		private const int NEGATIVE_ONE = -1;
		private const Int32 WS_EX_LAYOUTRTL = 0x00400000;
		private const int TV_FIRST = 0x1100;
		private const int WM_USER = 0x0400;
		private const int EM_CUT = 0x0300;
		private const int EM_COPY = 0x0301;
		private const int EM_PASTE = 0x0302;
		private const int EM_CLEAR = 0x0303;
		private const int EM_UNDO = 0x0304;
		private const int EM_GETSEL = 0x00B0;
		private const int WM_VSCROLL = 0x0115;
		private const int WM_MOUSEACTIVATE = 0x0021;

		public ArrayList m_alNodesToBeDeleted = new ArrayList();
		// Required designer variable.
		System.ComponentModel.Container components = null;

		public CustomTreeNode  m_tCurrentClickedNode;	// Use to track the current clicked node and using with the context menu
		/// <summary>
		/// These are the parents whose children may be multi-selected. Ctrl-click adds only
		/// children of these, and Shift-click ranges require this list to be empty or to hold the
		/// clicked node's parent.
		/// </summary>
		public ArrayList       m_NodesForMultipleSelection;
		/// <summary>
		/// This is the real selection. Highlighting is done by painting these nodes' colours, since
		/// native selection is always cancelled.
		/// </summary>
		public ArrayList       m_tCollectionOfNodes;

		// Directionality.
		private bool m_bRTL = false;

		/// <summary>
		/// Only the first entry is used, on the next expand or collapse, and then the list is
		/// cleared, so each icon applies once.
		/// </summary>
		public ArrayList m_alExpandedIcons;
		public ArrayList m_alCollapsedIcons;
		public string    m_RenameValidChars;

		public bool      m_bRenameMessage;
		private Cursor   m_Cursor;
		private CustomTreeNode m_OldNode;

		public EditMessageDelegate OnEditMessage;
		public MenuDrawDelegate OnDrawMenu;
		public MenuMeasureDelegate OnMeasureMenu;

		private RenameEditControlListener renameEditControlListener;
		/// <summary>
		/// This is the handle of the label edit box, taken in OnBeforeLabelEdit; the Edit methods
		/// send their messages to it. It is 0 until the first label edit.
		/// </summary>
		private long editHwnd;

		public DeleOnMouseActivate m_DeleOnMouseActivate;

		[DllImport ("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, int lParam);
		/// <summary>
		/// TV_FIRST + 15: 0x1100 + 0x0F.
		/// </summary>
		private int TVM_GETEDITCONTROL = 0x110F; 


		#region Members

        private bool m_bReselect = false;
        private bool m_bMultipleSelection = true;

        protected CustomTreeNode m_tLastNode;
        protected CustomTreeNode m_tFirstNode;

        private CMenuItem renameContextMenu;
		private CMenuItem renameCutMenu;
		private CMenuItem renameCopyMenu;
		private CMenuItem renamePasteMenu;
		private CMenuItem renameDeleteMenu;

		public bool nodeChanged;
		public bool NodeChanged
		{
			get
			{
				return nodeChanged;
			}
			set
			{
				this.nodeChanged = value;
			}
		}
		

		public CMenuItem RenameContextMenu
		{
			get
			{
				return this.renameContextMenu;
			}
		}

		public CMenuItem RenameCutMenu
		{
			get
			{
				return this.renameCutMenu;
			}
		}

		public CMenuItem RenameCopyMenu
		{
			get
			{
				return this.renameCopyMenu;
			}
		}

		public CMenuItem RenamePasteMenu
		{
			get
			{
				return this.renamePasteMenu;
			}
		}

		public CMenuItem RenameDeleteMenu
		{
			get
			{
				return this.renameDeleteMenu;
			}
		}

		[Category("Customization"), Description("The collection of the selected nodes.")]
		public ArrayList SelectedNodes
		{
			get
			{
				return m_tCollectionOfNodes;
			}
			set
			{
				// The old list is cleared before it is replaced, so anyone still holding it from
				// the getter sees it empty.
				m_tCollectionOfNodes.Clear();
				m_tCollectionOfNodes = value;
			}
		}

		/// <summary>
		/// This is the clicked node of the custom selection, not the native TreeView selection,
		/// which OnBeforeSelect keeps from changing.
		/// </summary>
		[Category("Customization"), Description("The collection of the selected node.")]
		public CustomTreeNode SelectedNode
		{
			get
			{
				return m_tCurrentClickedNode;
			}
			set
			{
				m_tCurrentClickedNode = value;
			}
		}

		[Category("Customization"), Description("The first clicked node in a multiselection.")]
		public CustomTreeNode FirstSelectedNode
		{
			get
			{
				return m_tFirstNode;
			}
			set
			{
				m_tFirstNode = value;
			}
		}

		[Category("Appearance"), Description("Change to the right-to-left layout."), DefaultValue(false), Browsable(true), Localizable(true)]
		public bool Mirrored
		{
			get
			{
				return m_bRTL;
			}

			set
			{
				// RightToLeftChanged is raised even when the value is unchanged. The mirrored
				// layout itself applies through CreateParams when the handle is created.
				if(m_bRTL != value) m_bRTL = value;
				base.OnRightToLeftChanged(EventArgs.Empty);
			}
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				if(Mirrored) cp.ExStyle |= WS_EX_LAYOUTRTL;
				return cp;
			} /* get */
		} /* CreateParams */

		[Category("Appearance"), Description("To determine if we allow multiple selection"), DefaultValue(true), Browsable(true), Localizable(true)]
		public bool MultipleSelection
		{
			get
			{
				return m_bMultipleSelection;
			}
			set
			{
				if(m_bMultipleSelection != value) m_bMultipleSelection = value;
			}
		}

		#endregion Members

		#region Events

		/// <summary>
		/// Declare events: Add/Delete/Rename
		/// Those can help to do validation while clicking the menu items
		/// </summary>
		[Category("Customization"), Description("The Click event of the menu item 'Add'.")]
		public event OperateEventHandler Add;
		[Category("Customization"), Description("The Click event of the menu item 'Delete'.")]
		public event OperateEventHandler Delete;
		[Category("Customization"), Description("The Click event of the menu item 'Rename'.")]
		public event OperateEventHandler Rename;

		/// <summary>
		/// Declare events: SortByName/SortByType
		/// </summary>
		[Category("Customization"), Description("The Click event of the menu item 'Sort By Name'.")]
		public event OperateEventHandler SortByName;
		[Category("Customization"), Description("The Click event of the menu item 'Sort By Type'.")]
		public event OperateEventHandler SortByType;

		/// <summary>
		/// Declare events: Drag and Drop
		/// </summary>
		[Category("Customization"), Description("The event of the multiple Drag and Drop operation.")]
		public event OperateEventHandler MultipleDragDrop;
		[Category("Customization"), Description("The event of the cross Drag and Drop operation.")]
		public event OperateEventHandler CrossDragDrop;

		#endregion Events

		#region Constructors/Destructor
		/// <summary>
		/// Add the context menu (Add/Delete/Rename) to a TreeView's node.
		/// </summary>
		public CustomTreeView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_alExpandedIcons = new ArrayList();
			m_alCollapsedIcons = new ArrayList();
			m_tCollectionOfNodes = new ArrayList();
			m_NodesForMultipleSelection = new ArrayList();
			m_OldNode = new CustomTreeNode();

            renameContextMenu = new CMenuItem();
            renameContextMenu.OwnerDraw = true;
			renameCutMenu = new CMenuItem();
			renamePasteMenu = new CMenuItem();
			renameCopyMenu = new CMenuItem();
			renameDeleteMenu = new CMenuItem();
			renameContextMenu.MenuItems.AddRange(new MenuItem[] {renameCutMenu, renameCopyMenu, renamePasteMenu, renameDeleteMenu});
            this.renameCopyMenu.Click -= new System.EventHandler(this.RenameCopyMenu_Click);
            this.renamePasteMenu.Click -= new System.EventHandler(this.RenamePasteMenu_Click);
            this.renameCutMenu.Click -= new System.EventHandler(this.RenameCutMenu_Click);
            this.renameDeleteMenu.Click -= new System.EventHandler(this.RenameDeleteMenu_Click);
            this.renameCopyMenu.Click += new System.EventHandler(this.RenameCopyMenu_Click);
            this.renamePasteMenu.Click += new System.EventHandler(this.RenamePasteMenu_Click);
            this.renameCutMenu.Click += new System.EventHandler(this.RenameCutMenu_Click);
            this.renameDeleteMenu.Click += new System.EventHandler(this.RenameDeleteMenu_Click);

            this.AllowDrop = true;
			this.Scrollable = true;
			m_Cursor = Cursors.Default;
			NodeChanged = false;
			editHwnd = 0;
			m_DeleOnMouseActivate = null;

			renameEditControlListener = null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Methods

		#region Overrides
			/// <summary>
			/// Without a clicked node all keys go straight to the base. Up and Down move from the
			/// anchor m_tFirstNode, so they rely on it being set whenever a node is clicked.
			/// </summary>
			protected override void OnKeyDown(KeyEventArgs e)
		{
			if (m_tCurrentClickedNode == null)
			{
				base.OnKeyDown(e);
				return;
			}
		
			// A plain letter jumps to the next visible node whose text starts with it. Ctrl with a
			// letter is left alone.
			if (!e.Control && e.KeyValue >= 'A' && e.KeyValue <= 'Z')
			{
				CustomTreeNode startTreeNode;
				startTreeNode = (CustomTreeNode)this.m_tCurrentClickedNode.NextVisibleNode;
				
				// At most VisibleCount nodes are checked. Past the last visible node the search
				// restarts at TopNode, the first node in view.
				for (int i = 0; i < VisibleCount; i ++)
				{
					if (startTreeNode == null)
					{
						startTreeNode =  (CustomTreeNode)this.TopNode;
					}
	
					// For A to Z, KeyValue equals the upper-case character code, so the first
					// character is upper-cased to compare. Nodes with empty text are skipped.
					if (startTreeNode.Text.Length > 0 && char.ToUpperInvariant(startTreeNode.Text[0]) == e.KeyValue)
					{
						CustomTreeNode tempoldNode = m_tCurrentClickedNode;
						m_tCurrentClickedNode = startTreeNode;
						if( tempoldNode != startTreeNode ) NodeChanged =  true; 
						removePaintFromNodes();
						m_tCollectionOfNodes.Clear();
						m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
						m_tCurrentClickedNode.BackColor			= SystemColors.Highlight;
						m_tCurrentClickedNode.ForeColor			= SystemColors.HighlightText;
						m_tFirstNode = m_tCurrentClickedNode;
						break;
	
					}
					startTreeNode = (CustomTreeNode)startTreeNode.NextVisibleNode;
				}
	
			}
			else
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						// Shift with multiple selection, or Ctrl, leaves the selection unchanged
						// here.
						if ((e.Shift && MultipleSelection) || e.Control)
						{
							break;
						}
	
						if (m_tFirstNode.PrevVisibleNode != null)
						{
							m_tCurrentClickedNode = (CustomTreeNode)m_tFirstNode.PrevVisibleNode;
							m_tFirstNode = m_tCurrentClickedNode;
							NodeChanged = true;

							removePaintFromNodes();
							m_tCollectionOfNodes.Clear();
							m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
							m_tCurrentClickedNode.BackColor			= SystemColors.Highlight;
							m_tCurrentClickedNode.ForeColor			= SystemColors.HighlightText;
							if (!m_tCurrentClickedNode.IsVisible)
							{
								m_tCurrentClickedNode.EnsureVisible();
							}
						}
						break;
					case Keys.Down:
						if ((e.Shift && MultipleSelection) || e.Control)
						{
							break;
						}
						if (m_tFirstNode.NextVisibleNode != null)
						{
							m_tCurrentClickedNode = (CustomTreeNode)m_tFirstNode.NextVisibleNode;
							m_tFirstNode = m_tCurrentClickedNode;
							NodeChanged = true;

							removePaintFromNodes();
							m_tCollectionOfNodes.Clear();
							m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
							m_tCurrentClickedNode.BackColor			= SystemColors.Highlight;
							m_tCurrentClickedNode.ForeColor			= SystemColors.HighlightText;
							if (!m_tCurrentClickedNode.IsVisible)
							{
								m_tCurrentClickedNode.EnsureVisible();
							}
	
						}
						break;
					case Keys.Left:
						if (e.Control)
						{
							break;
						}
						// A leaf goes to its parent. An expanded node, whose next visible node is
						// its first child, collapses. Any other node goes to its parent.
						if ((m_tCurrentClickedNode.GetNodeCount(false)==0)&&(m_tCurrentClickedNode.Parent!=null))
						{
							m_tCurrentClickedNode = (CustomTreeNode)m_tCurrentClickedNode.Parent;
							m_tFirstNode = m_tCurrentClickedNode;
							NodeChanged = true;

							removePaintFromNodes();
							m_tCollectionOfNodes.Clear();
							m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
							m_tCurrentClickedNode.BackColor			= SystemColors.Highlight;
							m_tCurrentClickedNode.ForeColor			= SystemColors.HighlightText;
						}
						else if (m_tCurrentClickedNode.NextVisibleNode == m_tCurrentClickedNode.FirstNode)
						{
							m_tCurrentClickedNode.Collapse();
						}
						else if (m_tCurrentClickedNode.Parent != null)
						{
							m_tCurrentClickedNode = (CustomTreeNode)m_tCurrentClickedNode.Parent;
							m_tFirstNode = m_tCurrentClickedNode;
							NodeChanged = true;

							removePaintFromNodes();
							m_tCollectionOfNodes.Clear();
							m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
							m_tCurrentClickedNode.BackColor			= SystemColors.Highlight;
							m_tCurrentClickedNode.ForeColor			= SystemColors.HighlightText;
						}
						break;
					case Keys.Right:
						// An expanded node moves to its first child; a collapsed one expands.
						if ((!e.Control)&&(m_tCurrentClickedNode.GetNodeCount(false)>0))
						{
							if (m_tCurrentClickedNode.NextVisibleNode == m_tCurrentClickedNode.FirstNode)
							{
								m_tCurrentClickedNode = (CustomTreeNode)m_tCurrentClickedNode.NextVisibleNode;
								m_tFirstNode = m_tCurrentClickedNode;
								NodeChanged = true;

								removePaintFromNodes();
								m_tCollectionOfNodes.Clear();
								m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
								m_tCurrentClickedNode.BackColor			= SystemColors.Highlight;
								m_tCurrentClickedNode.ForeColor			= SystemColors.HighlightText;
							}
							else
							{
								m_tCurrentClickedNode.Expand();
							}
						}
						break;

				}//switch
			}

			// The base still runs, but any native selection change it tries is cancelled in
			// OnBeforeSelect.
			base.OnKeyDown(e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Only key-down messages are looked at. While a label is being edited, Ctrl+Y or F4
			// hooks the rename listener onto the edit box.
			if(msg.Msg!=Win32.WM_KEYDOWN && msg.Msg!=Win32.WM_SYSKEYDOWN)
				return	base.ProcessCmdKey(ref msg, keyData);

			Keys keycode = keyData&Keys.KeyCode;
			Keys modifiers = keyData&Keys.Modifiers;
			if( SelectedNode!=null )
			{
				if( SelectedNode.IsEditing )
				{
					if( modifiers==Keys.Control )
					{
						if( keycode==Keys.Y )
							HookRenameListener();
					}
					else if( keycode==Keys.F4 )
						HookRenameListener();
				}
			}

			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// The selection turns silver while the tree lacks focus, and OnGotFocus paints it
		/// highlighted again.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
            graySelectedNodes();
		}

		public void graySelectedNodes()
        {
			if(m_tCollectionOfNodes==null || m_tCollectionOfNodes.Count==0)
				return;
			//Changes the color of the selected Node when the focus moves from the Tree view
			Color selectionColor= Color.Silver;
			Color textColor= ForeColor;
			BeginUpdate();
			foreach(CustomTreeNode node in m_tCollectionOfNodes)
			{
				node.BackColor = selectionColor; 
				node.ForeColor = textColor; 

			}
			EndUpdate();
        }


		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if(m_tCollectionOfNodes==null || m_tCollectionOfNodes.Count==0)
				return;
			BeginUpdate();
			paintSelectedNodes();
			EndUpdate();
		}

		/// <summary>
		/// Cancel all the TreeView's Select operations to provide custom select feature.
		/// The OnSelect event is asynchronous, so it will never take effect.
		/// </summary>
		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			// Every native selection is cancelled, including one set through the base TreeView
			// property. Selection exists only in m_tCollectionOfNodes and its painted colours.
			e.Cancel = true;
			base.OnBeforeSelect (e);
		}

		/// <summary>
		/// Override the OnMouseDown event to add ContextMenu and support multiple selection
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			//Get the current node that is clicked
			//update the global variable for the other event handlers:
			//OnMouseUp,OnInitializeDrag and OnGiveFeedback
			CustomTreeNode	tnCurrent = (CustomTreeNode)GetNodeAt (e.X, e.Y);
			// A click on empty space leaves the selection untouched.
			if(tnCurrent == null)
				{
				base.OnMouseDown(e);
				return;
				}

			if(e.Button == MouseButtons.Right)
			{
				// A right-click inside a multiple selection keeps it, so the context menu acts on
				// all of those nodes.
				if(m_tCollectionOfNodes!=null && m_tCollectionOfNodes.Count>1 && m_tCollectionOfNodes.Contains(tnCurrent))
                {
					base.OnMouseDown(e);
                    return;
                }
                if(m_tCurrentClickedNode != tnCurrent)
				{
					NodeChanged = true;
					m_tCurrentClickedNode = tnCurrent;
				}

				removePaintFromNodes();
				m_tCollectionOfNodes.Clear();
				m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
				m_tFirstNode = m_tCurrentClickedNode;
				paintSelectedNodes();
				base.OnMouseDown(e);
			}
			else
			{
				if( m_tCurrentClickedNode != tnCurrent )
					NodeChanged = true;

				m_tCurrentClickedNode = tnCurrent;

				//Multiple selection (Ctrl and Shift)
				if(e.Button == MouseButtons.Left)
				{
					// Modifiers are compared exactly, so Ctrl+Shift counts as neither and acts as
					// a plain click.
					bool Control = (ModifierKeys == Keys.Control) && MultipleSelection ;
					bool Shift = (ModifierKeys == Keys.Shift) && MultipleSelection;
					m_tLastNode		 = m_tCurrentClickedNode;
					// The first Ctrl or Shift click with nothing selected only sets the anchor and
					// selects nothing.
					if(m_tCollectionOfNodes == null || (m_tCollectionOfNodes.Count == 0 
						&& (Shift || Control)))
					{
						m_tFirstNode = m_tCurrentClickedNode;
						base.OnMouseDown(e);
						return;  
					}

					if(!Shift && !Control)
					{
						m_tFirstNode = m_tCurrentClickedNode;
					}

					if(Control)
					{
						if(m_tCollectionOfNodes.Count > 0)
						{
							if(!m_tCollectionOfNodes.Contains(m_tCurrentClickedNode))
							{
								// A node is added only when its parent is listed in
								// m_NodesForMultipleSelection and it is a sibling of the first
								// selected node. Otherwise it is repainted unselected and
								// NodeChanged is cleared.
								if(m_NodesForMultipleSelection.Count>0 &&
									m_NodesForMultipleSelection.Contains(m_tCurrentClickedNode.Parent)
									&& isSibling((CustomTreeNode)m_tCollectionOfNodes[0], m_tCurrentClickedNode))
								{
									NodeChanged = true;
									m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
									paintSelectedNodes();
								}
								else
								{
									m_tCurrentClickedNode.BackColor			=	this.BackColor;
									m_tCurrentClickedNode.ForeColor			=	this.ForeColor;
									NodeChanged =	false;
								}

							}
							else //This node has been selected before, need to clear it from the selection list
							{
								// Ctrl-clicking the only selected node keeps it selected, so Ctrl
								// never empties the selection.
								if(m_tCollectionOfNodes.Count == 1)
								{
									paintSelectedNodes();
									base.OnMouseDown(e);
									return;
								}
								NodeChanged					=	true;
								removePaintFromNodes();
								m_tCollectionOfNodes.Remove(m_tCurrentClickedNode);

								//Watch out here - gotta make sure the node removed here is not firstNode
								if(m_tCurrentClickedNode.ID == m_tFirstNode.ID 
									&& m_tCurrentClickedNode.Text.Equals(m_tFirstNode.Text)
									&& m_tCollectionOfNodes.Count>0) //means that the current node is the firstNode
								{
									// When the removed node was the anchor, matched by ID and
									// Text, the remaining node with the lowest Position becomes
									// the anchor.
									m_tFirstNode	= (CustomTreeNode)m_tCollectionOfNodes[0];
									for (int k = 0; k < m_tCollectionOfNodes.Count; k ++)
									{
										if (((CustomTreeNode)m_tCollectionOfNodes[k]).Position < m_tFirstNode.Position)
										{
											m_tFirstNode = (CustomTreeNode)m_tCollectionOfNodes[k];
										}
									}
								}

								paintSelectedNodes();
								base.OnMouseDown(e);
								return;
							}
						}
						else
						{
							NodeChanged = true;
							m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
							paintSelectedNodes();
							base.OnMouseDown(e);
							return;
						}
					}
					else if(Shift)
					{
						// The anchor is not moved, so repeated Shift-clicks all extend from the
						// same node.
						if((m_NodesForMultipleSelection == null) 
							|| (m_NodesForMultipleSelection.Count == 0) 
							|| (m_NodesForMultipleSelection.Count > 0
							&& m_NodesForMultipleSelection.Contains(m_tLastNode.Parent)))
						{
							//get all nodes between the first node and this node
							Queue qNodes = new Queue();
							CustomTreeNode tnFirst		= m_tFirstNode;
							CustomTreeNode tnLast		= m_tCurrentClickedNode;
							// A range is built only between siblings. For example, anchor index 2
							// and click index 5 select indexes 2 to 5. If the two are not siblings
							// the queue stays empty, and the selection ends up empty.
							if(isSibling(tnFirst, tnLast))
							{
								int i_First					= tnFirst.Index;
								int i_Last					= tnLast.Index;
								if(i_Last<i_First)
								{
									CustomTreeNode temp =tnFirst;
									tnFirst = tnLast;
									tnLast = temp;

									i_First					= tnFirst.Index;	
									i_Last					= tnLast.Index;
								}
								CustomTreeNode tnNext=tnFirst;

								for (int i = i_First; i <= i_Last; i ++)
								{
									qNodes.Enqueue(tnNext);
									tnNext = (CustomTreeNode)tnNext.NextNode;
								}
							}

							if (!this.SelectedNodes.Contains(m_tCurrentClickedNode))
							{
								this.NodeChanged = true;
							}

							if(m_tCollectionOfNodes != null && m_tCollectionOfNodes.Count > 0)
							{
								removePaintFromNodes();
								m_tCollectionOfNodes.Clear();
							}

							m_tCollectionOfNodes.AddRange(qNodes);

							paintSelectedNodes();

						}

						//This node's parent is not inside the parent list.
						else if(!m_tCollectionOfNodes.Contains(m_tCurrentClickedNode))
						{
							m_tCurrentClickedNode.BackColor = this.BackColor;
							m_tCurrentClickedNode.ForeColor = this.ForeColor;

						}
					}
					else //single selection
					{
						if((m_tCollectionOfNodes != null) & m_tCollectionOfNodes.Count>1)
						{
							NodeChanged				= true;
						}
						// A plain click on a node that is already part of a multiple selection
						// keeps the selection. This lets a drag of all those nodes start;
						// OnMouseUp reduces it to the clicked node unless a drag began.
						if(m_tCollectionOfNodes.Count>1
							&& m_tCollectionOfNodes.Contains(m_tCurrentClickedNode))
						{
							m_bReselect				= true;
							base.OnMouseDown (e);	
							return;
						}
						else
						{
							if(m_tCollectionOfNodes != null && m_tCollectionOfNodes.Count>0)
							{
								if(!(m_tCollectionOfNodes.Contains(m_tCurrentClickedNode)))
								{
									NodeChanged		= true;
								}

								removePaintFromNodes();
								m_tCollectionOfNodes.Clear();
							}
							m_tCollectionOfNodes.Add(m_tCurrentClickedNode);

							paintSelectedNodes();
							m_tFirstNode	= m_tCurrentClickedNode;
						}
					}
				}
			}

			base.OnMouseDown (e);
		}

		/// <summary>
		/// Override the method OnMouseUp()
		/// When Drag and Drop, we will trigger OnMouseUp immediately 
		/// right after triggering OnGiveFeedback, so we need to judge
		/// if the node is a new selected node when the mouse button 
		/// is pressed in OnMouseDown.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if( m_bReselect )
			{
				m_bReselect = false;
				removePaintFromNodes();
				m_tCollectionOfNodes.Clear();
				m_tCollectionOfNodes.Add(m_tCurrentClickedNode);
				paintSelectedNodes();
				NodeChanged = true;
			}

			base.OnMouseUp (e);
		}

		/// <summary>
		/// Override the OnGiveFeeback for the purpose of changing the DragCursor
		/// Use the UseDefaultCursors = false 
		/// </summary>
		protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
		{
			gfbevent.UseDefaultCursors = false;  
			Cursor.Current = m_Cursor;
			base.OnGiveFeedback (gfbevent);
		}

		/// <summary>
		/// Override the OnItemDrag method to start the Drag and Drop operation
		/// </summary>
		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// A started drag cancels the pending reduce. DoDragDrop returns only when the drag
			// ends, and only then is ItemDrag raised.
			m_bReselect = false;
  
			//Set the drag node and initiate the DragDrop
			this.DoDragDrop(e.Item, DragDropEffects.Move);

			base.OnItemDrag(e);
		}

		/// <summary>
		/// Override OnDragEnter method
		/// </summary>
		protected override void OnDragEnter(DragEventArgs e)
		{  
			e.Effect = DragDropEffects.Move;
			base.OnDragEnter(e);
		}

		/// <summary>
		/// Override OnDragOver method
		/// </summary>
		protected override void OnDragOver(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.Move;
			// While dragging, the selection is unpainted and only the node under the pointer is
			// highlighted as the drop target.
			removePaintFromNodes();
           
			// DragEventArgs gives screen coordinates; ScrollTreeNode converts them.
			CustomTreeNode node = ScrollTreeNode(drgevent.X, drgevent.Y);
			if(node!=null)
			{
				node.BackColor = SystemColors.Highlight;
				node.ForeColor = SystemColors.HighlightText;

				// m_OldNode starts as a detached placeholder node, so the first target has no
				// previous node to clear.
				if(m_OldNode!=null && m_OldNode!=node)
				{
					m_OldNode.BackColor = BackColor;
					m_OldNode.ForeColor = ForeColor;
				}
				m_OldNode = node;
			}
			base.OnDragOver(drgevent);
		}

		/// <summary>
		/// Override OnDragLeave method
		/// </summary>
		protected override void OnDragLeave(EventArgs e)
		{
			if(m_OldNode!=null)
			{
				m_OldNode.BackColor = BackColor;
				m_OldNode.ForeColor = ForeColor;
			}

			paintSelectedNodes();
			if (SelectedNodes.Count > 0)
			{
				// This is raised whenever the pointer leaves the tree during a drag, with the
				// selection sorted by Index, whether or not anything is dropped elsewhere.
				ArrayList selectedNodes = SortNodesCollection(SelectedNodes);
				OperateEventArgs oevent = new OperateEventArgs(selectedNodes);
				OnCrossDragDrop(oevent);
			}

			base.OnDragLeave(e);
		}

		/// <summary>
		/// Override OnDragDrop method
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			if(m_OldNode!=null)
			{
				m_OldNode.BackColor = BackColor;
				m_OldNode.ForeColor = ForeColor;
			}
			// Only colours are restored here. Dropping moves nothing; the base raises DragDrop.
			paintSelectedNodes();
			base.OnDragDrop(e);
		}

		/// <summary>
		/// Override OnAfterCollapse method
		/// </summary>
		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			if(ImageList!=null && m_alCollapsedIcons.Count>0)
			{
				CustomTreeNode node = (CustomTreeNode)e.Node;
				node.ImageIndex = (int)m_alCollapsedIcons[0];		
				m_alCollapsedIcons.Clear();
			}
			base.OnAfterCollapse (e);
		}

		/// <summary>
		/// Override OnAfterExpand method
		/// </summary>
		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			if(ImageList!=null && m_alExpandedIcons.Count>0)
			{
				CustomTreeNode node = (CustomTreeNode)e.Node;
				node.ImageIndex = (int)m_alExpandedIcons[0];
				m_alExpandedIcons.Clear();
			}
			base.OnAfterExpand (e);
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			base.OnBeforeLabelEdit (e);
			// The edit box exists only after the label edit has begun, so its handle is read after
			// the base call.
			editHwnd = SendMessage ( this.Handle, this.TVM_GETEDITCONTROL,  new System.IntPtr(0), 0); 
		}


		#endregion Overrides

		#region Override functions to fire events
		/// <summary>
		/// fire OnAdd event
		/// </summary>
		protected virtual void OnAdd(OperateEventArgs e)
		{
			if(Add != null)
			{
				Add(this, e);
			}
		}

		/// <summary>
		/// fire OnDelete event
		/// </summary>
		protected virtual void OnDelete(OperateEventArgs e)
		{
			if(Delete != null)
			{
				Delete(this, e);
			}
		}

		/// <summary>
		/// fire OnRename event
		/// </summary>
		protected virtual void OnRename(OperateEventArgs e)
		{
			if(Rename != null)
			{
				Rename(this, e);
			}
		}

		/// <summary>
		/// fire OnSortByName event
		/// </summary>
		protected virtual void OnSortByName(OperateEventArgs e)
		{
			if(SortByName != null)
			{
				SortByName(this, e);
			}
		}

		/// <summary>
		/// fire OnSortByType event
		/// </summary>
		protected virtual void OnSortByType(OperateEventArgs e)
		{
			if(SortByType != null)
			{
				SortByType(this, e);
			}
		}

		/// <summary>
		/// fire OnCrossDragDrop event
		/// </summary>
		protected virtual void OnCrossDragDrop(OperateEventArgs e)
		{
			if(CrossDragDrop != null)
			{
				CrossDragDrop(this, e);
			}
		}

		protected virtual void OnMultipleDragDrop(OperateEventArgs e)
		{
			if(MultipleDragDrop != null)
			{
				MultipleDragDrop(this,e);
			}
		}
		#endregion OnEvents

		#region Helpful Functions

		#region Add
		/// <summary>
		/// ClickAdd is a helper function, it will be called when user
		/// clicks the menu item "Add" in the context menu and raises the Add event.
		/// </summary>
		public bool ClickAdd(ArrayList TreeNodes)
		{
			// Exceptions from handlers are caught and reported as false. The same holds for every
			// Click and Helper method below.
			try
			{
				OperateEventArgs e = new OperateEventArgs(TreeNodes);
				OnAdd(e);

				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// AddHelper is a helpful function.
		/// It provides an interface to add a node to the treeview for user.
		/// Developer should do the validation before actually add the node to the tree.
		/// sText = the text showing on the tree
		/// sTag = the tag to hold the node's hard key
		/// uiImageIndex = the image to display in the current treenode
		/// bExpandParent = true: default. if this is the first child node, TreeView will have a Plus sign
		///                 false: after added and the parent node is unexpanded, the tree will display "Plus"
		/// tnAdded = the newly-created node
		/// </summary>
		public bool AddHelper(CustomTreeNode tnParent, string sText, string sTag, string sType,string sID, int uiImageIndex, bool bEnabled, ref CustomTreeNode tnAdded, bool bExpandParent)
		{
			try
			{
				if(tnAdded == null)
				{
					tnAdded = new CustomTreeNode();
				}

				tnAdded.Text = sText;
				tnAdded.Tag = sTag;
				tnAdded.Type = sType;
				tnAdded.ID = sID;
				tnAdded.Enabled = bEnabled;

				// The index is ignored when there is no ImageList or it is past the last image.
				if(ImageList == null||ImageList.Images.Count <= uiImageIndex)
				{
					uiImageIndex = NEGATIVE_ONE;
				}
				if(uiImageIndex != NEGATIVE_ONE)
				{
					tnAdded.ImageIndex = uiImageIndex;
				}
				// Positions are 1-based: the first child gets 1 and the third gets 3. A null
				// parent throws here and yields false.
				tnAdded.Position = tnParent.Nodes.Count + 1;
				tnParent.Nodes.Add( tnAdded );
				if(bExpandParent == true)
				{
					tnParent.Expand();
				}
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}


		
		#endregion Add

		#region Delete
		/// <summary>
		/// ClickDelete is a helper function, it will be called when user
		/// clicks the menu item "Delete" in the context menu and raises the Delete event.
		/// </summary>
		public bool ClickDelete(ArrayList TreeNodes)
		{
			try
			{
				OperateEventArgs e = new OperateEventArgs(TreeNodes);
				OnDelete(e);

				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// DeleteHelper serves as a interface for helping
		/// the user to delete nodes.
		/// </summary>
		public bool DeleteHelper(ArrayList selectednodes, CustomTreeNode highlightedafterdelete)
		{
			try
			{
				if(highlightedafterdelete == null)
				{
					highlightedafterdelete = new CustomTreeNode();
				}
				ArrayList list = SortNodesCollection(selectednodes);
				// Nodes are walked in Index order to choose what to highlight next. The first node
				// whose next sibling is not being deleted gives that sibling; the first one with
				// no next sibling gives its parent. For example, deleting B and C of A, B, C, D
				// highlights D, and deleting C and D highlights their parent.
				foreach (CustomTreeNode nd1 in list)
				{
				// Look at the trend, and delete only if there is no next node in multiselection
				if(nd1.NextNode != null)
				{
					if(selectednodes.Contains(nd1.NextNode))
						continue;

					highlightedafterdelete = (CustomTreeNode)nd1.NextNode;
					break;
				}
				else
				{
					// Delete the highlighted (current) node and go to Parent if no more.
					highlightedafterdelete = (CustomTreeNode)nd1.Parent;
					break;
				}

				}

			//Do the function: Remove the selected node from its parent
			foreach (CustomTreeNode nd in selectednodes)
			{
				// Nodes are removed in list order after the target was chosen, so the chosen node
				// still exists.
				nd.Remove();
			}

			// When nothing was chosen, the placeholder from the start has no text, and the
			// selection list is left as it was.
			if(highlightedafterdelete != null && highlightedafterdelete.Text != string.Empty)
			{
				if(m_tCollectionOfNodes!=null && m_tCollectionOfNodes.Count>0)
				{
					m_tCollectionOfNodes.Clear();
				}

				m_tCollectionOfNodes.Add(highlightedafterdelete);
				m_tCurrentClickedNode = highlightedafterdelete;
				m_tFirstNode	= m_tCurrentClickedNode;
				NodeChanged				= true;
				paintSelectedNodes();
			}
			else if(highlightedafterdelete == null)
			{
				// A deleted root node with no next sibling has no parent, so the selection is
				// cleared.
				m_tCollectionOfNodes.Clear();
				m_tCurrentClickedNode = null;
				m_tFirstNode	= null;
			}
			return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		#endregion Delete

		#region Rename

		/// <summary>
		/// ClickRename is a helper function, it will be called when user
		/// clicks the menu item "Rename" in the context menu and raises the Rename event.
		/// </summary>
		public bool ClickRename(ArrayList TreeNodes)
		{
			try
			{
				OperateEventArgs e = new OperateEventArgs(TreeNodes);
				OnRename(e);

				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// RenameHelper serves as a interface for helping
		/// the user to rename the nodes.
		/// </summary>
		public bool RenameHelper(CustomTreeNode selectedNode, string validchars)
		{
			try
			{
				// A null validchars keeps the previous value.
				if(validchars != null)
				{
					m_RenameValidChars = validchars;
				}

				// This turns on label editing for the whole tree, not only for this node.
				LabelEdit = true;

				if (!selectedNode.IsEditing) 
				{
					selectedNode.BeginEdit();
				}

				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}
		#endregion Rename

		#region Sort
		/// <summary>
		/// Called when user click the menu item 
		/// Raises the SortByName event
		/// </summary>
		public bool ClickSortByName(ArrayList TreeNodes)
		{
			try
			{
				OperateEventArgs e = new OperateEventArgs(TreeNodes);
				OnSortByName(e);
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// To sort the selected node by its name
		/// </summary>
		public bool SortByNameHelper(CustomTreeNode tnFolder)
		{
			try
			{
				IEnumerator iEnum = tnFolder.Nodes.GetEnumerator();
				// CompareName never returns 0, so nodes with the same text can all be added
				// without an exception.
				SortedList sl = new SortedList( new CompareName() );
				CustomTreeNode tempTn = null;
				while (iEnum.MoveNext())
				{
					tempTn = (CustomTreeNode)iEnum.Current;
					sl.Add( tempTn.Text, tempTn );
				}
				ArrayList anyType = new ArrayList( sl.Values );
				tnFolder.Nodes.Clear();
				foreach( object o in anyType )
				{
					tnFolder.Nodes.Add( o as CustomTreeNode );
				}
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// To sort the selected node by its position
		/// </summary>
		public bool SortByPositionHelper(CustomTreeNode tnFolder)
		{
			try
			{
				int			iCnt				= tnFolder.Nodes.Count;
				CustomTreeNode[]	originTNNode	= new CustomTreeNode[iCnt];
				tnFolder.Nodes.CopyTo(originTNNode, 0);

				int[]				readTNPosition	= new int[iCnt];
				for (int i = 0; i < iCnt; i++)
				{
					readTNPosition[i] = originTNNode[i].Position;
				}

				// For each sorted position, the first node with that position not yet added is
				// taken, so duplicates keep their count. For example, 3, 1, 3 gives 1, 3, 3.
				Array.Sort(readTNPosition);

				tnFolder.Nodes.Clear();
				for (int i = 0; i < iCnt; i++)
				{
					foreach (CustomTreeNode tn in originTNNode)
					{
						if(readTNPosition[i] == tn.Position && !tnFolder.Nodes.Contains(tn))
						{
							tnFolder.Nodes.Add(tn);
							break;
						}
					}
				}
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

        /// <summary>
		/// Called when user clicks the menu item 
		/// Raises the SortByType event
		/// </summary>

		public bool ClickSortByType(ArrayList TreeNodes)
		{
			try
			{
				OperateEventArgs e = new OperateEventArgs(TreeNodes);
				OnSortByType(e);
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// To sort the selected node by the property "Enabled" & "Position"
		/// </summary>
		public bool SortByPropertyHelper(CustomTreeNode tnFolder)
		{
			try
			{
				int			iCount		= tnFolder.Nodes.Count;
				//Initialize the CustomTreeNode that is to be copied.
				CustomTreeNode[] originTNNode= new CustomTreeNode[iCount];
				//Copy the CustomTreeNode.
				tnFolder.Nodes.CopyTo(originTNNode,0);
				IComparer myTypeCmp	= new CompareProperty();

				// Enabled nodes come first, each group ordered by Position.
				Array.Sort(originTNNode, myTypeCmp);
				tnFolder.Nodes.Clear();

				foreach (CustomTreeNode tn in originTNNode)
				{
					tnFolder.Nodes.Add(tn);
				}
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		#endregion Sort

		#region Drag and Drop
		/// <summary>
		/// To perform the drop operation
		/// </summary>

		public bool DropHelper(ArrayList nodescollection, CustomTreeNode nodeOnDrop)
		{
			try
			{
				Color defaultBackcolor= BackColor;
				Color defaultForecolor= ForeColor;

				if(nodescollection.Count!= 0)
				{
					// Copies are added under the drop node; the dragged nodes themselves are not
					// removed here.
					foreach (CustomTreeNode node in nodescollection)
					{	
						//Add the Clone of the nodes to the target location
						nodeOnDrop.Nodes.Add((CustomTreeNode)node.Clone());
					}
					//Expand the drop node
					nodeOnDrop.ExpandAll();
				}
				// All children of the drop node lose any painted highlight before the selection is
				// painted again.
				foreach (CustomTreeNode node in nodeOnDrop.Nodes)
				{
					node.BackColor = defaultBackcolor;
					node.ForeColor = defaultForecolor;
				}

				paintSelectedNodes();
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}
		#endregion DragndDrop

		#region Others
		/// <summary>
		/// This is a helpful function: to sort the nodes' collection according to 
		/// their index
		/// </summary>
		public ArrayList SortNodesCollection(ArrayList oldCollection)
		{
			// Index is the position within a node's own parent, so the order is meaningful only
			// for siblings.
			ArrayList		retSet	= new ArrayList();
			int				Count	= oldCollection.Count;
			int				i		= 0;
			int[]			Indexs	= new int[Count];

			if (Count > 1)
			{
				CustomTreeNode[] originTNNode = new CustomTreeNode[Count];
				//Copy the oldCollection of nodes
				oldCollection.CopyTo(originTNNode, 0);

				//Initialize the indexs of all the processing nodes.
				for (i = 0; i < Count; i ++)
				{
					Indexs[i] = ((CustomTreeNode)oldCollection[i]).Index;
				}
			
				//Sort the indexs.
				Array.Sort(Indexs);

				//Add the sorted new nodes to the new arraylist collection.
				for (i = 0; i < Count; i ++)
				{
					foreach (CustomTreeNode node in originTNNode)
					{
						if(Indexs[i] == node.Index)
						{
							retSet.Add(node);
							break;
						}
					}
				}
			}
			else
			{
				// A list of one is returned as the same instance. Any other count gives a new
				// list, which is empty for an empty input.
				if ( Count == 1)
		{
					return oldCollection;
				}
				return retSet;
			}

			return retSet;
		}

		/// <summary>
		/// When doing cutting, copying, pasting and deleting editing action, 
		/// need to send message to the editController to trigger the process 
		/// happening in the editContrller.
		/// For cutting, it deletes the selected text in label controller and 
		/// copy the text to clipboard.
		/// </summary>
		public void EditCut()
		{
			SendMessage((IntPtr)editHwnd, EM_CUT, new System.IntPtr(0), 0);
		}

		/// <summary>
		/// For copying operation, copies the selected text to the clipboard.
		/// </summary>
		public void EditCopy()
		{
			SendMessage((IntPtr)editHwnd, EM_COPY, new System.IntPtr(0), 0);
			if(SelectedNode != null)
				if(OnEditMessage != null)
					OnEditMessage();
		}

		/// <summary>
		/// For pasting operation, insert the clipboard content at the current position
		/// in the edit controller.
		/// </summary>
		public void EditPaste()
		{
			SendMessage((IntPtr)editHwnd, EM_PASTE, new System.IntPtr(0), 0);
		}
	    
		/// <summary>
		/// For deleting operation, delete the selected text.
		/// </summary>
		public void EditDelete()
		{
			SendMessage((IntPtr)editHwnd, EM_CLEAR, new System.IntPtr(0), 0);
		}

		/// <summary>
		/// For undo operation
		/// </summary>
		public void EditUndo()
		{
			SendMessage((IntPtr)editHwnd, EM_UNDO, new System.IntPtr(0), 0);
		}

		/// <summary>
		/// For judging if can do the paste operation.
		/// </summary>
		public bool EditCanPaste()
		{
			return ((Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText)==true) || (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)==true));
		}

		/// <summary>
		/// For judging if some text are selected.
		/// </summary>
		public bool IsSelectedText()
		{
			long result = 0;
			long first = 0;
			long last = 0;
			bool tmpReturn = false;

			if (SelectedNode != null && SelectedNode.IsEditing)
			{			  
				// Zero means no result, and the method then reports no selection.
				result = SendMessage((IntPtr)editHwnd, EM_GETSEL, new System.IntPtr(0), 0);

				if (result != 0)
				{
					// The low word holds the selection start and the high word its end. For
					// example, 0x00050002 gives 2 and 5, so text is selected; equal values mean a
					// caret only.
					first = result & 0x0000ffff;
					last = (result >> 16) & 0x0000ffff;

					if (first != last)
					{
						tmpReturn = true;
					}
				}
			}
			return tmpReturn;
		}

		#endregion

		#endregion

		#endregion

		#region TreeNode Rename
		/// <summary>
		/// To hook the rename editcontroller to this listener.
		/// </summary>
		private void HookRenameListener()
		{
			if (SelectedNode != null && SelectedNode.IsEditing)
			{
				// The listener is created once and reused. It gets the current edit box's handle
				// only when IsSubclassed is false, since each label edit has its own edit box.
				if (renameEditControlListener != null)
				{
					if (!renameEditControlListener.IsSubclassed)
					{
						renameEditControlListener.AssignControlHandle(new System.IntPtr(editHwnd));
					}
				}
				else
				{
					renameEditControlListener = new RenameEditControlListener(this);
					renameEditControlListener.AssignControlHandle(new System.IntPtr(editHwnd));
				}
            }
		}
			#endregion

		#region WNDproc Handling
		/// <summary>
		/// To handle the mouse click event.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// The checking of Window Message is to fix the problem of losting focus while rename.
			if (m.Msg == WM_MOUSEACTIVATE)
			{
				// This callback runs before the base handles the activation, and nothing after it
				// applies to this message.
				if(this.m_DeleOnMouseActivate != null)
				{
					this.m_DeleOnMouseActivate();
				}
				base.WndProc(ref m);
				return;
			}

			const int WM_PARENTNOTIFY = 0x0210;
			const int WM_RBUTTONDOWN = 0x0204;

			// The base handles every other message first. While a label is edited, a right-button
			// notification from the edit box hooks the listener, and every other message calls
			// OnEditMessage.
			base.WndProc(ref m);

			if (SelectedNode != null && SelectedNode.IsEditing)
			{
				if (m.Msg == WM_PARENTNOTIFY && m.WParam == (IntPtr)WM_RBUTTONDOWN)
				{
					HookRenameListener();
				}
				else if (OnEditMessage != null)
				{
					OnEditMessage();
				}
			}
		}
		#endregion
		#region Scroll Treeview

		protected CustomTreeNode ScrollTreeNode(int x, int y)
		{
			// The search starts from the clicked node. With no clicked node this returns null even
			// over a node.
			CustomTreeNode currentVisibleNode = m_tCurrentClickedNode;
			Point testPoint = new Point (x,y);
			testPoint = this.PointToClient(testPoint);

			//To move downwards
			if ((testPoint.Y+10) > this.ClientSize.Height)
			{
				// Within 10 pixels of an edge, each drag-over scrolls one line. For example, with
				// a client height of 200, Y above 190 scrolls down. wParam 1 scrolls down or right
				// and 0 scrolls up or left.
				SendMessage(this.Handle,WM_VSCROLL,new IntPtr(1),0);
			}
				//To move upwards
			else if (testPoint.Y < 10)
			{
				SendMessage(this.Handle,WM_VSCROLL,new IntPtr(0),0);
			}
				//To move rightwards
			if ((testPoint.X+10) > this.ClientSize.Width)
			{
				const int WM_HSCROLL = 276;
				SendMessage(this.Handle,WM_HSCROLL,new IntPtr(1),0);
			}
				//To move leftwards
			else if (testPoint.X < 10)
			{
				const int WM_HSCROLL = 276;
				SendMessage(this.Handle,WM_HSCROLL,new IntPtr(0),0);
			}

			// The search walks back until the pointer's node or the first visible node is reached.
			// The forward walk from there then covers every visible node.
			while (currentVisibleNode!=null)
			{
				if (currentVisibleNode.Bounds.Contains(testPoint))
				{
					return currentVisibleNode;
				}
				if (currentVisibleNode.PrevVisibleNode != null)
				{
					currentVisibleNode = (CustomTreeNode)currentVisibleNode.PrevVisibleNode;
				}
				else
				{
					break;
				}
			}

			while (currentVisibleNode!=null)
			{
				if (currentVisibleNode.Bounds.Contains(testPoint))
				{
					return currentVisibleNode;
				}
				currentVisibleNode = (CustomTreeNode)currentVisibleNode.NextVisibleNode;
			}
			return null;
		}

		#endregion Scroll Treeview

		/// <summary>
		/// To judge if two nodes are siblings.
		/// </summary>
		protected bool isSibling( CustomTreeNode n0,  CustomTreeNode n1 )
		{
			// Two roots count as siblings, and so does a node with itself.
			if( (n1.Parent == null && n0.Parent == null) || (n1.Parent != null && n1.Parent.Nodes.Contains(n0)))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// The method is used to highlight the selected nodes when outside 
		/// focus and get back to Treeview.
		/// </summary>
		public void paintSelectedNodes()
		{
			if(m_tCollectionOfNodes==null || m_tCollectionOfNodes.Count<=0)
				return;

			foreach(CustomTreeNode node in m_tCollectionOfNodes)
			{
				node.BackColor			= SystemColors.Highlight;
				node.ForeColor			= SystemColors.HighlightText;
			}
		}

		/// <summary>
		/// When mouse down, remove the highlight from the selected nodes.
		/// </summary>
		public void removePaintFromNodes()
		{
			if(m_tCollectionOfNodes == null || m_tCollectionOfNodes.Count == 0)
				return;
			Color	tempBackColor	= this.BackColor;
			Color	tempForeColor	= this.ForeColor;

			foreach(CustomTreeNode node in m_tCollectionOfNodes)
			{
				node.BackColor	= tempBackColor;
				node.ForeColor	= tempForeColor;
			}
		}

		#region called by context menu
		private void RenameCopyMenu_Click(object sender, System.EventArgs e)
		{
			EditCopy();
		}

		private void RenamePasteMenu_Click(object sender, System.EventArgs e)
		{
			EditPaste();
		}

		private void RenameCutMenu_Click(object sender, System.EventArgs e)
		{
			EditCut();
		}

		private void RenameDeleteMenu_Click(object sender, System.EventArgs e)
		{
			EditDelete();
		}
		#endregion

		#region For Updating RenameMenu
		/// <summary>
		/// To update the rename menu that shows at the end.
		/// </summary>
		public void UpdateRenameMenu()
		{
			if(this.SelectedNode != null && SelectedNode.IsEditing)
			{
				if (IsSelectedText())
				{
					this.RenameCutMenu.Enabled = true;
					this.RenameCopyMenu.Enabled = true;
					this.RenameDeleteMenu.Enabled = true;
				}
				else
				{
					this.RenameCutMenu.Enabled = false;
					this.RenameCopyMenu.Enabled = false;
					this.RenameDeleteMenu.Enabled = false;
				}
				if (EditCanPaste())
				{
					this.RenamePasteMenu.Enabled = true;
				}
				else 
				{
					this.RenamePasteMenu.Enabled = false;
				}
			}
		}
		#endregion

		#region Search TreeNode
		/// <summary>
		/// To search the tree node
		/// </summary>
		public bool SearchNode( string searchText, string nodeId, string nodeTag, out CustomTreeNode nodeFound)
		{
			CustomTreeNode	rootNode	= null;
			nodeFound	= null;
			// Only the tree under the first root node is searched. A match needs Text, ID and Tag
			// text to be equal, and a node with a null Tag throws.
			if(this.Nodes == null || this.Nodes.Count == 0 || this.Nodes[0] == null)
			{
				return false;
			}
			rootNode = (CustomTreeNode)this.Nodes[0];
			if((rootNode.Text == searchText) && (rootNode.ID == nodeId) &&(rootNode.Tag.ToString() == nodeTag))
			{
				nodeFound = rootNode;
				return true;
			}
			else if(rootNode.Nodes == null || rootNode.Nodes.Count == 0 || rootNode.Nodes[0] == null)
			{
				nodeFound = null;
				return false;
			}
			CustomTreeNode	parentNode	= rootNode;
			CustomTreeNode	childNode	= (CustomTreeNode)rootNode.FirstNode;
			// The walk is depth-first in pre-order, without recursion, with parentNode tracking
			// childNode's parent.
			while(childNode != null && childNode != parentNode)
			{
				if((childNode.Text == searchText) && (childNode.ID == nodeId) && childNode.Tag.ToString() == nodeTag)
				{
					nodeFound = childNode;
					return true;
				}
				if(childNode.Nodes.Count > 0 )
				{
					parentNode	= childNode;
					childNode	= (CustomTreeNode)childNode.FirstNode;
					continue;
				}
				// After the last child of a branch it climbs to the first ancestor that has a next
				// sibling. Reaching the root's last child ends the search.
				if (childNode == parentNode.LastNode)
				{
					while(childNode != parentNode && parentNode.LastNode == childNode)
					{
						if(childNode == rootNode.LastNode)
							return false;
						childNode = parentNode;
						parentNode = (CustomTreeNode)(parentNode.Parent);
					}
				}
				if(childNode != parentNode)
					childNode = (CustomTreeNode)(childNode.NextNode);
			}
			return false;

		}

		public bool SelectTreeNode(CustomTreeNode destNode, ref bool alreadySelected)
		{
			try
			{
				// When destNode is already the only selected node, nothing changes and
				// alreadySelected is set.
				if (this.SelectedNodes.Count == 1 && this.SelectedNodes.Contains(destNode))
				{
					alreadySelected = true;
					return true;
				}

				alreadySelected = false;


				//Remove the old paint
				removePaintFromNodes();
				//Remove the old nodes

				this.SelectedNodes.Clear();
				this.m_tCurrentClickedNode = destNode;
				this.SelectedNodes.Add(destNode);
				// The anchor and last node both move to destNode, so a following Shift-click
				// ranges from it.
				this.FirstSelectedNode = this.m_tLastNode = destNode;
				this.NodeChanged = true;
				paintSelectedNodes();
				return true;
			}
			catch(System.Exception )
			{
				return false;
			}
		}
		#endregion Search TreeNode
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion

		#region Compare Type
		public class CompareType: IComparer
        {

		    int IComparer.Compare( object x, object y )
            {
                try
                {
					int			iRet = 0;
					// Orders by Tag text, then by ToString. A null Tag throws.
					iRet	= String.Compare((x as CustomTreeNode).Tag.ToString(),(y as CustomTreeNode).Tag.ToString());
					if(iRet == 0)
					{
						iRet = String.Compare((x.ToString()),(y.ToString()));
					}
					return iRet;
                }
                catch(Exception ex)
                {
                    throw ex;
                }
			}
		}
		#endregion

		#region Compare Property
        public class CompareProperty: IComparer
        {
            int IComparer.Compare( object x, object y )
            {
                try
                {
					int			iRet = 0;
					CustomTreeNode node1 = (CustomTreeNode)x;
					CustomTreeNode node2 = (CustomTreeNode)y;
					int	iXDisabled = node1.Enabled ? 0: 1;
					int	iYDisabled = node2.Enabled ? 0: 1;
					// Being disabled outweighs any Position difference. For example, enabled at
					// Position 5 against disabled at Position 1 gives -1073741823 + 4, a negative
					// value, so the enabled node comes first.
					iRet =	(iXDisabled - iYDisabled)*1073741823+(node1.Position - node2.Position);
                    return iRet;

                }
                catch(Exception ex)
                {
                    throw ex;
                }
			}
		}
		#endregion

		public class OperateEventArgs : EventArgs
		{
			// Used for Delete/Rename
			public ArrayList	selectedNodes;

			// Used for DragAndDrop
			public CustomTreeNode nodeOnDrop;

			/// <summary>
			/// nodeOnDrop stays null with this constructor.
			/// </summary>
			public OperateEventArgs(ArrayList selectedNodes)
			{
				this.selectedNodes = selectedNodes;
			}

			public OperateEventArgs(ArrayList selectedNodes, CustomTreeNode nodeOnDrop)
			{
				this.selectedNodes = selectedNodes;
				this.nodeOnDrop = nodeOnDrop;
			}
		}

		#region Comparename
		public class CompareName : IComparer
		{
			int IComparer.Compare( object x, object y )
			{
				int	isalphabetical=0;
				isalphabetical	=String.Compare((x.ToString()),(y.ToString()));
				//if they are the same object, make sure only one value will generated.
				if( isalphabetical == 0 )
				{
					// Equal texts never compare as equal, which lets SortedList.Add accept
					// duplicate names.
					isalphabetical = -1;
				}
			
				return isalphabetical;
			}
		}
		#endregion
	}
}
