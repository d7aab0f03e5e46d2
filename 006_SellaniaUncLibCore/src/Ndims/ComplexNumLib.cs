using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// Numerical functions on complex arrays. x and xx of Interpolation are plain doubles, so only
    /// y carries uncertainty there; Fft and Ifft carry it through the transform.
    /// </summary>
    public class ComplexNumLib<T> : NumLib<ComplexNArray<T>, Complex<T>> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// Least squares polynomial of degree n: n + 1 coefficients, highest power first, for
        /// PolyVal.
        /// </summary>
        public static ComplexNArray<T> PolyFit(ComplexNArray<T> x, ComplexNArray<T> y, int n)
        {
            return Fit(x, y, n);
        }

        /// <summary>
        /// Interpolation of order n (1 linear, 2 quadratic) of the vector y over x at xx, real and
        /// imaginary parts together.
        /// </summary>
        public static Complex<T> Interpolation(double[] x, ComplexNArray<T> y, int n, double xx)
        {
            return Interpolate(x, y, n, new double[] { xx })[0];
        }

        public static ComplexNArray<T> Interpolation(double[] x, ComplexNArray<T> y, int n, double[] xx)
        {
            return Interpolate(x, y, n, xx);
        }

        /// <summary>
        /// Discrete Fourier transform of a vector, any length, unscaled (as MATLAB's fft); a
        /// 1-dimensional result.
        /// </summary>
        public static ComplexNArray<T> Fft(ComplexNArray<T> a)
        {
            CheckVector(a);
            ComplexNArray<T> result = new ComplexNArray<T>();
            result.Init1dData(Sellania.UncLib.Core.NumLib.Fft(a.data, false));
            return result;
        }

        /// <summary>
        /// Inverse of Fft, scaled by 1 / n (as MATLAB's ifft).
        /// </summary>
        public static ComplexNArray<T> Ifft(ComplexNArray<T> a)
        {
            CheckVector(a);
            ComplexNArray<T> result = new ComplexNArray<T>();
            result.Init1dData(Sellania.UncLib.Core.NumLib.Ifft(a.data, false));
            return result;
        }
    }
}
