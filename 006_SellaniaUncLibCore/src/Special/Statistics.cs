
namespace Sellania.UncLib.Core.Special
{
    /// <summary>
    /// Sample statistics of double arrays.
    /// </summary>
    public static class Statistics
    {
        /// <summary>
        /// Arithmetic mean; NaN for no samples.
        /// </summary>
        public static double Mean(double[] x)
        {
            int n = x != null ? x.Length : 0;
            double sum = 0;
            for (int i = 0; i < n; i++)
                sum += x[i];
            return sum / n;
        }

        /// <summary>
        /// Bias-corrected standard deviation (divided by n - 1); NaN for fewer than two samples.
        /// </summary>
        public static double Std(double[] x)
        {
            int n = x != null ? x.Length : 0;
            double mean = Mean(x), sum = 0;
            for (int i = 0; i < n; i++)
                sum += (x[i] - mean) * (x[i] - mean);
            return n > 1 ? System.Math.Sqrt(sum / (n - 1)) : double.NaN;
        }
    }
}
