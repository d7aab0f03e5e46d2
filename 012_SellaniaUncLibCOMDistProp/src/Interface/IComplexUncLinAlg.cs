/*
 * Declares the COM-visible linear algebra on complex uncertain arrays: Dot, Lu, Fsub, Bsub, Det,
 * Solve, Inv, Sum and Prod along a given dimension, and three least-squares solves.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    [
        Guid("f175549a-cb1b-40eb-ae6a-564a9cfab41d"), //identifies the interface
        ComVisible(true) //visible in COM
    ]
    public interface IComplexUncLinAlg
    {
        ComplexUncArray Dot(ComplexUncArray a, ComplexUncArray b);
        ComplexUncLuResult Lu(ComplexUncArray a);
        ComplexUncArray Fsub(ComplexUncArray l, ComplexUncArray y);
        ComplexUncArray Bsub(ComplexUncArray u, ComplexUncArray y);
        ComplexUncNumber Det(ComplexUncArray a);
        ComplexUncArray Solve(ComplexUncArray a, ComplexUncArray y);
        ComplexUncArray Inv(ComplexUncArray a);
        ComplexUncArray Sum(ComplexUncArray a, int dim);
        ComplexUncArray Prod(ComplexUncArray a, int dim);
        ComplexUncArray LstSqrSolve(ComplexUncArray a, ComplexUncArray y);
        /// <summary>
        /// The weights w and the argument v are RealUncArray, so they stay real even though a and y
        /// are complex.
        /// </summary>
        ComplexUncArray WeightedLstSqrSolve(ComplexUncArray a, ComplexUncArray y, RealUncArray w);
        ComplexUncArray GeneralLstSqrSolve(ComplexUncArray a, ComplexUncArray y, RealUncArray v);
    }
}
