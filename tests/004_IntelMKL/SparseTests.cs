using Sellania.IntelMKL;
using Xunit;

namespace Sellania.Tests.IntelMKL
{
    /// <summary>The one-based CSR routines against dense results.</summary>
    public class SparseTests
    {
        private static readonly double[,] A = { { 1, 0, 2 }, { 0, 3, 1 }, { 4, 0, 0 }, { 0, 0, 5 } };
        private static readonly double[,] B = { { 0, 1 }, { 2, 0 }, { 0, 3 } };
        private readonly MKLSparseMatrixCSR a = new MKLSparseMatrixCSR(A);

        [Fact]
        public void ProductsWithDenseVectorsAndMatrices()
        {
            double[] x = { 1, -1, 2 };
            double[] y = { 1, 2, 0, -1 };
            double[,] c = { { 1, 0, 0, 2 }, { 0, 1, -1, 0 } };
            Mkl.Equal(MKL.Dot(A, x), MKL.CSRDot(a, x));
            Mkl.Equal(MKL.Dot(y, A), MKL.CSRDot(y, a));
            Mkl.Equal(MKL.Dot(A, B), MKL.CSRDot(a, B));
            Mkl.Equal(MKL.Dot(c, A), MKL.CSRDot(c, a));
        }

        [Fact]
        public void ProductsOfTwoSparseMatrices()
        {
            MKLSparseMatrixCSR b = new MKLSparseMatrixCSR(B);
            MKLSparseMatrixCSR ab = MKL.CSRDotCSR(a, b);
            Mkl.Equal(MKL.Dot(A, B), Mkl.Dense(ab));
            Assert.Equal(new[] { 2, 1, 2, 2, 2 }, ab.columns);
            Mkl.Equal(MKL.Dot(A, B), MKL.CSRDot(a, b));
            using (HugeMatrix<double> h = new HugeMatrix<double>(4, 2, true, false))
            {
                MKL.HugeCSRDot(a, b, h);
                Mkl.Equal(MKL.Dot(A, B), Mkl.Dense(h));
            }
        }

        [Fact]
        public void TransposeAndTheCovarianceProduct()
        {
            MKLSparseMatrixCSR wide = new MKLSparseMatrixCSR(MKL.Transpose(A));
            MKLSparseMatrixCSR t = MKL.CSRTranspose(wide);
            Assert.Equal(a.values, t.values);
            Assert.Equal(a.columns, t.columns);
            Assert.Equal(a.rowIndex, t.rowIndex);
            Assert.Equal(3, t.nColumns);
            // As 008's ComputeCovariance: J*J' through the transpose.
            Mkl.Equal(MKL.Dot(MKL.Transpose(A), A), MKL.CSRDot(wide, t));
        }

        [Fact]
        public void AAtFillsOneTriangle()
        {
            double[,] upper = MKL.CSRDot_A_At(a, true);
            double[,] lower = MKL.CSRDot_A_At(a, false);
            double[,] full = MKL.Dot(A, MKL.Transpose(A));
            using (HugeMatrix<double> h = new HugeMatrix<double>(4, 4, false, true))
            {
                MKL.HugeCSRDot_A_At(a, h, true);
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        Assert.Equal(j >= i ? full[i, j] : 0, upper[i, j], Mkl.Digits);
                        Assert.Equal(j <= i ? full[i, j] : 0, lower[i, j], Mkl.Digits);
                        Assert.Equal(upper[i, j], h[i, j], Mkl.Digits);
                    }
                }
            }
        }

        [Fact]
        public void ChainRuleAddsSparseVectorsWithAnyIds()
        {
            int[] ids;
            int n;
            double[] c = MKL.ChainRule(new double[] { 1, 2 }, new[] { 3, 70 }, 2, new double[] { 5, 1 }, new[] { 3, 9 }, 3, out ids);
            Mkl.Equal(new double[] { 17, 3, 4 }, c);
            Assert.Equal(new[] { 3, 9, 70 }, ids);

            c = MKL.ChainRule(new double[] { 1, 2, 0 }, new[] { 3, 70, 0 }, 2, 2, new double[] { 5, 1 }, new[] { 3, 9 }, 2, 3, out ids, out n);
            Assert.Equal(3, n);
            Mkl.Equal(new double[] { 17, 3, 4 }, new[] { c[0], c[1], c[2] });
            Assert.Equal(new[] { 3, 9, 70 }, new[] { ids[0], ids[1], ids[2] });

            ComplexDouble i = new ComplexDouble(0, 1);
            ComplexDouble[] z = MKL.ChainRule(new ComplexDouble[] { 1 }, new[] { 3 }, 1, i, new ComplexDouble[] { 1, 2 }, new[] { 3, 5 }, 2, 1, out ids, out n);
            Assert.Equal(2, n);
            Mkl.Equal(new ComplexDouble(1, 1), z[0]);
            Mkl.Equal(2, z[1]);
            Assert.Equal(new[] { 3, 5 }, new[] { ids[0], ids[1] });
        }
    }
}
