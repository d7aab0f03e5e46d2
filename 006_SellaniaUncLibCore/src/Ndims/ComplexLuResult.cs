using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// LU decomposition of a complex matrix a (LinAlg.Lu): p * a = l * u with l unit lower
    /// triangular, u upper triangular and p the permutation matrix of the row interchanges. A new
    /// result holds null arrays.
    /// </summary>
    public class ComplexLuResult<T> : ILuResult<ComplexNArray<T>> where T : IRealNumber<T>, new()
    {
        public ComplexNArray<T> l { get; set; }
        public ComplexNArray<T> u { get; set; }
        public ComplexNArray<T> p { get; set; }
    }
}
