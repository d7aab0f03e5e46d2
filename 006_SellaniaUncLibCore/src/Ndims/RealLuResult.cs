using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// LU decomposition of a real matrix a (LinAlg.Lu): p * a = l * u with l unit lower
    /// triangular, u upper triangular and p the permutation matrix of the row interchanges. A new
    /// result holds null arrays.
    /// </summary>
    public class RealLuResult<T> : ILuResult<RealNArray<T>> where T : IRealNumber<T>, new()
    {
        public RealNArray<T> l { get; set; }
        public RealNArray<T> u { get; set; }
        public RealNArray<T> p { get; set; }
    }
}
