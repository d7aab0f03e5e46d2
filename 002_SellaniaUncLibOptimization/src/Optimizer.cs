using System;
using System.ComponentModel;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.IntelMKL;
using System.Text;
using Sellania.UncLib.LinProp.Misc;

namespace Sellania.UncLib.Optimization
{
    /// <summary>
    /// Defines the type of optimization algorithm to be used in the optimization engine.
    /// </summary>
    public enum Algorithm
    {
        /// <summary>
        /// The numeric values are set explicitly; Start treats every value other than
        /// LevenbergMarquardt as Trust-Region.
        /// </summary>
        TrustRegion = 1,              // use Trust-Region
        LevenbergMarquardt = 0        // use Levenberg-Marquardt method
    }

    /// <summary>
    /// Optimizer
    /// </summary>
    public static class Optimizer
    {
        // Default values
        public const Algorithm DefaultAlgorithm = Algorithm.LevenbergMarquardt;



        #region Wrapper
        // without weight information, without bounds, with default algorithm
        public static T[] Start<T>(ObjectiveFunction<T> func,
                                   T[] xStart,
                                   T[] p,
                                   Double epsx = 0.0,
                                   Boolean covarianceWeighting = true,
                                   Algorithm algorithm = DefaultAlgorithm) where T : IRealNumber<T>
        {
            // Without a worker, progress goes to the console and cancellation is never detected.
            return Start(func, xStart, p, null, null, null, epsx, null, null, false, covarianceWeighting, null, 0, algorithm);
        }

        // with weight information, without bounds, with default algorithm
        public static T[] StartWithWeights<T>(ObjectiveFunction<T> func,
                                              T[] xStart,
                                              T[] p,
                                              Double[] weights,
                                              Double epsx = 0.0,
                                              Boolean covarianceWeighting = true,
                                              Algorithm algorithm = DefaultAlgorithm) where T : IRealNumber<T>
        {
            return Start(func, xStart, p, weights, null, null, epsx, null, null, false, covarianceWeighting, null, 0, algorithm);
        }

        // with low and high bound constraint, without weight information, with default algorithm
        public static T[] StartWithBounds<T>(ObjectiveFunction<T> func,
                                             T[] xStart,
                                             T[] p,
                                             Double[] bndL,
                                             Double[] bndU,
                                             Double epsx = 0.0,
                                             Boolean covarianceWeighting = true,
                                             Algorithm algorithm = DefaultAlgorithm) where T : IRealNumber<T>
        {
            return Start(func, xStart, p, null, bndL, bndU, epsx, null, null, false, covarianceWeighting, null, 0, algorithm);
        }

        // with weight information, low and high bound constraint, with default algorithm
        public static T[] StartWithWeightsAndBounds<T>(ObjectiveFunction<T> func,
                                                       T[] xStart,
                                                       T[] p,
                                                       Double[] weights,
                                                       Double[] bndL,
                                                       Double[] bndU,
                                                       Double epsx = 0.0,
                                                       Boolean covarianceWeighting = true,
                                                       Algorithm algorithm = DefaultAlgorithm) where T : IRealNumber<T>
        {
            return Start(func, xStart, p, weights, bndL, bndU, epsx, null, null, false, covarianceWeighting, null, 0, algorithm);
        }
        #endregion

        /// <summary>
        /// Start-Funktion
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="func">The objective function</param>
        /// <param name="xStart">The current point</param>
        /// <param name="p">Additional parameters</param>
        /// <param name="weights">User weighting (array) for each residual, may be null</param>
        /// <param name="worker">Background Thread</param>
        /// <param name="e">Background Thread DoWorkEventArgs</param>
        /// <param name="statusText">additional status text for the worker</param>
        /// <param name="statusProgress">status progress info for the worker</param>
        /// <param name="algorithm">Optimization algorithm to use.</param>
        /// <returns>result vector</returns>
        public static T[] Start<T>(ObjectiveFunction<T> func, T[] xStart, T[] p, Double[] weights, BackgroundWorker worker, DoWorkEventArgs e, String statusText, int statusProgress, Algorithm algorithm = DefaultAlgorithm)
            where T : IRealNumber<T>
        {
            // Covariance weighting is always on in this overload, and large-problem reporting is
            // off.
            return Start(func, xStart, p, weights, worker, e, false, true, statusText, statusProgress, algorithm);
        }

        /// <summary>
        /// Start-Funktion
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="func">The objective function</param>
        /// <param name="xStart">The current point</param>
        /// <param name="p">Additional parameters</param>
        /// <param name="weights">User weighting (array) for each residual, may be null</param>
        /// <param name="worker">Background Thread</param>
        /// <param name="e">Background Thread DoWorkEventArgs</param>
        /// <param name="largeProblem">large problems report the progress of every computation step</param>
        /// <param name="statusText">additional status text for the worker</param>
        /// <param name="statusProgress">status progress info for the worker</param>
        /// <param name="algorithm">Optimization algorithm to use.</param>
        /// <returns>result vector</returns>
        public static T[] Start<T>(ObjectiveFunction<T> func, T[] xStart, T[] p, Double[] weights, BackgroundWorker worker, DoWorkEventArgs e, Boolean largeProblem, Boolean covarianceWeighting, String statusText, int statusProgress, Algorithm algorithm = DefaultAlgorithm)
            where T : IRealNumber<T>
        {
            return Start(func, xStart, p, weights, null, null, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress, algorithm);
        }

        /// <summary>
        /// Start-Funktion
        /// </summary>
        /// <typeparam name="T">Type of value.</typeparam>
        /// <param name="func">The objective function</param>
        /// <param name="xStart">The current point</param>
        /// <param name="p">Additional parameters</param>
        /// <param name="weights">User weighting (array) for each residual, may be null</param>
        /// <param name="bndL">lower bound on x.</param>
        /// <param name="bndU">upper bound on x.</param>
        /// <param name="worker">Background Thread</param>
        /// <param name="e">Background Thread DoWorkEventArgs</param>
        /// <param name="largeProblem">large problems report the progress of every computation step</param>
        /// <param name="statusText">additional status text for the worker</param>
        /// <param name="statusProgress">status progress info for the worker</param>
        /// <param name="algorithm">Optimization algorithm to use.</param>
        /// <returns>result vector</returns>
        public static T[] Start<T>(ObjectiveFunction<T> func, T[] xStart, T[] p, Double[] weights, Double[] bndL, Double[] bndU, BackgroundWorker worker, DoWorkEventArgs e, Boolean largeProblem, Boolean covarianceWeighting, String statusText, int statusProgress, Algorithm algorithm = DefaultAlgorithm)
            where T : IRealNumber<T>
        {
            // An epsx of 0 makes the Trust-Region path use its default of 1e-9.
            return Start(func, xStart, p, weights, bndL, bndU, 0.0, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress, algorithm);
        }

        /// <summary>
        /// Start-Funktion
        /// </summary>
        /// <typeparam name="T">Some kind of real number type.</typeparam>
        /// <param name="func">The objective function.</param>
        /// <param name="xStart">the current point of the optimization.</param>
        /// <param name="p">additional parameters for func.</param>
        /// <param name="weights">User weighting (array) for each residual, may be null.</param>
        /// <param name="bndL">lower bound on x.</param>
        /// <param name="bndU">upper bound on x.</param>
        /// <param name="epsx">the accuracy for termination (default = 1e-9).</param>
        /// <param name="worker">Background task thread - if null then the console will output progress.</param>
        /// <param name="e">Background task eventargs</param>
        /// <param name="largeProblem">Large problems report the progress of every computation step.</param>
        /// <param name="statusText">additional status text for the worker.</param>
        /// <param name="statusProgress">status progress info for the worker.</param>
        /// <param name="algorithm">Optimization algorithm to use.</param>
        /// <returns></returns>
        public static T[] Start<T>(ObjectiveFunction<T> func, T[] xStart, T[] p, Double[] weights, Double[] bndL, Double[] bndU, Double epsx, BackgroundWorker worker, DoWorkEventArgs e, Boolean largeProblem, Boolean covarianceWeighting, String statusText, int statusProgress, Algorithm algorithm = DefaultAlgorithm)
            where T : IRealNumber<T>
        {
            return Start(func, xStart, p, weights, bndL, bndU, epsx, null, null, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress, algorithm);
        }

        /// <summary>
        /// Start-Funktion
        /// </summary>
        /// <typeparam name="T">Some kind of real number type.</typeparam>
        /// <param name="func">The objective function.</param>
        /// <param name="xStart">the current point of the optimization.</param>
        /// <param name="p">additional parameters for func.</param>
        /// <param name="weights">User weighting (array) for each residual, may be null.</param>
        /// <param name="bndL">lower bound on x.</param>
        /// <param name="bndU">upper bound on x.</param>
        /// <param name="epsx">the accuracy for termination (default = 1e-9).</param>
        /// <param name="initCompress">Init compress function before reading the Jacobi matrix</param>
        /// <param name="compress">Compress function after reading the Jacobi matrix</param>
        /// <param name="worker">Background task thread - if null then the console will output progress.</param>
        /// <param name="e">Background task eventargs</param>
        /// <param name="largeProblem">Large problems report the progress of every computation step.</param>
        /// <param name="statusText">additional status text for the worker.</param>
        /// <param name="statusProgress">status progress info for the worker.</param>
        /// <param name="algorithm">Optimization algorithm to use.</param>
        /// <param name="fpRecoverySate">Floating point recovery state for this calculation</param>
        /// <param name="storeTempDebugInfo">Temporary debug informations</param>
        /// <returns></returns>
        public static T[] Start<T>(ObjectiveFunction<T> func, T[] xStart, T[] p, Double[] weights, Double[] bndL, Double[] bndU, Double epsx, InitCompressFunction initCompress, CompressFunction compress, BackgroundWorker worker, DoWorkEventArgs e, Boolean largeProblem, Boolean covarianceWeighting, String statusText, int statusProgress, Algorithm algorithm = DefaultAlgorithm, String fpRecoverySate = null, StoreTempDebugInfoFunction storeTempDebugInfo = null)
            where T : IRealNumber<T>
        {
            // Only UncNumber is supported; the casts through object reinterpret the generic arrays
            // and delegate as UncNumber ones, which only works because T is UncNumber here.
            if ((object)xStart is UncNumber[])
            {
                ObjectiveFunction<UncNumber> func2 = (ObjectiveFunction<UncNumber>)(object)func;

                // Copy in des UncNumber Start Array
                UncNumber[] xStart2 = new UncNumber[xStart.Length];
                Array.Copy(xStart, xStart2, xStart.Length);

                // Copy in des UncNumber Param Start Array
                UncNumber[] p2 = new UncNumber[p.Length];
                Array.Copy(p, p2, p.Length);

                // LM = Levenberg-Marquardt
                UncNumber[] Start2 = null;
                if (algorithm == Algorithm.LevenbergMarquardt)
                {
                    // optimize Levenberg-Marquardt
                    Start2 = OptimizerLevenbergMarquardt.Start(func2, xStart2, p2, weights, bndL, bndU, epsx, initCompress, compress, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress, fpRecoverySate, storeTempDebugInfo);
                }
                else
                {
                    // optimize Trust-Region
                    Start2 = OptimizerTrustRegion.Start(func2, xStart2, p2, weights, bndL, bndU, epsx, initCompress, compress, worker, e, largeProblem, covarianceWeighting, statusText, statusProgress);
                }

                // A null result means cancellation, and it is passed on as null instead of an
                // array.
                if (Start2 == null)
                    return null;

                // Copy in des Eingansvektors
                T[] start = new T[Start2.Length];
                Array.Copy(Start2, start, Start2.Length);

                // Return
                return start;
            }
            else
            {
                // Any other T throws, even though the generic constraint allows it.
                throw new Exception("Optimizer only implemented for " + typeof(UncNumber).FullName);
            }
        }

        /// <summary>
        /// The optional prefix is joined with ", ", e.g. "Fit A" and "Iteration: 3" give "Fit A,
        /// Iteration: 3".
        /// </summary>
        internal static void ReportStatus(BackgroundWorker worker, String statusText, int statusProgress, String status)
        {
            StringBuilder message = new StringBuilder();
            if (!String.IsNullOrEmpty(statusText))
            {
                message.Append(statusText + ", ");
            }
            message.Append(status);
            if (worker != null)
            {
                worker.ReportProgress(statusProgress, message.ToString());
            }
            else
            {
                Console.WriteLine(message.ToString());
            }
        }

        /// <summary>
        /// Sets e.Cancel as well as returning true, so the caller can just return; a null worker
        /// never cancels.
        /// </summary>
        internal static Boolean CancellationPending(BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (worker != null)
            {
                if (worker.CancellationPending == true)
                {
                    e.Cancel = true;
                    return true;
                }
            }
            return false;
        }
    }


    /// <summary>
    /// Fits with the MKL trust-region solver on double values, then builds uncertainties for the
    /// result by linear propagation of the measurement uncertainties in p through the
    /// pseudo-inverse of the whitened Jacobian.
    /// </summary>
    internal static class OptimizerTrustRegion
    {
        public static UncNumber[] Start(ObjectiveFunction<UncNumber> func, UncNumber[] xStart, UncNumber[] p, Double[] weights, Double[] bndL, Double[] bndU, Double epsx, InitCompressFunction initCompress, CompressFunction compress, BackgroundWorker worker, DoWorkEventArgs e, Boolean largeProblem, Boolean covarianceWeighting, String statusText, int statusProgress)
        {
            // Sides without a bound are replaced by ±1e6, since the bounded solver needs finite
            // limits.
            var maxDefaultParam = 1000000;
            DateTime startTime = DateTime.Now;

            // Inform BackgroundWorker/Console about the Prepare computation
            if (largeProblem)
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Initializing optimizer ...");
            }

            // number of iterations
            int noi = 0;

            // information
            string info = "";

            // number of x parameters
            int nox = xStart.Length;

            // number of p parameters
            int nop = p.Length;

            // Compute the return type of the function
            int nof = 0;

            // check for NaN
            bool hasInputNaN = false;
            // If any start value is NaN, the start vector comes back unchanged and without
            // propagated uncertainties, not as null.
            foreach (var x in xStart)
            {
                hasInputNaN |= Double.IsNaN(x.Value);
            }

            if (hasInputNaN)
            {
                return xStart;
            }

            UncNumber[] xBaseInput = new UncNumber[nox];
            for (int i = 0; i < nox; i++)
            {
                // Each x entry gets its own unit uncertainty around zero; added to the current
                // value, it makes the residual uncertainties record derivatives with respect to x,
                // which GetJacobi2 reads out.
                xBaseInput[i] = new UncNumber(0, 1);
            }
            UncNumber[] x2 = new UncNumber[nox];
            UncNumber[] xValues = new UncNumber[nox];
            for (int i = 0; i < nox; i++)
            {
                // The casts keep only the values, so residuals computed from xValues and pValues
                // carry no uncertainty.
                xValues[i] = (UncNumber)xStart[i].Value;
            }
            UncNumber[] pValues = new UncNumber[nop];
            for (int i = 0; i < nop; i++)
            {
                pValues[i] = (UncNumber)p[i].Value;
            }
            // One plain evaluation sets the residual count; every later call must return the same
            // number of residuals.
            nof = func(xValues, pValues, false).Length;

            UncNumber[] f_depends_on_x2 = null;
            UncNumber[] f_depends_on_p = null;
            double[] h = null;
            bool userWeighting = (weights != null);
            bool upper = true;
            // The residual covariance matrix is created only when needed and reused in every
            // iteration, then replaced in place by its Cholesky factor.
            HugeMatrix<Double> inv_j_h_g = covarianceWeighting ? new HugeMatrix<Double>(nof, nof, false, true) : null;

            double[,] j_h_x = null;


            // array of size m (m being the dimension of x)
            double[] start = new double[nox];

            for (var idxX = 0; idxX < nox; idxX++)
            {
                start[idxX] = xStart[idxX].Value;
            }

            // array of size m that contains the lower bounds for variables. if lower  bounds are unbounded, set bndl[i] to -1.0e+06
            double[] bndl = new double[nox];

            if (bndL != null)
            {
                for (var idxX = 0; idxX < nox; idxX++)
                {
                    // Only an infinite bound is replaced; any finite bound, even beyond ±1e6, is
                    // used as given.
                    bndl[idxX] = (bndL[idxX] == double.NegativeInfinity) ? -maxDefaultParam : bndL[idxX];

                }
            }
            else
            {
                for (var idxX = 0; idxX < nox; idxX++)
                {
                    bndl[idxX] = -maxDefaultParam;
                }
            }

            // array of size m that contains the upper bounds for variables. if upper bounds are unbounded, set bndu[i] to 1.0e+06
            double[] bndu = new double[nox];
            if (bndU != null)
            {
                for (var idxX = 0; idxX < nox; idxX++)
                {
                    // Same rule as for the lower bounds: only +infinity becomes 1e6.
                    bndu[idxX] = (bndU[idxX] == double.PositiveInfinity) ? maxDefaultParam : bndU[idxX];
                }
            }
            else
            {
                for (var idxX = 0; idxX < nox; idxX++)
                {
                    bndu[idxX] = maxDefaultParam;
                }
            }

            info = "";

            // Trust-Region delegates
            ObjectiveFunctionDelegate fcn = delegate (ref int _m, ref int _n, double[] _x, double[] _f)
            {
                // The solver calls fcn once per residual evaluation, so noi counts evaluations
                // rather than outer iterations.
                info = "Iteration: " + (++noi) + ", Nox: " + nox + ", Nop: " + nop + ", Nof: " + nof;

                // Inform BackgroundWorker/Console that we need h
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer needs h");
                }

                // update the parameter vector
                for (int i = 0; i < _n; i++)
                {
                    // derivatives
                    x2[i] = xBaseInput[i] + (UncNumber)_x[i];

                    // values
                    xValues[i] = (UncNumber)_x[i];
                }

                // Inform BackgroundWorker/Console that we compute f
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes f");
                }
                // The residuals kept here depend on x through the unit inputs; fjac builds the
                // Jacobian from them, so fcn must run at the same x before fjac.
                f_depends_on_x2 = func(x2, pValues, false);

                // Inform BackgroundWorker/Console that we compute g
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes g");
                }
                double[] g_depends_on_x = new double[nof];
                if (userWeighting)
                {

                    for (int idx = 0; idx < nof; idx++)
                    {
                        // weights must hold nof entries; each residual is scaled by its weight.
                        g_depends_on_x[idx] = f_depends_on_x2[idx].Value * weights[idx];
                    }
                }
                else
                {
                    for (int idx = 0; idx < nof; idx++)
                    {
                        g_depends_on_x[idx] = f_depends_on_x2[idx].Value;
                    }
                }

                // Inform BackgroundWorker/Console that we compute h
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes h");
                }
                if (covarianceWeighting)
                {
                    // Inform BackgroundWorker/Console that we compute cov(f)
                    if (largeProblem)
                    {
                        Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes cov(f)");
                    }
                    // Here x is plain and p keeps its uncertainties, so the result carries only
                    // the measurement uncertainty; its covariance C is computed again at every
                    // point.
                    f_depends_on_p = func(xValues, p, false);
                    inv_j_h_g.Transposed = false;
                    HighPerformance.HugeComputeCovariance(f_depends_on_p, inv_j_h_g, upper);

                    // Inform BackgroundWorker/Console that we compute cholesky(cov(f))
                    if (largeProblem)
                    {
                        Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes cholesky(cov(f))");
                    }
                    // With C = U^T U, solving U^T h = g whitens the residuals so the least-squares
                    // norm equals g^T C^-1 g. A covariance that is not positive definite breaks
                    // this step.
                    MKL.HugeCholesky(inv_j_h_g, upper);
                    inv_j_h_g.Transposed = upper;
                    h = MKL.HugeDot_invTriagA_B(inv_j_h_g, upper, g_depends_on_x);
                }
                else
                {
                    h = g_depends_on_x;
                }

                // output
                for (int i = 0; i < nof; i++)
                {
                    _f[i] = h[i];
                }

                // Calculate 2-Norm for f
                double tmpDouble = 0;
                // The reported error is the squared 2-norm, e.g. residuals 3 and 4 give 25.
                for (int i = 0; i < _m; i++)
                {
                    tmpDouble += _f[i] * _f[i];
                }

                // Inform BackgroundWorker/Console that we are finished (Status)
                Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Error: " + tmpDouble.ToString("F9"));
            };

            // objective Jacobi matrix
            ObjectiveJacobianMatrixDelegate fjac = delegate (ref int _m, ref int _n, double[] _x, double[,] _fjac)
            {
                // Inform BackgroundWorker/Console that we need J_h,x
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer needs J_h,x");
                }

                // Inform BackgroundWorker/Console that we compute J_f,x
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes J_f,x");
                }
                // The Jacobian is read from f_depends_on_x2 as left by the last fcn call, not from
                // _x.
                Number[][] j_f_x = GenericUnc<UncList, UncNumber>.GetJacobi2((UncList)f_depends_on_x2, (UncList)x2);

                // Inform BackgroundWorker/Console that we compute J_g,x
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes J_g,x");
                }
                double[,] j_g_x = new double[nof, nox];

                // we need user weighting (so we will use it)
                if (userWeighting)
                {
                    for (int idx = 0; idx < nof; idx++)
                    {
                        double weight = weights[idx];
                        // Weights equal to 1 skip the multiplication; the result is the same.
                        if (weight != 1)
                        {
                            for (int i = 0; i < nox; i++)
                            {
                                j_g_x[idx, i] = j_f_x[idx][i].Value * weight;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < nox; i++)
                            {
                                j_g_x[idx, i] = j_f_x[idx][i].Value;
                            }
                        }
                    }
                }
                else
                {
                    for (int idx = 0; idx < nof; idx++)
                    {
                        for (int i = 0; i < nox; i++)
                        {
                            j_g_x[idx, i] = j_f_x[idx][i].Value;
                        }
                    }
                }

                // Inform BackgroundWorker/Console that we compute J_h,x
                if (largeProblem)
                {
                    Optimizer.ReportStatus(worker, statusText, statusProgress, info + ", Optimizer computes J_h,x");
                }

                // Transform with inverse Cholesky Factor
                if (covarianceWeighting)
                {
                    // The Jacobian is whitened with the same factor as the residuals, so both
                    // describe the same problem.
                    j_h_x = MKL.HugeDot_invTriagA_B(inv_j_h_g, upper, j_g_x);
                }
                else
                {
                    j_h_x = j_g_x;
                }

                for (int i = 0; i < nof; i++)
                {
                    for (int j = 0; j < nox; j++)
                    {
                        // The solver expects the Jacobian transposed, nox by nof, so the indices
                        // are swapped.
                        _fjac[j, i] = j_h_x[i, j];
                    }
                }
            };

            // cancelfct delegate Test if abort button was pressed
            CancelFunctionDelegate cancelfct = delegate ()
            {
                return Optimizer.CancellationPending(worker, e);
            };


            // Compute the accuracy
            double tmpEpsX = epsx > 0 ? epsx : 1.0e-9;

            // optimize
            double[] outXStart = null;
            // outFStart and outFjac are not used later; the propagation reuses j_h_x and the
            // residuals from the last fjac call.
            double[] outFStart = null;
            double[,] outFjac = null;

            // without bounds
            if ((bndL == null) && (bndU == null))
            {

                Optimizer.ReportStatus(worker, statusText, statusProgress, "Solving a nonlinear least squares problem without constraints");
                Optimizer.ReportStatus(worker, statusText, statusProgress, "using the Trust-Region algorithm");
                MKLOptimizer.Start(fcn, fjac, start, nof, out outXStart, out outFStart, out outFjac, tmpEpsX, cancelfct);

            }
            // with bounds
            else
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Solving a nonlinear least squares problem with linear (bound) constraints");
                Optimizer.ReportStatus(worker, statusText, statusProgress, "using the Trust-Region algorithm");
                MKLOptimizer.Start(fcn, fjac, start, bndl, bndu, nof, out outXStart, out outFStart, out outFjac, tmpEpsX, cancelfct);
            }

            // A cancel inside the solver is checked here again so no propagation runs on a partial
            // result.
            if (Optimizer.CancellationPending(worker, e))
            {
                return null;
            }

            // start of the uncertainty computation
            DateTime we = DateTime.Now;

            // create output vector for the optimized x values with uncertainties
            UncNumber[] Inputs = new UncNumber[nox];

            // Update the x values so that we have access to the Uncertainty calculations
            for (int idx = 0; idx < nox; idx++)
            {
                xValues[idx] = (UncNumber)outXStart[idx];
            }
            // Evaluated at the solution with the uncertain p and the debug flag on; the result is
            // the input for the output covariance and the sparse p Jacobian.
            f_depends_on_p = func(xValues, p, true);

            // Inform BackgroundWorker/Console that we compute J_x,h
            if (largeProblem)
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_x,h");
            }

            // J_x,h is the pseudo-inverse of the whitened Jacobian at the solution, nox by nof, so
            // it also works when the problem is not square.
            double[,] j_h_x_Inv = MKL.PseudoInv(j_h_x);
            if (Optimizer.CancellationPending(worker, e))
            {
                return null;
            }

            // Inform BackgroundWorker/Console that we compute J_x,g
            if (largeProblem)
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_x,g");
            }

            double[,] inv_j_g_x;
            if (covarianceWeighting)
            {
                inv_j_h_g.Transposed = false;
                // The covariance is computed again at the solution because the factor from the
                // last iteration may belong to another point.
                HighPerformance.HugeComputeCovariance(f_depends_on_p, inv_j_h_g, upper);
                MKL.HugeCholesky(inv_j_h_g, upper);
                inv_j_h_g.Transposed = upper;

                // Multiplying by the inverse factor maps the change back from whitened to weighted
                // residuals.
                inv_j_g_x = MKL.HugeDot_B_invTriagA(j_h_x_Inv, inv_j_h_g, upper);
                // The matrix is disposed of only on this path; it is not used again.
                inv_j_h_g.Dispose();
            }
            else
            {
                //J_g,x = J_f,x
                inv_j_g_x = j_h_x_Inv;
            }

            // Inform BackgroundWorker/Console that we compute J_x,f
            if (largeProblem)
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_x,f");
            }

            double[,] inv_j_f_x;
            if (userWeighting)
            {
                inv_j_f_x = new double[nox, nof];
                for (int i = 0; i < nof; i++)
                {
                    double weigth = weights[i];
                    if (weigth != 1)
                    {
                        for (int j = 0; j < nox; j++)
                        {
                            // The sensitivity to the raw residual f is weight times the one to g =
                            // weight * f.
                            inv_j_f_x[j, i] = inv_j_g_x[j, i] * weigth;
                        }
                    }
                    else
                    {
                        for (int j = 0; j < nox; j++)
                        {
                            inv_j_f_x[j, i] = inv_j_g_x[j, i];
                        }
                    }
                }
            }
            else
            {
                inv_j_f_x = inv_j_g_x;
            }
            if (Optimizer.CancellationPending(worker, e))
            {
                return null;
            }

            // Inform BackgroundWorker/Console that we compute J_f
            if (largeProblem)
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_f");
            }

            int[] ids = null;
            // ids lists the uncertainty sources of p that the sparse Jacobian columns refer to;
            // the output numbers use these ids.
            MKLSparseMatrixCSR j_f_p_Sparse = HighPerformance.CSRJacobiStdUnc(f_depends_on_p, out ids);

            // Inform BackgroundWorker/Console that we compute x
            if (largeProblem)
            {
                Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes x");
            }

            if (initCompress != null)
            {
                // initCompress sees the full id list once before the per-parameter loop.
                initCompress(ids);
            }

            for (int j = 0; j < nox; j++)
            {
                if (Optimizer.CancellationPending(worker, e))
                {
                    return null;
                }

                // Compress
                int[] newIndex = new int[ids.Length];
                ids.CopyTo(newIndex, 0);

                // Compute StdUnc
                double[] value = new double[nof];
                for (int i = 0; i < nof; i++)
                {
                    // The minus sign comes from the implicit function at the optimum: dx/dp =
                    // -J_x,f · J_f,p.
                    value[i] = -inv_j_f_x[j, i];
                }
                // The row of -J_x,f times the sparse J_f,p gives the derivatives of x_j with
                // respect to each uncertainty source.
                double[] valueProduct = MKL.CSRDot(value, j_f_p_Sparse);

                // Compress
                if (compress != null)
                {
                    compress(ref newIndex, ref valueProduct, j);
                }

                // Compute an uncertainty number input variable
                Inputs[j] = HighPerformance.CreateUncNumber(outXStart[j], newIndex, valueProduct);
            }

            if (Optimizer.CancellationPending(worker, e))
            {
                return null;
            }

            // output the timing results for the optimization
            DateTime end = DateTime.Now;
            // The time is split into optimization plus propagation, with their sum.
            Optimizer.ReportStatus(worker, statusText, statusProgress, "Optimization Total Time (ms): " + (we - startTime).TotalMilliseconds.ToString() + " + " + (end - we).TotalMilliseconds.ToString() + " = " + (end - startTime).TotalMilliseconds.ToString());

            // return the optimized parameters with their uncertainties
            return Inputs;
        }
    }
}
