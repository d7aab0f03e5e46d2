using System;
using Sellania.UncLibCOM.LinProp;
using Xunit;

namespace Sellania.Tests.COMLinProp
{
    /// <summary>
    /// Global, the instance through which a COM client reaches the process-wide settings (in
    /// LinProp's collection, which runs alone).
    /// </summary>
    [Collection("LinProp.Global")]
    public class GlobalTests
    {
        [Fact]
        public void ChainRuleCounterAndZeroSensitivities()
        {
            var g = new Global();
            bool remove = g.RemoveZeroElementsFromJacobi;
            try
            {
                RealUncNumber x = NumberTests.Input(2, 0.1);
                int count = g.ChainRuleCounter;
                RealUncNumber d = x.Subtract(x);
                Assert.Equal(count + 1, g.ChainRuleCounter);
                g.RemoveZeroElementsFromJacobi = true;
                Assert.True(x.Subtract(x).IsConst);
                Assert.Empty(x.Subtract(x).GetJacobi().DblValue());
                // Kept, the zero sensitivity to x stays in the Jacobi matrix.
                g.RemoveZeroElementsFromJacobi = false;
                Assert.False(Sellania.UncLib.LinProp.Misc.Global.RemoveZeroElementsFromJacobi);
                Assert.Equal(new double[] { 0 }, x.Subtract(x).GetJacobi().DblValue());
                Assert.Equal(0, x.Subtract(x).GetStdUnc().DblValue());
            }
            finally
            {
                g.RemoveZeroElementsFromJacobi = remove;
            }
        }
    }
}
