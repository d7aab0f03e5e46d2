/*
 * Fits an exponential decay through the Optimizer and BigShaker entry points and checks the
 * results against known values. The samples are computed exactly from a = 5 and b = 0.3 and carry
 * per-sample standard uncertainties. Every test builds its data with Samples and its objective
 * with Decay, which can record each point it is asked to evaluate, so the tests can check both the
 * results and where the solver looked. The recovery test drives alglib.minlm by hand into a
 * mid-run state, writes that state through the non-public StoreRecoveryStateFile by reflection,
 * and then resumes from the file through Optimizer.Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.Optimization;
using Xunit;
using Math = System.Math;

namespace Sellania.Tests.Optimization
{
    /// <summary>
    /// Fits of y = a*exp(-b*t) to samples of 5*exp(-0.3*t), each an uncertain p (the data are
    /// exact, so the fit must give a = 5 and b = 0.3).
    /// </summary>
    public class OptimizerTests
    {
        /// <summary>
        /// The true parameters and the sample times; t is shared by Samples, Decay and
        /// FirstOrderCovariance, so index k means the same sample in all three.
        /// </summary>
        private const double A = 5, B = 0.3;
        private static readonly double[] t = { 0, 0.5, 1, 2, 3, 4, 6, 8 };

        /// <summary>The standard uncertainty of sample k.</summary>
        private static double U(int k)
        {
            // The uncertainty grows with the sample index: 0.01 at k = 0, 0.012 at k = 1, up to
            // 0.01 * (1 + 1.4) = 0.024 at k = 7.
            return 0.01 * (1 + 0.2 * k);
        }

        /// <summary>
        /// The values are exact, so Decay has zero residuals at (a, b); each value carries U(k),
        /// which the fit propagates into the uncertainty of its result.
        /// </summary>
        private static UncNumber[] Samples(double a, double b)
        {
            var p = new UncNumber[t.Length];
            for (int k = 0; k < t.Length; k++)
            {
                p[k] = new UncNumber(a * Math.Exp(-b * t[k]), U(k));
            }
            return p;
        }

        /// <summary>f_k = a*exp(-b*t_k) - p_k; the points x are recorded in <paramref name="seen"/>.</summary>
        private static ObjectiveFunction<UncNumber> Decay(List<double[]> seen = null)
        {
            // The closure captures seen, so each call logs the plain values of x before
            // evaluating; this log is how the tests see every point the optimizer requested.
            return (x, p, debug) =>
            {
                seen?.Add(new[] { x[0].Value, x[1].Value });
                var f = new UncNumber[p.Length];
                for (int k = 0; k < p.Length; k++)
                {
                    // The residual is computed in UncNumber arithmetic, so the sample uncertainty
                    // of p[k] and the dependence on x both flow into f[k].
                    f[k] = x[0] * (-x[1] * t[k]).Exp() - p[k];
                }
                return f;
            };
        }

        /// <summary>
        /// The doubles become UncNumber through the type's implicit conversion, with no uncertainty
        /// of their own.
        /// </summary>
        private static UncNumber[] Start(double a, double b)
        {
            return new UncNumber[] { a, b };
        }

        /// <summary>
        /// The first-order covariance of (a, b) from uncertain samples: inv(J' C^-1 J) with
        /// J_k = (exp(-b t_k), -a t_k exp(-b t_k)) and C = diag(u_k^2).
        /// </summary>
        private static double[,] FirstOrderCovariance(double a, double b)
        {
            // s00, s01 and s11 are the entries of the symmetric 2x2 matrix J' C^-1 J, and w is the
            // inverse variance of sample k.
            double s00 = 0, s01 = 0, s11 = 0;
            for (int k = 0; k < t.Length; k++)
            {
                double e = Math.Exp(-b * t[k]), w = 1 / (U(k) * U(k));
                s00 += e * e * w;
                s01 += -a * t[k] * e * e * w;
                s11 += a * a * t[k] * t[k] * e * e * w;
            }
            // Closed-form inverse of [[s00, s01], [s01, s11]]: swap the diagonal entries, negate
            // the off-diagonal ones, and divide by the determinant.
            double det = s00 * s11 - s01 * s01;
            return new[,] { { s11 / det, -s01 / det }, { -s01 / det, s00 / det } };
        }

        [Theory]
        [InlineData(Algorithm.LevenbergMarquardt)]
        [InlineData(Algorithm.TrustRegion)]
        public void FitRecoversTheParametersWithFirstOrderUncertainties(Algorithm algorithm)
        {
            // Starts well away from the truth at (3, 1).
            UncNumber[] x = Optimizer.Start(Decay(), Start(3, 1), Samples(A, B), 0, true, algorithm);

            Assert.Equal(A, x[0].Value, 6);
            Assert.Equal(B, x[1].Value, 6);
            double[,] cov = FirstOrderCovariance(A, B);
            // Each fitted entry is compared as a ratio to 1, which makes it a relative check; this
            // works for the off-diagonal too, since s01 is nonzero for a != 0 and t > 0.
            Number[][] fitted = GenericUnc<UncList, UncNumber>.GetCovariance((UncList)x);
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    Assert.Equal(1, fitted[i][j].Value / cov[i, j], 6);
                }
            }
        }

        [Theory]
        [InlineData(Algorithm.LevenbergMarquardt)]
        [InlineData(Algorithm.TrustRegion)]
        public void BoundsHoldAtEveryPointAndInTheResult(Algorithm algorithm)
        {
            var seen = new List<double[]>();
            // The true a = 5 lies outside [0, 4.5], while b's box [0.1, 1] contains 0.3.
            double[] lower = { 0, 0.1 }, upper = { 4.5, 1 };
            UncNumber[] x = Optimizer.StartWithBounds(Decay(seen), Start(1, 0.9), Samples(A, B), lower, upper, 0, true, algorithm);

            // a wants 5 but stops on its upper bound; b then fits the data as well as it can.
            Assert.Equal(4.5, x[0].Value, 9);
            // With a held below 5, the fit compensates by lowering b toward 0.1, so b must land
            // between the lower bound and 0.3.
            Assert.InRange(x[1].Value, 0.1, B);
            // Every evaluated point, not only the result, must lie inside the box, which shows the
            // solver never requests a point outside the bounds.
            foreach (double[] point in seen)
            {
                Assert.InRange(point[0], lower[0], upper[0]);
                Assert.InRange(point[1], lower[1], upper[1]);
            }
        }

        [Fact]
        public void WeightsChangeTheResult()
        {
            // Sample 3 is an outlier; weight 0 takes it out of the fit and out of the uncertainty.
            UncNumber[] p = Samples(A, B);
            // The outlier keeps its original uncertainty U(3); only its value is shifted up by
            // 0.5.
            p[3] = new UncNumber(p[3].Value + 0.5, U(3));
            double[] weights = { 1, 1, 1, 0, 1, 1, 1, 1 };

            // Without weights the outlier pulls a away from 5, so the plain fit must differ from 5
            // at three decimal places.
            UncNumber[] plain = Optimizer.Start(Decay(), Start(3, 1), p);
            UncNumber[] weighted = Optimizer.StartWithWeights(Decay(), Start(3, 1), p, weights);

            Assert.NotEqual(A, plain[0].Value, 3);
            Assert.Equal(A, weighted[0].Value, 6);
            Assert.Equal(B, weighted[1].Value, 6);
            // Rows are the fitted a and b and the single column is p[3]; both derivatives must be
            // exactly zero.
            Number[][] sensitivity = GenericUnc<UncList, UncNumber>.GetJacobi2((UncList)weighted, (UncList)new[] { p[3] });
            Assert.Equal(0, sensitivity[0][0].Value);
            Assert.Equal(0, sensitivity[1][0].Value);
        }

        [Fact]
        public void RecoveryFileIsWrittenAndARestartResumesFromIt()
        {
            string dir = TestTools.NewTempDir();
            string file = Path.Combine(dir, "recovery.bin");
            UncNumber[] p = Samples(A, B);

            // Three steps of the solver on the same (unweighted) problem; it then waits for F.
            var state = new alglib.minlm.minlmstate();
            // Same problem as the resumed run below: n = 2, m = 8, start (3, 1), unbounded, with
            // the default stopping rule.
            alglib.minlm.minlmcreatefj(2, t.Length, new[] { 3.0, 1.0 }, state);
            int requests = 0;
            // Because of &&, the request counter rises only on needf. The first needf is for the
            // start point, so the loop leaves the state waiting for F at the second trial point.
            while (alglib.minlm.minlmiteration(state) && !(state.needf && ++requests == 3))
            {
                // Each request gets f, fi and j together, computed in doubles from the sample
                // values exactly as Decay does; minlmiteration reads only what its current stage
                // needs.
                double[] fi = new double[t.Length];
                double[,] j = new double[t.Length, 2];
                double f = 0;
                for (int k = 0; k < t.Length; k++)
                {
                    double e = Math.Exp(-state.x[1] * t[k]);
                    fi[k] = state.x[0] * e - p[k].Value;
                    j[k, 0] = e;
                    j[k, 1] = -state.x[0] * t[k] * e;
                    f += fi[k] * fi[k];
                }
                state.f = f;
                state.fi = fi;
                state.j = j;
            }
            // The trial point the state is waiting at; the resumed run must evaluate it.
            double[] stored = (double[])state.x.Clone();

            // Written: the state goes to the file, and the function and the debug hook see x. The
            // optimizer writes it only 12 hours after the last time, so the writer is called here
            // with a last time long past.
            var seen = new List<double[]>();
            bool debugInfo = false;
            StoreTempDebugInfoFunction hook = (w, e) => debugInfo = true;
            // The method is looked up by name because it is non-public; if it is renamed,
            // GetMethod returns null and the Invoke below throws.
            MethodInfo store = typeof(Optimizer).Assembly.GetType("Sellania.UncLib.Optimization.OptimizerLevenbergMarquardt").GetMethod("StoreRecoveryStateFile", BindingFlags.NonPublic | BindingFlags.Static);
            store.Invoke(null, new object[] { file, state, 3, DateTime.MinValue, 12.0, Decay(seen), p, hook, null, null, null, 0 });
            Assert.True(File.Exists(file));
            Assert.True(debugInfo);
            // The write evaluates the objective at the pending trial point.
            Assert.Equal(stored, seen[0]);

            // Resumed: after the first evaluation (the residual count) the fit goes on at the
            // stored point, and the file is gone at the end.
            seen.Clear();
            UncNumber[] x = Optimizer.Start(Decay(seen), Start(3, 1), p, null, null, null, 0, null, null, null, null, false, false, null, 0, Algorithm.LevenbergMarquardt, file);
            Assert.Equal(new[] { 3.0, 1.0 }, seen[0]);
            Assert.Equal(stored, seen[1]);
            Assert.Equal(A, x[0].Value, 6);
            Assert.Equal(B, x[1].Value, 6);
            // Whether the fit deletes the file is checked before the directory cleanup removes it
            // anyway.
            Assert.False(File.Exists(file));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BigShakerSharesOneParameterId()
        {
            // Two decays with their own amplitudes (5 and 2) and one common rate (id 7).
            UncNumber[][] p = { Samples(A, B), Samples(2, B) };
            var func = new ObjectiveFunction<UncNumber>[] { Decay(), Decay() };
            UncNumber[][] xStart = { Start(3, 1), Start(3, 0.5) };
            // Both amplitudes have id 0 yet are expected to fit separately to 5 and 2, while the
            // rates with id 7 are expected to come out equal.
            int[][] ids = { new[] { 0, 7 }, new[] { 0, 7 } };
            double[][] weights = { new double[t.Length], new double[t.Length] };
            for (int k = 0; k < t.Length; k++)
            {
                weights[0][k] = weights[1][k] = 1;
            }
            // The boxes [0, 10] contain all the true values, so the bounds do not change the
            // result.
            double[][] lower = { new[] { 0.0, 0.0 }, new[] { 0.0, 0.0 } };
            double[][] upper = { new[] { 10.0, 10.0 }, new[] { 10.0, 10.0 } };

            UncNumber[][] x = BigShaker.Start(func, xStart, ids, p, weights, lower, upper, 0, null, null, null, null, false, true, null, 0);

            Assert.Equal(A, x[0][0].Value, 6);
            Assert.Equal(2, x[1][0].Value, 6);
            Assert.Equal(B, x[0][1].Value, 6);
            // Compared exactly rather than to some number of decimals, because the shared rate
            // must be one and the same value.
            Assert.Equal(x[0][1].Value, x[1][1].Value);
            // The shared parameter must also carry one and the same standard uncertainty.
            Assert.Equal(GenericUnc<UncList, UncNumber>.GetStdUnc(x[0][1]).Value, GenericUnc<UncList, UncNumber>.GetStdUnc(x[1][1]).Value);
        }

        [Fact]
        public void BigShakerCancelledInAWorkerReturnsNullAndCompletesCancelled()
        {
            UncNumber[][] p = { Samples(A, B), Samples(2, B) };
            UncNumber[][] xStart = { Start(3, 1), Start(3, 0.5) };
            int[][] ids = { new[] { 0, 7 }, new[] { 0, 7 } };
            double[] ones = { 1, 1, 1, 1, 1, 1, 1, 1 };
            double[][] weights = { ones, ones };
            double[][] lower = { new[] { 0.0, 0.0 }, new[] { 0.0, 0.0 } };
            double[][] upper = { new[] { 10.0, 10.0 }, new[] { 10.0, 10.0 } };
            // both overloads, without and with ids
            var starts = new Func<ObjectiveFunction<UncNumber>[], BackgroundWorker, DoWorkEventArgs, UncNumber[][]>[] {
                (func, w, e) => BigShaker.Start(func, xStart, p, weights, lower, upper, 0, w, e, false, true, null, 0),
                (func, w, e) => BigShaker.Start(func, xStart, ids, p, weights, lower, upper, 0, null, null, w, e, false, true, null, 0) };
            // Both overloads run under the same cancelling setup, each with a fresh worker.
            foreach (var start in starts)
            {
                var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                ObjectiveFunction<UncNumber> decay = Decay();
                // the user cancels during the first evaluation
                ObjectiveFunction<UncNumber> cancelling = (x, q, debug) => { worker.CancelAsync(); return decay(x, q, debug); };
                // A non-null start value, so Assert.Null proves that Start returned null rather
                // than that DoWork never assigned a result.
                object result = "none";
                RunWorkerCompletedEventArgs completed = null;
                var done = new System.Threading.ManualResetEventSlim();
                worker.DoWork += (sender, e) => result = start(new[] { cancelling, Decay() }, worker, e);
                worker.RunWorkerCompleted += (sender, e) => { completed = e; done.Set(); };
                worker.RunWorkerAsync();

                // The 60-second limit turns a hang into a failure instead of blocking the test
                // run.
                Assert.True(done.Wait(60000));
                Assert.Null(result);
                // BackgroundWorker reports Cancelled from DoWorkEventArgs.Cancel, so Start must
                // have set it on e; Error being null shows no exception escaped DoWork.
                Assert.True(completed.Cancelled);
                Assert.Null(completed.Error);
            }
        }

        [Theory]
        [InlineData(Algorithm.LevenbergMarquardt)]
        [InlineData(Algorithm.TrustRegion)]
        public void NaNStartReturnsTheStartValuesUnevaluated(Algorithm algorithm)
        {
            var seen = new List<double[]>();
            // Only a is NaN; b starts at a valid 1.
            UncNumber[] x = Optimizer.Start(Decay(seen), Start(double.NaN, 1), Samples(A, B), 0, true, algorithm);

            Assert.True(double.IsNaN(x[0].Value));
            Assert.Equal(1, x[1].Value);
            // The objective was never called.
            Assert.Empty(seen);
        }

        [Fact]
        public void CancelReturnsNull()
        {
            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            // The cancel is pending before Start runs, so it must be seen before any evaluation.
            worker.CancelAsync();
            // Made by hand: Start runs on the test thread, not inside a DoWork handler.
            var e = new DoWorkEventArgs(null);

            Assert.Null(Optimizer.Start(Decay(), Start(3, 1), Samples(A, B), null, worker, e, null, 0));
            Assert.True(e.Cancel);
        }

        [Fact]
        public void OnlyUncNumberIsSupported()
        {
            ObjectiveFunction<Number> func = (x, p, debug) => new[] { x[0].Subtract(p[0]) };
            // The exception type must be exactly Exception, and its message names UncNumber's full
            // type name.
            Exception ex = Assert.Throws<Exception>(() => Optimizer.Start(func, new Number[] { 1 }, new Number[] { 2 }));
            Assert.Contains(typeof(UncNumber).FullName, ex.Message);
        }
    }
}
