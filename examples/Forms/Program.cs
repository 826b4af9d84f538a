/*
 * Builds a window with a tree of zones on the left and an editable channel grid on the right.
 * Context menu items pass the tree's current selection to its Click methods, and handlers on the
 * tree's Add, Delete, Rename and SortByName events call the matching helper methods. The window
 * position is restored from the registry on Load and saved again on FormClosing, and a custom
 * exception raised while restoring is logged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using CustomTreeView;
using CustomTextBox;
using ErrorLogging;
using RegistryAccess;

namespace Forms
{
    // One window with the tree and the grid, as the application hosts them.
    class MainForm : Form
    {
        private readonly CustomTreeView.CustomTreeView tree = new CustomTreeView.CustomTreeView();
        private readonly CustomDataGrid.CustomDataGrid grid = new CustomDataGrid.CustomDataGrid();
        private readonly CRegistryAccess registry = new CRegistryAccess();
        private readonly CLogApplicationError log = new CLogApplicationError("Trbo CPS");
        /// <summary>
        /// Counter for new channel names, incremented before use, so the first Add gives "Channel
        /// 1" and the second "Channel 2".
        /// </summary>
        private int added = 0;

        public MainForm()
        {
            Text = "Radio programming example";
            Size = new Size(640, 360);

            tree.SetBounds(8, 8, 180, 300);
            CustomTreeNode root = new CustomTreeNode { Text = "Codeplug", Tag = "root", ID = "0" };
            tree.Nodes.Add(root);
            CustomTreeNode node = null;
            foreach (string zone in new[] { "Zone B", "Zone A", "Zone C" })
            {
                // Reset so each call starts from null rather than from the node left by the
                // previous iteration's ref argument.
                node = null;
                tree.AddHelper(root, zone, zone, "Zone", zone, 0, true, ref node, true);
            }
            tree.ContextMenu = new ContextMenu(new[]
            {
                new MenuItem("Add", (s, e) => tree.ClickAdd(tree.SelectedNodes)),
                new MenuItem("Delete", (s, e) => tree.ClickDelete(tree.SelectedNodes)),
                new MenuItem("Rename", (s, e) => tree.ClickRename(tree.SelectedNodes)),
                new MenuItem("Sort by name", (s, e) => tree.ClickSortByName(tree.SelectedNodes)),
            });
            tree.Add += (s, e) =>
            {
                // Only the first selected node becomes the parent, so this expects at least one
                // node to be selected.
                CustomTreeNode parent = (CustomTreeNode)e.selectedNodes[0], child = null;
                string name = "Channel " + ++added;
                tree.AddHelper(parent, name, name, "Channel", name, 0, true, ref child, true);
            };
            tree.Delete += (s, e) => tree.DeleteHelper(e.selectedNodes, null);
            tree.Rename += (s, e) => tree.RenameHelper((CustomTreeNode)e.selectedNodes[0], null);
            tree.SortByName += (s, e) => tree.SortByNameHelper((CustomTreeNode)e.selectedNodes[0]);

            grid.SetBounds(200, 8, 420, 120);
            Controls.Add(tree);
            Controls.Add(grid);

            ComboBox mode = new ComboBox { Tag = "Mode", Width = 80 };
            mode.Items.AddRange(new object[] { "Analog", "Digital" });
            // Editors are given in column order (Name, Scan, Mode, Power), and every row list and
            // the alignment list follow that order, so "Channel 2", false, "Digital", 25 lands as
            // left text, centred check box, left combo value and right-aligned number.
            Control[] editors =
            {
                new CCustomTextBox { Tag = "Name", Width = 110, MaxLength = 16 },
                new CheckBox { Tag = "Scan", Width = 40 },
                mode,
                new CustomNumericUpDown.CustomNumericUpDown { Tag = "Power", Width = 60, Maximum = 100 },
            };
            grid.StringAlignment = new ArrayList { HorizontalAlignment.Left, HorizontalAlignment.Center, HorizontalAlignment.Left, HorizontalAlignment.Right };
            grid.CreateDataGrid(editors, new ArrayList
            {
                new ArrayList { "Channel 1", true, "Analog", 5 },
                new ArrayList { "Channel 2", false, "Digital", 25 },
                new ArrayList { "Channel 3", true, "Analog", 40 },
            });
            grid.CanEditCells = true;
            grid.IsRowEdit = true;

            Load += (s, e) =>
            {
                try
                {
                    // A class's this cannot be passed by ref, so it is copied into a local first.
                    Form self = this;
                    registry.GetPosition(ref self);
                }
                catch (custom_exception.CCustomException error)
                {
                    // Only this exception type is caught here, and any other exception from
                    // GetPosition is not handled in this handler.
                    log.LogApplicationError(error.ErrorID, error.exSource, error.exMessage, error.exStackTrace);
                }
            };
            // Saving is not wrapped in try, unlike restoring on Load.
            FormClosing += (s, e) => registry.SetPosition(this);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
