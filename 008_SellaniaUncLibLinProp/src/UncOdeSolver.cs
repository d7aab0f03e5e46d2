using System;
using System.Linq;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Initial value problems y' = f(x, y, p) whose initial state y, points x and parameters p are
    /// UncNumber. The state is integrated in plain values together with its sensitivities
    /// S = dy/d(y0, p), S' = f_y S + [0, f_p] (f_y and f_p by central differences), by an
    /// adaptive Dormand-Prince 5(4) method.
    /// </summary>
    public static class UncOdeSolver
    {
        // Dormand-Prince 5(4): stage coefficients, nodes and the weights of the error estimate.
        private static readonly double[][] A =
        {
            new double[0],
            new[] { 1.0 / 5 },
            new[] { 3.0 / 40, 9.0 / 40 },
            new[] { 44.0 / 45, -56.0 / 15, 32.0 / 9 },
            new[] { 19372.0 / 6561, -25360.0 / 2187, 64448.0 / 6561, -212.0 / 729 },
            new[] { 9017.0 / 3168, -355.0 / 33, 46732.0 / 5247, 49.0 / 176, -5103.0 / 18656 },
            new[] { 35.0 / 384, 0, 500.0 / 1113, 125.0 / 192, -2187.0 / 6784, 11.0 / 84 },
        };
        private static readonly double[] C = { 0, 1.0 / 5, 3.0 / 10, 4.0 / 5, 8.0 / 9, 1, 1 };
        private static readonly double[] E = { 71.0 / 57600, 0, -71.0 / 16695, 71.0 / 1920, -17253.0 / 339200, 22.0 / 525, -1.0 / 40 };

        /// <summary>
        /// The solution at the points x, one row per point (row 0 is the initial state y at
        /// x[0]); eps is the relative tolerance of each step. Every value depends on y, x and p
        /// to first order: dy(x_i)/dx_i = f(x_i, y(x_i), p) and dy(x_i)/dx_0 = -S f(x_0, y0, p).
        /// </summary>
        public static D[][] Solve<D>(D[] y, D[] x, D[] p, double eps, OdeFunction2 f) where D : IRealNumber<D>, new()
        {
            int n = y.Length, nx = x.Length, np = p.Length;
            int ns = n + np;
            var xv = x.Select(v => v.Value).ToArray();
            var pv = p.Select(v => v.Value).ToArray();
            var inputs = (UncNumber[])(object)y.Concat(x).Concat(p).ToArray();
            // z = [y; S row by row], S(x_0) = [I, 0]
            var z = new double[n + n * ns];
            for (int i = 0; i < n; i++)
            {
                z[i] = y[i].Value;
                z[n + i * ns + i] = 1.0;
            }
            var f0 = f(xv[0], z.Take(n).ToArray(), pv);
            var res = new D[nx][];
            for (int i = 0; i < nx; i++)
            {
                if (i > 0) Integrate((t, zz) => Sensitivities(f, t, zz, pv, n, ns), z, xv[i - 1], xv[i], eps);
                var fi = f(xv[i], z.Take(n).ToArray(), pv);
                res[i] = new D[n];
                for (int r = 0; r < n; r++)
                {
                    var der = new double[n + nx + np];
                    for (int j = 0; j < n; j++)
                    {
                        der[j] = z[n + r * ns + j];
                        der[n] -= z[n + r * ns + j] * f0[j];
                    }
                    for (int j = 0; j < np; j++)
                    {
                        der[n + nx + j] = z[n + r * ns + n + j];
                    }
                    der[n + i] += fi[r];
                    var u = new UncNumber();
                    u.Init(z[r], inputs, der);
                    res[i][r] = (D)(object)u;
                }
            }
            return res;
        }

        /// <summary>
        /// z' for z = [y; S]: y' = f and S' = f_y S + [0, f_p].
        /// </summary>
        private static double[] Sensitivities(OdeFunction2 f, double t, double[] z, double[] p, int n, int ns)
        {
            var yv = z.Take(n).ToArray();
            var dz = new double[z.Length];
            Array.Copy(f(t, yv, p), dz, n);
            for (int j = 0; j < ns; j++)
            {
                // column j of [f_y, f_p]
                var a = (double[])yv.Clone();
                var b = (double[])yv.Clone();
                var pa = (double[])p.Clone();
                var pb = (double[])p.Clone();
                double h;
                if (j < n)
                {
                    h = 1e-6 * Math.Max(1.0, Math.Abs(yv[j]));
                    a[j] += h;
                    b[j] -= h;
                }
                else
                {
                    h = 1e-6 * Math.Max(1.0, Math.Abs(p[j - n]));
                    pa[j - n] += h;
                    pb[j - n] -= h;
                }
                var fa = f(t, a, pa);
                var fb = f(t, b, pb);
                for (int r = 0; r < n; r++)
                {
                    double dfr = (fa[r] - fb[r]) / (2 * h);
                    if (j < n)
                    {
                        for (int c = 0; c < ns; c++)
                        {
                            dz[n + r * ns + c] += dfr * z[n + j * ns + c];
                        }
                    }
                    else dz[n + r * ns + j] += dfr;
                }
            }
            return dz;
        }

        /// <summary>
        /// Advances z from t0 to t1 in place; a step is kept if its error estimate is within eps
        /// times (1 + |z|) in every element.
        /// </summary>
        private static void Integrate(Func<double, double[], double[]> g, double[] z, double t0, double t1, double eps)
        {
            double t = t0;
            double h = (t1 - t0) / 10;
            var k = new double[7][];
            while (t != t1)
            {
                bool last = Math.Abs(h) >= Math.Abs(t1 - t);
                if (last) h = t1 - t;
                var zs = z;
                for (int s = 0; s < 7; s++)
                {
                    zs = (double[])z.Clone();
                    for (int j = 0; j < s; j++)
                    {
                        for (int i = 0; i < z.Length; i++)
                        {
                            zs[i] += h * A[s][j] * k[j][i];
                        }
                    }
                    k[s] = g(t + C[s] * h, zs);
                }
                double err = 0;
                for (int i = 0; i < z.Length; i++)
                {
                    double ei = 0;
                    for (int s = 0; s < 7; s++)
                    {
                        ei += h * E[s] * k[s][i];
                    }
                    err = Math.Max(err, Math.Abs(ei) / (eps * (1 + Math.Abs(z[i]))));
                }
                if (err <= 1)
                {
                    // the last stage is taken at the 5th order solution
                    Array.Copy(zs, z, z.Length);
                    t = last ? t1 : t + h;
                }
                h *= Math.Min(5, Math.Max(0.2, 0.9 * Math.Pow(err, -0.2)));
            }
        }
    }
}
