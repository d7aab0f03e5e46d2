using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// Numerical functions on real arrays. x and xx of Interpolation are plain doubles, so only y
    /// carries uncertainty there.
    /// </summary>
    public class RealNumLib<T> : NumLib<RealNArray<T>, T> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// Least squares polynomial of degree n: n + 1 coefficients, highest power first, for
        /// PolyVal.
        /// </summary>
        public static RealNArray<T> PolyFit(RealNArray<T> x, RealNArray<T> y, int n)
        {
            return Fit(x, y, n);
        }

        /// <summary>
        /// Interpolation of order n (1 linear, 2 quadratic) of the vector y over x at xx.
        /// </summary>
        public static T Interpolation(double[] x, RealNArray<T> y, int n, double xx)
        {
            return Interpolate(x, y, n, new double[] { xx })[0];
        }

        public static RealNArray<T> Interpolation(double[] x, RealNArray<T> y, int n, double[] xx)
        {
            return Interpolate(x, y, n, xx);
        }
    }
}
