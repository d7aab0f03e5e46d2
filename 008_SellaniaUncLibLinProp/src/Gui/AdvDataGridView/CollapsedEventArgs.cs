/*
 * Wraps a tree-grid node as event data by passing it to TreeGridNodeEventBase.
 */
namespace Sellania.UncLib.LinProp.Gui.AdvDataGridView
{
    internal class CollapsedEventArgs : TreeGridNodeEventBase
    {
        public CollapsedEventArgs(TreeGridNode node) : base(node)
        {
        }
    }
}
