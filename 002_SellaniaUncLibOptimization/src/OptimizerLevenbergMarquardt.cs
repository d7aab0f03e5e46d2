/*
 * Fits x by minimising the sum of squared residuals with alglib's reverse-communication
 * Levenberg–Marquardt loop, then returns each fitted x as an uncertain number carrying
 * sensitivities to the uncertainty sources behind p. On each request for f, the objective is
 * evaluated with x given unit uncertainty, optionally scaled by weights, and optionally whitened
 * by the Cholesky factor of the residual covariance that p's uncertainties induce. The Jacobian
 * request reuses the residuals, func_g and the Cholesky factor left by the latest f request. After
 * the loop, the pseudo-inverse of the last Jacobian is mapped back through the factor and the
 * weights, then multiplied with the sparse Jacobian of the final residuals. A binary recovery file
 * is restored on the first evaluation, rewritten at most every 12 hours, and deleted after a
 * completed run.
 */
using Sellania.IntelMKL;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Misc;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Sellania.UncLib.Optimization
{
  internal static class OptimizerLevenbergMarquardt
  {
    #region Methods

    /// <summary>
    /// weights, if given, needs one entry per residual, and bounds apply only when both bndL and
    /// bndU are non-null; the method returns null on cancellation and returns xStart unchanged if
    /// any start value is NaN.
    /// </summary>
    public static UncNumber[] Start(ObjectiveFunction<UncNumber> func,
                                    UncNumber[] xStart,
                                    UncNumber[] p,
                                    double[] weights,  // weights after multiplication covariance matrix inversion
                                    double[] bndL,
                                    double[] bndU,
                                    double epsx,
                                    InitCompressFunction initCompress,
                                    CompressFunction compress,
                                    BackgroundWorker worker, DoWorkEventArgs e,
                                    bool largeProblem,
                                    bool covarianceWeighting,
                                    string statusText, int statusProgress,
                                    string fpRecoverySate,
                                    StoreTempDebugInfoFunction storeTempDebugInfo)
    {
      // Start the clock
      var clockStart = DateTime.Now;

      if (largeProblem)
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Initializing optimizer ...");

      var noi = 0;
      var noX = xStart.Length;
      var noP = p.Length;

      var containsNan = false;
      foreach (var item in xStart)
        containsNan = containsNan || double.IsNaN(item.Value);

      if (containsNan)
        return xStart;

      //
      // Initialize
      //
      var x = new double[noX];
      // Unit-uncertainty seeds: adding state.x to them gives inputs whose Jacobi against xUnc is
      // the residual derivative with respect to x.
      var xUncInits = new UncNumber[noX];
      for (var i = 0; i < noX; i++)
        xUncInits[i] = new UncNumber(0, 1);
      var xUnc = new UncNumber[noX];
      var xValuesUnc = new UncNumber[noX];
      for (var i = 0; i < noX; i++)
      {
        if (double.IsNaN(xStart[i].Value))
          x[i] = 0;
        else
          x[i] = xStart[i].Value;

        // Plain values without uncertainty, used where only p's uncertainties should show up in
        // the result.
        xValuesUnc[i] = x[i];
      }
      var pValues = new UncNumber[noP];
      // Uncertainty is stripped from p here, so the residuals used for f and its Jacobian vary
      // only with x.
      for (var j = 0; j < noP; j++)
        pValues[j] = p[j].Value;

      // A probe evaluation whose only use is to learn the residual count noF.
      var noF = func(xValuesUnc, pValues, false).Length;
      var func_g = new UncNumber[noF];
      var func_Jfx = new UncNumber[noF];

      var h_values = new double[noF];

      var hasWeights = weights != null;

      var covInverting = true; // algortihm parameters

      // The noF by noF buffer is allocated only for covariance weighting, and it holds the
      // Cholesky factor between the f and Jacobian requests.
      var cov = covarianceWeighting ? new HugeMatrix<double>(noF, noF, false, true) : null;

      double[,] J_h_x = null;
      var state = new alglib.minlm.minlmstate();
      var rep = new alglib.minlm.minlmreport();

      //
      // Set up optimizer
      //
      alglib.minlm.minlmcreatefj(noX, noF, x, state);
      // The step-size threshold epsx is the only nonzero stopping value passed.
      alglib.minlm.minlmsetcond(state, 0, 0, epsx, 0);
      // With reporting on, alglib raises xupdated after each accepted step, which drives the
      // progress line and the NaN check below.
      alglib.minlm.minlmsetxrep(state, true);
      // Apply box constraints
      if (bndL != null && bndU != null)
      {
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Solving a nonlinear least squares problem with linear (bound) constraints");
        Optimizer.ReportStatus(worker, statusText, statusProgress, "using the Levenberg-Marquardt algorithm");

        alglib.minlm.minlmsetbc(state, bndL, bndU);
      }
      else
      {
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Solving a nonlinear least squares problem without constraints");
        Optimizer.ReportStatus(worker, statusText, statusProgress, "using the Levenberg-Marquardt algorithm");
      }

      if (Optimizer.CancellationPending(worker, e))
        return null;

      // Starting the timer now delays the first recovery write until 12 hours into the run.
      var recoveryStateTime = DateTime.Now;
      var recoveryStateMes = "";
      while (alglib.minlm.minlmiteration(state))
      {
        if (state.needf)
        {
          // A stored state is always saved during an f request, so a restored state is also
          // waiting for f, and the code below fills it in at the restored x; noi is restored too
          // and then incremented.
          if (noi == 0)
            RestoreRecoveryStateFile(fpRecoverySate, ref state, ref noi, ref J_h_x, worker, e, statusText, statusProgress);
          else
            StoreRecoveryStateFile(fpRecoverySate, state, noi, ref recoveryStateTime, 12, func, pValues, storeTempDebugInfo, worker, e, statusText, statusProgress);

          noi++;
          recoveryStateMes = "Iteration: " + noi + ", Nox: " + noX + ", Nop: " + noP + ", Nof: " + noF;

          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer needs h");

          // Update xValues and xValuesUnc
          //  The values have to be taken from state.x because they have been modified by bounds constraints
          for (var i = 0; i < noX; i++)
          {
            // state.x is read rather than x because the bounds may have moved the point.
            xUnc[i] = xUncInits[i] + state.x[i];
            xValuesUnc[i] = state.x[i];
          }

          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes f");

          // x uncertain, p plain: func_g later yields the Jacobian with respect to x only.
          func_g = func(xUnc, pValues, false);

          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes g");

          var g_values = new double[noF];
          if (hasWeights)
          {
            for (var j = 0; j < noF; j++)
              g_values[j] = func_g[j].Value * weights[j];
          }
          else
          {
            for (var j = 0; j < noF; j++)
              g_values[j] = func_g[j].Value;
          }

          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes h");

          if (covarianceWeighting)
          {
            // Covariance cov(f) of the function values with respect to the uncertainties of p
            if (largeProblem)
              Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes cov(f)");

            // x plain, p uncertain: the uncertainty of these residuals comes only from p, and
            // their covariance is what gets factorised.
            func_Jfx = func(xValuesUnc, p, false);
            cov.Transposed = false;
            HighPerformance.HugeComputeCovariance(func_Jfx, cov, covInverting);

            // Get cholesky decomposition
            if (largeProblem)
              Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes cholesky(cov(f))");

            // The factor overwrites cov in place and is reused by the next Jacobian request.
            MKL.HugeCholesky(cov, covInverting);
            cov.Transposed = covInverting;

            // h = inv(cholesky(cov_f)) * g, such that h^T * h = g^T * cov_f^-1 * g
            h_values = MKL.HugeDot_invTriagA_B(cov, covInverting, g_values);
          }
          else
          {
            h_values = g_values;
          }

          // Final sum
          double f = 0;
          // f is the squared norm of h, for example h = (3, 4) gives f = 25.
          for (var i = 0; i < noF; i++)
            f += h_values[i] * h_values[i];

          state.f = f;
        }
        if (state.needfij)
        {
          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer needs J_h,x");

          // A copy, so state.fi does not share storage with h_values, which without covariance
          // weighting is g_values itself.
          var h = new double[noF];
          for (var i = 0; i < noF; i++)
            h[i] = h_values[i];
          state.fi = h;

          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes J_f,x");

          // Rows per residual, columns per x, taken from func_g of the latest f request.
          var func_Jgx_raw = GenericUnc<UncList, UncNumber>.GetJacobi2((UncList)func_g, (UncList)xUnc);
          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes J_g,x");

          // Make J[k][g]:
          //                noF rows, noX columns, transpose = false
          var func_Jgx = new double[noF, noX];
          if (hasWeights)
          {
            for (var k = 0; k < noF; k++)
            {
              var weightK = weights[k];
              // A weight of exactly 1 skips the multiplication and gives the same values.
              if (weightK != 1)
              {
                for (var j = 0; j < noX; j++)
                  func_Jgx[k, j] = func_Jgx_raw[k][j].Value * weightK;
              }
              else
              {
                for (var j = 0; j < noX; j++)
                  func_Jgx[k, j] = func_Jgx_raw[k][j].Value;
              }
            }
          }
          else
          {
            for (var k = 0; k < noF; k++)
              for (var j = 0; j < noX; j++)
                func_Jgx[k, j] = func_Jgx_raw[k][j].Value;
          }

          if (largeProblem)
            Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Optimizer computes J_h,x");

          if (covarianceWeighting)
            J_h_x = MKL.HugeDot_invTriagA_B(cov, covInverting, func_Jgx);
          else
            J_h_x = func_Jgx;

          state.j = J_h_x;
        }

        if (state.xupdated)
        {
          Optimizer.ReportStatus(worker, statusText, statusProgress, recoveryStateMes + ", Error: " + state.f.ToString("F9"));

          // A NaN error stops iterating, but results are still read from alglib below.
          if (double.IsNaN(state.f))
            break;
        }

        if (Optimizer.CancellationPending(worker, e))
          break;
      }
      // A cancelled loop breaks out to here and the method returns null, so no result is built and
      // the recovery file is kept.
      if (Optimizer.CancellationPending(worker, e))
        return null;

      // Overwrites x with the solution alglib reports.
      alglib.minlm.minlmresults(state, ref x, rep);

      var clockOptimizerStop = DateTime.Now;

      //
      // Make result
      //
      var res = new UncNumber[noX];

      //
      // Compute uncertainty propagation from Jacobi
      //
      for (var i = 0; i < noX; i++)
        xValuesUnc[i] = x[i];
      // The final evaluation with uncertain p and debug on supplies both the final covariance and
      // the sparse Jacobian J_f.
      func_Jfx = func(xValuesUnc, p, true);

      if (largeProblem)
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_x,h");

      // noX by noF linearised map from a change in h to a change in x, built from the last
      // Jacobian request or from state.j after a restore.
      var J_x_h = MKL.PseudoInv(J_h_x);

      if (Optimizer.CancellationPending(worker, e))
        return null;

      if (largeProblem)
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_x,g");

      // Make J_x,g
      //
      //   J_x,g = J_x,h * J_h,g
      //
      //         J_x,g = J_x,h * inv(chol(cov_f))^T
      //     transp(J_x,g) = inv(chol(cov_f)) * transp(J_x,h)
      var J_x_g = J_x_h;

      // Refactors the covariance at the final x, then right-multiplies J_x,h by the inverse factor
      // to get J_x,g.
      if (covarianceWeighting)
      {
        cov.Transposed = false;
        HighPerformance.HugeComputeCovariance(func_Jfx, cov, covInverting);
        MKL.HugeCholesky(cov, covInverting);
        cov.Transposed = covInverting;

        J_x_g = MKL.HugeDot_B_invTriagA(J_x_g, cov, covInverting);

        // Disposed only here, because cov exists only with covariance weighting.
        cov.Dispose();
      }

      if (largeProblem)
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_x,f");

      // Without weights, J_x_f is the same array as J_x_g.
      var J_x_f = J_x_g;

      // Make J_x,f
      //
      //   J_x,f = J_x,h * J_h,g * J_g,f
      //     J_x,f = J_x,g * diag(weights)
      if (hasWeights)
      {
        // Column j is scaled by weights[j]: a weight of 2 doubles every entry of that column.
        J_x_f = new double[noX, noF];
        for (var j = 0; j < noF; j++)
        {
          var weightJ = weights[j];
          if (weightJ != 1)
          {
            // Multiply
            for (var i = 0; i < noX; i++)
              J_x_f[i, j] = J_x_g[i, j] * weightJ;
          }
          else
          {
            // Otherwise copy
            for (var i = 0; i < noX; i++)
              J_x_f[i, j] = J_x_g[i, j];
          }
        }
      }

      if (Optimizer.CancellationPending(worker, e))
        return null;

      if (largeProblem)
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes J_f");

      int[] internalIds;
      // Sparse Jacobian of the final residuals against their underlying uncertainty sources;
      // internalIds lists those sources, one per column.
      var J_f = HighPerformance.CSRJacobiStdUnc(func_Jfx, out internalIds);

      if (largeProblem)
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Uncertainty propagation computes x");

      if (initCompress != null)
        initCompress(internalIds);

      for (var i = 0; i < noX; i++)
      {
        if (Optimizer.CancellationPending(worker, e))
          return null;

        // Each x gets its own copy, so compress may change it without affecting the others.
        var xiInternalIds = new int[internalIds.Length];
        internalIds.CopyTo(xiInternalIds, 0);

        var vector = new double[noF];
        // Negated because x shifts to offset a residual change: dx = -J_x,f · J_f · d(sources).
        for (var j = 0; j < noF; j++)
          vector[j] = -J_x_f[i, j];

        // Row vector times the CSR matrix gives x_i's sensitivity to each source in internalIds.
        var xiJacobi = MKL.CSRDot(vector, J_f);

        if (compress != null)
          compress(ref xiInternalIds, ref xiJacobi, i);

        res[i] = HighPerformance.CreateUncNumber(x[i], xiInternalIds, xiJacobi);
      }

      if (Optimizer.CancellationPending(worker, e))
        return null;

      //
      // Delete recovery state file
      //
      DeleteRecoveryStateFile(fpRecoverySate);

      //
      // Stop the clock
      //
      var clockStop = DateTime.Now;

      // Reports the optimizer time plus the propagation time, summing to the total.
      Optimizer.ReportStatus(worker, statusText, statusProgress, "Optimization Total Time (ms): " + (clockOptimizerStop - clockStart).TotalMilliseconds + " + " + (clockStop - clockOptimizerStop).TotalMilliseconds + " = " + (clockStop - clockStart).TotalMilliseconds);

      return res;
    }

    /// <summary>
    /// Does nothing if the path is empty or the file is absent; on a deserialization error it
    /// reports and rethrows, leaving the file in place.
    /// </summary>
    private static void RestoreRecoveryStateFile(string fpRecoverySateFile, ref alglib.minlm.minlmstate state, ref int noi, ref double[,] j_h_x, BackgroundWorker worker, DoWorkEventArgs e, string statusText, int statusProgress)
    {
      // Restore recovery state
      if (!String.IsNullOrEmpty(fpRecoverySateFile) && File.Exists(fpRecoverySateFile))
      {
        Optimizer.ReportStatus(worker, statusText, statusProgress, "Optimizer restores recovery state");
        using (var fs = new FileStream(fpRecoverySateFile, FileMode.Open, FileAccess.Read))
        {
          var bf = new BinaryFormatter
          {
            AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
            Binder = new SimpleDeserializationBinder()
          };

          try
          {
            // The file holds a Tuple of the solver state and the iteration count, matching what
            // StoreRecoveryStateFile writes.
            var tt = (Tuple<alglib.minlm.minlmstate, int>)bf.Deserialize(fs);
            state = tt.Item1;
            noi = tt.Item2;
            // Taking the Jacobian from the restored state gives J_h_x a value before any new
            // Jacobian request.
            j_h_x = state.j;
          }
          catch (SerializationException ex)
          {
            Optimizer.ReportStatus(worker, statusText, statusProgress, "Failed to deserialize. Reason: " + ex.Message);
            throw;
          }
          finally
          {
            fs.Close();
          }
        }
      }
    }

    /// <summary>
    /// Writes only when more than the given hours have passed since t and a path is set; t is reset
    /// before writing, so a failed write still postpones the next attempt.
    /// </summary>
    private static void StoreRecoveryStateFile(string fpRecoverySateFile, alglib.minlm.minlmstate state, int noi, ref DateTime t, double hours, ObjectiveFunction<UncNumber> func, UncNumber[] pValues, StoreTempDebugInfoFunction storeTempDebugInfo, BackgroundWorker worker, DoWorkEventArgs e, string statusText, int statusProgress)
    {
      if ((DateTime.Now - t).TotalHours > hours && !String.IsNullOrEmpty(fpRecoverySateFile))
      {
        t = DateTime.Now;

        Optimizer.ReportStatus(worker, statusText, statusProgress, "Optimizer stores recovery state");
        // FileMode.Create replaces any earlier recovery file.
        var file = new FileStream(fpRecoverySateFile, FileMode.Create);
        var bf = new BinaryFormatter();
        try
        {
          bf.Serialize(file, Tuple.Create(state, noi));
        }
        catch (SerializationException ex)
        {
          Optimizer.ReportStatus(worker, statusText, statusProgress, "Failed to serialize. Reason: " + ex.Message);
          throw;
        }
        finally
        {
          file.Close();
        }

        // Store temp values
        var x = new UncNumber[state.x.Length];
        for (var i = 0; i < state.x.Length; i++)
          x[i] = state.x[i];

        // The return value is discarded; the call exists to run the objective at the current point
        // in debug mode.
        func(x, pValues, true);

        if (storeTempDebugInfo != null)
          storeTempDebugInfo(worker, e);
      }
    }

    /// <summary>
    /// A no-op when no path is set or the file does not exist.
    /// </summary>
    private static void DeleteRecoveryStateFile(string fpRecoverySateFile)
    {
      // Delete recovery state
      if (!String.IsNullOrEmpty(fpRecoverySateFile) && File.Exists(fpRecoverySateFile))
        File.Delete(fpRecoverySateFile);
    }

    #endregion Methods
  }
}
