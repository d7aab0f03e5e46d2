using System.ComponentModel;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// A function of plain values, y = f(x), run from a background worker; it may set e.Cancel
    /// to stop the evaluation.
    /// </summary>
    public delegate double[] NumericalFunctionDelegate2(double[] x, BackgroundWorker worker, DoWorkEventArgs e);
}
