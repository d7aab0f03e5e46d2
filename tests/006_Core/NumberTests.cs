/*
 * Checks the Number scalar and the Complex<Number> pair against plain double arithmetic and
 * System.Numerics.Complex, comparing to 12 or 14 decimal places wherever rounding enters. One test
 * covers Number operators and real functions, one compares each complex function with its
 * System.Numerics counterpart, and one shows that the Init methods change a default struct, or an
 * array element, in place. The last test also writes a complex value through a BinaryWriter and
 * reads it back from the same memory stream.
 */
using System.IO;
using Sellania.UncLib.Core;
using Xunit;
using NComplex = System.Numerics.Complex;

namespace Sellania.Tests.Core
{
    public class NumberTests
    {
        /// <summary>
        /// Real and imaginary parts are compared separately, each to 12 decimal places, so a result
        /// that is close in magnitude but wrong in one part still fails.
        /// </summary>
        private static void Near(NComplex expected, Complex<Number> actual)
        {
            Assert.Equal(expected.Real, actual.real.Value, 12);
            Assert.Equal(expected.Imaginary, actual.imag.Value, 12);
        }

        [Fact]
        public void NumberArithmeticAndFunctions()
        {
            Number a = 3;
            Number b = -2;
            Assert.Equal(-1.5, a.Divide(b).Value);
            Assert.Equal(-6, (a * b).Value);
            // (-2)^-3 is -0.125, and Negative flips it to 0.125.
            Assert.Equal(0.125, b.Pow(-3).Negative().Value);
            Assert.Equal(3, ((Number)8).Log(2).Value, 14);
            Assert.Equal(System.Math.Atan2(3, -2), a.Atan2(b).Value);
            // Sign gives -1 for b, 0 for the Zero taken from a, and 1 for a.
            Assert.Equal(new double[] { -1, 0, 1 }, new[] { b.Sign().Value, a.Zero.Sign().Value, a.Sign().Value });
            Assert.Equal(-2, b.Asinh().Sinh().Value, 12);
            Assert.Equal(3, a.Acosh().Cosh().Value, 12);
            Assert.Equal(-0.5, ((Number)(-0.5)).Atanh().Tanh().Value, 12);
            // A Number made from a plain double has zero standard uncertainty and counts as
            // constant.
            Assert.Equal(0, a.StdUnc);
            Assert.True(a.IsConst);
        }

        [Fact]
        public void ComplexFunctionsMatchSystemNumerics()
        {
            var z = new Complex<Number>(1.5, -2);
            var w = new Complex<Number>(-0.5, 0.75);
            NComplex zn = new NComplex(1.5, -2);
            NComplex wn = new NComplex(-0.5, 0.75);

            Near(zn / wn, z / w);
            Near(zn * wn - 1, z * w - 1);
            Near(NComplex.Sqrt(zn), z.Sqrt());
            // The square root of -4, taken as a complex number, is 2i rather than NaN.
            Near(new NComplex(0, 2), ((Complex<Number>)(-4.0)).Sqrt());
            Near(NComplex.Exp(zn), z.Exp());
            Near(NComplex.Log(zn), z.Log());
            Near(NComplex.Log10(zn), z.Log10());
            Near(NComplex.Pow(zn, wn), z.Pow(w));
            Near(NComplex.Pow(zn, -3), z.Pow(-3));
            Near(NComplex.Sin(zn), z.Sin());
            Near(NComplex.Cos(zn), z.Cos());
            Near(NComplex.Tan(zn), z.Tan());
            Near(NComplex.Asin(zn), z.Asin());
            Near(NComplex.Acos(zn), z.Acos());
            Near(NComplex.Atan(zn), z.Atan());
            Near(NComplex.Tanh(zn), z.Tanh());
            // The inverse hyperbolic functions are checked by composing them with their forward
            // function, which should give z back.
            Near(zn, z.Asinh().Sinh());
            Near(zn, z.Acosh().Cosh());
            Near(zn, z.Atanh().Tanh());
            Assert.Equal(NComplex.Abs(zn), z.Abs().Value, 12);
            Assert.Equal(zn.Phase, z.Angle().Value, 12);
            Near(NComplex.Conjugate(zn), z.Conj());
            Assert.True(z.Subtract(z).IsZero());
        }

        [Fact]
        public void InitOnDefaultStructChangesItInPlace()
        {
            Number n = default(Number);
            // InitDbl works on the local variable itself, so n holds 4 afterwards and its square
            // root is 2.
            n.InitDbl(4);
            Assert.Equal(2, n.Sqrt().Value);

            Complex<Number>[] values = new Complex<Number>[2];
            // Array elements are variables, so these Init calls change the stored structs rather
            // than copies of them.
            values[0].InitDblReIm(1, -1);
            values[1].InitRe(n);
            Assert.Equal(-1, values[0].imag.Value);
            Assert.Equal(4, values[1].real.Value);
            // J of a default complex value is the imaginary unit.
            Near(new NComplex(0, 1), default(Complex<Number>).J);

            using (MemoryStream stream = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                values[0].BinaryWriteDataTo(writer);
                stream.Position = 0;
                // values[1] is replaced before the read, so the checked value can only have come
                // from the stream.
                values[1] = new Complex<Number>();
                values[1].BinarySetDataFrom(new BinaryReader(stream));
            }
            Near(new NComplex(1, -1), values[1]);
        }
    }
}
