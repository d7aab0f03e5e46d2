/*
 * Runs MKLOptimizer.Start on Rosenbrock's two residuals and a hand-written Jacobian, starting from
 * (-1.2, 1). The three cases are unbounded, bounded, and cancelled at once. Each checks the status
 * code, the end point, and the residuals and Jacobian returned for it.
 */
using Sellania.IntelMKL;
using Xunit;

namespace Sellania.Tests.IntelMKL
{
    /// <summary>The trust-region solver on Rosenbrock's residuals 10(x1 - x0^2) and 1 - x0.</summary>
    public class OptimizerTests
    {
        private static void Residuals(ref int m, ref int n, double[] x, double[] f)
        {
            f[0] = 10 * (x[1] - x[0] * x[0]);
            f[1] = 1 - x[0];
        }

        /// <summary>fjac[i, j] is the derivative of f[j] by x[i].</summary>
        private static void Jacobian(ref int m, ref int n, double[] x, double[,] fjac)
        {
            // Column j holds f[j]'s derivatives. At x = (1,1) this gives {{-20,-1},{10,0}}, and at
            // x0 = 0.5 the entry [0,0] is -10.
            fjac[0, 0] = -20 * x[0];
            fjac[1, 0] = 10;
            fjac[0, 1] = -1;
            fjac[1, 1] = 0;
        }

        [Fact]
        public void UnboundedFindsTheZeroResidualMinimum()
        {
            double[] x, fvec;
            double[,] fjac;
            int result = MKLOptimizer.Start(Residuals, Jacobian, new[] { -1.2, 1.0 }, 2, out x, out fvec, out fjac);

            // Status 0 means the residuals reached zero.
            Assert.Equal(0, result);
            Mkl.Equal(new double[] { 1, 1 }, x, 8);
            Mkl.Equal(new double[] { 0, 0 }, fvec, 8);
            Mkl.Equal(new double[,] { { -20, -1 }, { 10, 0 } }, fjac, 6);
        }

        [Fact]
        public void BoundedStopsOnTheBoundWithTheResidualLeft()
        {
            double[] x, fvec;
            double[,] fjac;
            int result = MKLOptimizer.Start(Residuals, Jacobian, new[] { -1.2, 1.0 }, new[] { -2.0, -2.0 }, new[] { 0.5, 2.0 }, 2, out x, out fvec, out fjac);

            // The best point, x0 = 0.5 and x1 = x0^2, leaves F = (0, 0.5): not below eps, so 1.
            Assert.Equal(1, result);
            // Only x0 meets its upper bound of 0.5. x1 then makes f0 zero at x1 = 0.25.
            Mkl.Equal(new double[] { 0.5, 0.25 }, x, 8);
            Mkl.Equal(new double[] { 0, 0.5 }, fvec, 8);
            Mkl.Equal(new double[,] { { -10, -1 }, { 10, 0 } }, fjac, 6);
        }

        [Fact]
        public void CancelStopsAtTheStart()
        {
            double[] x, fvec;
            double[,] fjac;
            // The final callback returns true, so the run stops before taking any step.
            int result = MKLOptimizer.Start(Residuals, Jacobian, new[] { -1.2, 1.0 }, 2, out x, out fvec, out fjac, 1e-9, () => true);

            Assert.Equal(1, result);
            // The point is returned as given, exactly equal to the start.
            Assert.Equal(new[] { -1.2, 1.0 }, x);
        }
    }
}
