using System;
using Sellania.UncLibCOM.LinProp;
using Xunit;

namespace Sellania.Tests.COMLinProp
{
    /// <summary>
    /// RealUncNumLib: a polynomial through uncertain points and interpolation between them.
    /// </summary>
    public class NumLibTests
    {
        [Fact]
        public void PolyFitAndInterpolationAgreeWithLagrangeWeights()
        {
            // y = (1, 4, 9) at x = (0, 1, 2) with u = 0.1 each; the parabola through them is
            // (x + 1)^2. At 1.5 the Lagrange weights are -0.125, 0.75 and 0.375.
            var x = new RealUncArray();
            x.Init(ArrayTests.Matrix(1, 0, 1, 2));
            var y = new RealUncArray();
            y.Init(ArrayTests.Matrix(1, 1, 4, 9), ArrayTests.Matrix(3, 0.01, 0, 0, 0, 0.01, 0, 0, 0, 0.01), 0);
            var nl = new RealUncNumLib();
            RealUncArray p = nl.PolyFit(x, y, 2);
            NumberTests.Near(new[] { 1.0, 2, 1 }, p.DblValue());
            var at = new RealUncNumber();
            at.InitDbl(1.5);
            RealUncNumber v = nl.PolyVal(p, at);
            Assert.Equal(6.25, v.DblValue(), 12);
            NumberTests.Near(new[] { -0.125, 0.75, 0.375 }, v.GetJacobi2(y).DblValue());
            RealUncNumber w = nl.Interpolation(new double[] { 0, 1, 2 }, y, 2, 1.5);
            Assert.Equal(6.25, w.DblValue(), 12);
            Assert.Equal(0.1 * Math.Sqrt(0.015625 + 0.5625 + 0.140625), w.GetStdUnc().DblValue(), 12);
            Assert.Equal(0, w.Subtract(v).GetStdUnc().DblValue(), 12);
            // Linear interpolation at 1.5 takes the mean of y1 and y2.
            RealUncArray l = nl.Interpolation(new double[] { 0, 1, 2 }, y, 1, new[] { 0.5, 1.5 });
            NumberTests.Near(new[] { 2.5, 6.5 }, l.DblValue());
            NumberTests.Near(new[] { 0.1 / Math.Sqrt(2), 0.1 / Math.Sqrt(2) }, l.GetStdUnc().DblValue());
        }
    }
}
