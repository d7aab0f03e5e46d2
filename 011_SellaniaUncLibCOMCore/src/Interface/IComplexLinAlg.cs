/*
 * Declares complex linear algebra for COM callers: matrix products, LU factorization with forward
 * and back substitution, determinant, solving, inversion, sums and products along a dimension, and
 * three least-squares solvers.
 */
using System;
using System.Runtime.InteropServices;
using Sellania.UncLib.Core;

namespace Sellania.UncLibCOM.Core.Interface
{
    [Guid("b3a21a1a-c759-4050-939d-6793eba04408")]
    [ComVisible(true)]
    public interface IComplexLinAlg
    {        
        ComplexArray Dot(ComplexArray a, ComplexArray b);
        ComplexLuResult Lu(ComplexArray a);
        ComplexArray Fsub(ComplexArray l, ComplexArray y);
        ComplexArray Bsub(ComplexArray u, ComplexArray y);
        ComplexNumber Det(ComplexArray a);
        ComplexArray Solve(ComplexArray a, ComplexArray y);
        ComplexArray Inv(ComplexArray a);
        ComplexArray Sum(ComplexArray a, int dim);
        ComplexArray Prod(ComplexArray a, int dim);
        ComplexArray LstSqrSolve(ComplexArray a, ComplexArray y);
        /// <summary>
        /// The weights w, and v in the general form, are real arrays even though the system is
        /// complex.
        /// </summary>
        ComplexArray WeightedLstSqrSolve(ComplexArray a, ComplexArray y, RealArray w);
        ComplexArray GeneralLstSqrSolve(ComplexArray a, ComplexArray y, RealArray v);
    }
}
