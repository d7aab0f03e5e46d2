/*
 * Declares the callback types the optimizer takes: an objective over values and parameters, hooks
 * that prepare and shrink each result's dependency list, a debug-info hook, and an algorithm
 * choice.
 */
using Sellania.IntelMKL;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Misc;
using Sellania.UncLib.LinProp;
using System.ComponentModel;

namespace Sellania.UncLib.Optimization
{
  public delegate T[] ObjectiveFunction<T>(T[] x, T[] p, bool debug);
  public delegate void InitCompressFunction(int[] internalIds);
  /// <summary>
  /// Receives the ids and Jacobian row of result i by reference, so it may replace either array,
  /// for example with shorter ones.
  /// </summary>
  public delegate void CompressFunction(ref int[] xiInternalIds, ref double[] xiJacobi, int i);

  public delegate void StoreTempDebugInfoFunction(BackgroundWorker worker, DoWorkEventArgs e);

  public enum ComputeInvJacobiAlgorithm
  {
    Cholesky,
    Eig,
    EigRelativelyRobustRepresentations
  }
}
