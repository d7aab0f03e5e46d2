/*
 * Tests the first-order LinProp UncNumber and UncList: values, uncertainties and sensitivities,
 * covariance built from the Jacobian and the input variances, the Jacobian views, and the flat and
 * tree budgets. It also checks the HighPerformance routines against the plain ones, serialization
 * round trips, chain-rule details with Welch-Satterthwaite degrees of freedom, and the correlated
 * Const2018 constants. ChainRuleRules switches two Global flags off and sets them back to true
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Misc;
using Xunit;
using Math = System.Math;

namespace Sellania.Tests.LinProp
{
    /// <summary>
    /// Runs alone: the tests that switch the process-wide Misc.Global settings (here and in
    /// 013) join it, so no other test computes while they are switched.
    /// </summary>
    [CollectionDefinition("LinProp.Global", DisableParallelization = true)]
    public class GlobalCollection
    {
    }

    [Collection("LinProp.Global")]
    public class UncNumberTests
    {
        [Fact]
        public void FirstOrderValueUncertaintyAndSensitivities()
        {
            var a = GuiUncBudgetTests.Input(2, 0.1, "a");
            var b = GuiUncBudgetTests.Input(3, 0.2, "b");
            // y = ab + sin(a).
            var y = a * b + a.Sin();
            // ∂y/∂a = b + cos(a) = 3 + cos(2), and ∂y/∂b = a = 2.
            double ca = 3 + Math.Cos(2), cb = 2;
            Assert.Equal(2 * 3 + Math.Sin(2), y.Value, 12);
            Assert.Equal(Math.Sqrt(ca * ca * 0.01 + cb * cb * 0.04), y.StdUnc, 12);
            var d = y.Dependencies;
            Assert.Equal(2, d.Length);
            // Dependencies are ordered by internal handle.
            Assert.True(d[0].InternalId < d[1].InternalId);
            Assert.Equal(ca, d.Single(x => x.Input.Description == "a").Jacobi, 12);
            Assert.Equal(cb, d.Single(x => x.Input.Description == "b").Jacobi, 12);
            // Jacobi_InputStdUnc is the sensitivity times the input uncertainty: 2 · 0.2 = 0.4.
            Assert.Equal(cb * 0.2, d.Single(x => x.Input.Description == "b").Jacobi_InputStdUnc, 12);
        }

        [Fact]
        public void ResultsSharingAnInputAreCorrelatedAsJJt()
        {
            var a = GuiUncBudgetTests.Input(1, 0.5, "a");
            var b = GuiUncBudgetTests.Input(4, 0.3, "b");
            var c = GuiUncBudgetTests.Input(-2, 0.7, "c");
            // The two outputs are ab and exp(b) + c.
            UncList l = new[] { a * b, b.Exp() + c };
            // Sensitivities to a, b, c with the input variances on the diagonal.
            double[,] j = { { 4, 1, 0 }, { 0, Math.Exp(4), 1 } };
            double[] u2 = { 0.25, 0.09, 0.49 };
            var cov = l.GetCovariance();
            // Each entry is the sum over k of j[r,k] · u²[k] · j[s,k]; for example, cov[0][0] = 16
            // · 0.25 + 1 · 0.09 = 4.09.
            for (int r = 0; r < 2; r++)
                for (int s = 0; s < 2; s++)
                    Assert.Equal(Enumerable.Range(0, 3).Sum(k => j[r, k] * u2[k] * j[s, k]), cov[r][s].Value, 8);
            // Covariance of two UncNumbers equals the matching off-diagonal entry.
            Assert.Equal(cov[0][1].Value, UncNumber.Covariance(l.data[0], l.data[1]), 12);
        }

        [Fact]
        public void UncListJacobiAndUncComponents()
        {
            var a = GuiUncBudgetTests.Input(1, 0.5, "a");
            var b = GuiUncBudgetTests.Input(2, 0.25, "b");
            // The outputs are ab and a - 3b.
            UncList y = new[] { a * b, a - b * 3.0 };
            UncList x = new[] { a, b };
            var jac = y.GetJacobi();
            // The rows are (b, a) = (2, 1) for ab and (1, -3) for a - 3b.
            Assert.Equal(new[] { 2.0, 1.0, 1.0, -3.0 }, new[] { jac[0][0].Value, jac[0][1].Value, jac[1][0].Value, jac[1][1].Value });
            var jac2 = y.GetJacobi2(x);
            var comp = y.GetUncComponent(x);
            for (int r = 0; r < 2; r++)
            {
                for (int k = 0; k < 2; k++)
                {
                    // x holds the same inputs, so GetJacobi2 agrees with GetJacobi, and each
                    // component is the Jacobian entry times the input's uncertainty.
                    Assert.Equal(jac[r][k].Value, jac2[r][k].Value, 10);
                    Assert.Equal(jac[r][k].Value * x.data[k].StdUnc, comp[r][k].Value, 10);
                }
            }
        }

        [Fact]
        public void BudgetListsComponentsAndPercentagesFlatAndAsTree()
        {
            var a = GuiUncBudgetTests.Input(2, 0.3, "Length\tCalibration");
            var b = GuiUncBudgetTests.Input(5, 0.4, "Length\tTemperature");
            var c = GuiUncBudgetTests.Input(1, 0.1, "Mass");
            // y = a + b + 10c.
            var y = a + b + c * 10.0;
            var flat = y.GetFlatUncBudget();
            // The components are 0.3, 0.4 and 10 · 0.1 = 1.0, rounded to 12 places before they are
            // compared.
            Assert.Equal(new[] { 0.3, 0.4, 1.0 }, flat.Select(f => Math.Round(f.UncComponent, 12)));
            // The squares 0.09, 0.16 and 1.0 over 1.25 give the same ratios as 9, 16 and 100 over
            // 125.
            Assert.Equal(new[] { 9.0, 16.0, 100.0 }.Select(v => 100 * v / 125), flat.Select(f => Math.Round(f.UncPercentage, 10)));
            Assert.Equal(10, flat[2].Sensitivity, 12);
            Assert.Equal(0.1, flat[2].InputStdUnc, 12);
            var tree = y.GetTreeUncBudget();
            // The tree groups inputs on the text before the tab. Mass has no tab, so it has no
            // sub-items.
            Assert.Equal(new[] { "Length", "Mass" }, tree.Select(t => t.ShortDescription));
            // The group has sqrt(0.09 + 0.16) = 0.5, and 0.25 / 1.25 = 20 %.
            Assert.Equal(0.5, tree[0].UncComponent, 12);
            Assert.Equal(20, tree[0].UncPercentage, 10);
            Assert.Equal(new[] { "Calibration", "Temperature" }, tree[0].SubItems.Select(t => t.ShortDescription));
            Assert.Null(tree[1].SubItems);
        }

        [Fact]
        public void HighPerformanceCovarianceEqualsPlainRoute()
        {
            // Input i has value i + 1 and uncertainty 0.1 · (i + 1).
            var inputs = Enumerable.Range(0, 5).Select(i => GuiUncBudgetTests.Input(i + 1, 0.1 * (i + 1), "x" + i)).ToArray();
            UncList l = new[] { inputs[0] * inputs[1], inputs[1].Log() - inputs[4], inputs[2].Sqrt() * inputs[3], inputs[0] + inputs[4] };
            var plain = l.GetCovariance();
            var mkl = HighPerformance.ComputeCovariance(l.data, false);
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    Assert.Equal(plain[i][j].Value, mkl[i, j], 12);
        }

        [Fact]
        public void XmlAndBinaryRoundTripsKeepTheDependencies()
        {
            var a = GuiUncBudgetTests.Input(2, 0.1, "a");
            var b = new UncNumber();
            // The third argument of Init sets a nonzero inverse degrees of freedom, so the round
            // trips must carry IDof as well.
            b.Init(3, 0.2, 0.25);
            var y = a * b;
            foreach (var z in new[] {
                y.XmlDeserializeFromString(y.XmlSerializeToString()),
                y.BinaryDeserializeFromByteArray(y.BinarySerializeToByteArray()),
                ThroughWriter(y) })
            {
                Assert.Equal(y.Value, z.Value);
                // The covariance of y and z equals y's variance, so z depends on the same inputs
                // as y.
                Assert.Equal(y.StdUnc * y.StdUnc, UncNumber.Covariance(y, z), 14);
                Assert.Equal(y.IDof, z.IDof, 14);
                Assert.Equal(y.Dependencies.Select(d => d.Input.Description), z.Dependencies.Select(d => d.Input.Description));
            }
        }

        private static UncNumber ThroughWriter(UncNumber y)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            y.BinaryWriteDataTo(writer);
            // A marker 7 is written after the record.
            writer.Write(7);
            stream.Position = 0;
            var reader = new BinaryReader(stream);
            var z = new UncNumber();
            z.BinarySetDataFrom(reader);
            // Reading 7 next shows that BinarySetDataFrom consumed exactly the record.
            Assert.Equal(7, reader.ReadInt32());
            return z;
        }

        [Fact]
        public void ChainRuleRules()
        {
            var a = GuiUncBudgetTests.Input(2, 0.1, "a");
            var b = new UncNumber();
            b.Init(3, 0.2, 0.5);
            // A cancelled input is dropped, unless zero components are kept.
            Assert.True((a - a).IsConst);
            // With the flag off, the zero entry stays; the finally block sets the flag back to
            // true.
            Global.RemoveZeroElementsFromJacobi = false;
            try
            {
                Assert.Single((a - a).Dependencies);
            }
            finally
            {
                Global.RemoveZeroElementsFromJacobi = true;
            }
            // Welch-Satterthwaite: only b has finite dof (idof 0.5).
            var y = a + b;
            // u(y)² = 0.01 + 0.04 = 0.05, so IDof = 0.2⁴ · 0.5 / 0.05² = 0.0008 / 0.0025 = 0.32.
            Assert.Equal(Math.Pow(0.2, 4) * 0.5 / Math.Pow(0.05, 2), y.IDof, 12);
            // Init with explicit derivatives is the same chain rule.
            var z = new UncNumber();
            // z = 2a - b around the value 1, so u² = (2 · 0.1)² + 0.2² = 0.08.
            z.Init(1, new[] { a, b }, new[] { 2.0, -1.0 });
            Assert.Equal(Math.Sqrt(0.04 + 0.04), z.StdUnc, 12);
            // Both ways of summing more than two terms agree; a cancels out.
            var c = GuiUncBudgetTests.Input(1, 0.3, "c");
            var z4 = new UncNumber();
            // a is listed twice, with derivatives 1 and -1, so it cancels and leaves c with 2 ·
            // 0.3 = 0.6.
            z4.Init(1, new[] { a, c, a }, new[] { 1.0, 2.0, -1.0 });
            // With UseChainRule4 off, Init sums the terms the other way; the flag is set back to
            // true once zp is built.
            Global.UseChainRule4 = false;
            var zp = new UncNumber();
            zp.Init(1, new[] { a, c, a }, new[] { 1.0, 2.0, -1.0 });
            Global.UseChainRule4 = true;
            Assert.Equal(z4.Dependencies.Select(d => d.InternalId), zp.Dependencies.Select(d => d.InternalId));
            Assert.Equal(0.6, zp.StdUnc, 12);
            // z is linear in its inputs, so its moments match a normal variable with variance
            // 0.08: the fourth is 3 · 0.08² and the third is 0.
            Assert.Equal(3 * 0.08 * 0.08, z.GetMoment(4), 12);
            Assert.Equal(0, z.GetMoment(3));
            // An uncertain exponent adds f * ln(x) as its sensitivity.
            var p = a.Pow(b);
            // For a^b at a = 2 and b = 3, ∂/∂a = 3 · 2² = 12, times 0.1, and ∂/∂b = 8 ln 2, times
            // 0.2.
            Assert.Equal(Math.Sqrt(Math.Pow(3 * 4 * 0.1, 2) + Math.Pow(8 * Math.Log(2) * 0.2, 2)), p.StdUnc, 12);
            // Small influences go: a's share is 0.01 / (0.01 + 0.04 * 100).
            var w = a + b * 10.0;
            // a's share is 0.01 / 4.01 ≈ 0.0025, which is below 0.01 and so dropped, but above
            // 0.001 and so kept on the next line.
            Assert.Single(w.RemoveSmallUncInfluences(0.01).Dependencies);
            Assert.Equal(2, w.RemoveSmallUncInfluences(0.001).Dependencies.Length);
        }

        [Fact]
        public void CreateUncNumberSortsAndRejectsRepeatedInputs()
        {
            var a = GuiUncBudgetTests.Input(2, 0.1, "a");
            var b = GuiUncBudgetTests.Input(3, 0.2, "b");
            int ia = a.Dependencies[0].InternalId, ib = b.Dependencies[0].InternalId;
            // The handles are given out of order, and the third one has derivative 0.0. The result
            // keeps ia and ib only, in ascending order.
            var y = HighPerformance.CreateUncNumber(1, new[] { ib, ia, ia + ib + 1000 }, new[] { 0.2, 0.1, 0.0 });
            Assert.Equal(new[] { Math.Min(ia, ib), Math.Max(ia, ib) }, y.Dependencies.Select(d => d.InternalId));
            // A repeated handle throws an exception of type exactly Exception.
            Assert.Throws<Exception>(() => HighPerformance.CreateUncNumber(1, new[] { ia, ia }, new[] { 0.2, 0.1 }));
        }

        [Fact]
        public void Const2018Mu0AndAlphaAreFullyCorrelated()
        {
            UncNumber mu0 = Const2018<UncNumber>.mu0;
            UncNumber alpha = Const2018<UncNumber>.alpha;
            // A correlation coefficient of 1 means mu0 and alpha are fully correlated.
            Assert.Equal(1, UncNumber.Covariance(mu0, alpha) / (mu0.StdUnc * alpha.StdUnc), 12);
            // The relative uncertainty of mu0 is 1.5e-10, checked to 9 places.
            Assert.Equal(1, mu0.StdUnc / mu0.Value / 0.150e-9, 9);
            UncNumber g = Const2018<UncNumber>.G;
            // G is uncorrelated with alpha.
            Assert.Equal(0, UncNumber.Covariance(g, alpha) / (g.StdUnc * alpha.StdUnc), 12);
        }

        [Fact]
        public void MultivariateTKeepsTheCovarianceAndCarriesTheDof()
        {
            var l = new UncList();
            // The list has mean (1, 2), covariance [[4, 1], [1, 2]], inverse degrees of freedom
            // 0.1, a default Id and the description "t".
            l.InitMultivariateT(new Number[] { 1, 2 }, new[] { new Number[] { 4, 1 }, new Number[] { 1, 2 } }, 0.1, default(InputId), "t");
            var cov = l.GetCovariance();
            // GetCovariance reproduces the given matrix to 12 places.
            Assert.Equal(new[] { 4.0, 1.0, 1.0, 2.0 }, new[] { cov[0][0], cov[0][1], cov[1][0], cov[1][1] }.Select(c => Math.Round(c.Value, 12)));
            // Element 0 has a single Cholesky component, 2, so its IDof is 0.1 unchanged.
            Assert.Equal(0.1, l.data[0].IDof, 12);
            // Welch-Satterthwaite over the Cholesky components 0.5 and sqrt(1.75) of element 1.
            Assert.Equal(0.1 * (Math.Pow(0.5, 4) + 1.75 * 1.75) / 4, l.data[1].IDof, 12);
        }
    }
}
