/*
 * Checks the three Jacobian views of UncList on a linear map of two inputs, x = 1 ± 0.5 and y = 2
 * ± 0.2, plus a constant.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.DistProp;
using Xunit;

namespace Sellania.Tests.DistProp
{
    [Collection("DistProp")]
    public class UncListTests
    {
        /// <summary>
        /// Compares the shapes first, then each element to 10 decimal places.
        /// </summary>
        private static void Equal(double[][] expected, Number[][] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].Length, actual[i].Length);
                for (int j = 0; j < expected[i].Length; j++) Assert.Equal(expected[i][j], actual[i][j].Value, 10);
            }
        }

        [Fact]
        public void JacobiansOfALinearMap()
        {
            UncNumber x = new UncNumber(1, 0.5), y = new UncNumber(2, 0.2);
            UncList inputs = new UncNumber[] { x, y };
            // The outputs are 2x + 3y, x - y and the constant 7, whose row is all zeros.
            UncList outputs = new UncNumber[] { (2 * x).Add(3 * y), x.Subtract(y), 7 };
            // Against the standardized inputs the sensitivities carry the input uncertainties.
            Equal(new[] { new[] { 1.0, 0.6 }, new[] { 0.5, -0.2 }, new[] { 0.0, 0.0 } }, outputs.GetJacobi());
            // GetJacobi2 gives plain derivatives with respect to the given inputs: 2 and 3, then 1
            // and -1.
            Equal(new[] { new[] { 2.0, 3.0 }, new[] { 1.0, -1.0 }, new[] { 0.0, 0.0 } }, outputs.GetJacobi2(inputs));
            // GetUncComponent scales each derivative by its input's uncertainty: 2 · 0.5 = 1 and 3
            // · 0.2 = 0.6.
            Equal(new[] { new[] { 1.0, 0.6 }, new[] { 0.5, -0.2 }, new[] { 0.0, 0.0 } }, outputs.GetUncComponent(inputs));
        }
    }
}
