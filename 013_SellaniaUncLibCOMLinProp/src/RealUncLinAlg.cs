/*
 * Implements IRealUncLinAlg for COM by forwarding every call to a static routine of the generic
 * library. Each call goes either to LinAlg, instantiated for real LU results and arrays of
 * UncNumber, or to RealLinAlg<UncNumber>. The class holds no fields, so any instance gives the
 * same results and calls need no particular order. Arguments and results cross between the COM
 * wrapper types and the generic types without explicit casts.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Sellania.UncLibCOM.LinProp.Interface;
using Sellania.UncLibCOM.LinProp;
using Sellania.UncLibCOM.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;

namespace Sellania.UncLibCOM.LinProp
{
    [
        Guid("5ce2f873-d767-45c1-b2aa-a3c46384a541"), //identifies the class
        ClassInterface(ClassInterfaceType.None), //do not generate class interface
        ComVisible(true), //visible in COM
        ComDefaultInterface(typeof(IRealUncLinAlg)), //default interface
    ]
    public class RealUncLinAlg : IRealUncLinAlg
    {
        public RealUncArray Dot(RealUncArray a, RealUncArray b)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Dot(a, b);
        }
        /// <summary>
        /// The generic result reaches the caller through RealUncLuResult's implicit conversion from
        /// RealLuResult&lt;UncNumber&gt;.
        /// </summary>
        public RealUncLuResult Lu(RealUncArray a)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Lu(a);
        }
        public RealUncArray Fsub(RealUncArray l, RealUncArray y)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Fsub(l, y);
        }
        public RealUncArray Bsub(RealUncArray u, RealUncArray y)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Bsub(u, y);
        }
        public RealUncNumber Det(RealUncArray a)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Det(a);
        }
        public RealUncArray Solve(RealUncArray a, RealUncArray y)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Solve(a, y);
        }
        public RealUncArray Inv(RealUncArray a)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Inv(a);
        }
        /// <summary>
        /// dim is handed on unchanged, so its meaning and valid range are those of LinAlg.Sum and
        /// LinAlg.Prod.
        /// </summary>
        public RealUncArray Sum(RealUncArray a, int dim)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Sum(a, dim);
        }
        public RealUncArray Prod(RealUncArray a, int dim)
        {
            return LinAlg<RealLuResult<UncNumber>, RealNArray<UncNumber>, UncNumber>.Prod(a, dim);
        }
        /// <summary>
        /// All three least-squares calls pass LstSqrAlgorithm.Qr1, so COM clients cannot choose
        /// another algorithm through this class.
        /// </summary>
        public RealUncArray LstSqrSolve(RealUncArray a, RealUncArray y)
        {
            return RealLinAlg<UncNumber>.LstSqrSolve(a, y, LstSqrAlgorithm.Qr1);
        }
        public RealUncArray WeightedLstSqrSolve(RealUncArray a, RealUncArray y, RealUncArray w)
        {
            return RealLinAlg<UncNumber>.WeightedLstSqrSolve(a, y, w, LstSqrAlgorithm.Qr1);
        }
        public RealUncArray GeneralLstSqrSolve(RealUncArray a, RealUncArray y, RealUncArray v)
        {
            return RealLinAlg<UncNumber>.GeneralLstSqrSolve(a, y, v, LstSqrAlgorithm.Qr1);
        }
        /// <summary>
        /// Cholesky is forwarded with only the matrix, with no algorithm argument.
        /// </summary>
        public RealUncArray Cholesky(RealUncArray a)
        {
            return RealLinAlg<UncNumber>.Cholesky(a);
        }


    }
}
