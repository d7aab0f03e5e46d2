using System;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Xunit;

namespace Sellania.Tests.Core
{
    public class NumLibTests
    {
        private static Complex<Number>[] ComplexOf(Func<double, double> re, Func<double, double> im, double[] x)
        {
            return x.Select(xi => new Complex<Number>(re(xi), im(xi))).ToArray();
        }

        private static void Near(Complex<Number>[] expected, Complex<Number>[] actual, int digits = 10)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i].real.Value, actual[i].real.Value, digits);
                Assert.Equal(expected[i].imag.Value, actual[i].imag.Value, digits);
            }
        }

        private static void Near(double[] expected, double[] actual, int digits)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], digits);
            }
        }

        private static readonly double[] X = { 0, 1, 2.5, 3, 4.5 };

        /// <summary>Between, on and outside the points.</summary>
        private static readonly double[] XX = { -0.5, 0.5, 1, 2, 2.75, 4, 5 };

        [Fact]
        public void InterpolationAtKnownPoints()
        {
            // Order 1 is exact on straight lines, order 2 on parabolas, real and imaginary parts
            // apart.
            Near(ComplexOf(x => 2 * x + 1, x => -x, XX), NumLib.Interpolation2(X, ComplexOf(x => 2 * x + 1, x => -x, X), 1, XX));
            Near(ComplexOf(x => x * x - x, x => 3 * x * x, XX), NumLib.Interpolation2(X, ComplexOf(x => x * x - x, x => 3 * x * x, X), 2, XX));
            Assert.NotEqual(1.5 * 1.5 - 1.5, NumLib.Interpolation2(X, ComplexOf(x => x * x - x, x => 0, X), 1, new[] { 1.5 })[0].real.Value, 6);

            // Magnitude 1 + x and phase 2x, which wraps past pi: both linear, so order 1 is exact.
            Func<double, Complex<Number>> polar = x => new Complex<Number>((1 + x) * System.Math.Cos(2 * x), (1 + x) * System.Math.Sin(2 * x));
            Near(XX.Select(polar).ToArray(), NumLib.InterpolationMagPhase2(X, X.Select(polar).ToArray(), 1, XX));

            // A clamped cubic spline is exact on a cubic; a natural one through (0,0), (1,1), (2,0)
            // has second derivative -3 in the middle.
            Func<double, double> cubic = x => x * x * x - 2 * x;
            Near(ComplexOf(cubic, x => 0, XX), NumLib.SplineInterpolation2(X, ComplexOf(cubic, x => 0, X), XX,
                SplineBoundary.Clamped, (Complex<Number>)(-2.0), SplineBoundary.Clamped, (Complex<Number>)(3 * 4.5 * 4.5 - 2)));
            var natural = NumLib.SplineInterpolation2(new double[] { 0, 1, 2 }, new Complex<Number>[] { 0, 1, 0 }, new[] { 0.5, 1 },
                default(SplineBoundary), default(Complex<Number>), default(SplineBoundary), default(Complex<Number>));
            Near(new Complex<Number>[] { 0.6875, 1 }, natural, 12);

            // The N-dimensional front end the COM wrappers call.
            var y = new RealNArray<Number>();
            y.Init1dData(X.Select(x => (Number)(x * x)).ToArray());
            Assert.Equal(2.75 * 2.75, RealNumLib<Number>.Interpolation(X, y, 2, 2.75).Value, 12);
        }

        [Fact]
        public void FftOfAKnownSignalAndBack()
        {
            // cos(2 pi 2 j / 8) has its energy in bins 2 and 6.
            var signal = Enumerable.Range(0, 8).Select(j => (Complex<Number>)System.Math.Cos(2 * System.Math.PI * 2 * j / 8)).ToArray();
            var spectrum = NumLib.Fft(signal, true);
            Near(Enumerable.Range(0, 8).Select(k => (Complex<Number>)(k == 2 || k == 6 ? 4.0 : 0.0)).ToArray(), spectrum, 12);
            Near(signal, NumLib.Ifft(spectrum, true), 12);

            // A length with an odd factor, through the N-dimensional front end.
            var z = new ComplexNArray<Number>();
            z.InitDblReIm(new double[] { 1, 2, 0, -1, 3, 0.5 }, new double[] { 0, 1, 2, 0, -1, 1 });
            var f = ComplexNumLib<Number>.Fft(z);
            Assert.Equal(5.5, f[0].real.Value, 12);
            Assert.Equal(3, f[0].imag.Value, 12);
            Near(z.data, ComplexNumLib<Number>.Ifft(f).data, 12);
            Assert.Contains("vector", Assert.Throws<Exception>(() => ComplexNumLib<Number>.Fft(z.Transpose().VertCat(z.Transpose()))).Message);

            Assert.Equal(new[] { 3, 4, 0, 1, 2 }, NumLib.FftShift(new[] { 0, 1, 2, 3, 4 }));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, NumLib.IfftShift(new[] { 3, 4, 0, 1, 2 }));
        }

        [Fact]
        public void IntegrateAConstantAndALine()
        {
            double[] x = { 0, 0.5, 2, 3 };
            Assert.Equal(new double[] { 0, 1.5, 6, 9 }, NumLib.Integrate(x, new Number[] { 3, 3, 3, 3 }, 1).Select(n => n.Value));
            Assert.Equal(x.Select(xi => xi * xi / 2), NumLib.Integrate(x, x.Select(xi => (Number)xi).ToArray(), 1).Select(n => n.Value));
            Assert.Equal(new double[] { 0, 0, 0.75, 2.75 }, NumLib.Integrate(x, x.Select(xi => (Number)xi).ToArray(), 0).Select(n => n.Value));
        }

        [Fact]
        public void UnwrapAndWrapPhaseAcrossSeveralTurns()
        {
            double[] phase = Enumerable.Range(0, 30).Select(k => 1 - 0.9 * k).ToArray();
            double[] wrapped = NumLib.WrapPhase(phase);
            Assert.All(wrapped, p => Assert.InRange(p, -System.Math.PI + 1e-12, System.Math.PI));
            Assert.All(phase.Zip(wrapped, (p, w) => (p - w) / (2 * System.Math.PI)), turns => Assert.Equal(System.Math.Round(turns), turns, 9));
            Near(phase, NumLib.UnwrapPhase(wrapped), 12);

            Number[] numbers = wrapped.Select(p => (Number)p).ToArray();
            Near(phase, NumLib.UnwrapPhase(numbers).Select(p => p.Value).ToArray(), 12);
            Assert.Equal(wrapped, NumLib.WrapPhase(phase.Select(p => (Number)p).ToArray()).Select(p => p.Value));
            Assert.Equal(System.Math.PI, NumLib.WrapPhase(-System.Math.PI), 15);
            Assert.Equal(System.Math.PI, NumLib.WrapPhase((Number)(5 * System.Math.PI)).Value, 12);
        }

        [Fact]
        public void PolynomialFitAndEvaluation()
        {
            var x = new RealNArray<Number>();
            x.Init1dData(new Number[] { -1, 0, 1, 2, 3 });
            var p = RealNumLib<Number>.PolyFit(x, x.Pow(2).LMultiply(2).Subtract(x.LMultiply(3)).LAdd(1), 2);
            Assert.Equal(new double[] { 2, -3, 1 }, p.DblValue().Select(c => System.Math.Round(c, 12)));
            Assert.Equal(2 * 16 - 3 * 4 + 1, NumLib<RealNArray<Number>, Number>.PolyVal(p, (Number)4).Value, 10);
            Assert.Equal(new double[] { 6, 1, 0, 3, 10 }, NumLib<RealNArray<Number>, Number>.PolyVal(p, x).DblValue().Select(v => System.Math.Round(v, 10)));

            // Complex coefficients (1 + i) z + 2i.
            var z = new ComplexNArray<Number>();
            z.InitDblReIm(new double[] { 0, 1, 2 }, new double[] { 1, 0, -1 });
            var w = z.LMultiply(new Complex<Number>(1, 1)).LAdd(new Complex<Number>(0, 2));
            var q = ComplexNumLib<Number>.PolyFit(z, w, 1);
            Near(new[] { new Complex<Number>(1, 1), new Complex<Number>(0, 2) }, q.data);
            Assert.Contains("sizes", Assert.Throws<Exception>(() => RealNumLib<Number>.PolyFit(x, p, 1)).Message);
        }

        [Fact]
        public void InterpolationInputsAreChecked()
        {
            var y = ComplexOf(x => x, x => 0, X);
            Assert.Contains("order", Assert.Throws<Exception>(() => NumLib.Interpolation2(X, y, 3, XX)).Message);
            Assert.Contains("increasing", Assert.Throws<Exception>(() => NumLib.Interpolation2(new double[] { 0, 2, 1, 3, 4 }, y, 1, XX)).Message);
            Assert.Contains("same length", Assert.Throws<Exception>(() => NumLib.InterpolationMagPhase2(X, y.Take(4).ToArray(), 1, XX)).Message);
            Assert.Contains("At least 3", Assert.Throws<Exception>(() => NumLib.Interpolation2(new double[] { 0, 1 }, y.Take(2).ToArray(), 2, XX)).Message);
        }
    }
}
