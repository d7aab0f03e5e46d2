/*
 * Builds a tree of list budget rows by adding a short description and child rows of the same type.
 */
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp
{
    public class TreeUncListBudgetItem : FlatUncListBudgetItem
    {
        public string ShortDescription { get; set; }

        /// <summary>
        /// SubItems u(xi)/u
        /// </summary>
        public TreeUncListBudgetItem[] SubItems { get; set; }
    }


}
