/*
 * Adds eigenvalue routines for real and for complex element types on top of the generic UncLinAlg
 * wrappers. Each routine checks that its argument is a matrix and passes the jagged Matrix form to
 * the non-generic UncLinAlg routine. It then wraps the returned 2-D result and the 1-D out vector
 * in new N-dimensional arrays.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.LinProp.Ndims
{
    public class RealUncLinAlg<D> : UncLinAlg<RealNArray<D>, D> where D : IRealNumber<D>, new()
    {
        public static RealNArray<D> SymmetricEig(RealNArray<D> m, out RealNArray<D> d)
        {
            if (!m.IsMatrix) throw new System.Exception("Input argument M must be a matrix");
            D[] dout;
            var matrix = UncLinAlg.SymmetricEig(m.Matrix, out dout);
            var result = new RealNArray<D>();
            result.Init2dData(matrix);
            d = new RealNArray<D>();
            d.Init1dData(dout);
            return result;
        }

        /// <summary>
        /// Array form for callers that cannot use out parameters: element 0 is the matrix result
        /// and element 1 is the vector that the out overload writes.
        /// </summary>
        public static RealNArray<D>[] SymmetricEig(RealNArray<D> m)
        {
            RealNArray<D> d;
            var unc = SymmetricEig(m, out d);
            return new RealNArray<D>[] { unc, d };
        }
    }
    public class ComplexUncLinAlg<D> : UncLinAlg<ComplexNArray<D>, Complex<D>> where D : IRealNumber<D>, new()
    {
        public static ComplexNArray<D> NonsymmetricEig(ComplexNArray<D> m, out ComplexNArray<D> d)
        {
            // Input that is not a matrix throws before any computation.
            if (!m.IsMatrix) throw new System.Exception("Input argument M must be a matrix");
            Complex<D>[] dout;
            var matrix = UncLinAlg.NonsymmetricEig(m.Matrix, out dout);
            var result = new ComplexNArray<D>();
            result.Init2dData(matrix);
            d = new ComplexNArray<D>();
            d.Init1dData(dout);
            return result;
        }

        public static ComplexNArray<D>[] NonsymmetricEig(ComplexNArray<D> m)
        {
            ComplexNArray<D> d;
            var unc = NonsymmetricEig(m, out d);
            return new ComplexNArray<D>[] { unc, d };
        }
    }
}
