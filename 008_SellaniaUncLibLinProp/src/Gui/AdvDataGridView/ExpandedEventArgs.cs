/*
 * Wraps a tree-grid node as event data, handing it to TreeGridNodeEventBase.
 */
namespace Sellania.UncLib.LinProp.Gui.AdvDataGridView
{
    internal class ExpandedEventArgs : TreeGridNodeEventBase
    {
        public ExpandedEventArgs(TreeGridNode node) : base(node)
        {
        }
    }
}
