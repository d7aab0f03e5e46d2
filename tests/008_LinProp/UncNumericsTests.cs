/*
 * Checks the LinProp numerics reached through the Ndims array wrappers against closed-form
 * results. Each test builds UncNumber inputs, runs an eigen solver, a DFT, the ODE solver or
 * numerical propagation, and compares both the values and the first-order sensitivities with
 * hand-derived formulas. Sens turns dependency coefficients into a derivative dy/dx, which every
 * sensitivity check goes through. Matrix and Vector wrap plain C# arrays as RealNArray objects
 * through Init2dData and Init1dData, so the solvers receive their inputs in the array form they
 * take.
 */
using System;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Ndims;
using Xunit;
using Math = System.Math;

namespace Sellania.Tests.LinProp
{
    /// <summary>
    /// The LinProp numerics through the Ndims wrappers: eigenproblems, DFT, ODE solver and
    /// numerical propagation, each against analytic values and sensitivities.
    /// </summary>
    public class UncNumericsTests
    {
        /// <summary>dy/dx: y's coefficient at x's input over x's own coefficient.</summary>
        private static double Sens(UncNumber y, UncNumber x)
        {
            // x must be a direct input, so its first dependency identifies that input. Dividing by
            // that dependency's own coefficient turns y's coefficient into dy/dx, whatever scale
            // the coefficients use.
            var input = x.Dependencies[0];
            // Summing over matching ids covers a y that holds several entries for the same input.
            // A y with no entry for that input gives 0.
            return y.Dependencies.Where(d => d.InternalId == input.InternalId).Sum(d => d.Jacobi) / input.Jacobi;
        }

        private static RealNArray<UncNumber> Matrix(UncNumber[,] a)
        {
            var r = new RealNArray<UncNumber>();
            r.Init2dData(a);
            return r;
        }

        private static RealNArray<UncNumber> Vector(params UncNumber[] a)
        {
            var r = new RealNArray<UncNumber>();
            r.Init1dData(a);
            return r;
        }

        [Fact]
        public void SymmetricEig2x2GivesAnalyticSensitivities()
        {
            // [a b; b c]: lambda = (a + c) / 2 -+ r, r = sqrt(((a - c) / 2)^2 + b^2); the
            // eigenvector of the larger one is [cos t, sin t] with t = atan2(2b, a - c) / 2.
            var a = new UncNumber(3, 0.1);
            var b = new UncNumber(1, 0.2);
            var c = new UncNumber(2, 0.3);
            RealNArray<UncNumber> d;
            // SymmetricEig returns the eigenvector matrix and writes the eigenvalues to d. The
            // asserts expect ascending order, with column 1 of v belonging to the larger
            // eigenvalue.
            var v = RealUncLinAlg<UncNumber>.SymmetricEig(Matrix(new[,] { { a, b }, { b, c } }), out d);
            // With a = 3, b = 1 and c = 2: r = sqrt(0.25 + 1) = sqrt(1.25), t = atan2(2, 1) / 2,
            // and dt = 1 / (4 r^2) = 0.2, which is dt/db.
            double r = Math.Sqrt(1.25), t = Math.Atan2(2, 1) / 2, dt = 1 / (4 * r * r);
            Assert.Equal(2.5 - r, d[0].Value, 12);
            Assert.Equal(2.5 + r, d[1].Value, 12);
            // dr/da = (a - c) / (4r) = 1/(4r) and dr/db = b/r = 1/r, so the larger eigenvalue has
            // sensitivities 0.5 + 1/(4r), 1/r and 0.5 - 1/(4r).
            Assert.Equal(0.5 + 1 / (4 * r), Sens(d[1], a), 10);
            Assert.Equal(1 / r, Sens(d[1], b), 10);
            Assert.Equal(0.5 - 1 / (4 * r), Sens(d[1], c), 10);
            // The smaller eigenvalue subtracts r, so the r terms change sign.
            Assert.Equal(0.5 - 1 / (4 * r), Sens(d[0], a), 10);
            Assert.Equal(-1 / r, Sens(d[0], b), 10);
            Assert.Equal(Math.Cos(t), v[0, 1].Value, 12);
            Assert.Equal(Math.Sin(t), v[1, 1].Value, 12);
            // t moves with b by +0.2, with a by -0.2 and with c by +0.2. The components cos t and
            // sin t therefore change by -sin t * dt and cos t * dt, with the signs following those
            // of dt.
            Assert.Equal(-Math.Sin(t) * dt, Sens(v[0, 1], b), 10);
            Assert.Equal(Math.Cos(t) * dt, Sens(v[1, 1], b), 10);
            Assert.Equal(Math.Sin(t) * dt, Sens(v[0, 1], a), 10);
            Assert.Equal(Math.Cos(t) * dt, Sens(v[1, 1], c), 10);
        }

        [Fact]
        public void QuadraticEigRootsHaveTheirSensitivities()
        {
            // q0 + q1 l + q2 l^2 = 0 with roots 1 and 2; dl/dqk = -l^k / (q1 + 2 q2 l).
            var q = new[] { new UncNumber(2, 0.1), new UncNumber(-3, 0.1), new UncNumber(1, 0.1) };
            RealNArray<UncNumber> d;
            // With 1x1 matrices the problem is the scalar quadratic 2 - 3l + l^2, whose roots are
            // 1 and 2.
            var v = RealUncLinAlg<UncNumber>.QuadraticEig(Matrix(new[,] { { q[0] } }), Matrix(new[,] { { q[1] } }), Matrix(new[,] { { q[2] } }), out d);
            // The roots are sorted and rounded before comparing, so no order of d is assumed.
            Assert.Equal(new[] { 1.0, 2.0 }, Enumerable.Range(0, 2).Select(i => Math.Round(d[i].Value, 10)).OrderBy(x => x));
            for (int i = 0; i < 2; i++)
            {
                double l = d[i].Value;
                for (int k = 0; k < 3; k++)
                {
                    // For l = 1 the denominator is -1, giving 1 for every k. For l = 2 it is 1,
                    // giving -1, -2 and -4.
                    Assert.Equal(-Math.Pow(l, k) / (-3 + 2 * l), Sens(d[i], q[k]), 9);
                }
                // The 1x1 eigenvector is expected to be normalised to exactly 1, with no
                // uncertainty.
                Assert.Equal(1.0, v[0, i].Value, 12);
                Assert.Equal(0.0, v[0, i].StdUnc, 12);
            }
        }

        [Fact]
        public void NonsymmetricEigOfComplexTriangularMatrix()
        {
            // The eigenvalues of a triangular matrix are its diagonal, whatever the element above.
            var z1 = new Complex<UncNumber>(new UncNumber(1, 0.1), new UncNumber(2, 0.1));
            var z2 = new Complex<UncNumber>(new UncNumber(-1, 0.1), new UncNumber(0.5, 0.1));
            var w = new Complex<UncNumber>(new UncNumber(0.3, 0.1), new UncNumber(0.2, 0.1));
            var m = new ComplexNArray<UncNumber>();
            // Rows are given one by one: z1 and w on top, then 0 and z2, so the matrix is upper
            // triangular.
            m.Init2dData(new[] { new[] { z1, w }, new[] { (Complex<UncNumber>)0.0, z2 } });
            ComplexNArray<UncNumber> d;
            ComplexUncLinAlg<UncNumber>.NonsymmetricEig(m, out d);
            // The eigenvalue order is not assumed; the one whose real part is 1 is picked out
            // first.
            int i1 = Math.Abs(d[0].real.Value - 1) < 1e-9 ? 0 : 1;
            var l1 = d[i1];
            var l2 = d[1 - i1];
            Assert.Equal(2.0, l1.imag.Value, 12);
            Assert.Equal(0.5, l2.imag.Value, 12);
            // Each eigenvalue follows only its own diagonal entry, so its sensitivity is 1 to that
            // entry and 0 to the other diagonal entry and to w.
            Assert.Equal(1.0, Sens(l1.real, z1.real), 10);
            Assert.Equal(1.0, Sens(l1.imag, z1.imag), 10);
            Assert.Equal(0.0, Sens(l1.real, z2.real), 10);
            Assert.Equal(1.0, Sens(l2.real, z2.real), 10);
            Assert.Equal(0.0, Sens(l2.real, w.real), 10);
        }

        [Fact]
        public void RealEigenproblemWithComplexEigenvaluesThrows()
        {
            // A rotation has eigenvalues -+i, which an UncNumber result cannot hold.
            UncNumber one = 1.0, zero = 0.0;
            RealNArray<UncNumber> d;
            // A = [0 -1; 1 0] with B the identity. Assert.Throws requires exactly Exception, not a
            // subclass.
            Assert.Throws<Exception>(() => RealUncLinAlg<UncNumber>.LinearEig(
                Matrix(new[,] { { zero, one.Negative() }, { new UncNumber(1, 0.1), zero } }),
                Matrix(new[,] { { one, zero }, { zero, one } }), out d));
        }

        [Fact]
        public void DftAndIdftCarryTheUncertainties()
        {
            var x0 = new UncNumber(1, 0.1);
            var x1 = new UncNumber(2, 0.2);
            var a = new ComplexNArray<UncNumber>();
            // x0 converts to a complex with a zero imaginary part; the second element carries an
            // imaginary part of 5 with uncertainty 1.
            a.Init1dData(new Complex<UncNumber>[] { x0, new Complex<UncNumber>(x1, new UncNumber(5, 1)) });
            // realTimeDomainData drops the imaginary part of the time-domain input.
            var f = ComplexUncNumLib<UncNumber>.Dft(a, true);
            // Two points: F0 = x0 + x1 = 3 and F1 = x0 - x1 = -1. With the imaginary input
            // dropped, F1 is real, with variance 0.1^2 + 0.2^2 = 0.05.
            Assert.Equal(3.0, f[0].real.Value, 12);
            Assert.Equal(-1.0, f[1].real.Value, 12);
            Assert.Equal(0.0, f[1].imag.StdUnc, 12);
            Assert.Equal(Math.Sqrt(0.05), f[1].real.StdUnc, 12);
            Assert.Equal(-1.0, Sens(f[1].real, x1), 12);
            // back[1] = (F0 - F1) / 2 = 2, which reduces to x1 alone with coefficient 1.
            var back = ComplexUncNumLib<UncNumber>.Idft(f);
            Assert.Equal(2.0, back[1].real.Value, 12);
            Assert.Equal(1.0, Sens(back[1].real, x1), 12);
            Assert.Equal(0.0, Sens(back[1].real, x0), 12);
        }

        [Fact]
        public void OdeSolverDecayGivesValueAndSensitivities()
        {
            // y' = -k y: y(t) = y0 exp(-k (t - t0)).
            var y0 = new UncNumber(2, 0.1);
            var k = new UncNumber(0.5, 0.01);
            var t0 = new UncNumber(0, 0.001);
            // Arguments are the initial state, the output times with t0 first, the parameters, a
            // tolerance, and f(t, y, p). The result has one row per time and one column per state.
            var y = RealUncOdeSolver<UncNumber>.Solve(Vector(y0), Vector(t0, 1.0, 2.0), Vector(k), 1e-10, (t, yy, p) => new[] { -p[0] * yy[0] });
            Assert.Equal(new[] { 3, 1 }, y.size);
            for (int i = 0; i < 3; i++)
            {
                // At t = i, e = exp(-0.5 i). Then dy/dk = -i * 2e, dy/dy0 = e and dy/dt0 = k y =
                // 0.5 * 2e, except at t0 itself, where y is just y0 and the sensitivity is 0.
                double e = Math.Exp(-0.5 * i);
                Assert.Equal(2 * e, y[i, 0].Value, 9);
                Assert.Equal(-i * 2 * e, Sens(y[i, 0], k), 8);
                Assert.Equal(e, Sens(y[i, 0], y0), 8);
                Assert.Equal(i == 0 ? 0 : 0.5 * 2 * e, Sens(y[i, 0], t0), 8);
            }
        }

        [Fact]
        public void NumericalStepDifferencesByTheStandardUncertainty()
        {
            // Forward differences are exact for these; an input without uncertainty is skipped.
            var a = new UncNumber(1, 0.1);
            var b = new UncNumber(2, 0.2);
            UncNumber c = 4.0;
            // c has no uncertainty, so it contributes no dependency; a and b each get one.
            var y = UncNumerical.NumericalStep(x => new[] { 2 * x[0] + 3 * x[1] + x[2], x[0] * x[1] * x[2] }, new[] { a, b, c });
            // 2*1 + 3*2 + 4 = 12.
            Assert.Equal(12.0, y[0].Value, 12);
            Assert.Equal(2.0, Sens(y[0], a), 10);
            Assert.Equal(3.0, Sens(y[0], b), 10);
            // sqrt((2*0.1)^2 + (3*0.2)^2) = sqrt(0.04 + 0.36).
            Assert.Equal(Math.Sqrt(0.04 + 0.36), y[0].StdUnc, 10);
            // For abc, dy/da = bc = 8 and dy/db = ac = 4. The product is linear in each variable,
            // so a one-sided difference is exact.
            Assert.Equal(8.0, Sens(y[1], a), 10);
            Assert.Equal(4.0, Sens(y[1], b), 10);
        }
    }
}
