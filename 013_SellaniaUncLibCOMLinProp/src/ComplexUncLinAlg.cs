/*
 * Exposes complex uncertain linear algebra to COM by forwarding each call to a static generic
 * library routine and wrapping what it returns. Arguments arrive as ComplexUncArray or
 * RealUncArray wrappers and are unwrapped to the library array types on the way in. The returned
 * library value is cast back to the matching wrapper. The class holds no state, so calls need no
 * set order and any instance gives the same results.
 */
using System;
using System.Linq;

using System.Runtime.InteropServices;

using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.Core.Ndims;

namespace Sellania.UncLibCOM.LinProp
{
    using ComplexUncLinAlgLib = LinAlg<ComplexLuResult<UncNumber>, ComplexNArray<UncNumber>, Complex<UncNumber>>;

    [ComVisible(true)]
    [Guid("f96d0460-7bae-4b3b-aa77-35b939e7b46b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(Interface.IComplexUncLinAlg))]
    public class ComplexUncLinAlg : Interface.IComplexUncLinAlg
    {
        public ComplexUncArray Dot(ComplexUncArray a, ComplexUncArray b)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Dot(a, b);
        }

        /// <summary>
        /// The library result is wrapped by ComplexUncLuResult's implicit conversion, whose l, u
        /// and p properties read and write that same underlying result.
        /// </summary>
        public ComplexUncLuResult Lu(ComplexUncArray a)
        {
            return (ComplexUncLuResult)ComplexUncLinAlgLib.Lu(a);
        }

        public ComplexUncArray Fsub(ComplexUncArray l, ComplexUncArray y)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Fsub(l, y);
        }

        public ComplexUncArray Bsub(ComplexUncArray u, ComplexUncArray y)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Bsub(u, y);
        }

        public ComplexUncNumber Det(ComplexUncArray a)
        {
            return (ComplexUncNumber)ComplexUncLinAlgLib.Det(a);
        }

        public ComplexUncArray Solve(ComplexUncArray a, ComplexUncArray y)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Solve(a, y);
        }

        public ComplexUncArray Inv(ComplexUncArray a)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Inv(a);
        }

        public ComplexUncArray Sum(ComplexUncArray a, int dim)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Sum(a, dim);
        }

        public ComplexUncArray Prod(ComplexUncArray a, int dim)
        {
            return (ComplexUncArray)ComplexUncLinAlgLib.Prod(a, dim);
        }

        /// <summary>
        /// The three least-squares methods call ComplexLinAlg&lt;UncNumber&gt; directly instead of
        /// the LinAlg alias. Their w and v arguments are real uncertain arrays, converted through
        /// RealUncArray's implicit operator.
        /// </summary>
        public ComplexUncArray LstSqrSolve(ComplexUncArray a, ComplexUncArray y)
        {
            return (ComplexUncArray)ComplexLinAlg<UncNumber>.LstSqrSolve(a, y);
        }
        
        public ComplexUncArray WeightedLstSqrSolve(ComplexUncArray a, ComplexUncArray y, RealUncArray w)
        {
            return (ComplexUncArray)ComplexLinAlg<UncNumber>.WeightedLstSqrSolve(a, y, w);
        }
        
        public ComplexUncArray GeneralLstSqrSolve(ComplexUncArray a, ComplexUncArray y, RealUncArray v)
        {
            return (ComplexUncArray)ComplexLinAlg<UncNumber>.GeneralLstSqrSolve(a, y, v);
        }
    }
}
