using System.Linq;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// Linear algebra on complex arrays: the common LinAlg members plus least squares. Weights and
    /// covariances stay real. In the least squares solvers a has one row per observation in y,
    /// and y may have several columns.
    /// </summary>
    public class ComplexLinAlg<T> : LinAlg<ComplexLuResult<T>, ComplexNArray<T>, Complex<T>> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// x minimising |a * x - y|.
        /// </summary>
        public static ComplexNArray<T> LstSqrSolve(ComplexNArray<T> a, ComplexNArray<T> y, LstSqrAlgorithm alg = LstSqrAlgorithm.Qr1)
        {
            return LstSqr(a, y, null, null, alg);
        }

        /// <summary>
        /// x minimising the sum of w[i] * |a * x - y|[i]^2; w holds one real weight per row.
        /// </summary>
        public static ComplexNArray<T> WeightedLstSqrSolve(ComplexNArray<T> a, ComplexNArray<T> y, RealNArray<T> w, LstSqrAlgorithm alg = LstSqrAlgorithm.Qr1)
        {
            return LstSqr(a, y, w.data.Select(x => (Complex<T>)x.Sqrt()).ToArray(), null, alg);
        }

        /// <summary>
        /// Generalized least squares: x minimising r' * inv(v) * r with r = a * x - y, for the real
        /// covariance matrix v of the observations (symmetric positive definite).
        /// </summary>
        public static ComplexNArray<T> GeneralLstSqrSolve(ComplexNArray<T> a, ComplexNArray<T> y, RealNArray<T> v, LstSqrAlgorithm alg = LstSqrAlgorithm.Qr1)
        {
            T[][] lower = LinAlg.Transpose(LinAlg.Cholesky(v.Matrix));
            return LstSqr(a, y, null, lower.Select(row => row.Select(x => (Complex<T>)x).ToArray()).ToArray(), alg);
        }
    }
}
