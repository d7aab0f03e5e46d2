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
