/*
 * Plain data record for one row of a flat uncertainty budget. It holds the input's identity,
 * distribution, value, standard uncertainty, sensitivity, resulting component, percentage share
 * and degrees of freedom. ToString shows description, component and percentage.
 */
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp
{
    public class FlatUncBudgetItem
    {
        public InputId ID { get; set; }
        public string Description { get; set; }
        public string Distribution { get; set; }
        public double InputValue { get; set; }
        public double InputStdUnc { get; set; }
        public double Sensitivity { get; set; }
        public double UncComponent { get; set; }
        public double UncPercentage { get; set; }
        public double Dof { get; set; }
        public override string ToString()
        {
            return this.Description + ": " + this.UncComponent.ToString() + ", " + this.UncPercentage.ToString() + "%";
        }
    }
}
