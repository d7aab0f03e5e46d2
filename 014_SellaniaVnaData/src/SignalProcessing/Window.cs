using System;

using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.SignalProcessing
{
    /// <summary>
    /// Abstract base class for window functions.
    /// </summary>
    public abstract class Window
    {
        /// <summary>Applies window function to an array</summary>
        /// <param name="data">data values</param>
        /// <returns>windowed data</returns>
        public abstract T[] Apply<T>(T[] data) where T : INumber<T>, new();

        /// <summary>Applies window function to an array</summary>
        /// <param name="data">data values</param>
        /// <returns>windowed data</returns>
        public double[] Apply(double[] data)
        {
            // The doubles are lifted into Number so the generic Apply can run, and only the values
            // are read back.
            Number[] _data = Convert.ToReal<Number>(data);
            Number[] _result = Apply(_data);

            // A null result gives an empty array.
            int n = _result != null ? _result.Length : 0;

            double[] result = new double[n];
            for (int i = 0; i < n; i++)
                result[i] = _result[i].Value;

            return result;
        }

        /// <summary>
        /// Multiplies data[k] by w(x) with x = 2k/(N-1) - 1 running from -1 to 1 over the N
        /// values; a single value is multiplied by w(0).
        /// </summary>
        protected static T[] Scale<T>(T[] data, Func<double, double> w) where T : INumber<T>, new()
        {
            int n = data.Length;
            T[] result = new T[n];
            for (int k = 0; k < n; k++)
            {
                T f = new T();
                f.InitDbl(w(n > 1 ? 2.0 * k / (n - 1) - 1.0 : 0.0));
                result[k] = data[k].Multiply(f);
            }
            return result;
        }
    }

    /// <summary>
    /// A rectangular window function 
    /// <remarks>The rectangular window does not change data and therefore represents unwindowed data.</remarks>
    /// </summary>
    public class RectangularWindow : Window
    {
        /// <summary>Applies window function to an array</summary>
        /// <param name="data">data values</param>
        /// <returns>windowed data</returns>
        public override T[] Apply<T>(T[] data)
        {
            // The same array instance is returned, so changes made by the caller affect the input.
            return data;
        }
    }
}
