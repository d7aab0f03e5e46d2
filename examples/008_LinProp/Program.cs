using System;
using System.Globalization;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;

namespace LinPropExample
{
    /// <summary>
    /// Resistance R = U / I * (1 + alpha * (t - 20)) and power P = U * I from measured inputs:
    /// prints both results, their correlation and the uncertainty budget of R.
    /// </summary>
    internal static class Program
    {
        private static UncNumber Input(double value, double stdunc, string description)
        {
            var x = new UncNumber();
            // Each call draws a new input id, so no two inputs share one.
            x.InitFromDistribution(new NormalDistribution(value, stdunc), InputId.NewInputId(), description);
            return x;
        }

        private static void Main()
        {
            // Invariant culture makes the printed numbers use a decimal point whatever the system
            // locale.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var u = Input(10.0, 0.01, "Voltage\tReading");
            var i = Input(0.1, 0.0002, "Current\tReading");
            var t = Input(23.0, 0.5, "Temperature");
            var alpha = new UncNumber(0.0039);
            var r = u / i * (1.0 + alpha * (t - 20.0));
            var p = u * i;
            Console.WriteLine("R = " + r + " Ohm");
            Console.WriteLine("P = " + p + " W");
            var cov = ((UncList)new[] { r, p }).GetCovariance();
            // Pearson correlation from the 2x2 covariance matrix: cov01 / sqrt(cov00 * cov11).
            Console.WriteLine("corr(R, P) = " + (cov[0][1].Value / Math.Sqrt(cov[0][0].Value * cov[1][1].Value)).ToString("F4"));
            Console.WriteLine("Budget of R:");
            Print(r.GetTreeUncBudget(), "  ");
        }

        private static void Print(TreeUncBudgetItem[] items, string indent)
        {
            foreach (var item in items)
            {
                Console.WriteLine(indent + item.ShortDescription + ": " + item.UncComponent.ToString("G4") + " (" + item.UncPercentage.ToString("F1") + "%)");
                // Recursion ends at items whose SubItems is null; each level is indented two more
                // spaces.
                if (item.SubItems != null) Print(item.SubItems, indent + "  ");
            }
        }
    }
}
