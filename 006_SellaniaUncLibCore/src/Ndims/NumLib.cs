using System;
using System.Linq;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// Numerical functions on N-dimensional arrays A of numbers T: polynomials and interpolation.
    /// Polynomial coefficients run from the highest power down, as PolyFit returns them.
    /// </summary>
    public class NumLib<A, T> where A : INArray<A, T>, new() where T : INumber<T>, new()
    {
        /// <summary>
        /// p[0] * x^(n-1) + ... + p[n-2] * x + p[n-1] (Horner's scheme).
        /// </summary>
        public static T PolyVal(A p, T x)
        {
            T s = NumberTraits.Dbl<T>(0);
            foreach (T c in p.data)
            {
                s = s.Multiply(x).Add(c);
            }
            return s;
        }

        /// <summary>
        /// PolyVal at each element of x; the result has x's shape.
        /// </summary>
        public static A PolyVal(A p, A x)
        {
            A result = new A();
            result.InitNd(x.size);
            for (int i = 0; i < x.numel; i++)
            {
                result.data[i] = PolyVal(p, x.data[i]);
            }
            return result;
        }

        protected static void CheckVector(A a)
        {
            if (!(a.ndims == 1 || (a.ndims == 2 && (a.size[0] == 1 || a.size[1] == 1)))) throw new Exception("Array must be a vector");
        }

        /// <summary>
        /// Least squares polynomial of degree n through the points (x, y): n + 1 coefficients in
        /// a 1-dimensional array, highest power first.
        /// </summary>
        protected static A Fit(A x, A y, int n)
        {
            CheckVector(x);
            CheckVector(y);
            if (x.numel != y.numel) throw new Exception("Array sizes must agree");
            if (n < 0) throw new Exception("Polynomial degree must not be negative");
            T[][] vandermonde = x.data.Select(xi => Enumerable.Range(0, n + 1).Select(j => xi.Pow(n - j)).ToArray()).ToArray();
            T[][] coefficients = LinAlg.LstSqr(vandermonde, y.data.Select(yi => new T[] { yi }).ToArray(), false);
            A result = new A();
            result.Init1dData(coefficients.Select(row => row[0]).ToArray());
            return result;
        }

        /// <summary>
        /// Interpolation of order n (1 linear, 2 quadratic) of the vector y over x at xx; a
        /// 1-dimensional result.
        /// </summary>
        protected static A Interpolate(double[] x, A y, int n, double[] xx)
        {
            CheckVector(y);
            A result = new A();
            result.Init1dData(Sellania.UncLib.Core.NumLib.Interpolation(x, y.data, n, xx));
            return result;
        }
    }
}
