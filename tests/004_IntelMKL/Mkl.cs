/*
 * Shared helpers for the IntelMKL tests. They compare arrays element by element to a number of
 * decimal places and convert HugeMatrix and one-based CSR matrices to plain two-dimensional
 * arrays.
 */
using Sellania.IntelMKL;
using Xunit;

namespace Sellania.Tests.IntelMKL
{
    /// <summary>Comparisons and conversions the 004 tests share.</summary>
    internal static class Mkl
    {
        /// <summary>
        /// The decimal-place count passed to xUnit's Assert.Equal for doubles, which rounds both
        /// values to that many places before comparing them.
        /// </summary>
        public const int Digits = 10;

        public static void Equal(double[] expected, double[] actual, int digits = Digits)
        {
            // Lengths are compared first so that the loop never indexes past the end of actual.
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], digits);
            }
        }

        public static void Equal(double[,] expected, double[,] actual, int digits = Digits)
        {
            Assert.Equal(expected.GetLength(0), actual.GetLength(0));
            Assert.Equal(expected.GetLength(1), actual.GetLength(1));
            for (int i = 0; i < expected.GetLength(0); i++)
            {
                for (int j = 0; j < expected.GetLength(1); j++)
                {
                    Assert.Equal(expected[i, j], actual[i, j], digits);
                }
            }
        }

        public static void Equal(ComplexDouble expected, ComplexDouble actual, int digits = Digits)
        {
            Assert.Equal(expected.real, actual.real, digits);
            Assert.Equal(expected.imag, actual.imag, digits);
        }

        /// <summary>A huge matrix with the elements of a, stored as asked.</summary>
        public static HugeMatrix<double> Huge(double[,] a, bool transposed)
        {
            // Elements are written through the indexer, so h[i,j] equals a[i,j] whichever storage
            // order is chosen.
            HugeMatrix<double> h = new HugeMatrix<double>(a.GetLength(0), a.GetLength(1), transposed, true);
            for (int i = 0; i < a.GetLength(0); i++)
            {
                for (int j = 0; j < a.GetLength(1); j++)
                {
                    h[i, j] = a[i, j];
                }
            }
            return h;
        }

        public static double[,] Dense(HugeMatrix<double> h)
        {
            double[,] a = new double[h.NRows, h.NColumns];
            for (int i = 0; i < h.NRows; i++)
            {
                for (int j = 0; j < h.NColumns; j++)
                {
                    a[i, j] = h[i, j];
                }
            }
            return a;
        }

        /// <summary>The dense form of a one-based CSR matrix.</summary>
        public static double[,] Dense(MKLSparseMatrixCSR a)
        {
            double[,] d = new double[a.nRows, a.nColumns];
            for (int i = 0; i < a.nRows; i++)
            {
                // rowIndex and columns are one-based. With rowIndex {1,3,4}, row 0 holds p = 0 and
                // 1, and row 1 holds p = 2.
                for (int p = a.rowIndex[i] - 1; p < a.rowIndex[i + 1] - 1; p++)
                {
                    // Entries that repeat a column within a row are summed.
                    d[i, a.columns[p] - 1] += a.values[p];
                }
            }
            return d;
        }
    }
}
