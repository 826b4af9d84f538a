/*
 * Subclasses a native window so that a tree view's RenameContextMenu replaces the window's own
 * context menu and its owner-drawn items are drawn and measured by the parent's delegates. The
 * constructor reads the native command ID of each menu item by position. AssignControlHandle then
 * attaches the listener. From then on WndProc routes owner-draw messages to HandleDrawItem and
 * HandleMeasureItem and context-menu requests to ShowContextMenu. Each handler maps a native item
 * ID back to a MenuItem through the shared menuIDs list. On WM_DESTROY the listener detaches
 * itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace CustomTreeView
{
    public class RenameEditControlListener : NativeWindow, IDisposable
    {
        /// <summary>
        /// True from AssignControlHandle until WM_DESTROY releases the handle; exposed through
        /// IsSubclassed.
        /// </summary>
        private bool                subclassed = false;
        private bool                disposed;
        private CustomTreeView      parent;
        /// <summary>
        /// Native command IDs in menu position order, filled once in the constructor; handlers use
        /// index i into both this list and MenuItems, so the menu's items must stay as they were
        /// when the listener was built.
        /// </summary>
        private System.Collections.ArrayList menuIDs = null;

        public bool IsSubclassed
        {
            get { return this.subclassed; } 
        }

        public RenameEditControlListener(CustomTreeView parent)
        {
            this.parent = parent;
            this.menuIDs = new System.Collections.ArrayList(parent.RenameContextMenu.MenuItems.Count);
            this.GetMenuItemID();
        }

        public void AssignControlHandle(IntPtr handle)
        {
            // The flag is set before AssignHandle starts routing messages to WndProc.
            this.subclassed = true;
            this.AssignHandle(handle);
        }

        /// <summary>
        /// Only marks the object disposed and cancels finalization; it releases no handle, which
        /// happens only on WM_DESTROY.
        /// </summary>
        public void Dispose()
        {
            if (!this.disposed)
            {
                GC.SuppressFinalize(this);
                this.disposed = true;
            }
        }

        ~RenameEditControlListener()
        {
            this.Dispose();
        }

        private void GetMenuItemID()
        {
            for (int i = 0; i < this.parent.RenameContextMenu.MenuItems.Count; i++)
            {
                IntPtr   id;
                int      id_value;
                // Reading the menu's Handle makes sure the native menu exists before querying each
                // position.
                id = Win32.GetMenuItemID(this.parent.RenameContextMenu.Handle,  i);
                id_value = id.ToInt32();
                this.menuIDs.Add(id_value);
            }
        }

        #region Event handling methods 

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
  	    {
            switch (m.Msg)
            {
                case Win32.WM_DRAWITEM:
                    this.HandleDrawItem(ref m);
                    break;
                case Win32.WM_MEASUREITEM:
                    this.HandleMeasureItem(ref m);
                    break;
                case Win32.WM_CONTEXTMENU:
                    this.ShowContextMenu(ref m);
                    // Returning without base.WndProc keeps the window's default context menu from
                    // appearing.
                    return;
                case Win32.WM_DESTROY:
                    // The window handles its own destroy first; only then is the subclass detached
                    // and the flag cleared.
                    base.WndProc(ref m);
                    this.ReleaseHandle();
                    this.subclassed = false;
                    return;
                default:
                    break;
            }
            base.WndProc(ref m);
      	}

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private void HandleDrawItem(ref Message m)
        {
            if (this.parent.RenameContextMenu.OwnerDraw == true) 
            {
                Win32.DRAWITEMSTRUCT structure = (Win32.DRAWITEMSTRUCT)Marshal.PtrToStructure(m.LParam, typeof(Win32.DRAWITEMSTRUCT));

                System.Drawing.Graphics gfx = System.Drawing.Graphics.FromHdc(structure.hdc);
                try
                {
                    DrawItemState state = DrawItemState.Default;
                    // Only the selected bit is mapped; any other state bits, focus included, leave
                    // the state as Default.
                    if ((structure.itemState & (int)Win32.ODS.ODS_SELECTED) > 0)
                        state = DrawItemState.Selected;
                    // The native rectangle holds edges, not a size: left 10, right 130 gives a
                    // width of 120.
                    System.Drawing.Rectangle r = new System.Drawing.Rectangle(structure.rcItem.left, structure.rcItem.top, structure.rcItem.right - structure.rcItem.left, structure.rcItem.bottom - structure.rcItem.top);
                    DrawItemEventArgs doei = new DrawItemEventArgs(gfx, this.parent.Font, r, structure.itemID, state);
                    for (int i = 0; i < this.parent.RenameContextMenu.MenuItems.Count; i++)
                    {
                        // Several items sharing an ID would each get the draw callback.
                        if ((int)this.menuIDs[i] == structure.itemID)
                        {
                            if (this.parent.OnDrawMenu != null)
                                this.parent.OnDrawMenu(this.parent.RenameContextMenu.MenuItems[i], doei);
                        }
                    }
                }
                finally
                { 
                    gfx.Dispose(); 
                }
            }
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private void HandleMeasureItem(ref Message m)
        {
            if (this.parent.RenameContextMenu.OwnerDraw == true) 
            {
                Win32.MEASUREITEMSTRUCT structure = (Win32.MEASUREITEMSTRUCT)m.GetLParam(typeof(Win32.MEASUREITEMSTRUCT));
                
                System.Drawing.Graphics gfx = System.Drawing.Graphics.FromHwnd(this.Handle);
                try
                {
                    MeasureItemEventArgs meoi = new MeasureItemEventArgs(gfx, structure.itemID);
                    for (int i = 0; i < this.parent.RenameContextMenu.MenuItems.Count; i++)
                    {
                        if ((int)this.menuIDs[i] == structure.itemID)
                        {
                            if (this.parent.OnMeasureMenu != null)
                            {
                                this.parent.OnMeasureMenu(this.parent.RenameContextMenu.MenuItems[i], meoi);
                                // Sizes are written back into the native structure at LParam so
                                // the menu uses the sizes the delegate chose.
                                structure.itemHeight = meoi.ItemHeight;
                                structure.itemWidth = meoi.ItemWidth;
                                Marshal.StructureToPtr(structure, m.LParam, false);
                                // A result of 1 reports the message as handled; the early return
                                // skips later items.
                                m.Result = new IntPtr(1);
                                return;
                            }
                        }
                    }
                }
                finally 
                { 
                    gfx.Dispose(); 
                }
            }
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        private void ShowContextMenu(ref Message m)
        {
            long selection = -1;

            int x = 0, y = 0;
            // An LParam of -1 means the request came from the keyboard and carries no mouse
            // position, so the menu is centred on the window.
            if (m.LParam == new IntPtr(-1))
            {   
                Win32.RECT r = new Win32.RECT();
                Win32.GetWindowRect(this.Handle, ref r);

                // For a window rectangle from 100 to 300, x is 100 + 200 / 2 = 200.
                x = r.left + (r.right - r.left) / 2;
                y = r.top + (r.bottom - r.top) / 2;
            }
            else
            {
                // The message packs screen x into the low word and y into the high word.
                x = Win32.LoWord(m.LParam.ToInt32());
                y = Win32.HiWord(m.LParam.ToInt32());
            }

            // The parent refreshes the menu before it is shown.
            this.parent.UpdateRenameMenu();
            // With TPM_RETURNCMD, the chosen command ID is returned instead of being posted as
            // WM_COMMAND. Because this window owns the menu, its owner-draw messages arrive at
            // this WndProc.
            selection = Win32.TrackPopupMenuEx(this.parent.RenameContextMenu.Handle, Win32.TPM_RETURNCMD, x, y, this.Handle, new IntPtr(0));
            for (int i = 0; i < this.parent.RenameContextMenu.MenuItems.Count; i++)
            {
                // The returned ID is matched back to its item, which then raises its Click event.
                if ((int)this.menuIDs[i] == selection)
                    this.parent.RenameContextMenu.MenuItems[i].PerformClick();
            }
        }
        #endregion
    }
}
