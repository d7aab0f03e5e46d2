using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// MATLAB-like zeros and ones as plain and jagged arrays of any number type. Files that also
    /// use System.Array unqualified alias Array to System.Array in their project.
    /// </summary>
    public static class Array
    {
        /// <summary>
        /// n numbers set to value.
        /// </summary>
        private static T[] Filled1d<T>(int n, double value) where T : INumber<T>, new()
        {
            T[] a = new T[n];
            for (int i = 0; i < n; i++)
            {
                a[i] = new T();
                a[i].InitDbl(value);
            }
            return a;
        }

        public static T[] Zeros1d<T>(int n) where T : INumber<T>, new()
        {
            return Filled1d<T>(n, 0);
        }

        public static T[] Ones1d<T>(int n) where T : INumber<T>, new()
        {
            return Filled1d<T>(n, 1);
        }

        /// <summary>
        /// n1 rows of n2 zeros each.
        /// </summary>
        public static T[][] Zeros2d<T>(int n1, int n2) where T : INumber<T>, new()
        {
            T[][] a = new T[n1][];
            for (int i = 0; i < n1; i++)
            {
                a[i] = Filled1d<T>(n2, 0);
            }
            return a;
        }
    }
}
