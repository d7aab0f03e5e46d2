using System;
using System.Linq;
using Sellania.UncLibCOM.Core;
using Xunit;

namespace Sellania.Tests.COMCore
{
    /// <summary>RealNumLib and ComplexNumLib: fits, polynomial values, interpolation and FFT.</summary>
    public class NumLibTests
    {
        private static RealArray Vector(params double[] values)
        {
            var v = new RealArray();
            v.InitDbl(values);
            return v;
        }

        private static void Near(double[] expected, double[] actual, int digits = 10)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], digits);
            }
        }

        /// <summary>
        /// The spacing is uneven on purpose, so fits and interpolation do not rely on a uniform
        /// grid.
        /// </summary>
        private static readonly double[] X = { 0, 1, 2.5, 3, 4.5 };

        [Fact]
        public void RealFitValuesAndInterpolation()
        {
            // y = 2 x^2 - x + 3, fitted exactly by degree 2.
            var lib = new RealNumLib();
            RealArray x = Vector(X);
            RealArray y = Vector(X.Select(t => 2 * t * t - t + 3).ToArray());
            RealArray p = lib.PolyFit(x, y, 2);
            // Coefficients come highest power first.
            Near(new double[] { 2, -1, 3 }, p.DblValue());
            Near(y.DblValue(), lib.PolyVal(p, x).DblValue());
            // A single number gives a single value: 2 - 1 + 3 = 4 at x = 1.
            Assert.Equal(4, lib.PolyVal(p, x.GetItem1d(1)).DblValue(), 10);

            RealArray line = Vector(X.Select(t => 1 - 3 * t).ToArray());
            // The data lie on a line, so interpolating at 1.75 (between 1 and 2.5) must give 1 -
            // 5.25 = -4.25.
            Assert.Equal(1 - 3 * 1.75, lib.Interpolate(X, line, 1, 1.75).DblValue(), 10);
            Near(new double[] { 1 - 3 * 0.5, 1 - 3 * 4 }, lib.Interpolate(X, line, 1, new[] { 0.5, 4 }).DblValue());
        }

        [Fact]
        public void ComplexFitValuesInterpolationAndFft()
        {
            var lib = new ComplexNumLib();
            var x = new ComplexArray();
            x.InitDbl(X);
            // y = (1 + i) x - 2i
            var y = new ComplexArray();
            y.InitDblReIm(X, X.Select(t => t - 2).ToArray());
            ComplexArray p = lib.PolyFit(x, y, 1);
            // p = [1+i, -2i]: real parts 1 and 0, imaginary parts 1 and -2.
            Near(new double[] { 1, 0 }, p.DblRealValue());
            Near(new double[] { 1, -2 }, p.DblImagValue());
            Near(y.DblImagValue(), lib.PolyVal(p, x).DblImagValue());
            ComplexNumber at2 = lib.PolyVal(p, x.GetItem1d(2));
            // Im y = x - 2, and x item 2 is 2.5, which gives 0.5.
            Assert.Equal(0.5, at2.DblImagValue(), 10);
            // Re y = x, so the value at 2 has real part 2.
            Assert.Equal(2, lib.Interpolate(X, y, 1, 2).DblRealValue(), 10);
            // Im y = x - 2 at 0.5 and 3.5 gives -1.5 and 1.5.
            Near(new double[] { -1.5, 1.5 }, lib.Interpolate(X, y, 1, new[] { 0.5, 3.5 }).DblImagValue());

            // fft([1 2 3 4]) = [10, -2+2i, -2, -2-2i]; ifft brings it back.
            var a = new ComplexArray();
            a.InitDbl(new double[] { 1, 2, 3, 4 });
            ComplexArray f = lib.Fft(a);
            Near(new double[] { 10, -2, -2, -2 }, f.DblRealValue());
            Near(new double[] { 0, 2, 0, -2 }, f.DblImagValue());
            Near(a.DblRealValue(), lib.Ifft(f).DblRealValue());
        }
    }
}
