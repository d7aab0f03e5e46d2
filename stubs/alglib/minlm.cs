// Stand-in for ALGLIB's alglib.minlm (stubs/alglib): not ALGLIB, a small bounded
// Levenberg-Marquardt solver with the same reverse-communication calls, written from its callers.
using System;

/// <summary>
/// The outside numerical library; only its Levenberg-Marquardt part is offered.
/// </summary>
public partial class alglib
{
    /// <summary>
    /// Nonlinear least squares, F(x) = sum of fi(x)^2 with box bounds on x, by the
    /// Levenberg-Marquardt method in reverse communication: <see cref="minlmiteration"/> returns
    /// true with one request flag set, the caller answers it in the state and calls again.
    /// Every request for fi and j comes at the x of the request for f just before it.
    /// </summary>
    public class minlm
    {
        #region Types

        /// <summary>
        /// The solver's state. The whole of it, including where the iteration stands, is in
        /// serializable fields, so a state written with BinaryFormatter and read back goes on
        /// where it stopped.
        /// </summary>
        [Serializable]
        public class minlmstate
        {
            /// <summary>Request: put F(x) into <see cref="f"/>.</summary>
            public bool needf;

            /// <summary>Request: put fi(x) into <see cref="fi"/> and its Jacobian into <see cref="j"/>.</summary>
            public bool needfij;

            /// <summary>Report: x is the new accepted point and f its F.</summary>
            public bool xupdated;

            /// <summary>The point of the request; always within the bounds.</summary>
            public double[] x;

            /// <summary>F(x), the sum of squares.</summary>
            public double f;

            /// <summary>The m functions at x.</summary>
            public double[] fi;

            /// <summary>The m x n Jacobian at x, j[i, k] = dfi/dxk.</summary>
            public double[,] j;

            // The sizes, the stopping rule, the bounds, the stage reached, the damping lambda and
            // the best point so far: xk with its F (fk), functions (fik) and Jacobian (jk).
            internal int n, m, maxits, stage, iterations;
            internal double epsg, epsf, epsx, lambda, fk;
            internal bool xrep;
            internal double[] bndl, bndu, xk, fik;
            internal double[,] jk;
        }

        /// <summary>
        /// The report of a finished run; nothing is kept in it.
        /// </summary>
        [Serializable]
        public class minlmreport
        {
        }

        #endregion

        #region Constants

        // The step tolerance used when epsx is 0.
        private const double DefaultEpsX = 1e-9;

        // Stages of the iteration, kept in minlmstate.stage.
        private const int StageStart = 0, StageStartF = 1, StageNeedFij = 2, StageFij = 3, StageTrialF = 4, StageDone = 5;

        #endregion

        #region Methods

        /// <summary>
        /// Sets up <paramref name="state"/> for n variables and m functions from the start point
        /// <paramref name="x"/> (copied), unbounded, with the default stopping rule.
        /// </summary>
        public static void minlmcreatefj(int n, int m, double[] x, minlmstate state)
        {
            state.n = n;
            state.m = m;
            state.x = (double[])x.Clone();
            state.xk = (double[])x.Clone();
            state.bndl = new double[n];
            state.bndu = new double[n];
            for (int i = 0; i < n; i++)
            {
                state.bndl[i] = double.NegativeInfinity;
                state.bndu[i] = double.PositiveInfinity;
            }
            state.epsx = DefaultEpsX;
            state.lambda = 1e-3;
            state.stage = StageStart;
        }

        /// <summary>
        /// Stopping rule: the gradient norm at most epsg, the relative decrease of F at most epsf,
        /// or the step at most epsx * (1 + |x|) (epsx 0: 1e-9), or maxits accepted steps (0: no
        /// limit).
        /// </summary>
        public static void minlmsetcond(minlmstate state, double epsg, double epsf, double epsx, int maxits)
        {
            state.epsg = epsg;
            state.epsf = epsf;
            state.epsx = epsx == 0 ? DefaultEpsX : epsx;
            state.maxits = maxits;
        }

        /// <summary>
        /// With <paramref name="needxrep"/>, every accepted point (the start one too) is reported
        /// with <see cref="minlmstate.xupdated"/>.
        /// </summary>
        public static void minlmsetxrep(minlmstate state, bool needxrep)
        {
            state.xrep = needxrep;
        }

        /// <summary>
        /// Box bounds bndl[i] &lt;= x[i] &lt;= bndu[i] (infinities allowed); the start point is
        /// clipped into them.
        /// </summary>
        public static void minlmsetbc(minlmstate state, double[] bndl, double[] bndu)
        {
            state.bndl = (double[])bndl.Clone();
            state.bndu = (double[])bndu.Clone();
        }

        /// <summary>
        /// Goes on to the next request: true with needf, needfij or xupdated set, false when the
        /// run is finished.
        /// </summary>
        public static bool minlmiteration(minlmstate state)
        {
            minlmstate s = state;
            s.needf = false;
            s.needfij = false;
            s.xupdated = false;
            while (true)
            {
                switch (s.stage)
                {
                    case StageStart:
                        for (int i = 0; i < s.n; i++)
                        {
                            s.x[i] = Clip(s, i, s.x[i]);
                        }
                        s.needf = true;
                        s.stage = StageStartF;
                        return true;

                    case StageStartF:
                        s.xk = (double[])s.x.Clone();
                        s.fk = s.f;
                        s.stage = StageNeedFij;
                        if (s.xrep)
                        {
                            s.xupdated = true;
                            return true;
                        }
                        continue;

                    case StageNeedFij:
                        Array.Copy(s.xk, s.x, s.n);
                        s.needfij = true;
                        s.stage = StageFij;
                        return true;

                    case StageFij:
                        s.fik = (double[])s.fi.Clone();
                        s.jk = (double[,])s.j.Clone();
                        if (TrialStep(s))
                        {
                            return true;
                        }
                        continue;

                    case StageTrialF:
                        if (!(s.f < s.fk))
                        {
                            // Rejected: a shorter, more gradient-like step from the same point.
                            s.lambda *= 10;
                            if (TrialStep(s))
                            {
                                return true;
                            }
                            continue;
                        }

                        // Accepted
                        double step = 0, norm = 0;
                        for (int i = 0; i < s.n; i++)
                        {
                            step += (s.x[i] - s.xk[i]) * (s.x[i] - s.xk[i]);
                            norm += s.xk[i] * s.xk[i];
                        }
                        bool stop = Math.Sqrt(step) <= s.epsx * (1 + Math.Sqrt(norm))
                            || s.fk - s.f <= s.epsf * Math.Max(Math.Max(Math.Abs(s.fk), Math.Abs(s.f)), 1)
                            || s.f == 0
                            || (s.maxits > 0 && s.iterations + 1 >= s.maxits);
                        s.iterations++;
                        s.xk = (double[])s.x.Clone();
                        s.fk = s.f;
                        s.lambda = Math.Max(s.lambda / 10, 1e-15);
                        s.stage = stop ? StageDone : StageNeedFij;
                        if (s.xrep)
                        {
                            s.xupdated = true;
                            return true;
                        }
                        continue;

                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Returns the best point found into <paramref name="x"/> (a new array).
        /// </summary>
        public static void minlmresults(minlmstate state, ref double[] x, minlmreport rep)
        {
            x = (double[])state.xk.Clone();
        }

        /// <summary>
        /// Requests F at the next trial point (needf): the step d from xk that solves
        /// (J^T J + lambda diag(J^T J)) d = -J^T fi, where variables on a bound that the gradient
        /// pushes outwards stay fixed, clipped to the bounds. Returns false and finishes when there
        /// is nothing left to do: the gradient is within epsg or the step within epsx * (1 + |xk|).
        /// </summary>
        private static bool TrialStep(minlmstate s)
        {
            int n = s.n;
            double[] g = new double[n];
            double[,] a = new double[n, n];
            for (int k = 0; k < s.m; k++)
            {
                for (int i = 0; i < n; i++)
                {
                    g[i] += s.jk[k, i] * s.fik[k];
                    for (int l = 0; l <= i; l++)
                    {
                        a[i, l] += s.jk[k, i] * s.jk[k, l];
                    }
                }
            }

            // Damping and the fixed variables (a unit row and a zero right-hand side).
            double gNorm = 0;
            for (int i = 0; i < n; i++)
            {
                bool fixedAtBound = (s.xk[i] <= s.bndl[i] && g[i] > 0) || (s.xk[i] >= s.bndu[i] && g[i] < 0);
                if (fixedAtBound)
                {
                    for (int l = 0; l < n; l++)
                    {
                        a[i, l] = 0;
                        a[l, i] = 0;
                    }
                    a[i, i] = 1;
                    g[i] = 0;
                }
                else
                {
                    a[i, i] += s.lambda * (a[i, i] > 0 ? a[i, i] : 1);
                }
                gNorm += g[i] * g[i];
            }
            if (gNorm == 0 || Math.Sqrt(gNorm) <= s.epsg)
            {
                return Finish(s);
            }

            // Cholesky factor L (lower triangle of a), then L L^T d = -g.
            for (int i = 0; i < n; i++)
            {
                for (int l = 0; l <= i; l++)
                {
                    double sum = a[i, l];
                    for (int k = 0; k < l; k++)
                    {
                        sum -= a[i, k] * a[l, k];
                    }
                    a[i, l] = i == l ? Math.Sqrt(sum) : sum / a[l, l];
                }
            }
            double[] d = new double[n];
            for (int i = 0; i < n; i++)
            {
                double sum = -g[i];
                for (int k = 0; k < i; k++)
                {
                    sum -= a[i, k] * d[k];
                }
                d[i] = sum / a[i, i];
            }
            for (int i = n - 1; i >= 0; i--)
            {
                double sum = d[i];
                for (int k = i + 1; k < n; k++)
                {
                    sum -= a[k, i] * d[k];
                }
                d[i] = sum / a[i, i];
            }

            double step = 0, norm = 0;
            for (int i = 0; i < n; i++)
            {
                s.x[i] = Clip(s, i, s.xk[i] + d[i]);
                step += (s.x[i] - s.xk[i]) * (s.x[i] - s.xk[i]);
                norm += s.xk[i] * s.xk[i];
            }
            if (Math.Sqrt(step) > s.epsx * (1 + Math.Sqrt(norm)))
            {
                s.needf = true;
                s.stage = StageTrialF;
                return true;
            }
            return Finish(s);
        }

        /// <summary>
        /// Ends the run at the best point: x = xk.
        /// </summary>
        private static bool Finish(minlmstate s)
        {
            Array.Copy(s.xk, s.x, s.n);
            s.stage = StageDone;
            return false;
        }

        private static double Clip(minlmstate s, int i, double value)
        {
            return Math.Min(Math.Max(value, s.bndl[i]), s.bndu[i]);
        }

        #endregion
    }
}
