using System;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.LinProp;
using Xunit;

namespace Sellania.Tests.COMLinProp
{
    /// <summary>
    /// RealUncArray and ComplexUncArray built from values and a covariance, element-wise maths, and
    /// the uncertainties read back.
    /// </summary>
    public class ArrayTests
    {
        internal static RealArray Matrix(int rows, params double[] columnMajor)
        {
            var m = new RealArray();
            m.InitDbl(columnMajor);
            m.Reshape(new[] { rows, columnMajor.Length / rows });
            return m;
        }

        [Fact]
        public void RealUncArrayCarriesCorrelatedInputs()
        {
            var a = new RealUncArray();
            a.Init(Matrix(1, 1, 2), Matrix(2, 0.04, 0.03, 0.03, 0.09), 0);
            NumberTests.Near(new[] { 0.2, 0.3 }, a.GetStdUnc().DblValue());
            NumberTests.Near(new[] { 0.04, 0.03, 0.03, 0.09 }, a.GetCovariance().DblValue());
            NumberTests.Near(new[] { 1, 0.5, 0.5, 1 }, a.GetCorrelation().DblValue());
            // u(a0 + a1)^2 = 0.04 + 0.09 + 2 * 0.03
            RealUncNumber s = a.GetItem1d(0).Add(a.GetItem1d(1));
            Assert.Equal(Math.Sqrt(0.19), s.GetStdUnc().DblValue(), 12);
            // exp(a): sensitivities exp(a_k) on the diagonal.
            RealUncArray e = a.Exp();
            NumberTests.Near(new[] { Math.E, 0, 0, Math.E * Math.E }, e.GetJacobi2(a).DblValue());
            NumberTests.Near(new[] { 0.2 * Math.E, 0.3 * Math.E * Math.E }, e.GetStdUnc().DblValue());
            NumberTests.Near(new[] { 0.0, 0 }, a.Subtract(a.Copy()).GetStdUnc().DblValue());
        }

        [Fact]
        public void ComplexUncArrayPartsKeepTheirUncertainty()
        {
            var value = new ComplexArray();
            value.InitDblReIm(new double[] { 1, 3 }, new double[] { 2, -1 });
            var c = new ComplexUncArray();
            // Covariance over (re 0, im 0, re 1, im 1).
            c.Init(value, Matrix(4, 0.01, 0, 0, 0, 0, 0.04, 0, 0, 0, 0, 0.09, 0, 0, 0, 0, 0.16), 0);
            NumberTests.Near(new[] { 0.1, 0.3 }, c.Real().GetStdUnc().DblValue());
            NumberTests.Near(new[] { 0.2, 0.4 }, c.Imag().GetStdUnc().DblValue());
            // c + conj(c) = 2 Re c, with no imaginary uncertainty left.
            ComplexUncArray sum = c.Add(c.Conj());
            NumberTests.Near(new double[] { 2, 6 }, sum.DblRealValue());
            NumberTests.Near(new double[] { 0, 0 }, sum.Imag().GetStdUnc().DblValue());
            // j c swaps the parts (and the sign of the new real part).
            var j = new ComplexUncNumber();
            j.InitDblReIm(0, 1);
            ComplexUncArray jc = c.LMultiply(j);
            NumberTests.Near(new double[] { -2, 1 }, jc.DblRealValue());
            NumberTests.Near(new[] { 0.2, 0.4 }, jc.Real().GetStdUnc().DblValue());
            // The elements read back are linked to the same inputs as the array (2 x 4, column-major).
            ComplexUncNumber c1 = c.GetItem1d(1);
            NumberTests.Near(new[] { 0.0, 0, 0, 0, 1, 0, 0, 1 }, c1.GetJacobi2(c).DblValue());
        }
    }
}
