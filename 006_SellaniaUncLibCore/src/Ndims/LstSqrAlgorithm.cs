namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// How the least squares solvers of RealLinAlg and ComplexLinAlg find x.
    /// </summary>
    public enum LstSqrAlgorithm
    {
        /// <summary>
        /// QR decomposition (modified Gram-Schmidt); a must have full column rank.
        /// </summary>
        Qr1,

        /// <summary>
        /// Singular value decomposition; gives the minimum-norm x for a rank deficient a too.
        /// </summary>
        SvdSolve
    }
}
