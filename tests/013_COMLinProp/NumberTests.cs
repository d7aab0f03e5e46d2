using System;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.LinProp;
using Xunit;

namespace Sellania.Tests.COMLinProp
{
    /// <summary>
    /// RealUncNumber and ComplexUncNumber as a COM client uses them: Init from COM numbers,
    /// arithmetic through the named methods, results read back as RealNumber/ComplexNumber.
    /// </summary>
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

        internal static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], 12);
            }
        }

        [Fact]
        public void RealArithmeticPropagatesToFirstOrder()
        {
            RealUncNumber x = Input(2, 0.1), y = Input(3, 0.2);
            RealUncNumber p = x.Multiply(y);
            Assert.Equal(6, p.GetValue().DblValue(), 12);
            // First order: y0^2 ux^2 + x0^2 uy^2, no ux^2 uy^2 term.
            Assert.Equal(Math.Sqrt(0.09 + 0.16), p.GetStdUnc().DblValue(), 12);
            // The inputs are tracked: x y - x y carries no uncertainty.
            Assert.Equal(0, p.Subtract(x.Multiply(y)).GetStdUnc().DblValue());
            Assert.Equal(Math.Abs(Math.Cos(2)) * 0.1, x.Sin().GetStdUnc().DblValue(), 12);
            // A linear combination given by its sensitivities: 3 x + y around the value 1.
            var z = new RealUncNumber();
            z.Init(1, new[] { x, y }, new double[] { 3, 1 });
            Assert.Equal(1, z.DblValue());
            Assert.Equal(Math.Sqrt(0.09 + 0.04), z.GetStdUnc().DblValue(), 12);
            Assert.Equal(0, z.Subtract(x.Multiply(Input(3, 0)).Add(y)).GetStdUnc().DblValue(), 12);
        }

        [Fact]
        public void ComplexArithmeticKeepsRealAndImaginaryInputs()
        {
            RealUncNumber x = Input(2, 0.1), y = Input(3, 0.2);
            var c = new ComplexUncNumber();
            c.InitReIm(x, y);
            ComplexNumber u = c.GetStdUnc();
            Assert.Equal(0.1, u.Real().DblValue(), 12);
            Assert.Equal(0.2, u.Imag().DblValue(), 12);
            // c conj(c) = x^2 + y^2, real: the imaginary parts x y - y x cancel input by input.
            ComplexUncNumber m = c.Multiply(c.Conj());
            Assert.Equal(13, m.DblRealValue(), 12);
            Assert.Equal(0, m.DblImagValue(), 12);
            Assert.Equal(Math.Sqrt(0.4 * 0.4 + 1.2 * 1.2), m.GetStdUnc().Real().DblValue(), 12);
            Assert.Equal(0, m.GetStdUnc().Imag().DblValue(), 12);
            // |c| = sqrt(x^2 + y^2): sensitivities x/|c| and y/|c|.
            RealUncNumber abs = c.Abs();
            Assert.Equal(Math.Sqrt(13), abs.DblValue(), 12);
            Assert.Equal(Math.Sqrt(0.04 + 0.36) / Math.Sqrt(13), abs.GetStdUnc().DblValue(), 12);
            Near(new[] { 2 / Math.Sqrt(13), 3 / Math.Sqrt(13) }, abs.GetJacobi2(c).DblValue());
        }
    }
}
