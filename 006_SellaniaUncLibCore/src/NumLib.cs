using System;
using System.Linq;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Numerical functions on 1-dimensional arrays: FFT, interpolation, integration and phase
    /// wrapping. Abscissae are plain doubles; the values are numbers whose own arithmetic is used,
    /// so their uncertainties go through. Results are new arrays.
    /// </summary>
    public static class NumLib
    {
        #region Helpers

        private static T Scale<T>(T a, double k) where T : INumber<T>, new()
        {
            return a.Multiply(NumberTraits.Dbl<T>(k));
        }

        /// <summary>
        /// Throws unless x has as many points as the values, at least min of them, in strictly
        /// increasing order.
        /// </summary>
        private static void CheckAbscissae(double[] x, int n, int min)
        {
            if (x.Length != n) throw new Exception("x and y must have the same length");
            if (n < min) throw new Exception("At least " + min + " points are needed");
            for (int i = 1; i < n; i++)
            {
                if (!(x[i] > x[i - 1])) throw new Exception("x must be strictly increasing");
            }
        }

        /// <summary>
        /// The interval [x[i], x[i + 1]] that holds xx; outside x the first or last one, so that
        /// the end pieces extrapolate.
        /// </summary>
        private static int Segment(double[] x, double xx)
        {
            int i = System.Array.BinarySearch(x, xx);
            if (i < 0) i = ~i - 1;
            return System.Math.Max(0, System.Math.Min(i, x.Length - 2));
        }

        #endregion

        #region FFT

        /// <summary>
        /// Discrete Fourier transform X[k] = sum of a[j] exp(-2 pi i j k / n), any length n.
        /// withoutUnc transforms the plain values only (faster; the result carries no
        /// uncertainty), else the numbers' arithmetic carries it through.
        /// </summary>
        public static Complex<T>[] Fft<T>(Complex<T>[] a, bool withoutUnc) where T : IRealNumber<T>, new()
        {
            return Dft(withoutUnc ? Values(a) : a, -1);
        }

        /// <summary>
        /// Inverse of Fft: a[j] = sum of X[k] exp(2 pi i j k / n) / n.
        /// </summary>
        public static Complex<T>[] Ifft<T>(Complex<T>[] a, bool withoutUnc) where T : IRealNumber<T>, new()
        {
            Complex<T> scale = 1.0 / a.Length;
            return Dft(withoutUnc ? Values(a) : a, 1).Select(x => x.Multiply(scale)).ToArray();
        }

        private static Complex<T>[] Values<T>(Complex<T>[] a) where T : IRealNumber<T>, new()
        {
            Complex<T>[] result = new Complex<T>[a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                result[i].InitDblReIm(a[i].real.Value, a[i].imag.Value);
            }
            return result;
        }

        /// <summary>
        /// sum of a[j] exp(sign 2 pi i j k / n): radix 2 while the length is even, the plain sum
        /// for an odd length.
        /// </summary>
        private static Complex<T>[] Dft<T>(Complex<T>[] a, int sign) where T : IRealNumber<T>, new()
        {
            int n = a.Length;
            Complex<T>[] result = new Complex<T>[n];
            if (n % 2 == 0 && n > 0)
            {
                Complex<T>[] even = Dft(Enumerable.Range(0, n / 2).Select(j => a[2 * j]).ToArray(), sign);
                Complex<T>[] odd = Dft(Enumerable.Range(0, n / 2).Select(j => a[2 * j + 1]).ToArray(), sign);
                for (int k = 0; k < n / 2; k++)
                {
                    Complex<T> t = Twiddle<T>(sign * k, n).Multiply(odd[k]);
                    result[k] = even[k].Add(t);
                    result[k + n / 2] = even[k].Subtract(t);
                }
                return result;
            }
            for (int k = 0; k < n; k++)
            {
                Complex<T> s = 0.0;
                for (int j = 0; j < n; j++)
                {
                    s = s.Add(Twiddle<T>((int)(sign * ((long)j * k % n)), n).Multiply(a[j]));
                }
                result[k] = s;
            }
            return result;
        }

        /// <summary>
        /// exp(2 pi i k / n).
        /// </summary>
        private static Complex<T> Twiddle<T>(int k, int n) where T : IRealNumber<T>, new()
        {
            Complex<T> w = new Complex<T>();
            w.InitDblReIm(System.Math.Cos(2 * System.Math.PI * k / n), System.Math.Sin(2 * System.Math.PI * k / n));
            return w;
        }

        /// <summary>
        /// Moves the zero-frequency element to the centre (MATLAB fftshift): the last n / 2
        /// elements (rounded down) come first.
        /// </summary>
        public static T[] FftShift<T>(T[] a)
        {
            int n = a.Length;
            return Enumerable.Range(0, n).Select(i => a[(i + n - n / 2) % n]).ToArray();
        }

        /// <summary>
        /// Inverse of FftShift (MATLAB ifftshift): the first n / 2 elements (rounded down) go last.
        /// </summary>
        public static T[] IfftShift<T>(T[] a)
        {
            int n = a.Length;
            return Enumerable.Range(0, n).Select(i => a[(i + n / 2) % n]).ToArray();
        }

        #endregion

        #region Interpolation

        /// <summary>
        /// Piecewise polynomial interpolation of y over x at xx: order 1 is linear between the two
        /// neighbouring points, order 2 the parabola through them and the next point nearer to xx.
        /// Outside x the end pieces extrapolate.
        /// </summary>
        internal static T[] Interpolation<T>(double[] x, T[] y, int order, double[] xx) where T : INumber<T>, new()
        {
            if (order < 1 || order > 2) throw new Exception("Interpolation order must be 1 or 2");
            CheckAbscissae(x, y.Length, order + 1);
            T[] result = new T[xx.Length];
            for (int k = 0; k < xx.Length; k++)
            {
                int i = Segment(x, xx[k]);
                int first = i;
                if (order == 2 && (i + 2 >= x.Length || (i > 0 && xx[k] - x[i - 1] < x[i + 2] - xx[k])))
                {
                    first = i - 1;
                }
                // Lagrange form over the points first .. first + order.
                T s = NumberTraits.Dbl<T>(0);
                for (int j = first; j <= first + order; j++)
                {
                    double w = 1;
                    for (int l = first; l <= first + order; l++)
                    {
                        if (l != j) w *= (xx[k] - x[l]) / (x[j] - x[l]);
                    }
                    s = s.Add(Scale(y[j], w));
                }
                result[k] = s;
            }
            return result;
        }

        /// <summary>
        /// Interpolates real and imaginary parts together (see the order in Interpolation).
        /// </summary>
        public static Complex<T>[] Interpolation2<T>(double[] x, Complex<T>[] y, int n, double[] xx) where T : IRealNumber<T>, new()
        {
            return Interpolation(x, y, n, xx);
        }

        /// <summary>
        /// Interpolates magnitude and unwrapped phase, each with order n, and joins them again.
        /// </summary>
        public static Complex<T>[] InterpolationMagPhase2<T>(double[] x, Complex<T>[] y, int n, double[] xx) where T : IRealNumber<T>, new()
        {
            T[] mag = Interpolation(x, y.Select(z => z.Abs()).ToArray(), n, xx);
            T[] phase = Interpolation(x, UnwrapPhase(y.Select(z => z.Angle()).ToArray()), n, xx);
            return Enumerable.Range(0, xx.Length).Select(k => new Complex<T>(mag[k].Multiply(phase[k].Cos()), mag[k].Multiply(phase[k].Sin()))).ToArray();
        }

        /// <summary>
        /// Cubic spline through (x, y) evaluated at xx. Each end is Natural (second derivative
        /// zero) or Clamped to the first derivative given beside it; that value is read only for
        /// Clamped. Outside x the end pieces extrapolate.
        /// </summary>
        public static Complex<T>[] SplineInterpolation2<T>(double[] x, Complex<T>[] y, double[] xx,
            SplineBoundary startBoundary, Complex<T> startDerivativeValue,
            SplineBoundary endBoundary, Complex<T> endDerivativeValue) where T : IRealNumber<T>, new()
        {
            return Spline(x, y, xx, startBoundary, startDerivativeValue, endBoundary, endDerivativeValue);
        }

        private static T[] Spline<T>(double[] x, T[] y, double[] xx,
            SplineBoundary startBoundary, T startDerivative,
            SplineBoundary endBoundary, T endDerivative) where T : INumber<T>, new()
        {
            CheckAbscissae(x, y.Length, 2);
            int n = x.Length;
            double[] h = Enumerable.Range(0, n - 1).Select(i => x[i + 1] - x[i]).ToArray();
            T[] slope = Enumerable.Range(0, n - 1).Select(i => Scale(y[i + 1].Subtract(y[i]), 1 / h[i])).ToArray();

            // Tridiagonal system (sub-diagonal a, diagonal b, super-diagonal c, right side d) for
            // the second derivatives m at the points.
            double[] a = new double[n], b = new double[n], c = new double[n];
            T[] d = new T[n];
            for (int i = 1; i < n - 1; i++)
            {
                a[i] = h[i - 1];
                b[i] = 2 * (h[i - 1] + h[i]);
                c[i] = h[i];
                d[i] = Scale(slope[i].Subtract(slope[i - 1]), 6);
            }
            bool clampStart = startBoundary == SplineBoundary.Clamped;
            bool clampEnd = endBoundary == SplineBoundary.Clamped;
            b[0] = clampStart ? 2 * h[0] : 1;
            c[0] = clampStart ? h[0] : 0;
            d[0] = clampStart ? Scale(slope[0].Subtract(startDerivative), 6) : NumberTraits.Dbl<T>(0);
            a[n - 1] = clampEnd ? h[n - 2] : 0;
            b[n - 1] = clampEnd ? 2 * h[n - 2] : 1;
            d[n - 1] = clampEnd ? Scale(endDerivative.Subtract(slope[n - 2]), 6) : NumberTraits.Dbl<T>(0);

            for (int i = 1; i < n; i++)
            {
                double w = a[i] / b[i - 1];
                b[i] -= w * c[i - 1];
                d[i] = d[i].Subtract(Scale(d[i - 1], w));
            }
            T[] m = new T[n];
            m[n - 1] = Scale(d[n - 1], 1 / b[n - 1]);
            for (int i = n - 2; i >= 0; i--)
            {
                m[i] = Scale(d[i].Subtract(Scale(m[i + 1], c[i])), 1 / b[i]);
            }

            T[] result = new T[xx.Length];
            for (int k = 0; k < xx.Length; k++)
            {
                int i = Segment(x, xx[k]);
                double wa = (x[i + 1] - xx[k]) / h[i], wb = 1 - wa;
                result[k] = Scale(y[i], wa).Add(Scale(y[i + 1], wb))
                    .Add(Scale(m[i], (wa * wa * wa - wa) * h[i] * h[i] / 6))
                    .Add(Scale(m[i + 1], (wb * wb * wb - wb) * h[i] * h[i] / 6));
            }
            return result;
        }

        #endregion

        #region Integration and grids

        /// <summary>
        /// Running integral of y over x, starting at 0: n = 1 joins the points by straight lines
        /// (trapezoidal rule), n = 0 holds each value up to the next point.
        /// </summary>
        public static T[] Integrate<T>(double[] x, T[] y, int n) where T : IRealNumber<T>, new()
        {
            if (n < 0 || n > 1) throw new Exception("Integration order must be 0 or 1");
            CheckAbscissae(x, y.Length, 1);
            T[] result = new T[y.Length];
            result[0] = NumberTraits.Dbl<T>(0);
            for (int i = 1; i < y.Length; i++)
            {
                T height = n == 0 ? y[i - 1] : Scale(y[i - 1].Add(y[i]), 0.5);
                result[i] = result[i - 1].Add(Scale(height, x[i] - x[i - 1]));
            }
            return result;
        }

        /// <summary>
        /// n equally spaced points from a to b, both included (MATLAB linspace); n = 1 gives b.
        /// </summary>
        public static double[] Linspace(double a, double b, int n)
        {
            double[] result = new double[System.Math.Max(n, 0)];
            for (int i = 0; i < n - 1; i++)
            {
                result[i] = a + i * (b - a) / (n - 1);
            }
            if (n > 0) result[n - 1] = b;
            return result;
        }

        #endregion

        #region Phase

        /// <summary>
        /// Whole turns to add to each phase so that no step between neighbours exceeds pi.
        /// </summary>
        private static int[] UnwrapTurns(double[] p)
        {
            int[] turns = new int[p.Length];
            for (int i = 1; i < p.Length; i++)
            {
                double step = p[i] - p[i - 1];
                turns[i] = turns[i - 1] - (System.Math.Abs(step) > System.Math.PI ? WrapTurns(step) : 0);
            }
            return turns;
        }

        /// <summary>
        /// k such that p - 2 pi k lies in (-pi, pi].
        /// </summary>
        private static int WrapTurns(double p)
        {
            return (int)System.Math.Ceiling((p - System.Math.PI) / (2 * System.Math.PI));
        }

        public static T[] UnwrapPhase<T>(T[] p) where T : IRealNumber<T>, new()
        {
            int[] turns = UnwrapTurns(p.Select(x => x.Value).ToArray());
            return p.Select((x, i) => x.Add(NumberTraits.Dbl<T>(2 * System.Math.PI * turns[i]))).ToArray();
        }

        public static double[] UnwrapPhase(double[] p)
        {
            int[] turns = UnwrapTurns(p);
            return p.Select((x, i) => x + 2 * System.Math.PI * turns[i]).ToArray();
        }

        public static T WrapPhase<T>(T p) where T : IRealNumber<T>, new()
        {
            return p.Subtract(NumberTraits.Dbl<T>(2 * System.Math.PI * WrapTurns(p.Value)));
        }

        public static T[] WrapPhase<T>(T[] p) where T : IRealNumber<T>, new()
        {
            return p.Select(x => WrapPhase(x)).ToArray();
        }

        public static double WrapPhase(double p)
        {
            return p - 2 * System.Math.PI * WrapTurns(p);
        }

        public static double[] WrapPhase(double[] p)
        {
            return p.Select(x => WrapPhase(x)).ToArray();
        }

        #endregion
    }
}
