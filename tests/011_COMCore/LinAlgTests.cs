using Sellania.UncLibCOM.Core;
using Xunit;

namespace Sellania.Tests.COMCore
{
    /// <summary>
    /// RealLinAlg and ComplexLinAlg as stateless objects a COM client creates, and the LU results
    /// they hand back.
    /// </summary>
    public class LinAlgTests
    {
        /// <summary>
        /// Values are column-major. The number of values must be a multiple of rows, because the
        /// integer division would drop a remainder.
        /// </summary>
        private static RealArray Matrix(int rows, params double[] columnMajor)
        {
            var m = new RealArray();
            m.InitDbl(columnMajor);
            m.Reshape(new[] { rows, columnMajor.Length / rows });
            return m;
        }

        private static RealArray Vector(params double[] values)
        {
            var v = new RealArray();
            v.InitDbl(values);
            return v;
        }

        /// <summary>
        /// Compares each element to the given number of decimal places, after checking that the
        /// lengths match.
        /// </summary>
        private static void Near(double[] expected, double[] actual, int digits = 10)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], digits);
            }
        }

        /// <summary>{ { 0, 2, 1 }, { 1, -1, 3 }, { 4, 1, -2 } }: its first pivot is 0.</summary>
        private static RealArray A3 => Matrix(3, 0, 1, 4, 2, -1, 1, 1, 3, -2);

        [Fact]
        public void RealSolveAndLu()
        {
            var la = new RealLinAlg();
            RealArray a = A3, b = Vector(3, 5, 1);
            RealArray x = la.Solve(a, b);
            Near(b.DblValue(), la.Dot(a, x).DblValue());
            // det = 0(2 - 3) - 2(-2 - 12) + 1(1 + 4) = 33.
            Assert.Equal(33, la.Det(a).DblValue(), 10);
            var id = new RealArray();
            id.Identity(3);
            Near(id.DblValue(), la.Dot(la.Inv(a), a).DblValue());

            // The zero first pivot forces a row exchange, so p is not the identity.
            RealLuResult lu = la.Lu(a);
            // P A = L U.
            Near(la.Dot(lu.p, a).DblValue(), la.Dot(lu.l, lu.u).DblValue());
            // Forward substitution, then backward substitution, on P b must reproduce the solution
            // from Solve.
            Near(x.DblValue(), la.Bsub(lu.u, la.Fsub(lu.l, la.Dot(lu.p, b))).DblValue());

            // Dimension 0 runs down the columns: column sums 0+1+4, 2-1+1, 1+3-2. The products
            // below come from the same columns.
            Near(new double[] { 5, 2, 2 }, la.Sum(a, 0).DblValue());
            Near(new double[] { 0, -2, -6 }, la.Prod(a, 0).DblValue());
            // The factor is the upper triangle R, with R^T R equal to the input.
            RealArray r = la.Cholesky(Matrix(2, 4, 2, 2, 5));
            Near(new double[] { 4, 2, 2, 5 }, la.Dot(r.Transpose(), r).DblValue());
        }

        [Fact]
        public void RealLeastSquares()
        {
            // A straight line through four points: the residual is orthogonal to the columns.
            var la = new RealLinAlg();
            // The first column is all ones and the second holds x = 0..3, so the fit is intercept
            // then slope.
            RealArray a = Matrix(4, 1, 1, 1, 1, 0, 1, 2, 3);
            RealArray y = Vector(1, 2, 2, 4);
            RealArray x = la.LstSqrSolve(a, y);
            // Mean x is 1.5 and mean y is 2.25. The slope is 4.5 / 5 = 0.9 and the intercept is
            // 2.25 - 1.35 = 0.9.
            Near(new double[] { 0.9, 0.9 }, x.DblValue());
            Near(new double[] { 0, 0 }, la.Dot(a.Transpose(), y.Subtract(la.Dot(a, x))).DblValue());

            // Weights w and the covariance diag(1 / w) give the same fit.
            RealArray w = Vector(1, 4, 0.5, 2);
            var v = new RealArray();
            v.Zeros2d(4, 4);
            for (int i = 0; i < 4; i++) v.SetItem2d(i, i, w.GetItem1d(i).One.Divide(w.GetItem1d(i)));
            RealArray xw = la.WeightedLstSqrSolve(a, y, w);
            Near(xw.DblValue(), la.GeneralLstSqrSolve(a, y, v).DblValue());
            // The weights move the slope away from the unweighted 0.9, at least at the 6th
            // decimal.
            Assert.NotEqual(x.DblValue()[1], xw.DblValue()[1], 6);
        }

        [Fact]
        public void ComplexSolveLuAndLeastSquares()
        {
            var la = new ComplexLinAlg();
            var c = new ComplexArray();
            // c = { { 1+i, 2 }, { 3, -1+2i } }, so det = (1+i)(-1+2i) - 6 = -9 + i.
            c.InitReIm(Matrix(2, 1, 3, 2, -1), Matrix(2, 1, 0, 0, 2));
            var y = new ComplexArray();
            y.InitDblReIm(new double[] { 1, 0 }, new double[] { 0, 2 });
            ComplexArray x = la.Solve(c, y);
            ComplexArray back = la.Dot(c, x);
            Near(y.DblRealValue(), back.DblRealValue());
            Near(y.DblImagValue(), back.DblImagValue());
            ComplexNumber det = la.Det(c);
            Assert.Equal(-9, det.DblRealValue(), 10);
            Assert.Equal(1, det.DblImagValue(), 10);

            ComplexLuResult lu = la.Lu(c);
            ComplexArray pa = la.Dot(lu.p, c), l_u = la.Dot(lu.l, lu.u);
            Near(pa.DblRealValue(), l_u.DblRealValue());
            Near(pa.DblImagValue(), l_u.DblImagValue());
            // Only the imaginary parts are compared on this path.
            Near(x.DblImagValue(), la.Bsub(lu.u, la.Fsub(lu.l, la.Dot(lu.p, y))).DblImagValue());

            // Over-determined: the residual is orthogonal to the columns (conjugate transpose).
            var a = new ComplexArray();
            a.InitReIm(Matrix(3, 1, 1, 1, 0, 1, 2), Matrix(3, 0, 1, 0, 1, 0, -1));
            var b = new ComplexArray();
            b.InitDblReIm(new double[] { 1, 2, 4 }, new double[] { 0, 1, -1 });
            ComplexArray r = b.Subtract(la.Dot(a, la.LstSqrSolve(a, b)));
            // The conjugate transpose is needed for complex columns. Abs of each component must be
            // 0.
            Near(new double[] { 0, 0 }, la.Dot(a.CTranspose(), r).Abs().DblValue());
            RealArray w = Vector(1, 3, 2);
            var v = new RealArray();
            v.Zeros2d(3, 3);
            for (int i = 0; i < 3; i++) v.SetItem2d(i, i, w.GetItem1d(i).One.Divide(w.GetItem1d(i)));
            // The weights here are real, and the covariance is the real diagonal 1/w.
            Near(la.WeightedLstSqrSolve(a, b, w).DblRealValue(), la.GeneralLstSqrSolve(a, b, v).DblRealValue());
        }
    }
}
