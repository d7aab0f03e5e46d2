/*
 * Exposes complex matrix operations to COM callers by forwarding each call to generic linear
 * algebra routines over Number-based complex arrays and turning the results back into COM
 * wrappers. It holds no state, so calls can come in any order and share nothing. Decomposition,
 * substitution, determinant, solve, inverse, sum and product all go through one instantiation of
 * LinAlg, while the least-squares methods use ComplexLinAlg<Number>.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLibCOM.Core.Interface;
using System;
using System.Linq;
using System.Runtime.InteropServices;


namespace Sellania.UncLibCOM.Core
{
[Guid("86cf54a6-3bd6-43fe-ab86-ae0b8f00560c")]
[ClassInterface(ClassInterfaceType.None)]
[ComVisible(true)]
[ComDefaultInterface(typeof(IComplexLinAlg))]
public class ComplexLinAlg : IComplexLinAlg
{
    public ComplexArray Dot(ComplexArray a, ComplexArray b)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Dot(a,b);}

    /// <summary>
    /// The generic LU result becomes a COM ComplexLuResult through the implicit operator in that
    /// class, which puts the returned result inside a new wrapper.
    /// </summary>
    public ComplexLuResult Lu(ComplexArray a)
      {return (ComplexLuResult)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Lu(a);}
    public ComplexArray Fsub(ComplexArray l, ComplexArray y)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Fsub(l,y);}
    public ComplexArray Bsub(ComplexArray u, ComplexArray y)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Bsub(u,y);}
    public ComplexNumber Det( ComplexArray a)
      {return (ComplexNumber)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Det(a);}
    public ComplexArray Solve(ComplexArray a, ComplexArray y)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Solve(a,y);}
    public ComplexArray Inv( ComplexArray a)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Inv(a);}

    public ComplexArray Sum(ComplexArray a, int dim)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Sum(a,dim);}
    public ComplexArray Prod(ComplexArray a, int dim)
      {return (ComplexArray)LinAlg<ComplexLuResult<Number>,ComplexNArray<Number>,Complex<Number>>.Prod(a,dim);}

    /// <summary>
    /// Each least-squares method fixes the algorithm to SvdSolve, so a COM caller cannot pick
    /// another one; the w and v arguments are passed on as real arrays beside the complex data.
    /// </summary>
    public ComplexArray LstSqrSolve(ComplexArray a, ComplexArray y)
      { return (ComplexArray)ComplexLinAlg<Number>.LstSqrSolve(a,y,LstSqrAlgorithm.SvdSolve);}
    public ComplexArray WeightedLstSqrSolve(ComplexArray a, ComplexArray y, RealArray w)
      { return (ComplexArray)ComplexLinAlg<Number>.WeightedLstSqrSolve(a,y,w,LstSqrAlgorithm.SvdSolve);}
    public ComplexArray GeneralLstSqrSolve(ComplexArray a, ComplexArray y, RealArray v)
      { return (ComplexArray)ComplexLinAlg<Number>.GeneralLstSqrSolve(a,y,v,LstSqrAlgorithm.SvdSolve);}


}
}
