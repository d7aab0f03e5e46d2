/*
 * Compares each Huge routine with its plain two-dimensional counterpart on small fixed matrices,
 * filling HugeMatrix through Mkl.Huge in both storage orders. The Cholesky test also checks the
 * transposed-read and triangular-solve steps. The remaining tests cover the memory counter and
 * binary save and load.
 */
using System.IO;
using Sellania.IntelMKL;
using Xunit;

namespace Sellania.Tests.IntelMKL
{
    /// <summary>The Huge forms against the plain ones, in both storage orders.</summary>
    public class HugeMatrixTests
    {
        /// <summary>
        /// A is 2x3 and B is 3x2, so A·B is 2x2. Spd is symmetric positive definite, as Cholesky
        /// requires.
        /// </summary>
        private static readonly double[,] A = { { 1, 2, 3 }, { 4, 5, 6 } };
        private static readonly double[,] Spd = { { 4, 2, 0.5 }, { 2, 3, 1 }, { 0.5, 1, 2 } };
        private static readonly double[,] B = { { 1, -1 }, { 2, 0 }, { 0, 3 } };

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void HugeDotMatchesDot(bool transposed)
        {
            using (HugeMatrix<double> a = Mkl.Huge(A, transposed))
            using (HugeMatrix<double> b = Mkl.Huge(B, transposed))
            {
                Mkl.Equal(MKL.Dot(A, B), MKL.HugeDot(a, B));
                Mkl.Equal(MKL.Dot(A, B), MKL.HugeDot(A, b));
                // A row vector of length 2 times the 2x3 huge matrix gives a vector of length 3.
                Mkl.Equal(MKL.Dot(new double[] { 1, -2 }, A), MKL.HugeDot(new double[] { 1, -2 }, a));
            }
        }

        [Fact]
        public void HugeCholeskyAndTriangularSolvesAsTheOptimizerUsesThem()
        {
            double[,] u = MKL.Cholesky(Spd, true);
            double[,] ut = MKL.Transpose(u);
            double[] g = { 1, 2, 3 };
            double[,] j = { { 1, 0 }, { 2, 1 }, { 0, 4 } };
            using (HugeMatrix<double> h = Mkl.Huge(Spd, false))
            {
                MKL.HugeCholesky(h, true);
                for (int r = 0; r < 3; r++)
                {
                    for (int c = r; c < 3; c++)
                    {
                        // Only the upper triangle, with c running from r onward, is compared. The
                        // lower part of h is not checked.
                        Assert.Equal(u[r, c], h[r, c], Mkl.Digits);
                    }
                }
                // As 002 does: the factor read as its transpose, solved against with isupper set.
                h.Transposed = true;
                // The expected side solves with the dense lower factor ut and isupper false, so
                // both sides solve the same lower-triangular system.
                Mkl.Equal(MKL.Dot_invTriagA_B(ut, false, g), MKL.HugeDot_invTriagA_B(h, true, g));
                Mkl.Equal(MKL.Dot_invTriagA_B(ut, false, j), MKL.HugeDot_invTriagA_B(h, true, j));
                Mkl.Equal(MKL.Dot_B_invTriagA(MKL.Transpose(j), ut, false), MKL.HugeDot_B_invTriagA(MKL.Transpose(j), h, true));
            }
            using (HugeMatrix<double> h = Mkl.Huge(u, false))
            {
                // Inverts the upper factor in place. Mkl.Dense then reads it back for comparison.
                MKL.HugeInvTriangularMatrix(h, true);
                Mkl.Equal(MKL.InvTriangularMatrix(u, true), Mkl.Dense(h));
            }
            // [[1,2],[2,1]] has eigenvalues 3 and -1, so it is not positive definite and the
            // factorisation must throw.
            Assert.Throws<System.Exception>(() => MKL.HugeCholesky(Mkl.Huge(new double[,] { { 1, 2 }, { 2, 1 } }, false), true));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void HugeSymmetricEigMatchesSymmetricEig(bool transposed)
        {
            double[] w, hw, rw;
            MKL.SymmetricEig(Spd, out w);
            using (HugeMatrix<double> h = Mkl.Huge(Spd, transposed))
            using (HugeMatrix<double> h2 = Mkl.Huge(Spd, transposed))
            using (HugeMatrix<double> z = new HugeMatrix<double>(3, 3, false, true))
            {
                MKL.HugeSymmetricEig(h, out hw);
                MKL.HugeSymmetricEigRelativelyRobustRepresentations(h2, z, out rw);
                Mkl.Equal(w, hw);
                Mkl.Equal(w, rw);
                // Checks Z·diag(w) = Spd·Z column by column, which holds whatever sign each
                // eigenvector has.
                Mkl.Equal(MKL.Dot(Mkl.Dense(z), new double[,] { { w[0], 0, 0 }, { 0, w[1], 0 }, { 0, 0, w[2] } }), MKL.Dot(Spd, Mkl.Dense(z)));
            }
        }

        [Fact]
        public void MemoryStatusCountsTheHugeMatrices()
        {
            using (HugeMatrix<double> h = new HugeMatrix<double>(100, 100, false, true))
            {
                // A newly built matrix is expected to read zero.
                Assert.Equal(0, h[99, 99]);
                // While h is alive, the count must include its 100·100·8 = 80000 bytes.
                Assert.True(MKL.MemoryStatus() >= 100 * 100 * sizeof(double));
            }
        }

        [Fact]
        public void DebugSavesAndLoadsAHugeMatrixRowByRow()
        {
            string path = Path.Combine(TestTools.NewTempDir(), "a.bin");
            Debug.SaveAsBinaryFile(A, path);
            // Reads back 2 rows of 3 from the file written from A. Saving h to the same path and
            // loading it dense shows that both save forms use one layout.
            using (HugeMatrix<double> h = Debug.LoadBinaryFileAsHugeMatrix(path, 2, 3))
            {
                Mkl.Equal(A, Mkl.Dense(h));
                Debug.SaveAsBinaryFile(h, path);
            }
            Mkl.Equal(A, Debug.LoadBinaryFileAsMatrix(path, 2, 3));
        }
    }
}
