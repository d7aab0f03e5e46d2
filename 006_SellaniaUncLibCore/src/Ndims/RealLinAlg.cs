using System.Linq;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// Linear algebra on real arrays: the common LinAlg members plus least squares and Cholesky.
    /// In the least squares solvers a has one row per observation in y, and y may have several
    /// columns.
    /// </summary>
    public class RealLinAlg<T> : LinAlg<RealLuResult<T>, RealNArray<T>, T> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// x minimising |a * x - y|.
        /// </summary>
        public static RealNArray<T> LstSqrSolve(RealNArray<T> a, RealNArray<T> y, LstSqrAlgorithm alg = LstSqrAlgorithm.Qr1)
        {
            return LstSqr(a, y, null, null, alg);
        }

        /// <summary>
        /// x minimising the sum of w[i] * (a * x - y)[i]^2; w holds one weight per row.
        /// </summary>
        public static RealNArray<T> WeightedLstSqrSolve(RealNArray<T> a, RealNArray<T> y, RealNArray<T> w, LstSqrAlgorithm alg = LstSqrAlgorithm.Qr1)
        {
            return LstSqr(a, y, w.data.Select(x => x.Sqrt()).ToArray(), null, alg);
        }

        /// <summary>
        /// Generalized least squares: x minimising r' * inv(v) * r with r = a * x - y, for the
        /// covariance matrix v of the observations (symmetric positive definite).
        /// </summary>
        public static RealNArray<T> GeneralLstSqrSolve(RealNArray<T> a, RealNArray<T> y, RealNArray<T> v, LstSqrAlgorithm alg = LstSqrAlgorithm.Qr1)
        {
            return LstSqr(a, y, null, LinAlg.Transpose(LinAlg.Cholesky(v.Matrix)), alg);
        }

        /// <summary>
        /// Upper triangular r with r' * r = a (as MATLAB's chol) for a symmetric positive definite
        /// a; only the upper triangle of a is read.
        /// </summary>
        public static RealNArray<T> Cholesky(RealNArray<T> a)
        {
            return FromRows(LinAlg.Cholesky(a.Matrix), false);
        }
    }
}
