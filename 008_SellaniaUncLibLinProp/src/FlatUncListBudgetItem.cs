/*
 * Budget row for one input that holds arrays of uncertainty components and percentages, plus
 * UncNumber components. ToString joins the description with both arrays.
 */
using Sellania.UncLib.Core.Unc;
using System;

namespace Sellania.UncLib.LinProp
{
    public class FlatUncListBudgetItem
    {
        public InputId ID { get; set; }
        public string Description { get; set; }

        public Double[]UncComponent { get; set; }
        public Double[] UncPercentage { get; set; }

        public UncNumber[] UncComponent2 { get; set; }

        public override string ToString()
        {
            return this.Description + ": " + this.UncComponent?.ToString() + " " + this.UncPercentage?.ToString() + "%";
        }
    }
    
}
