/*
 * Declares the COM-visible linear-algebra operations on RealUncArray. They mirror
 * IComplexUncLinAlg and add Cholesky. RealUncLinAlg implements the interface by forwarding each
 * call to the generic library routines.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.LinProp;

namespace Sellania.UncLibCOM.LinProp.Interface
{
    [
        Guid("8a3bd599-ab63-42e4-9dd0-a1f8c4d952bf"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IRealUncLinAlg
    {
        RealUncArray Dot(RealUncArray a, RealUncArray b);
        RealUncLuResult Lu(RealUncArray a);
        RealUncArray Fsub(RealUncArray l, RealUncArray y);
        RealUncArray Bsub(RealUncArray u, RealUncArray y);
        RealUncNumber Det(RealUncArray a);
        RealUncArray Solve(RealUncArray a, RealUncArray y);
        RealUncArray Inv(RealUncArray a);
        RealUncArray Sum(RealUncArray a, int dim);
        RealUncArray Prod(RealUncArray a, int dim);
        RealUncArray LstSqrSolve(RealUncArray a, RealUncArray y);
        /// <summary>
        /// Here w and v are RealUncArray like a and y. RealUncLinAlg fixes the least-squares
        /// algorithm for all three of these calls.
        /// </summary>
        RealUncArray WeightedLstSqrSolve(RealUncArray a, RealUncArray y, RealUncArray w);
        RealUncArray GeneralLstSqrSolve(RealUncArray a, RealUncArray y, RealUncArray v);
        RealUncArray Cholesky(RealUncArray a);


    }
}
