using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Builds uncertain constants such as Const2018&lt;T&gt; from published values, relative
    /// standard uncertainties and correlation coefficients.
    /// </summary>
    public static class ConstHelper
    {
        /// <summary>
        /// One base input per row of correlation: standard normal (mean 0, standard uncertainty
        /// 1) and correlated as correlation says. Each input is new; its description is
        /// description + tab + "Contribution: k".
        /// </summary>
        public static Real<T>[] InitBaseInputs<T>(Number[][] correlation, string description) where T : IRealNumber<T>, new()
        {
            T[] inputs = UncList<T>.MultivariateNormal(new Number[correlation.Length], correlation, default(InputId), description);
            return System.Array.ConvertAll(inputs, a => (Real<T>)a);
        }

        /// <summary>
        /// value (1 + relStdUnc baseInput): the value with relative standard uncertainty relStdUnc
        /// carried by the standard base input.
        /// </summary>
        public static Real<T> InitRelUnc<T>(double value, double relStdUnc, Real<T> baseInput) where T : IRealNumber<T>, new()
        {
            T b = baseInput;
            return UncList<T>.Constant(value * relStdUnc).Multiply(b).Add(UncList<T>.Constant(value));
        }
    }
}
