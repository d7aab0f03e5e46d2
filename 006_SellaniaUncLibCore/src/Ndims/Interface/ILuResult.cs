namespace Sellania.UncLib.Core.Ndims.Interface
{
    /// <summary>
    /// LU factors as arrays A, with p * a = l * u: l lower triangular, u upper triangular, p the
    /// permutation matrix of the row interchanges. LinAlg&lt;L, A, T&gt;.Lu fills a new L through it.
    /// </summary>
    public interface ILuResult<A>
    {
        A l { get; set; }
        A u { get; set; }
        A p { get; set; }
    }
}
