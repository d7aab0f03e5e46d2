using System.ComponentModel;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Adapts a NumericalFunctionDelegate to a NumericalFunctionDelegate2 that ignores the
    /// worker and its event arguments.
    /// </summary>
    public class NumericalFunctionHelper
    {
        private NumericalFunctionDelegate f;

        public NumericalFunctionHelper(NumericalFunctionDelegate f)
        {
            this.f = f;
        }

        public double[] Function(double[] x, BackgroundWorker worker, DoWorkEventArgs e)
        {
            return f(x);
        }
    }
}
