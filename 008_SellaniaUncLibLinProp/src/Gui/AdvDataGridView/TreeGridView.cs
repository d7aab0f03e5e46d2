using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sellania.UncLib.LinProp.Gui.AdvDataGridView
{
    /// <summary>
    /// A grid whose rows form a tree: the first column shows each node's text indented by its
    /// level, with + or - before a node that has sub-nodes; a click on that cell expands or
    /// collapses it. Copy and save come from Sellania.GuiControls.AdvDataGridView.
    /// </summary>
    internal class TreeGridView : Sellania.GuiControls.AdvDataGridView
    {
        public event EventHandler<ExpandedEventArgs> NodeExpanded;
        public event EventHandler<CollapsedEventArgs> NodeCollapsed;

        /// <summary>
        /// The root nodes; ShowNodes puts them into the grid.
        /// </summary>
        public List<TreeGridNode> Nodes { get; } = new List<TreeGridNode>();

        public TreeGridView()
        {
            // The rows are the nodes themselves, not the bound table.
            DataSource = null;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ReadOnly = true;
            RowHeadersVisible = false;
        }

        /// <summary>
        /// Creates a node under parent (a root node when parent is null) holding the given cell
        /// values after the tree column.
        /// </summary>
        public TreeGridNode AddNode(TreeGridNode parent, string text, params object[] values)
        {
            var node = new TreeGridNode { Text = text, Level = parent == null ? 0 : parent.Level + 1 };
            var cells = new object[values.Length + 1];
            Array.Copy(values, 0, cells, 1, values.Length);
            node.CreateCells(this, cells);
            (parent == null ? Nodes : parent.Nodes).Add(node);
            return node;
        }

        /// <summary>
        /// Shows the root nodes (new nodes are collapsed).
        /// </summary>
        public void ShowNodes()
        {
            Rows.Clear();
            foreach (var node in Nodes)
            {
                Rows.Add(node);
                UpdateText(node);
            }
        }

        public void Expand(TreeGridNode node)
        {
            if (node.IsExpanded || node.Nodes.Count == 0)
            {
                return;
            }
            node.IsExpanded = true;
            UpdateText(node);
            InsertSubNodes(node);
            NodeExpanded?.Invoke(this, new ExpandedEventArgs(node));
        }

        public void Collapse(TreeGridNode node)
        {
            if (!node.IsExpanded)
            {
                return;
            }
            node.IsExpanded = false;
            UpdateText(node);
            // The rows after the node with a deeper level are the ones shown below it.
            int i = node.Index + 1;
            while (i < Rows.Count && ((TreeGridNode)Rows[i]).Level > node.Level)
            {
                Rows.RemoveAt(i);
            }
            NodeCollapsed?.Invoke(this, new CollapsedEventArgs(node));
        }

        /// <summary>
        /// Inserts the sub-nodes of an expanded node (and theirs, where expanded) below it;
        /// returns the index after the last row inserted.
        /// </summary>
        private int InsertSubNodes(TreeGridNode node)
        {
            int i = node.Index + 1;
            foreach (var sub in node.Nodes)
            {
                Rows.Insert(i, sub);
                UpdateText(sub);
                i = sub.IsExpanded ? InsertSubNodes(sub) : i + 1;
            }
            return i;
        }

        private void UpdateText(TreeGridNode node)
        {
            string sign = node.Nodes.Count == 0 ? "   " : node.IsExpanded ? "-  " : "+  ";
            node.Cells[0].Value = new string(' ', 4 * node.Level) + sign + node.Text;
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            if (e.ColumnIndex == 0 && e.RowIndex >= 0)
            {
                var node = (TreeGridNode)Rows[e.RowIndex];
                if (node.IsExpanded)
                {
                    Collapse(node);
                }
                else
                {
                    Expand(node);
                }
            }
        }
    }
}
