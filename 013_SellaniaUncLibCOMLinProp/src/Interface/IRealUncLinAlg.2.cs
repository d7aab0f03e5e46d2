/*
 * Exposes to COM linear-algebra operations on RealUncArray: dot product, decomposition and
 * substitution, determinant, solving, inversion, sums and products along a dimension, three
 * least-squares variants, and Cholesky.
 */
using System;

using Sellania.UncLibCOM.Core;
using System.Runtime.InteropServices;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [Guid("1fe4126c-b9c0-4f58-b6d8-b16c7fb80e44")]
    [ComVisible(true)]
    public interface IRealUncLinAlg
    {
        //内积、LU分解与回代
        RealUncArray Dot(RealUncArray a, RealUncArray b);
        RealUncLuResult Lu(RealUncArray a);
        /// <summary>
        /// Fsub and Bsub take parameters named l and u, the same names as the properties of
        /// IRealUncLuResult.
        /// </summary>
        RealUncArray Fsub(RealUncArray l, RealUncArray y);
        RealUncArray Bsub(RealUncArray u, RealUncArray y);
        //单项数学
        RealUncNumber Det(RealUncArray a);
        RealUncArray Solve(RealUncArray a, RealUncArray y);
        RealUncArray Inv(RealUncArray a);
        RealUncArray Sum(RealUncArray a, int dim);
        RealUncArray Prod(RealUncArray a, int dim);

        RealUncArray LstSqrSolve(RealUncArray a, RealUncArray y);
        /// <summary>
        /// The weighted and general forms add a third array, w or v, to the a and y of LstSqrSolve.
        /// </summary>
        RealUncArray WeightedLstSqrSolve(RealUncArray a, RealUncArray y, RealUncArray w);
        RealUncArray GeneralLstSqrSolve(RealUncArray a, RealUncArray y, RealUncArray v);
        RealUncArray Cholesky(RealUncArray a);
    }
}
