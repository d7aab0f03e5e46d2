/*
 * Exposes real linear algebra to COM by forwarding every IRealLinAlg call to static methods of the
 * generic numeric library. Each RealArray argument is cast to RealNArray<Number>, the library
 * computes, and its result is cast back to RealArray, RealLuResult or RealNumber. The class keeps
 * no state, so calls are independent and can come in any order. Dot through Prod go through the
 * LinAlg alias, which is generic over LU result, array and element type. Least squares and
 * Cholesky go through the RealLinAlg<Number> alias.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core;
using Sellania.UncLibCOM.Core.Interface;
using RealLinAlgGeneric = Sellania.UncLib.Core.Ndims.LinAlg<Sellania.UncLib.Core.Ndims.RealLuResult<Sellania.UncLib.Core.Number>, Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>, Sellania.UncLib.Core.Number>;
using RealLinAlgNumber = Sellania.UncLib.Core.Ndims.RealLinAlg<Sellania.UncLib.Core.Number>;

namespace Sellania.UncLibCOM.Core
{
    /// <summary>
    /// ClassInterfaceType.None stops an automatic class interface, so COM clients reach the object
    /// only through IRealLinAlg, which ComDefaultInterface names as default.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("712937ba-d526-456c-93f1-a13d2e15281e")]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IRealLinAlg))]
    public class RealLinAlg : IRealLinAlg
    {
        #region MC IRealLinAlg Members
        public RealArray Dot(RealArray a, RealArray b)
        {
            return (RealArray)RealLinAlgGeneric.Dot((RealNArray<Number>)a, (RealNArray<Number>)b);
        }

        public RealLuResult Lu(RealArray a)
        {
            // The library's LU result is cast to the RealLuResult type the interface returns.
            return (RealLuResult)RealLinAlgGeneric.Lu((RealNArray<Number>)a);
        }

        public RealArray Fsub(RealArray l, RealArray y)
        {
            return (RealArray)RealLinAlgGeneric.Fsub((RealNArray<Number>)l, (RealNArray<Number>)y);
        }

        public RealArray Bsub(RealArray u, RealArray y)
        {
            return (RealArray)RealLinAlgGeneric.Bsub((RealNArray<Number>)u, (RealNArray<Number>)y);
        }

        public RealNumber Det(RealArray a)
        {
            // The library value becomes a RealNumber through RealNumber's conversion from Number.
            return (RealNumber)RealLinAlgGeneric.Det((RealNArray<Number>)a);
        }

        public RealArray Solve(RealArray a, RealArray y)
        {
            return (RealArray)RealLinAlgGeneric.Solve((RealNArray<Number>)a, (RealNArray<Number>)y);
        }

        public RealArray Inv(RealArray a)
        {
            return (RealArray)RealLinAlgGeneric.Inv((RealNArray<Number>)a);
        }

        /// <summary>
        /// dim is forwarded unchanged, so which value picks rows or columns is decided by the
        /// library.
        /// </summary>
        public RealArray Sum(RealArray a, int dim)
        {
            return (RealArray)RealLinAlgGeneric.Sum((RealNArray<Number>)a, dim);
        }

        public RealArray Prod(RealArray a, int dim)
        {
            return (RealArray)RealLinAlgGeneric.Prod((RealNArray<Number>)a, dim);
        }

        public RealArray LstSqrSolve(RealArray a, RealArray y)
        {
            // Each least-squares call fixes LstSqrAlgorithm.Qr1, so COM callers cannot pick
            // another algorithm.
            return (RealArray)RealLinAlgNumber.LstSqrSolve((RealNArray<Number>)a, (RealNArray<Number>)y, LstSqrAlgorithm.Qr1);
        }

        public RealArray WeightedLstSqrSolve(RealArray a, RealArray y, RealArray w)
        {
            return (RealArray)RealLinAlgNumber.WeightedLstSqrSolve((RealNArray<Number>)a, (RealNArray<Number>)y, (RealNArray<Number>)w, LstSqrAlgorithm.Qr1);
        }

        public RealArray GeneralLstSqrSolve(RealArray a, RealArray y, RealArray v)
        {
            return (RealArray)RealLinAlgNumber.GeneralLstSqrSolve((RealNArray<Number>)a, (RealNArray<Number>)y, (RealNArray<Number>)v, LstSqrAlgorithm.Qr1);
        }

        public RealArray Cholesky(RealArray a)
        {
            return (RealArray)RealLinAlgNumber.Cholesky((RealNArray<Number>)a);
        }
        #endregion
    }
}
