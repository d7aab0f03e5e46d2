using System;

namespace Sellania.UncLib.LinProp.Gui.AdvDataGridView
{
    /// <summary>
    /// Event data of a tree grid node: the node that changed.
    /// </summary>
    internal class TreeGridNodeEventBase : EventArgs
    {
        public TreeGridNodeEventBase(TreeGridNode node)
        {
            this.Node = node;
        }

        public TreeGridNode Node { get; private set; }
    }
}
