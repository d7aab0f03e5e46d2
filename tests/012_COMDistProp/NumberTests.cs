using System;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp;
using Xunit;

namespace Sellania.Tests.COMDistProp
{
    /// <summary>
    /// RealUncNumber as a COM client uses it: Init from a RealNumber, arithmetic through the named
    /// methods, results read back as RealNumber.
    /// </summary>
    [Collection("DistProp")]
    public class NumberTests
    {
        internal static RealNumber Real(double value)
        {
            var r = new RealNumber();
            r.InitDbl(value);
            return r;
        }

        internal static RealUncNumber Input(double value, double stdunc)
        {
            var x = new RealUncNumber();
            x.Init(Real(value), stdunc, 0);
            return x;
        }

        [Fact]
        public void ArithmeticPropagatesStdUnc()
        {
            RealUncNumber x = Input(2, 0.1), y = Input(3, 0.2);
            RealUncNumber p = x.Multiply(y);
            Assert.Equal(6, p.GetValue().DblValue(), 12);
            // Var(xy) of independent normals: y0^2 ux^2 + x0^2 uy^2 + ux^2 uy^2 (the second-order
            // term a first-order method drops).
            Assert.Equal(Math.Sqrt(0.09 + 0.16 + 0.0004), p.GetStdUnc().DblValue(), 12);
            // The inputs are tracked: x y - x y is the constant 0.
            RealUncNumber d = p.Subtract(x.Multiply(y));
            Assert.True(d.IsConst);
            Assert.Equal(0, d.GetStdUnc().DblValue());
            Assert.Equal(Math.Sqrt(0.1 * 0.1 + 0.2 * 0.2), x.Add(y).Negative().GetStdUnc().DblValue(), 12);
        }

        [Fact]
        public void UncertaintyBudgetAgainstInputsHeldInAnotherWrapper()
        {
            RealUncNumber x = Input(2, 0.1), y = Input(3, 0.2);
            var three = new RealUncNumber();
            three.InitDbl(3);
            RealUncNumber f = x.Multiply(three).Add(y);
            var inputs = new RealUncArray();
            inputs.Init1dData(new[] { x, y });
            // Any IDistProp serves as the other side: here an array holding the inputs.
            Assert.Equal(new double[] { 3, 1 }, f.GetJacobi2(inputs).DblValue());
            double[] budget = f.GetUncComponent(inputs).DblValue();
            Assert.Equal(0.3, budget[0], 12);
            Assert.Equal(0.2, budget[1], 12);
        }
    }
}
