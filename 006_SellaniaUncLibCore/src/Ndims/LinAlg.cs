using System;
using System.Linq;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// Linear algebra on N-dimensional arrays A of numbers T, with L the LU result type
    /// (RealLuResult or ComplexLuResult). A 1-dimensional array counts as a column vector, and a
    /// result is 1-dimensional when the right-hand operand is. The work is done by the jagged
    /// Sellania.UncLib.Core.LinAlg; results are new arrays.
    /// </summary>
    public class LinAlg<L, A, T>
        where L : ILuResult<A>, new()
        where A : INArray<A, T>, new()
        where T : INumber<T>, new()
    {
        #region Conversions

        /// <summary>
        /// The rows of a matrix, or of a 1-dimensional array as one column.
        /// </summary>
        protected static T[][] Rows(A a)
        {
            if (a.ndims == 1) return a.data.Select(x => new T[] { x }).ToArray();
            if (!a.IsMatrix) throw new Exception("Array must be a matrix");
            return a.Matrix;
        }

        /// <summary>
        /// A matrix from rows, or a 1-dimensional array from the single column when vector is true.
        /// </summary>
        protected static A FromRows(T[][] rows, bool vector)
        {
            A result = new A();
            if (vector)
            {
                result.Init1dData(rows.Select(row => row[0]).ToArray());
            }
            else
            {
                result.Init2dData(rows);
            }
            return result;
        }

        #endregion

        #region Products, LU and solving

        /// <summary>
        /// Matrix product a * b (the element-wise product is Multiply on the arrays).
        /// </summary>
        public static A Dot(A a, A b)
        {
            return FromRows(LinAlg.Dot(Rows(a), Rows(b)), b.ndims == 1);
        }

        /// <summary>
        /// LU decomposition with partial pivoting, p * a = l * u. The factors can be passed to
        /// Fsub and Bsub to solve for several right-hand sides y: Bsub(u, Fsub(l, Dot(p, y))).
        /// </summary>
        public static L Lu(A a)
        {
            LuResult<T> lu = LinAlg.Lu(Rows(a));
            L result = new L();
            result.l = FromRows(lu.l, false);
            result.u = FromRows(lu.u, false);
            result.p = FromRows(lu.p, false);
            return result;
        }

        /// <summary>
        /// Forward substitution: x with l * x = y for a lower triangular l.
        /// </summary>
        public static A Fsub(A l, A y)
        {
            return FromRows(LinAlg.Fsub(Rows(l), Rows(y)), y.ndims == 1);
        }

        /// <summary>
        /// Back substitution: x with u * x = y for an upper triangular u.
        /// </summary>
        public static A Bsub(A u, A y)
        {
            return FromRows(LinAlg.Bsub(Rows(u), Rows(y)), y.ndims == 1);
        }

        public static T Det(A a)
        {
            return LinAlg.Det(Rows(a));
        }

        /// <summary>
        /// x with a * x = y for a square, nonsingular a; y may have several columns.
        /// </summary>
        public static A Solve(A a, A y)
        {
            return FromRows(LinAlg.Solve(Rows(a), Rows(y)), y.ndims == 1);
        }

        public static A Inv(A a)
        {
            return FromRows(LinAlg.Inv(Rows(a)), false);
        }

        /// <summary>
        /// Least squares for the derived classes: the rows of a and y are first multiplied by
        /// weights, or solved against the lower triangular factor lower of a covariance (either
        /// may be null).
        /// </summary>
        protected static A LstSqr(A a, A y, T[] weights, T[][] lower, LstSqrAlgorithm alg)
        {
            T[][] ra = Rows(a), ry = Rows(y);
            if (weights != null)
            {
                if (weights.Length != ra.Length) throw new Exception("Weights must have one entry per row");
                ra = ra.Select((row, i) => row.Select(x => x.Multiply(weights[i])).ToArray()).ToArray();
                ry = ry.Select((row, i) => row.Select(x => x.Multiply(weights[i])).ToArray()).ToArray();
            }
            if (lower != null)
            {
                ra = LinAlg.Fsub(lower, ra);
                ry = LinAlg.Fsub(lower, ry);
            }
            return FromRows(LinAlg.LstSqr(ra, ry, alg == LstSqrAlgorithm.SvdSolve), y.ndims == 1);
        }

        #endregion

        #region Sum and product

        /// <summary>
        /// Sums along dimension dim (0-based): the result has size 1 there. Beyond the array's
        /// dimensions the size counts as 1, as in MATLAB.
        /// </summary>
        public static A Sum(A a, int dim)
        {
            return Reduce(a, dim, 0, (s, x) => s.Add(x));
        }

        /// <summary>
        /// Multiplies along dimension dim (0-based), like Sum.
        /// </summary>
        public static A Prod(A a, int dim)
        {
            return Reduce(a, dim, 1, (s, x) => s.Multiply(x));
        }

        private static A Reduce(A a, int dim, double start, Func<T, T, T> f)
        {
            if (dim < 0) throw new IndexOutOfRangeException("dim must not be negative");
            int[] size = (int[])a.size.Clone();
            int n = dim < size.Length ? size[dim] : 1;
            int inner = size.Take(dim).Aggregate(1, (x, y) => x * y);
            int outer = size.Skip(dim + 1).Aggregate(1, (x, y) => x * y);
            if (dim < size.Length) size[dim] = 1;
            A result = new A();
            result.InitNd(size);
            for (int o = 0; o < outer; o++)
            {
                for (int i = 0; i < inner; i++)
                {
                    T s = NumberTraits.Dbl<T>(start);
                    for (int k = 0; k < n; k++)
                    {
                        s = f(s, a.data[i + inner * (k + n * o)]);
                    }
                    result.data[i + inner * o] = s;
                }
            }
            return result;
        }

        #endregion
    }
}
