using System;
using System.Linq;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Linear algebra on matrices given as jagged rows (a[i][j] is row i, column j) of any real or
    /// complex number type; the Ndims linear algebra hands its arrays on to it. Results are new
    /// arrays and the operands stay unchanged. Pivots, signs and tolerances look at the plain
    /// values; the arithmetic is the number type's own, so uncertainties go through.
    /// </summary>
    public static class LinAlg
    {
        /// <summary>
        /// Relative size (double precision) below which a pivot or singular value counts as zero.
        /// </summary>
        private const double Eps = 2.220446049250313e-16;

        #region Helpers

        private static int NCols<T>(T[][] a)
        {
            return a.Length > 0 ? a[0].Length : 0;
        }

        private static T[][] Zeros<T>(int n1, int n2) where T : INumber<T>, new()
        {
            T[][] a = new T[n1][];
            for (int i = 0; i < n1; i++)
            {
                a[i] = new T[n2];
                for (int j = 0; j < n2; j++)
                {
                    a[i][j] = NumberTraits.Dbl<T>(0);
                }
            }
            return a;
        }

        private static T[][] Identity<T>(int n) where T : INumber<T>, new()
        {
            T[][] a = Zeros<T>(n, n);
            for (int i = 0; i < n; i++)
            {
                a[i][i] = NumberTraits.Dbl<T>(1);
            }
            return a;
        }

        private static T[][] Copy<T>(T[][] a)
        {
            return a.Select(row => (T[])row.Clone()).ToArray();
        }

        /// <summary>
        /// The transpose, values unconjugated.
        /// </summary>
        internal static T[][] Transpose<T>(T[][] a)
        {
            int m = a.Length, n = NCols(a);
            T[][] t = new T[n][];
            for (int j = 0; j < n; j++)
            {
                t[j] = new T[m];
                for (int i = 0; i < m; i++)
                {
                    t[j][i] = a[i][j];
                }
            }
            return t;
        }

        private static void CheckSquare<T>(T[][] a)
        {
            if (a.Any(row => row.Length != a.Length)) throw new Exception("Matrix must be square");
        }

        /// <summary>
        /// sum over i of conj(a[i][p]) * b[i][q]: the inner product of column p of a and column q
        /// of b.
        /// </summary>
        private static T ColumnDot<T>(T[][] a, int p, T[][] b, int q) where T : INumber<T>, new()
        {
            T s = NumberTraits.Dbl<T>(0);
            for (int i = 0; i < a.Length; i++)
            {
                s = s.Add(NumberTraits.Conj(a[i][p]).Multiply(b[i][q]));
            }
            return s;
        }

        #endregion

        #region Products and LU

        /// <summary>
        /// Matrix product a * b.
        /// </summary>
        public static T[][] Dot<T>(T[][] a, T[][] b) where T : INumber<T>, new()
        {
            int m = a.Length, n = NCols(a), k = NCols(b);
            if (n != b.Length) throw new Exception("Inner matrix dimensions must agree");
            T[][] c = Zeros<T>(m, k);
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < k; j++)
                {
                    for (int l = 0; l < n; l++)
                    {
                        c[i][j] = c[i][j].Add(a[i][l].Multiply(b[l][j]));
                    }
                }
            }
            return c;
        }

        /// <summary>
        /// LU decomposition with partial pivoting (the largest magnitude in each column), p * a =
        /// l * u: l unit lower triangular, u upper triangular, p the permutation matrix. c[i] is
        /// the row of a that became row i and d the sign of the permutation (+1 or -1). A singular
        /// matrix is factored too; its u has a zero on the diagonal.
        /// </summary>
        public static LuResult<T> Lu<T>(T[][] a) where T : INumber<T>, new()
        {
            CheckSquare(a);
            int n = a.Length;
            T[][] u = Copy(a);
            T[][] l = Zeros<T>(n, n);
            int[] c = Enumerable.Range(0, n).ToArray();
            int d = 1;
            for (int k = 0; k < n; k++)
            {
                int p = k;
                for (int i = k + 1; i < n; i++)
                {
                    if (NumberTraits.Magnitude(u[i][k]) > NumberTraits.Magnitude(u[p][k])) p = i;
                }
                if (p != k)
                {
                    // Rows of l hold only the multipliers of the columns before k so far.
                    T[] swap = u[p]; u[p] = u[k]; u[k] = swap;
                    swap = l[p]; l[p] = l[k]; l[k] = swap;
                    int cs = c[p]; c[p] = c[k]; c[k] = cs;
                    d = -d;
                }
                l[k][k] = NumberTraits.Dbl<T>(1);
                if (NumberTraits.Magnitude(u[k][k]) == 0) continue;
                for (int i = k + 1; i < n; i++)
                {
                    T f = u[i][k].Divide(u[k][k]);
                    l[i][k] = f;
                    u[i][k] = NumberTraits.Dbl<T>(0);
                    for (int j = k + 1; j < n; j++)
                    {
                        u[i][j] = u[i][j].Subtract(f.Multiply(u[k][j]));
                    }
                }
            }
            T[][] pm = Zeros<T>(n, n);
            for (int i = 0; i < n; i++)
            {
                pm[i][c[i]] = NumberTraits.Dbl<T>(1);
            }
            return new LuResult<T> { l = l, u = u, p = pm, c = c, d = d };
        }

        /// <summary>
        /// Throws for a singular matrix: a diagonal element of u that is zero against the largest
        /// element of u within rounding.
        /// </summary>
        private static void CheckNonsingular<T>(LuResult<T> lu) where T : INumber<T>
        {
            int n = lu.u.Length;
            double max = lu.u.SelectMany(row => row).Select(x => NumberTraits.Magnitude(x)).DefaultIfEmpty(0).Max();
            for (int i = 0; i < n; i++)
            {
                if (NumberTraits.Magnitude(lu.u[i][i]) <= n * Eps * max) throw new Exception("Matrix is singular");
            }
        }

        /// <summary>
        /// Forward substitution: x with l * x = y for a lower triangular l; y may have several
        /// columns.
        /// </summary>
        internal static T[][] Fsub<T>(T[][] l, T[][] y) where T : INumber<T>, new()
        {
            CheckSquare(l);
            int n = l.Length;
            if (y.Length != n) throw new Exception("Matrix dimensions must agree");
            T[][] x = Copy(y);
            for (int i = 0; i < n; i++)
            {
                if (l[i][i].IsZero()) throw new Exception("Matrix is singular");
                for (int c = 0; c < x[i].Length; c++)
                {
                    T s = x[i][c];
                    for (int j = 0; j < i; j++)
                    {
                        s = s.Subtract(l[i][j].Multiply(x[j][c]));
                    }
                    x[i][c] = s.Divide(l[i][i]);
                }
            }
            return x;
        }

        /// <summary>
        /// Back substitution: x with u * x = y for an upper triangular u; y may have several
        /// columns.
        /// </summary>
        internal static T[][] Bsub<T>(T[][] u, T[][] y) where T : INumber<T>, new()
        {
            CheckSquare(u);
            int n = u.Length;
            if (y.Length != n) throw new Exception("Matrix dimensions must agree");
            T[][] x = Copy(y);
            for (int i = n - 1; i >= 0; i--)
            {
                if (u[i][i].IsZero()) throw new Exception("Matrix is singular");
                for (int c = 0; c < x[i].Length; c++)
                {
                    T s = x[i][c];
                    for (int j = i + 1; j < n; j++)
                    {
                        s = s.Subtract(u[i][j].Multiply(x[j][c]));
                    }
                    x[i][c] = s.Divide(u[i][i]);
                }
            }
            return x;
        }

        /// <summary>
        /// x with a * x = y for a square, nonsingular a; y may have several columns.
        /// </summary>
        internal static T[][] Solve<T>(T[][] a, T[][] y) where T : INumber<T>, new()
        {
            LuResult<T> lu = Lu(a);
            CheckNonsingular(lu);
            if (y.Length != a.Length) throw new Exception("Matrix dimensions must agree");
            T[][] py = lu.c.Select(i => y[i]).ToArray();
            return Bsub(lu.u, Fsub(lu.l, py));
        }

        /// <summary>
        /// The determinant, from the LU decomposition.
        /// </summary>
        internal static T Det<T>(T[][] a) where T : INumber<T>, new()
        {
            LuResult<T> lu = Lu(a);
            T det = NumberTraits.Dbl<T>(lu.d);
            for (int i = 0; i < a.Length; i++)
            {
                det = det.Multiply(lu.u[i][i]);
            }
            return det;
        }

        /// <summary>
        /// The inverse of a square, nonsingular matrix.
        /// </summary>
        public static T[][] Inv<T>(T[][] a) where T : INumber<T>, new()
        {
            return Solve(a, Identity<T>(a.Length));
        }

        /// <summary>
        /// a * inv(b), found as the solution x of x * b = a without forming the inverse; b must be
        /// square and nonsingular.
        /// </summary>
        public static T[][] Dot_A_invB<T>(T[][] a, T[][] b) where T : INumber<T>, new()
        {
            return Transpose(Solve(Transpose(b), Transpose(a)));
        }

        #endregion

        #region Cholesky and least squares

        /// <summary>
        /// Upper triangular r with transpose(r) * r = a for a symmetric positive definite a (only
        /// its upper triangle is read).
        /// </summary>
        internal static T[][] Cholesky<T>(T[][] a) where T : IRealNumber<T>, new()
        {
            CheckSquare(a);
            int n = a.Length;
            T[][] r = Zeros<T>(n, n);
            for (int j = 0; j < n; j++)
            {
                T s = a[j][j];
                for (int k = 0; k < j; k++)
                {
                    s = s.Subtract(r[k][j].Multiply(r[k][j]));
                }
                if (!(s.Value > 0)) throw new Exception("Matrix must be positive definite");
                r[j][j] = s.Sqrt();
                for (int i = j + 1; i < n; i++)
                {
                    T t = a[j][i];
                    for (int k = 0; k < j; k++)
                    {
                        t = t.Subtract(r[k][j].Multiply(r[k][i]));
                    }
                    r[j][i] = t.Divide(r[j][j]);
                }
            }
            return r;
        }

        /// <summary>
        /// Least squares x minimising |a * x - y| (column by column of y): by QR (modified
        /// Gram-Schmidt on a with y carried along, needs full column rank) or by the singular value
        /// decomposition (one-sided Jacobi, minimum-norm x for a rank deficient a).
        /// </summary>
        internal static T[][] LstSqr<T>(T[][] a, T[][] y, bool svd) where T : INumber<T>, new()
        {
            if (a.Length != y.Length) throw new Exception("Matrix dimensions must agree");
            return svd ? SvdSolve(a, y) : QrSolve(a, y);
        }

        private static T[][] QrSolve<T>(T[][] a, T[][] y) where T : INumber<T>, new()
        {
            int m = a.Length, n = NCols(a), k = NCols(y);
            T[][] q = Copy(a);
            T[][] z = Copy(y);
            T[][] r = Zeros<T>(n, n);
            T[][] w = Zeros<T>(n, k);
            double scale = 0;
            for (int j = 0; j < n; j++)
            {
                scale = System.Math.Max(scale, System.Math.Sqrt(NumberTraits.Magnitude(ColumnDot(a, j, a, j))));
            }
            for (int j = 0; j < n; j++)
            {
                T norm = ColumnDot(q, j, q, j).Sqrt();
                if (NumberTraits.Magnitude(norm) <= System.Math.Max(m, n) * Eps * scale) throw new Exception("Matrix is rank deficient");
                r[j][j] = norm;
                for (int i = 0; i < m; i++)
                {
                    q[i][j] = q[i][j].Divide(norm);
                }
                // Later columns and the right-hand sides lose their part along column j.
                for (int l = j + 1; l < n + k; l++)
                {
                    T[][] target = l < n ? q : z;
                    int col = l < n ? l : l - n;
                    T rjl = ColumnDot(q, j, target, col);
                    if (l < n) r[j][l] = rjl; else w[j][col] = rjl;
                    for (int i = 0; i < m; i++)
                    {
                        target[i][col] = target[i][col].Subtract(rjl.Multiply(q[i][j]));
                    }
                }
            }
            return Bsub(r, w);
        }

        private static T[][] SvdSolve<T>(T[][] a, T[][] y) where T : INumber<T>, new()
        {
            int m = a.Length, n = NCols(a), k = NCols(y);
            T[][] u = Copy(a);
            T[][] v = Identity<T>(n);
            T one = NumberTraits.Dbl<T>(1);
            bool rotated = true;
            for (int sweep = 0; sweep < 60 && rotated; sweep++)
            {
                rotated = false;
                for (int p = 0; p < n - 1; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        T alpha = ColumnDot(u, p, u, p);
                        T beta = ColumnDot(u, q, u, q);
                        T gamma = ColumnDot(u, p, u, q);
                        double g = NumberTraits.Magnitude(gamma);
                        if (g == 0 || g <= Eps * System.Math.Sqrt(NumberTraits.Magnitude(alpha) * NumberTraits.Magnitude(beta))) continue;
                        rotated = true;
                        // The phase of gamma is taken out of column q first; then a real rotation
                        // makes columns p and q orthogonal.
                        T absGamma = NumberTraits.Conj(gamma).Multiply(gamma).Sqrt();
                        T phase = gamma.Divide(absGamma);
                        T zeta = beta.Subtract(alpha).Divide(absGamma.Multiply(NumberTraits.Dbl<T>(2)));
                        T sign = NumberTraits.Dbl<T>(NumberTraits.RealValue(zeta) < 0 ? -1 : 1);
                        T t = sign.Divide(zeta.Multiply(sign).Add(one.Add(zeta.Multiply(zeta)).Sqrt()));
                        T c = one.Divide(one.Add(t.Multiply(t)).Sqrt());
                        T s = c.Multiply(t);
                        T sp = s.Multiply(phase), sq = s.Multiply(NumberTraits.Conj(phase));
                        foreach (T[][] x in new[] { u, v })
                        {
                            foreach (T[] row in x)
                            {
                                T xp = row[p];
                                row[p] = c.Multiply(xp).Subtract(sq.Multiply(row[q]));
                                row[q] = sp.Multiply(xp).Add(c.Multiply(row[q]));
                            }
                        }
                    }
                }
            }
            // Columns of u are now sigma_j times the left singular vectors; v holds the right ones.
            T[] sigma2 = Enumerable.Range(0, n).Select(j => ColumnDot(u, j, u, j)).ToArray();
            double max = sigma2.Select(s => System.Math.Sqrt(NumberTraits.Magnitude(s))).DefaultIfEmpty(0).Max();
            T[][] result = Zeros<T>(n, k);
            for (int j = 0; j < n; j++)
            {
                if (System.Math.Sqrt(NumberTraits.Magnitude(sigma2[j])) <= System.Math.Max(m, n) * Eps * max) continue;
                for (int c = 0; c < k; c++)
                {
                    T coef = ColumnDot(u, j, y, c).Divide(sigma2[j]);
                    for (int i = 0; i < n; i++)
                    {
                        result[i][c] = result[i][c].Add(v[i][j].Multiply(coef));
                    }
                }
            }
            return result;
        }

        #endregion

        #region Eigenvalues

        /// <summary>
        /// Eigenvalues and eigenvectors of a symmetric real matrix by the cyclic Jacobi method
        /// (plane rotations until the off-diagonal part vanishes). result[0] holds the eigenvalues
        /// in ascending order and result[k + 1] the unit eigenvector of result[0][k], so that
        /// m * result[k + 1] = result[0][k] * result[k + 1].
        /// </summary>
        public static T[][] ComputeJacobiEig<T>(T[][] m) where T : IRealNumber<T>, new()
        {
            CheckSquare(m);
            int n = m.Length;
            T[][] a = Copy(m);
            T[][] v = Identity<T>(n);
            T one = NumberTraits.Dbl<T>(1);
            double total = a.SelectMany(row => row).Sum(x => x.Value * x.Value);
            for (int sweep = 0; sweep < 100; sweep++)
            {
                double off = 0;
                for (int p = 0; p < n; p++)
                {
                    for (int q = 0; q < n; q++)
                    {
                        if (p != q) off += a[p][q].Value * a[p][q].Value;
                    }
                }
                if (off <= Eps * Eps * total) break;
                for (int p = 0; p < n - 1; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p][q].Value == 0) continue;
                        // Rotation angle that zeroes a[p][q]: t = tan(angle) is the smaller root
                        // of t^2 + 2 theta t - 1 = 0.
                        T theta = a[q][q].Subtract(a[p][p]).Divide(a[p][q].Multiply(NumberTraits.Dbl<T>(2)));
                        T sign = NumberTraits.Dbl<T>(theta.Value < 0 ? -1 : 1);
                        T t = sign.Divide(theta.Multiply(sign).Add(theta.Multiply(theta).Add(one).Sqrt()));
                        T c = one.Divide(t.Multiply(t).Add(one).Sqrt());
                        T s = t.Multiply(c);
                        for (int k = 0; k < n; k++)
                        {
                            T akp = a[k][p];
                            a[k][p] = c.Multiply(akp).Subtract(s.Multiply(a[k][q]));
                            a[k][q] = s.Multiply(akp).Add(c.Multiply(a[k][q]));
                            T vkp = v[k][p];
                            v[k][p] = c.Multiply(vkp).Subtract(s.Multiply(v[k][q]));
                            v[k][q] = s.Multiply(vkp).Add(c.Multiply(v[k][q]));
                        }
                        for (int k = 0; k < n; k++)
                        {
                            T apk = a[p][k];
                            a[p][k] = c.Multiply(apk).Subtract(s.Multiply(a[q][k]));
                            a[q][k] = s.Multiply(apk).Add(c.Multiply(a[q][k]));
                        }
                    }
                }
            }
            int[] order = Enumerable.Range(0, n).OrderBy(i => a[i][i].Value).ToArray();
            T[][] result = new T[n + 1][];
            result[0] = order.Select(i => a[i][i]).ToArray();
            for (int k = 0; k < n; k++)
            {
                result[k + 1] = v.Select(row => row[order[k]]).ToArray();
            }
            return result;
        }

        #endregion
    }
}
