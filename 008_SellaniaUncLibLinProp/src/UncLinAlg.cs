using System;
using System.Linq;
using Sellania.IntelMKL;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Eigenvalue problems of matrices of UncNumber (D = UncNumber) or Complex&lt;UncNumber&gt;
    /// (D = Complex&lt;UncNumber&gt;), given as jagged rows. The values are solved by MKL; the
    /// sensitivities of every eigenvalue and eigenvector to the inputs follow by first-order
    /// perturbation of P(lambda) x = 0, one bordered linear system per eigenpair.
    /// Eigenvectors are the columns of the returned matrix, of unit length with their largest
    /// element real and positive; d holds the eigenvalues in the same order. A real D needs real
    /// eigenvalues.
    /// </summary>
    public static class UncLinAlg
    {
        #region Eigenvalue problems

        /// <summary>
        /// a0 * x = lambda * a1 * x (a1 invertible).
        /// </summary>
        public static D[][] LinearEig<D>(D[][] a0, D[][] a1, out D[] d) where D : INumber<D>, new()
        {
            return PolyEig(new D[][][] { a0, a1.Select(row => row.Select(x => x.Negative()).ToArray()).ToArray() }, false, out d);
        }

        /// <summary>
        /// (a0 + lambda * a1 + lambda^2 * a2) * x = 0 (a2 invertible).
        /// </summary>
        public static D[][] QuadraticEig<D>(D[][] a0, D[][] a1, D[][] a2, out D[] d) where D : INumber<D>, new()
        {
            return PolyEig(new D[][][] { a0, a1, a2 }, false, out d);
        }

        /// <summary>
        /// (a0 + lambda * a1 + ... + lambda^3 * a3) * x = 0 (a3 invertible).
        /// </summary>
        public static D[][] CubicEig<D>(D[][] a0, D[][] a1, D[][] a2, D[][] a3, out D[] d) where D : INumber<D>, new()
        {
            return PolyEig(new D[][][] { a0, a1, a2, a3 }, false, out d);
        }

        /// <summary>
        /// (a0 + lambda * a1 + ... + lambda^4 * a4) * x = 0 (a4 invertible).
        /// </summary>
        public static D[][] QuarticEig<D>(D[][] a0, D[][] a1, D[][] a2, D[][] a3, D[][] a4, out D[] d) where D : INumber<D>, new()
        {
            return PolyEig(new D[][][] { a0, a1, a2, a3, a4 }, false, out d);
        }

        /// <summary>
        /// (sum over k of lambda^k * a[k]) * x = 0 (the last a[k] invertible): n * (a.Length - 1)
        /// eigenpairs.
        /// </summary>
        public static D[][] NonLinearEig<D>(D[][][] a, out D[] d) where D : INumber<D>, new()
        {
            return PolyEig(a, false, out d);
        }

        /// <summary>
        /// m * x = lambda * x for a symmetric m (its upper triangle is read for the values);
        /// eigenvalues in ascending order.
        /// </summary>
        public static D[][] SymmetricEig<D>(D[][] m, out D[] d) where D : IRealNumber<D>, new()
        {
            return PolyEig(new D[][][] { m, NegativeIdentity<D>(m.Length) }, true, out d);
        }

        /// <summary>
        /// m * x = lambda * x for a general complex m.
        /// </summary>
        public static Complex<D>[][] NonsymmetricEig<D>(Complex<D>[][] m, out Complex<D>[] d) where D : IRealNumber<D>, new()
        {
            return PolyEig(new Complex<D>[][][] { m, NegativeIdentity<Complex<D>>(m.Length) }, false, out d);
        }

        #endregion

        #region Helpers

        private static D[][] NegativeIdentity<D>(int n) where D : INumber<D>, new()
        {
            var res = new D[n][];
            for (int i = 0; i < n; i++)
            {
                res[i] = new D[n];
                for (int j = 0; j < n; j++)
                {
                    res[i][j] = new D();
                    res[i][j].InitDbl(i == j ? -1.0 : 0.0);
                }
            }
            return res;
        }

        /// <summary>
        /// P(lambda) = sum over k of lambda^k * a[k]. The values come from the companion matrix
        /// (or, if symmetric, from a[0] alone); each eigenpair is then perturbed.
        /// </summary>
        private static D[][] PolyEig<D>(D[][][] a, bool symmetric, out D[] d) where D : INumber<D>, new()
        {
            int n = a[0].Length;
            int m = a.Length - 1;
            // All coefficients in one matrix of stacked blocks, so they share one list of inputs.
            var s = ToMatrix(a.SelectMany(x => x).ToArray());
            var blocks = new ComplexDouble[m + 1][,];
            for (int k = 0; k <= m; k++)
            {
                blocks[k] = Block(s.values, k * n, n);
            }
            ComplexDouble[] w;
            ComplexDouble[,] vr;
            if (symmetric)
            {
                double[] ws;
                var vs = MKL.SymmetricEig(Real(blocks[0]), out ws);
                w = ComplexDouble.FromDoubleArray(ws);
                vr = ComplexDouble.FromDoubleArray(vs);
            }
            else
            {
                ComplexDouble[,] vl;
                MKL.NonsymmetricEig(Companion(blocks), out w, out vl, out vr);
            }
            if (typeof(D) == typeof(UncNumber))
            {
                double scale = w.Select(Abs).DefaultIfEmpty(0.0).Max();
                if (w.Any(l => System.Math.Abs(l.imag) > 1e-10 * scale)) throw new Exception("Complex eigenvalues: use the complex version");
            }
            int ne = w.Length;
            var vectors = new ComplexUncMatrix(n, ne, s.NInputIds) { inputIds = s.inputIds };
            var values = new ComplexUncMatrix(1, ne, s.NInputIds) { inputIds = s.inputIds };
            for (int e = 0; e < ne; e++)
            {
                var x = new ComplexDouble[n];
                for (int i = 0; i < n; i++)
                {
                    x[i] = vr[i, e];
                }
                Perturb(s, blocks, w[e], x, vectors, values, e);
            }
            d = FromMatrix<D>(values)[0];
            return FromMatrix<D>(vectors);
        }

        /// <summary>
        /// Sensitivities of the eigenpair (lambda, x) in column e of vectors and values. With x
        /// scaled to x[p] = 1 at its largest element p, the derivatives for input q solve
        /// [P(lambda), P'(lambda) x; e_p', 0] [dx; dlambda] = [-dP_q(lambda) x; 0]. x and dx are
        /// then scaled to unit length.
        /// </summary>
        private static void Perturb(ComplexUncMatrix s, ComplexDouble[][,] blocks, ComplexDouble lambda, ComplexDouble[] x,
                                    ComplexUncMatrix vectors, ComplexUncMatrix values, int e)
        {
            int n = x.Length;
            int m = blocks.Length - 1;
            int p = 0;
            for (int i = 1; i < n; i++)
            {
                if (Abs(x[i]) > Abs(x[p])) p = i;
            }
            var xp = x[p];
            for (int i = 0; i < n; i++)
            {
                x[i] = x[i] / xp;
            }
            // powers[k] = lambda^k
            var powers = new ComplexDouble[m + 1];
            powers[0] = 1.0;
            for (int k = 1; k <= m; k++)
            {
                powers[k] = powers[k - 1] * lambda;
            }
            var border = new ComplexDouble[n + 1, n + 1];
            for (int k = 0; k <= m; k++)
            {
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++)
                    {
                        border[i, j] = border[i, j] + powers[k] * blocks[k][i, j];
                        if (k > 0) border[i, n] = border[i, n] + (double)k * powers[k - 1] * blocks[k][i, j] * x[j];
                    }
                }
            }
            border[n, p] = 1.0;
            var inv = MKL.Inv(border);
            double norm = System.Math.Sqrt(x.Sum(xi => xi.real * xi.real + xi.imag * xi.imag));
            for (int i = 0; i < n; i++)
            {
                vectors.values[i, e] = x[i] / norm;
            }
            values.values[0, e] = lambda;
            for (int q = 0; q < s.NInputIds; q++)
            {
                // rhs = -dP_q(lambda) x, the last row 0
                var rhs = new ComplexDouble[n + 1];
                for (int k = 0; k <= m; k++)
                {
                    for (int i = 0; i < n; i++)
                    {
                        for (int j = 0; j < n; j++)
                        {
                            rhs[i] = rhs[i] - powers[k] * s.jacobi[q][k * n + i, j] * x[j];
                        }
                    }
                }
                var sol = new ComplexDouble[n + 1];
                for (int i = 0; i <= n; i++)
                {
                    for (int j = 0; j <= n; j++)
                    {
                        sol[i] = sol[i] + inv[i, j] * rhs[j];
                    }
                }
                // d(x / |x|) = dx / |x| - x Re(x' dx) / |x|^3
                double re = 0.0;
                for (int i = 0; i < n; i++)
                {
                    re += (x[i].Conj() * sol[i]).real;
                }
                for (int i = 0; i < n; i++)
                {
                    vectors.jacobi[q][i, e] = sol[i] / norm - x[i] * (re / (norm * norm * norm));
                }
                values.jacobi[q][0, e] = sol[n];
            }
        }

        /// <summary>
        /// The linearization z = [x; lambda x; ...; lambda^(m-1) x] of P(lambda) x = 0: identity
        /// blocks above the diagonal and the last block row -a[m]^-1 a[k].
        /// </summary>
        private static ComplexDouble[,] Companion(ComplexDouble[][,] blocks)
        {
            int m = blocks.Length - 1;
            int n = blocks[0].GetLength(0);
            var c = new ComplexDouble[m * n, m * n];
            for (int i = 0; i < (m - 1) * n; i++)
            {
                c[i, i + n] = 1.0;
            }
            var inv = MKL.Inv(blocks[m]);
            for (int k = 0; k < m; k++)
            {
                var b = MKL.Dot(inv, blocks[k]);
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++)
                    {
                        c[(m - 1) * n + i, k * n + j] = -b[i, j];
                    }
                }
            }
            return c;
        }

        private static ComplexDouble[,] Block(ComplexDouble[,] a, int row, int n)
        {
            var b = new ComplexDouble[n, n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    b[i, j] = a[row + i, j];
                }
            }
            return b;
        }

        private static double[,] Real(ComplexDouble[,] a)
        {
            var r = new double[a.GetLength(0), a.GetLength(1)];
            for (int i = 0; i < a.GetLength(0); i++)
            {
                for (int j = 0; j < a.GetLength(1); j++)
                {
                    r[i, j] = a[i, j].real;
                }
            }
            return r;
        }

        private static double Abs(ComplexDouble a)
        {
            return System.Math.Sqrt(a.real * a.real + a.imag * a.imag);
        }

        private static ComplexUncMatrix ToMatrix<D>(D[][] a)
        {
            if (a is UncNumber[][] r) return new ComplexUncMatrix(r);
            return new ComplexUncMatrix((Complex<UncNumber>[][])(object)a);
        }

        /// <summary>
        /// Back to D: for UncNumber the real parts.
        /// </summary>
        private static D[][] FromMatrix<D>(ComplexUncMatrix a)
        {
            if (typeof(D) != typeof(UncNumber)) return (D[][])(object)a.CovertToComplexUncNumber();
            var r = new UncMatrix(a.NRows, a.NColumns, a.NInputIds) { inputIds = a.inputIds, values = Real(a.values) };
            for (int q = 0; q < a.NInputIds; q++)
            {
                r.jacobi[q] = Real(a.jacobi[q]);
            }
            return (D[][])(object)r.CovertToUncNumber();
        }

        #endregion
    }
}
