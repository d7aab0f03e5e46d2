using System.Threading.Tasks;
using System.ComponentModel;

namespace Sellania.UncLib.LinProp
{
  /// <summary>
  /// This class contains methods for implementing a numerical evaluation
  /// of the uncertainties on functions with a naturally uncorrelated
  /// list of input quantities.
  /// </summary>
  public static class UncNumerical
  {
    /// <summary>
    /// This function has signatures not involving a step vector
    /// This is a common code for NumericalStep
    /// </summary>
    public static UncNumber[] NumericalStep(NumericalFunctionDelegate f, UncNumber[] x, bool forceNonParallel = false)
    {
      var helper = new NumericalFunctionHelper(f);
      return NumericalStep(helper.Function, x, null, null, forceNonParallel);
    }

    /// <summary>
    /// This one uses also the step vector
    /// This is a common code for NumericalStep
    /// </summary>
    public static UncNumber[] NumericalStep(NumericalFunctionDelegate f, UncNumber[] x, double[] dx, bool forceNonParallel = false)
    {
      var helper = new NumericalFunctionHelper(f);
      return NumericalStep(helper.Function, x, dx, null, null, forceNonParallel);
    }

    /// <summary>
    /// This function has signatures not involving a step vector
    /// This function has signatures involving the background worker.
    /// In this case cancellation results in returning null
    /// This is a common code for NumericalStep
    /// </summary>
    public static UncNumber[] NumericalStep(NumericalFunctionDelegate2 f, UncNumber[] x, BackgroundWorker worker, DoWorkEventArgs e, bool forceNonParallel = false)
    {
      int nx = x.Length;
      var dx = new double[nx];
      // The default step is each input's standard uncertainty, so an input with zero uncertainty
      // is never evaluated.
      for (int i = 0; i < nx; i++)
        dx[i] = x[i].StdUnc;
      return NumericalStep(f, x, dx, worker, e, forceNonParallel);
    }

    /// <summary>
    /// This function uses also the step vector
    /// This function has signatures involving the background worker.
    /// In this case cancellation results in returning null
    /// This is the most complete signature, including support for parallel calculation
    /// variability of the step vector, and possible cancellation of the calculation.
    /// </summary>
    public static UncNumber[] NumericalStep(NumericalFunctionDelegate2 f, UncNumber[] x, double[] dx, BackgroundWorker worker, DoWorkEventArgs e, bool forceNonParallel = false)
    {
      int nx = x.Length;
      var x_values = new double[nx];
      for (int i = 0; i < nx; i++)
        x_values[i] = x[i].Value;
      double[] y_values = null; // guarantee initialization before parallel.for even if nx = 0
      var y_values2 = new double[nx][];
      var ops = new ParallelOptions();
      // A limit of 1 runs the evaluations in order on one thread; -1 puts no limit on the degree
      // of parallelism.
      ops.MaxDegreeOfParallelism = forceNonParallel ? 1 : -1;
      // Indices 0..nx-1 each evaluate f with one input shifted; index nx evaluates f at the
      // unshifted point, so f runs nx+1 times and each index writes only its own slot.
      Parallel.For(0, nx + 1, ops, i =>
      {
        if (i < nx)
        {
          if (dx[i] != 0.0)
          {
            var z_values = new double[nx];
            for (int k = 0; k < nx; k++)
              z_values[k] = x_values[k];
            z_values[i] = x_values[i] + dx[i];
            y_values2[i] = f(z_values, worker, e);
          }
          else // shortcut, save the computation, we don't need it
            y_values2[i] = null;
        }
        else
          y_values = f(x_values, worker, e);
      }
      );
      // Cancellation is only checked after every evaluation has finished, so a cancelled run still
      // waits for all calls to f.
      if (e != null && e.Cancel)
        return null;
      // sequential
      for (int i = 0; i < nx; i++)
      {
        // A zero step skipped its evaluation; using the unshifted outputs makes its difference,
        // and so its sensitivity, zero.
        if (y_values2[i] == null)
          y_values2[i] = y_values;
      }

      // Every shifted evaluation must return at least ny outputs, or the indexing below throws.
      int ny = y_values.Length;
      var res = new UncNumber[ny];
      for (int j = 0; j < ny; j++)
      {
        var der = new double[nx];
        for (int k = 0; k < nx; k++)
        {
          double diff = y_values2[k][j] - y_values[j];
          // Example: y shifts from 2.0 to 2.5 with dx 0.1, giving a sensitivity of 5.0; with dx 0
          // the difference is 0 and the result stays 0.
          der[k] = diff == 0.0 ? 0.0 : diff / dx[k]; // 0.0 / 0.0 would be NaN 
        }
        res[j] = new UncNumber();
        res[j].Init(y_values[j], x, der);
      }
      return res;
    }

  }
}
