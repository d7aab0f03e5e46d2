/*
 * Makes budget rows nestable by adding a short description and child rows.
 */
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp
{
    public class TreeUncBudgetItem : FlatUncBudgetItem
    {
        public string ShortDescription { get; set; }
        
        public TreeUncBudgetItem[] SubItems { get; set; }
    }


}
