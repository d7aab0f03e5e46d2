using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Ndims.Interface;
using Sellania.UncLib.Core.Interface;
#if UsePrig
using Prig;
#endif

namespace Sellania.UncLib.LinProp.Ndims
{
    public class UncLinAlg<T, D> where T : INArray<T, D>, new() where D : INumber<D>, new()
    {
        // LinearEig function 
        /// <summary>
        ///  Eigenvalues and eigenvectors of the real generalized eigenvalue problem
        /// a0 * x = lambda  * a1 * x, where a0 and a1 square matrices.
        /// </summary>
        public static T LinearEig(T a0, T a1,
                                              out T d)
        {
            if (!a0.IsMatrix) throw new System.Exception("Input argument A0 must be a matrix");
            if (!a1.IsMatrix) throw new System.Exception("Input argument A1 must be a matrix");
            D[] dout;
            var matrix = UncLinAlg.LinearEig(a0.Matrix, a1.Matrix, out dout);
            var result = new T();
            result.Init2dData(matrix);
            d = new T();
            d.Init1dData(dout);
            return result;
        }

        // QuadraticEig function 
        public static T QuadraticEig(T a0, T a1, T a2,
                                                 out T d)
        {
            if (!a0.IsMatrix) throw new System.Exception("Input argument A0 must be a matrix");
            if (!a1.IsMatrix) throw new System.Exception("Input argument A1 must be a matrix");
            if (!a2.IsMatrix) throw new System.Exception("Input argument A2 must be a matrix");
            D[] dout;
            var matrix = UncLinAlg.QuadraticEig(a0.Matrix, a1.Matrix, a2.Matrix, out dout);
            var result = new T();
            result.Init2dData(matrix);
            d = new T();
            d.Init1dData(dout);
            return result;
        }

        // CubicEig function 
        public static T CubicEig(T a0, T a1, T a2, T a3,
                                             out T d)
        {
            if (!a0.IsMatrix) throw new System.Exception("Input argument A0 must be a matrix");
            if (!a1.IsMatrix) throw new System.Exception("Input argument A1 must be a matrix");
            if (!a2.IsMatrix) throw new System.Exception("Input argument A2 must be a matrix");
            if (!a3.IsMatrix) throw new System.Exception("Input argument A3 must be a matrix");
            D[] dout;
            var matrix = UncLinAlg.CubicEig(a0.Matrix, a1.Matrix, a2.Matrix, a3.Matrix, out dout);
            var result = new T();
            result.Init2dData(matrix);
            d = new T();
            d.Init1dData(dout);
            return result;
        }

        // QuarticEig function 
        public static T QuarticEig(T a0, T a1, T a2, T a3, T a4,
                                               out T d)
        {
            if (!a0.IsMatrix) throw new System.Exception("Input argument A0 must be a matrix");
            if (!a1.IsMatrix) throw new System.Exception("Input argument A1 must be a matrix");
            if (!a2.IsMatrix) throw new System.Exception("Input argument A2 must be a matrix");
            if (!a3.IsMatrix) throw new System.Exception("Input argument A3 must be a matrix");
            if (!a4.IsMatrix) throw new System.Exception("Input argument A4 must be a matrix");
            D[] dout;
            var matrix = UncLinAlg.QuarticEig(a0.Matrix, a1.Matrix, a2.Matrix, a3.Matrix, a4.Matrix, out dout);
            var result = new T();
            result.Init2dData(matrix);
            d = new T();
            d.Init1dData(dout);
            return result;
        }

        // NonLinearEig function 
        public static T NonLinearEig(T[] a,
                                                 out T d)
        {
            var size = (a != null ? a.Length : 0);
            var arraycast = new D[size][][];
            for (var i = 0; i < size; i++)
            {
                if (!a[i].IsMatrix) throw new System.Exception("Input argument A" + i + " must be a matrix");
                arraycast[i] = a[i].Matrix;
            }
            D[] dout;
            var matrix = UncLinAlg.NonLinearEig(arraycast, out dout);
            var result = new T();
            result.Init2dData(matrix);
            d = new T();
            d.Init1dData(dout);
            return result;
        }
        public static T[] NonLinearEig(T[] a)
        {
            T d;
            var unc = NonLinearEig(a, out d);
            return new T[] { unc, d };
        }
    }

}
