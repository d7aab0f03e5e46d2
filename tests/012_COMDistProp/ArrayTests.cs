using System;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp;
using Xunit;

namespace Sellania.Tests.COMDistProp
{
    /// <summary>
    /// RealUncArray and ComplexUncArray built from values and a covariance, element-wise maths, and
    /// the uncertainties read back.
    /// </summary>
    [Collection("DistProp")]
    public class ArrayTests
    {
        internal static RealArray Matrix(int rows, params double[] columnMajor)
        {
            var m = new RealArray();
            m.InitDbl(columnMajor);
            m.Reshape(new[] { rows, columnMajor.Length / rows });
            return m;
        }

        private static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], 12);
            }
        }

        [Fact]
        public void RealUncArrayCarriesCorrelatedInputs()
        {
            var a = new RealUncArray();
            // The standard uncertainties are the square roots of the diagonal, 0.2 and 0.3. The
            // correlation is 0.03 / (0.2 * 0.3) = 0.5.
            a.Init(Matrix(1, 1, 2), Matrix(2, 0.04, 0.03, 0.03, 0.09), 0);
            Near(new double[] { 0.2, 0.3 }, a.GetStdUnc().DblValue());
            Near(new double[] { 1, 0.5, 0.5, 1 }, a.GetCorrelation().DblValue());
            Near(new double[] { 2, 4 }, a.Add(a).DblValue());
            // a + a is fully correlated with itself, so its uncertainty doubles rather than
            // growing by sqrt 2.
            Near(new double[] { 0.4, 0.6 }, a.Add(a).GetStdUnc().DblValue());
            // u(a0 + a1)^2 = 0.04 + 0.09 + 2 * 0.03
            RealUncNumber s = a.GetItem1d(0).Add(a.GetItem1d(1));
            Assert.Equal(Math.Sqrt(0.19), s.GetStdUnc().DblValue(), 12);
            // The copy keeps the same inputs, so the difference carries no uncertainty.
            Near(new double[] { 0, 0 }, a.Subtract(a.Copy()).GetStdUnc().DblValue());
        }

        [Fact]
        public void DegreesOfFreedomOfACovarianceAreThoseOfASingleNumber()
        {
            var a = new RealUncArray();
            // The third argument comes back from GetIDof. The 2.228 factor below is the 95 % t
            // factor for 10 degrees of freedom, so 0.1 acts as 1 / dof.
            a.Init(Matrix(1, 1), Matrix(1, 0.04), 0.1);
            var x = new RealUncNumber();
            // For a single number the second argument is the standard uncertainty, not the
            // variance.
            x.Init(NumberTests.Real(1), 0.2, 0.1);
            RealUncNumber e = a.GetItem1d(0);
            Assert.Equal(0.2, e.GetStdUnc().DblValue(), 12);
            Assert.Equal(0.1, e.GetIDof().DblValue(), 12);
            // the Student-t interval, 1 +- 2.228 * 0.2
            Near(x.GetCoverageInterval(0.95).DblValue(), e.GetCoverageInterval(0.95).DblValue());
            var b = new RealUncArray();
            b.Init(Matrix(1, 1, 2), Matrix(2, 0.04, 0.03, 0.03, 0.09), 0.1);
            // The degrees-of-freedom argument leaves the covariance as given.
            Near(new double[] { 0.04, 0.03, 0.03, 0.09 }, b.GetCovariance().DblValue());
        }

        [Fact]
        public void ComplexUncArrayPartsKeepTheirUncertainty()
        {
            var value = new ComplexArray();
            value.InitDblReIm(new double[] { 1, 3 }, new double[] { 2, -1 });
            var c = new ComplexUncArray();
            // Covariance over (re 0, im 0, re 1, im 1).
            c.Init(value, Matrix(4, 0.01, 0, 0, 0, 0, 0.04, 0, 0, 0, 0, 0.09, 0, 0, 0, 0, 0.16), 0);
            Near(new double[] { 0.1, 0.3 }, c.Real().GetStdUnc().DblValue());
            Near(new double[] { 0.2, 0.4 }, c.Imag().GetStdUnc().DblValue());
            // c + conj(c) is real, 2 Re c; j c swaps the parts.
            ComplexUncArray sum = c.Add(c.Conj());
            Near(new double[] { 2, 6 }, sum.DblRealValue());
            // Both imaginary parts come from the same inputs with opposite signs, so they cancel
            // exactly.
            Near(new double[] { 0, 0 }, sum.Imag().GetStdUnc().DblValue());
            var j = new ComplexUncNumber();
            j.InitDblReIm(0, 1);
            ComplexUncArray jc = c.LMultiply(j);
            // j(1+2i) = -2+i and j(3-i) = 1+3i. The new real parts carry the old imaginary
            // uncertainties.
            Near(new double[] { -2, 1 }, jc.DblRealValue());
            Near(new double[] { 0.2, 0.4 }, jc.Real().GetStdUnc().DblValue());
        }
    }
}
