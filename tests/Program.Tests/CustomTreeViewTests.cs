/*
 * Drives CustomTreeView through its protected input overrides and public helpers inside a shown
 * form. It checks selection, highlight colours, keyboard navigation, the operation events, and the
 * add, delete, rename, sort, drop and search helpers. xUnit creates a new instance for each test,
 * so every test gets a fresh Root holding Gamma, Alpha and Beta, with Child under Beta. Dispose
 * closes the form afterwards. For Ctrl and Shift clicks, KeyState holds real keys down so
 * Control.ModifierKeys sees them. The last test covers how CMenuItem carries Enabled over to its
 * toolbar button.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using bravitix;
using CustomTreeView;
using Xunit;

namespace Program.Tests
{
    public class CustomTreeViewTests : IDisposable
    {
        // Reaches the overrides that WinForms calls.
        private class Tree : CustomTreeView.CustomTreeView
        {
            /// <summary>
            /// The click point lies two pixels inside the node's bounds so that it falls on that
            /// node's row. Node bounds are only set once the form is shown, as the constructor
            /// does.
            /// </summary>
            public void Click(TreeNode node) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0)); }
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
            public void LoseFocus() { OnLostFocus(EventArgs.Empty); }
            public void GainFocus() { OnGotFocus(EventArgs.Empty); }
            public void DragLeave() { OnDragLeave(EventArgs.Empty); }
        }

        private readonly Form form = new Form { Text = "CustomTreeViewTests" };
        private readonly Tree tree = new Tree { Dock = DockStyle.Fill };
        /// <summary>
        /// Root's text, ID "0" and tag "root" are the values the empty-tree search test looks for.
        /// </summary>
        private readonly CustomTreeNode root = new CustomTreeNode { Text = "Root", Tag = "root", ID = "0" };
        private CustomTreeNode alpha, beta, gamma, child;

        public CustomTreeViewTests()
        {
            form.Controls.Add(tree);
            form.Show();
            tree.Nodes.Add(root);
            // The seventh argument is the enabled flag, so Alpha, added with false, is disabled.
            // Positions follow insertion order: Gamma 1, Alpha 2, Beta 3, as the first test
            // asserts.
            Assert.True(tree.AddHelper(root, "Gamma", "tagC", "Channel", "3", 0, true, ref gamma, true));
            Assert.True(tree.AddHelper(root, "Alpha", "tagA", "Zone", "1", 0, false, ref alpha, true));
            Assert.True(tree.AddHelper(root, "Beta", "tagB", "Channel", "2", 0, true, ref beta, true));
            Assert.True(tree.AddHelper(beta, "Child", "tagD", "Channel", "4", 0, true, ref child, false));
            // Processes the messages queued by showing the form and adding nodes before any test
            // clicks.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Joins node texts with commas so that a whole node order can be compared as one string.
        /// It accepts both TreeNodeCollection and ArrayList through IEnumerable.
        /// </summary>
        private static string Texts(IEnumerable nodes)
        {
            ArrayList texts = new ArrayList();
            foreach (TreeNode node in nodes)
                texts.Add(node.Text);
            return string.Join(",", (string[])texts.ToArray(typeof(string)));
        }

        [Fact]
        public void AddHelperBuildsTheTreeAndClickAddRaisesAdd()
        {
            Assert.Equal("Gamma,Alpha,Beta", Texts(root.Nodes));
            Assert.Equal(new[] { 1, 2, 3 }, new[] { gamma.Position, alpha.Position, beta.Position });
            Assert.Equal("Zone", alpha.Type);
            Assert.False(alpha.Enabled);
            Assert.True(root.IsExpanded);
            Assert.False(beta.IsExpanded);

            CustomTreeView.CustomTreeView.OperateEventArgs raised = null;
            tree.Add += (sender, e) => raised = e;
            tree.Click(alpha);
            // ClickAdd raises Add with the nodes passed in, which here are the ones selected by
            // the click.
            Assert.True(tree.ClickAdd(tree.SelectedNodes));
            Assert.Equal("Alpha", Texts(raised.selectedNodes));
        }

        [Fact]
        public void MouseClickSelectsAndHighlightsOneNode()
        {
            tree.Click(alpha);
            tree.Click(beta);
            Assert.Same(beta, tree.SelectedNode);
            Assert.Equal("Beta", Texts(tree.SelectedNodes));
            // Selection shows in BackColor: the selected node gets SystemColors.Highlight, and a
            // node that loses selection returns to the tree's BackColor.
            Assert.Equal(SystemColors.Highlight, beta.BackColor);
            Assert.Equal(tree.BackColor, alpha.BackColor);
            Assert.True(tree.NodeChanged);
        }

        [Fact]
        public void CtrlAndShiftClicksSelectSiblings()
        {
            // Ctrl-click adds Beta to Gamma. A Shift-click on Alpha then replaces that selection
            // with the range from Gamma to Alpha, so Beta drops out.
            tree.m_NodesForMultipleSelection.Add(root);
            tree.Click(gamma);
            KeyState.Hold(form.Text, "ctrl", () => tree.Click(beta));
            Assert.Equal("Gamma,Beta", Texts(tree.SelectedNodes));

            KeyState.Hold(form.Text, "shift", () => tree.Click(alpha));
            Assert.Equal("Gamma,Alpha", Texts(tree.SelectedNodes));
        }

        [Fact]
        public void KeyboardMovesTheSelection()
        {
            KeyState.Hold(form.Text, "ctrl", () => tree.Click(gamma));
            // Down moves to the next sibling. Right first expands a collapsed node and on a second
            // press steps into its first child. Left returns to the parent, and Up goes to the
            // previous sibling.
            tree.Key(Keys.Down);
            Assert.Same(alpha, tree.SelectedNode);
            tree.Click(alpha);
            tree.Key(Keys.Down);
            Assert.Same(beta, tree.SelectedNode);
            tree.Key(Keys.Right);
            Assert.True(beta.IsExpanded);
            tree.Key(Keys.Right);
            Assert.Same(child, tree.SelectedNode);
            tree.Key(Keys.Left);
            Assert.Same(beta, tree.SelectedNode);
            tree.Key(Keys.Up);
            Assert.Same(alpha, tree.SelectedNode);
            // A letter key selects the node whose text starts with it, G giving Gamma, and leaves
            // that node as the only selection.
            tree.Key(Keys.G);
            Assert.Same(gamma, tree.SelectedNode);
            Assert.Equal("Gamma", Texts(tree.SelectedNodes));
            // R is expected to select Root after its text becomes "root", so the letter match does
            // not depend on case. Child's text is empty on the way there.
            child.Text = "";
            root.Text = "root";
            tree.Key(Keys.R);
            Assert.Same(root, tree.SelectedNode);
        }

        [Fact]
        public void DeleteHelperSelectsTheFollowingNode()
        {
            CustomTreeView.CustomTreeView.OperateEventArgs raised = null;
            tree.Delete += (sender, e) => raised = e;
            tree.Click(alpha);
            Assert.True(tree.ClickDelete(tree.SelectedNodes));
            // DeleteHelper selects what follows the removed node. After Alpha, that is its next
            // sibling Beta. After Beta, the last child, it is the parent Root. After Root, it is
            // the next top-level node Other. With the tree empty, nothing is selected.
            Assert.True(tree.DeleteHelper(raised.selectedNodes, null));
            Assert.Equal("Gamma,Beta", Texts(root.Nodes));
            Assert.Same(beta, tree.SelectedNode);
            Assert.Equal(SystemColors.Highlight, beta.BackColor);

            Assert.True(tree.DeleteHelper(new ArrayList { beta }, null));
            Assert.Same(root, tree.SelectedNode);

            CustomTreeNode other = new CustomTreeNode { Text = "Other" };
            tree.Nodes.Add(other);
            Assert.True(tree.DeleteHelper(new ArrayList { root }, null));
            Assert.Same(other, tree.SelectedNode);
            Assert.True(tree.DeleteHelper(new ArrayList { other }, null));
            Assert.Empty(tree.Nodes);
            // A key press on an empty tree is expected to leave SelectedNode null and
            // SelectedNodes empty.
            tree.Key(Keys.Z);
            Assert.Null(tree.SelectedNode);
            Assert.Empty(tree.SelectedNodes);
        }

        [Fact]
        public void RenameHelperEditsTheLabel()
        {
            CustomTreeView.CustomTreeView.OperateEventArgs raised = null;
            tree.Rename += (sender, e) => raised = e;
            tree.Click(beta);
            Assert.True(tree.ClickRename(tree.SelectedNodes));
            // RenameHelper starts label editing and stores "abc" in m_RenameValidChars. The new
            // text goes into the tree's child edit control, and EndEdit(false) commits it rather
            // than cancelling.
            Assert.True(tree.RenameHelper((CustomTreeNode)raised.selectedNodes[0], "abc"));
            Assert.True(beta.IsEditing);
            Assert.Equal("abc", tree.m_RenameValidChars);
            foreach (Control editBox in tree.Controls)
                editBox.Text = "Bravo";
            beta.EndEdit(false);
            Assert.Equal("Bravo", beta.Text);
        }

        [Fact]
        public void SortHelpersOrderAFolder()
        {
            int sortEvents = 0;
            tree.SortByName += (sender, e) => sortEvents++;
            tree.SortByType += (sender, e) => sortEvents++;
            // The Click methods raise SortByName and SortByType once each. The reordering is done
            // by the helper calls below.
            Assert.True(tree.ClickSortByName(new ArrayList { root }));
            Assert.True(tree.ClickSortByType(new ArrayList { root }));
            Assert.Equal(2, sortEvents);

            // Name sort gives alphabetical order and position sort restores insertion order 1, 2,
            // 3. Property sort is expected to give Gamma, Beta, Alpha.
            Assert.True(tree.SortByNameHelper(root));
            Assert.Equal("Alpha,Beta,Gamma", Texts(root.Nodes));
            Assert.True(tree.SortByPositionHelper(root));
            Assert.Equal("Gamma,Alpha,Beta", Texts(root.Nodes));
            Assert.True(tree.SortByPropertyHelper(root));
            Assert.Equal("Gamma,Beta,Alpha", Texts(root.Nodes));

            CustomTreeNode delta = null;
            // Gamma is deleted and Delta added, and position sort is expected to put the
            // later-added Delta after Alpha and Beta.
            Assert.True(tree.DeleteHelper(new ArrayList { gamma }, null));
            Assert.True(tree.AddHelper(root, "Delta", "tagE", "Channel", "5", 0, true, ref delta, true));
            Assert.True(tree.SortByPositionHelper(root));
            Assert.Equal("Alpha,Beta,Delta", Texts(root.Nodes));
        }

        [Fact]
        public void DropHelperCopiesNodesAsCustomTreeNodes()
        {
            // DropHelper appends copies after Beta's existing Child and expands Beta. The copies
            // are new CustomTreeNode objects that keep ID, Type, Position, Enabled and Tag. The
            // originals stay under Root.
            Assert.True(tree.DropHelper(new ArrayList { alpha, gamma }, beta));
            Assert.Equal("Child,Alpha,Gamma", Texts(beta.Nodes));
            CustomTreeNode copy = (CustomTreeNode)beta.Nodes[1];
            Assert.NotSame(alpha, copy);
            Assert.Equal(new object[] { "1", "Zone", 2, false, "tagA" }, new object[] { copy.ID, copy.Type, copy.Position, copy.Enabled, copy.Tag });
            Assert.True(beta.IsExpanded);
            Assert.Equal("Gamma,Alpha,Beta", Texts(root.Nodes));
        }

        [Fact]
        public void DragLeavingTheTreeRaisesCrossDragDrop()
        {
            CustomTreeView.CustomTreeView.OperateEventArgs raised = null;
            tree.CrossDragDrop += (sender, e) => raised = e;
            tree.Click(beta);
            // Leaving the tree during a drag raises CrossDragDrop with the current selection.
            tree.DragLeave();
            Assert.Equal("Beta", Texts(raised.selectedNodes));
        }

        [Fact]
        public void SearchNodeFindsANodeThatSelectTreeNodeSelects()
        {
            CustomTreeNode found;
            // SearchNode is given text, ID and tag, and finds Child two levels down under the
            // still collapsed Beta.
            Assert.True(tree.SearchNode("Child", "4", "tagD", out found));
            Assert.Same(child, found);
            bool alreadySelected = true;
            // The ref flag tells whether the node was already selected. The first call returns
            // false for it and selects and highlights the node; the repeat call returns true.
            Assert.True(tree.SelectTreeNode(found, ref alreadySelected));
            Assert.False(alreadySelected);
            Assert.Same(child, tree.SelectedNode);
            Assert.Equal(SystemColors.Highlight, child.BackColor);
            Assert.True(tree.SelectTreeNode(found, ref alreadySelected));
            Assert.True(alreadySelected);
        }

        [Fact]
        public void SearchNodeReturnsFalseWhenNothingMatches()
        {
            CustomTreeNode found;
            Assert.False(tree.SearchNode("Delta", "5", "tagE", out found));
            Assert.Null(found);
            // A tree with no nodes finds nothing, even when given Root's values.
            Assert.False(new CustomTreeView.CustomTreeView().SearchNode("Root", "0", "root", out found));
        }

        [Fact]
        public void FocusLossGreysTheSelectionAndFocusGainRepaintsIt()
        {
            tree.Click(beta);
            // Losing focus greys the selected node to Silver, and gaining focus restores
            // Highlight.
            tree.LoseFocus();
            Assert.Equal(Color.Silver, beta.BackColor);
            tree.GainFocus();
            Assert.Equal(SystemColors.Highlight, beta.BackColor);
        }

        [Fact]
        public void MenuItemEnabledCarriesOverToItsToolbarButton()
        {
            // Setting Enabled on the menu item sets Enabled on its LinkedToolbarButton too, in
            // both directions.
            ToolBarButton button = new ToolBarButton();
            CMenuItem item = new CMenuItem { LinkedToolbarButton = button };
            item.Enabled = false;
            Assert.False(button.Enabled);
            item.Enabled = true;
            Assert.True(button.Enabled);
        }
    }
}
