using System;
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core.Ndims
{
    /// <summary>
    /// N-dimensional array of real numbers (Number or an UncNumber). A new array is empty (0 by 0).
    /// </summary>
    [Serializable]
    public class RealNArray<T> : NArray<RealNArray<T>, T> where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// The values as plain doubles, in flat (column-major) order.
        /// </summary>
        public double[] DblValue()
        {
            double[] result = new double[numel];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = data[i].Value;
            }
            return result;
        }

        public RealNArray<T> Abs() { return Map(x => x.Abs()); }

        /// <summary>
        /// 1 where a &gt; 0, 0 where a = 0, -1 where a &lt; 0.
        /// </summary>
        public RealNArray<T> Sign() { return Map(x => x.Sign()); }

        /// <summary>
        /// atan2(this, b), element by element.
        /// </summary>
        public RealNArray<T> Atan2(RealNArray<T> b) { return Zip(b, (x, y) => x.Atan2(y)); }
    }
}
