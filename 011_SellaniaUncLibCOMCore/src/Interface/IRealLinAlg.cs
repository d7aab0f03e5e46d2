/*
 * Declares real linear algebra for COM callers, the complex set plus Cholesky: products, LU with
 * substitution, determinant, solving, inversion, reductions along a dimension and least squares.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;

namespace Sellania.UncLibCOM.Core.Interface
{
    [Guid("20bd2ef4-6896-4894-b430-be59957e9c0a")]
    [ComVisible(true)]
    public interface IRealLinAlg
    {
        RealArray Dot(RealArray a, RealArray b);
        RealLuResult Lu(RealArray a);
        RealArray Fsub(RealArray l, RealArray y);
        RealArray Bsub(RealArray u, RealArray y);
        RealNumber Det(RealArray a);
        RealArray Solve(RealArray a, RealArray y);
        RealArray Inv(RealArray a);
        RealArray Sum(RealArray a, int dim);
        RealArray Prod(RealArray a, int dim);
        RealArray LstSqrSolve(RealArray a, RealArray y);
        RealArray WeightedLstSqrSolve(RealArray a, RealArray y, RealArray w);
        RealArray GeneralLstSqrSolve(RealArray a, RealArray y, RealArray v);
        /// <summary>
        /// Cholesky appears only on the real interface.
        /// </summary>
        RealArray Cholesky(RealArray a); 
    }
}
