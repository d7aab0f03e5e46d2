using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A tree view with a multiple selection: a click selects one node, Ctrl+click adds or
    /// removes a node, Shift+click selects the visible nodes from the last clicked one. The
    /// selection is kept in SelectedNodes before AfterSelect is raised. With DrawMode
    /// OwnerDrawText the selected nodes are drawn highlighted.
    /// </summary>
    public class MultiSelectTreeView : TreeView
    {
        private List<TreeNode> selectedNodes = new List<TreeNode>();
        private bool sortSelectedNodes = true;
        private TreeNode anchorNode;

        /// <summary>
        /// The selected nodes, in tree order while SortSelectedNodes is set and in the order they
        /// were selected otherwise. Nodes removed from the tree drop out.
        /// </summary>
        public List<TreeNode> SelectedNodes
        {
            get
            {
                selectedNodes.RemoveAll(n => n.TreeView != this);
                return selectedNodes;
            }
            set
            {
                selectedNodes = value;
                anchorNode = null;
                Invalidate();
            }
        }

        public bool SortSelectedNodes
        {
            get { return sortSelectedNodes; }
            set
            {
                sortSelectedNodes = value;
                if (value)
                {
                    SelectedNodes.Sort(CompareTreeOrder);
                }
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            Keys modifiers = Control.ModifierKeys;
            selectedNodes.RemoveAll(n => n.TreeView != this);
            if (node == null)
            {
                selectedNodes = new List<TreeNode>();
            }
            else if ((modifiers & Keys.Control) == Keys.Control)
            {
                // Ctrl toggles the node and leaves the rest of the selection as it is.
                if (!selectedNodes.Remove(node))
                {
                    selectedNodes.Add(node);
                }
                anchorNode = node;
            }
            else if ((modifiers & Keys.Shift) == Keys.Shift && anchorNode != null && anchorNode.TreeView == this)
            {
                // Shift selects every visible node between the anchor and this node.
                List<TreeNode> range = new List<TreeNode>();
                bool down = CompareTreeOrder(anchorNode, node) <= 0;
                for (TreeNode n = anchorNode; n != null; n = down ? n.NextVisibleNode : n.PrevVisibleNode)
                {
                    range.Add(n);
                    if (n == node)
                    {
                        break;
                    }
                }
                selectedNodes = range;
            }
            else
            {
                selectedNodes = new List<TreeNode> { node };
                anchorNode = node;
            }
            if (sortSelectedNodes)
            {
                selectedNodes.Sort(CompareTreeOrder);
            }
            Invalidate();
            base.OnAfterSelect(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.Location);
            if (e.Button == MouseButtons.Left && node != null && node.Bounds.Contains(e.Location))
            {
                if (node != SelectedNode)
                {
                    // The node is selected as the button goes down, as on Windows. Mono's tree
                    // view selects when it goes up, which a drag started by a subclass on the
                    // way down would swallow.
                    SelectedNode = node;
                }
                else if (Control.ModifierKeys != Keys.None || selectedNodes.Count != 1 || selectedNodes[0] != node)
                {
                    // Clicking the tree's selected node raises no select events, so they are
                    // raised here to change the multiple selection.
                    TreeViewCancelEventArgs args = new TreeViewCancelEventArgs(node, false, TreeViewAction.ByMouse);
                    OnBeforeSelect(args);
                    if (!args.Cancel)
                    {
                        OnAfterSelect(new TreeViewEventArgs(node, TreeViewAction.ByMouse));
                    }
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            if (DrawMode != TreeViewDrawMode.OwnerDrawText || e.Bounds.IsEmpty)
            {
                return;
            }
            bool selected = selectedNodes.Contains(e.Node);
            Font font = e.Node.NodeFont ?? Font;
            Color back = selected ? SystemColors.Highlight : (e.Node.BackColor.IsEmpty ? BackColor : e.Node.BackColor);
            Color fore = selected ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor);
            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.NoPrefix);
        }

        /// <summary>
        /// Compares two nodes by their position in the tree, parents before their children.
        /// </summary>
        private static int CompareTreeOrder(TreeNode a, TreeNode b)
        {
            List<int> pa = TreePosition(a);
            List<int> pb = TreePosition(b);
            for (int i = 0; i < pa.Count && i < pb.Count; i++)
            {
                if (pa[i] != pb[i])
                {
                    return pa[i].CompareTo(pb[i]);
                }
            }
            return pa.Count.CompareTo(pb.Count);
        }

        private static List<int> TreePosition(TreeNode node)
        {
            List<int> position = new List<int>();
            for (TreeNode n = node; n != null; n = n.Parent)
            {
                position.Insert(0, n.Index);
            }
            return position;
        }
    }
}
