using System.Collections.Generic;
using System.Windows.Forms;

namespace Sellania.UncLib.LinProp.Gui.AdvDataGridView
{
    /// <summary>
    /// A row of a TreeGridView, with the nodes below it. Its rows are shown while it is expanded.
    /// </summary>
    internal class TreeGridNode : DataGridViewRow
    {
        /// <summary>
        /// Depth in the tree; 0 for a root node.
        /// </summary>
        public int Level { get; set; }

        public List<TreeGridNode> Nodes { get; } = new List<TreeGridNode>();

        public bool IsExpanded { get; set; }

        /// <summary>
        /// The text of the tree column, without the indent and the +/- sign.
        /// </summary>
        public string Text { get; set; }
    }
}
