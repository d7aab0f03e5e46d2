/*
 * Checks the plain dense routines on small matrices whose results can be worked out by hand. Real
 * and complex overloads are both tested, and shape or definiteness errors must throw Exception.
 */
using System;
using Sellania.IntelMKL;
using Xunit;

namespace Sellania.Tests.IntelMKL
{
    public class LinearAlgebraTests
    {
        private static readonly double[,] A = { { 1, 2 }, { 3, 4 }, { 5, 6 } };
        private static readonly double[,] B = { { 1, 0, 2 }, { 0, 1, 3 } };
        private static readonly double Sqrt2 = Math.Sqrt(2);

        [Fact]
        public void ProductsOfMatricesAndVectors()
        {
            Mkl.Equal(new double[,] { { 1, 2, 8 }, { 3, 4, 18 }, { 5, 6, 28 } }, MKL.Dot(A, B));
            Mkl.Equal(new double[] { 9, 12 }, MKL.Dot(new double[] { 1, 1, 1 }, A));
            Mkl.Equal(new double[] { -1, -1, -1 }, MKL.Dot(A, new double[] { 1, -1 }));
            double[,] c = { { 1, 1, 1 }, { 1, 1, 1 }, { 1, 1, 1 } };
            // Computes 2·A·B + 1·c into c. For row 0: 2·(1,2,8) + (1,1,1) = (3,5,17).
            MKL.Dot(A, B, ref c, 2, 1);
            Mkl.Equal(new double[,] { { 3, 5, 17 }, { 7, 9, 37 }, { 11, 13, 57 } }, c);
            // BatchDot pairs the arrays by position: entry 0 is A·B and entry 1 is B·A.
            Mkl.Equal(MKL.Dot(B, A), MKL.BatchDot(new[] { A, B }, new[] { B, A })[1]);

            ComplexDouble i = new ComplexDouble(0, 1);
            ComplexDouble[,] z = { { i, 1 }, { 0, 2 } };
            ComplexDouble[,] zz = MKL.Dot(z, z);
            // z·z entries: [0,0] = i·i + 1·0 = -1, [0,1] = i·1 + 1·2 = 2+i, and [1,1] = 2·2 = 4.
            Mkl.Equal(-1, zz[0, 0]);
            Mkl.Equal(new ComplexDouble(2, 1), zz[0, 1]);
            Mkl.Equal(4, zz[1, 1]);
            // z·(1,i) = (i + i, 0 + 2i) = (2i, 2i).
            ComplexDouble[] zx = MKL.Dot(z, new[] { (ComplexDouble)1, i });
            Mkl.Equal(new ComplexDouble(0, 2), zx[0]);
            Mkl.Equal(new ComplexDouble(0, 2), zx[1]);
            // The row vector (1,i) times z gives i·1... first element = 1·i + i·0 = i.
            Mkl.Equal(new ComplexDouble(0, 1), MKL.Dot(new[] { (ComplexDouble)1, i }, z)[0]);

            // A is 3x2, so A·A has mismatched inner sizes.
            Assert.Throws<Exception>(() => MKL.Dot(A, A));
        }

        [Fact]
        public void ScaleMultipliesInPlaceAndCopyAndScaleLeavesTheInput()
        {
            double[] x = { 1, -2, 3 };
            // The last argument takes only the first 2 elements: (2,-4). x is left unchanged until
            // the Scale call.
            Mkl.Equal(new double[] { 2, -4 }, MKL.CopyAndScale(2, x, 2));
            MKL.Scale(-1, x);
            Mkl.Equal(new double[] { -1, 2, -3 }, x);
            // i·(1+2i) = i - 2 = -2+i.
            ComplexDouble[] z = MKL.CopyAndScale(new ComplexDouble(0, 1), new[] { new ComplexDouble(1, 2) });
            Mkl.Equal(new ComplexDouble(-2, 1), z[0]);
        }

        [Fact]
        public void InvAndSolvePivotOnAZeroDiagonal()
        {
            // The determinant is 4·6 - 7·2 = 10, so the inverse is (1/10)·[[6,-7],[-2,4]].
            Mkl.Equal(new double[,] { { 0.6, -0.7 }, { -0.2, 0.4 } }, MKL.Inv(new double[,] { { 4, 7 }, { 2, 6 } }));
            double[,] a = { { 0, 2 }, { 3, 1 } };
            // The zero at [0,0] forces a row swap. 2y = 4 gives y = 2, then 3x + 2 = 5 gives x =
            // 1.
            Mkl.Equal(new double[] { 1, 2 }, MKL.Solve(a, new double[] { 4, 5 }));
            Mkl.Equal(new double[,] { { -1 / 6.0, 1 / 3.0 }, { 0.5, 0 } }, MKL.Inv(a));
            // i·z0 = 1 gives z0 = -i, and 2·z1 = 1 gives z1 = 0.5.
            ComplexDouble[] z = MKL.Solve(new ComplexDouble[,] { { new ComplexDouble(0, 1), 0 }, { 0, 2 } }, new ComplexDouble[] { 1, 1 });
            Mkl.Equal(new ComplexDouble(0, -1), z[0]);
            Mkl.Equal(0.5, z[1]);
        }

        [Fact]
        public void PseudoInvOfWideAndTallMatrices()
        {
            double[,] wide = { { 1, 1, 0 }, { 0, 1, 1 } };
            double[,] expected = { { 2 / 3.0, -1 / 3.0 }, { 1 / 3.0, 1 / 3.0 }, { -1 / 3.0, 2 / 3.0 } };
            // The wide matrix has full row rank, so its pseudo-inverse is Wᵀ(WWᵀ)⁻¹. WWᵀ =
            // [[2,1],[1,2]], with inverse (1/3)·[[2,-1],[-1,2]], which gives the expected matrix.
            Mkl.Equal(expected, MKL.PseudoInv(wide));
            // The pseudo-inverse of the transpose is the transpose of the pseudo-inverse.
            Mkl.Equal(MKL.Transpose(expected), MKL.PseudoInv(MKL.Transpose(wide)));
        }

        [Fact]
        public void CholeskyGivesTheTriangleAndRejectsAnIndefiniteMatrix()
        {
            double[,] a = { { 4, 2 }, { 2, 3 } };
            // Uᵀ·U = a gives U00 = 2, U01 = 2/2 = 1 and U11 = √(3 - 1) = √2. The false flag
            // returns the lower factor Uᵀ.
            Mkl.Equal(new double[,] { { 2, 1 }, { 0, Sqrt2 } }, MKL.Cholesky(a, true));
            Mkl.Equal(new double[,] { { 2, 0 }, { 1, Sqrt2 } }, MKL.Cholesky(a, false));
            // [[1,2],[2,1]] is indefinite, with eigenvalues 3 and -1, so the factorisation throws.
            Assert.Throws<Exception>(() => MKL.Cholesky(new double[,] { { 1, 2 }, { 2, 1 } }, true));
        }

        [Fact]
        public void TriangularSolvesAndInverse()
        {
            double[,] upper = { { 2, 1 }, { 0, 4 } };
            double[,] lower = { { 2, 0 }, { 1, 4 } };
            // Upper system: 4y = 8 gives y = 2, then 2x + 2 = 4 gives x = 1. Lower system: 2x = 2
            // gives x = 1, then 1 + 4y = 9 gives y = 2.
            Mkl.Equal(new double[] { 1, 2 }, MKL.Dot_invTriagA_B(upper, true, new double[] { 4, 8 }));
            Mkl.Equal(new double[] { 1, 2 }, MKL.Dot_invTriagA_B(lower, false, new double[] { 2, 9 }));
            Mkl.Equal(new double[,] { { 1, 1 }, { 2, 1 } }, MKL.Dot_invTriagA_B(upper, true, new double[,] { { 4, 3 }, { 8, 4 } }));
            // The row (x,y) times upper is (2x, x + 4y). Setting that to (2,5) gives x = 1 and y =
            // 1.
            Mkl.Equal(new double[,] { { 1, 1 } }, MKL.Dot_B_invTriagA(new double[,] { { 2, 5 } }, upper, true));
            Mkl.Equal(new double[,] { { 0.5, -0.125 }, { 0, 0.25 } }, MKL.InvTriangularMatrix(upper, true));
            // A zero on the diagonal makes the triangle singular, so the inverse throws.
            Assert.Throws<Exception>(() => MKL.InvTriangularMatrix(new double[,] { { 1, 1 }, { 0, 0 } }, true));
        }

        [Fact]
        public void SymmetricEigGivesAscendingValuesAndVectors()
        {
            double[,] a = { { 2, 1 }, { 1, 2 } };
            double[] w;
            double[,] v = MKL.SymmetricEig(a, out w);
            Mkl.Equal(new double[] { 1, 3 }, w);
            // Checks A·V = V·diag(1,3), which holds whatever sign each eigenvector has.
            Mkl.Equal(MKL.Dot(v, new double[,] { { 1, 0 }, { 0, 3 } }), MKL.Dot(a, v));
            MKL.SymmetricEigRelativelyRobustRepresentations(a, out w);
            Mkl.Equal(new double[] { 1, 3 }, w);

            ComplexDouble i = new ComplexDouble(0, 1);
            // The Hermitian matrix [[2,i],[-i,2]] also has eigenvalues 1 and 3, returned as real
            // numbers.
            MKL.SymmetricEig(new ComplexDouble[,] { { 2, i }, { -i, 2 } }, out w);
            Mkl.Equal(new double[] { 1, 3 }, w);
        }

        [Fact]
        public void NonsymmetricEigGivesRealPartsAndRightVectors()
        {
            double[] w;
            double[,] vl, vr;
            double[,] a = { { 4, 1 }, { 2, 3 } };
            MKL.NonsymmetricEig(a, out w, out vl, out vr);
            // The order of w is not fixed, so the values are sorted before comparison.
            Mkl.Equal(new double[] { 2, 5 }, new[] { Math.Min(w[0], w[1]), Math.Max(w[0], w[1]) });
            Mkl.Equal(MKL.Dot(vr, new double[,] { { w[0], 0 }, { 0, w[1] } }), MKL.Dot(a, vr));

            // 1 +- 2i: w holds the real parts only.
            MKL.NonsymmetricEig(new double[,] { { 1, -2 }, { 2, 1 } }, out w, out vl, out vr);
            Mkl.Equal(new double[] { 1, 1 }, w);

            ComplexDouble[] z;
            ComplexDouble[,] zl, zr;
            // The complex overload returns the full eigenvalues 1 ± 2i, in either order.
            MKL.NonsymmetricEig(new ComplexDouble[,] { { 1, -2 }, { 2, 1 } }, out z, out zl, out zr);
            Assert.Equal(1, z[0].real, 10);
            // The imaginary part is ±2. Its square is compared so that either sign passes.
            Assert.Equal(4, z[0].imag * z[0].imag, 10);
            Assert.Equal(-z[0].imag, z[1].imag, 10);
        }
    }
}
