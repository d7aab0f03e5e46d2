
namespace Sellania.UncLib.Core.Special
{
    /// <summary>
    /// Comparisons of doubles.
    /// </summary>
    public static class DoubleHelper
    {
        /// <summary>
        /// True when a and b are equal or differ by at most tolerance relative to the larger of
        /// the two magnitudes.
        /// </summary>
        public static bool IsApproximatelyEqual(double a, double b, double tolerance = 1e-12)
        {
            if (a == b) return true;
            return System.Math.Abs(a - b) <= tolerance * System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
        }
    }
}
