using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Ndims.Interface;
using Sellania.UncLib.Core.Interface;
#if UsePrig
using Prig;
#endif

namespace Sellania.UncLib.LinProp.Ndims
{
    public class UncOdeSolver<T, D> where T : INArray<T, D>, new() where D : INumber<D>, new() { }
    public class RealUncOdeSolver<D> : UncOdeSolver<RealNArray<D>, D> where D : IRealNumber<D>, new()
    {

        //Solve y'= f(t,y), y(x) where X = {x_0, x_1,...x_n} and x_0 is the initial 
        //  condition y(x_0) and y is solution of a nth order differential equation

        public static RealNArray<D> Solve(RealNArray<D> y, RealNArray<D> x, RealNArray<D> p, double eps, OdeFunction2 ode_func)
        {
            if (!(y.IsColVector || y.IsRowVector)) throw new System.Exception("Y must be a vector");
            if (!(x.IsColVector || x.IsRowVector)) throw new System.Exception("X must be a vector");
            if (!(p.IsColVector || p.IsRowVector)) throw new System.Exception("P must be a vector");
            var matrix = UncOdeSolver.Solve(y.data, x.data, p.data, eps, ode_func);
            var mmatrix = new RealNArray<D>();
            mmatrix.Init2dData(matrix);
            return mmatrix;
        }

    }

}
