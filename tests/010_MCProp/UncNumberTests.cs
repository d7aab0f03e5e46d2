using System;
using System.IO;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.MCProp;
using Sellania.UncLib.MCProp.Misc;
using Xunit;
using Math = System.Math;

namespace Sellania.Tests.MCProp
{
    /// <summary>
    /// Monte Carlo numbers and lists. One collection, as the tests switch Global.UseIntelMKL.
    /// </summary>
    [Collection("MCProp")]
    public class UncNumberTests
    {
        private static UncNumber Normal(double mean, double std)
        {
            return new UncNumber(new NormalDistribution(mean, std), InputId.NewInputId(), "");
        }

        [Fact]
        public void ProductOfNormalInputsMatchesAnalyticMoments()
        {
            var a = Normal(2, 0.1);
            var b = Normal(3, 0.2);
            var c = a * b;
            Assert.Equal(Global.n, c.values.Length);
            // E[ab] = 6, Var[ab] = (3*0.1)^2 + (2*0.2)^2 + (0.1*0.2)^2.
            double std = Math.Sqrt(0.09 + 0.16 + 0.0004);
            double n = c.values.Length;
            Assert.InRange(c.ExpValue, 6 - 5 * std / Math.Sqrt(n), 6 + 5 * std / Math.Sqrt(n));
            Assert.InRange(c.StdUnc, std * (1 - 5 / Math.Sqrt(2 * n)), std * (1 + 5 / Math.Sqrt(2 * n)));
            Assert.Equal(6, c.FcnValue, 12);
            Assert.Equal(2, c.Dependencies.Length);
            // Value is the sample mean, FcnValue the function at the input means: x^2 for a
            // standard normal x has mean 1 at the value 0.
            var x = Normal(0, 1);
            Assert.Equal(0, Unc.GetFcnValue(x * x).Value);
            Assert.InRange(Unc.GetValue(x * x).Value, 1 - 5 * Math.Sqrt(2 / n), 1 + 5 * Math.Sqrt(2 / n));
        }

        [Fact]
        public void SameIdGivesSameSamples()
        {
            var id = InputId.NewInputId();
            var d = new NormalDistribution(1, 2);
            var a = new UncNumber(d, id, "");
            var b = new UncNumber();
            b.InitFromDistribution(d, id, "");
            Assert.Equal(a.values, b.values);
            Assert.NotEqual(a.values, new UncNumber(d, InputId.NewInputId(), "").values);
        }

        [Fact]
        public void ListCovarianceOfResultsSharingAnInput()
        {
            var a = Normal(1, 0.5);
            UncList l = new[] { 2 * a + Normal(0, 1), (3 * a).Subtract(Normal(4, 1)), (UncNumber)7 };
            Number[][] cov = l.GetCovariance();
            double n = Global.n;
            // cov(2a + b, 3a - c) = 6 var(a) = 1.5; var(2a + b) = 2.
            Assert.InRange(cov[0][1].Value, 1.5 - 5 * 1.8 / Math.Sqrt(n), 1.5 + 5 * 1.8 / Math.Sqrt(n));
            Assert.Equal(cov[0][1].Value, cov[1][0].Value);
            Assert.Equal(Math.Pow(l.data[0].StdUnc, 2), cov[0][0].Value, 10);
            // A constant has no covariance with anything.
            Assert.Equal(0, cov[2][2].Value);
            Assert.Equal(0, cov[0][2].Value);
        }

        [Fact]
        public void JacobiOfLinearMap()
        {
            var x = Normal(1, 0.1);
            var y = Normal(-2, 0.3);
            UncList l = new[] { 2 * x + 3 * y + 1, x.Subtract(y) };
            Number[][] j = Unc.GetJacobi(l);
            Assert.Equal(2, j[0].Length);
            // Columns follow the inputs in the order they were registered: x, then y.
            Assert.Equal(2, j[0][0].Value, 8);
            Assert.Equal(3, j[0][1].Value, 8);
            Assert.Equal(1, j[1][0].Value, 8);
            Assert.Equal(-1, j[1][1].Value, 8);
            // Against a given input list: dy/dx = 2 and, with an input variance of 0.01, the
            // component 2 * 0.1.
            UncList inputs = x, l2 = 2 * x + 1;
            Assert.Equal(2, Unc.GetJacobi2(l2, inputs)[0][0].Value, 8);
            Assert.Equal(0.2, Unc.GetUncComponent(l2, inputs)[0][0].Value, 2);
        }

        [Fact]
        public void BinaryRoundTripKeepsSamplesAndInputs()
        {
            var x = Normal(1, 0.1);
            var y = x * x + 1;
            var stream = new MemoryStream();
            y.BinaryWriteDataTo(new BinaryWriter(stream));
            stream.Position = 0;
            var z = new UncNumber();
            z.BinarySetDataFrom(new BinaryReader(stream));
            Assert.Equal(y.values, z.values);
            Assert.Equal(y.ExpValue, z.ExpValue);
            Assert.Equal(y.FcnValue, z.FcnValue);
            Assert.Equal(x.Dependencies[0].InternalId, z.Dependencies[0].InternalId);
            UncList l = z;
            Assert.Equal(2, l.GetJacobi()[0][0].Value, 2);
        }

        [Fact]
        public void RandomChoicesKeepTheRowsPaired()
        {
            // Second column twice the first: drawn rows stay paired, so the elements keep
            // correlation 1.
            var samples = new Number[50][];
            for (int r = 0; r < 50; r++)
            {
                samples[r] = new Number[] { r, 2 * r };
            }
            var id = new InputId(new byte[] { 1, 2, 3, 255 });
            var l = new UncList();
            l.InitFromRandomChoices(samples, id, "draws");
            UncNumber a = l.data[0], b = l.data[1];
            Assert.All(Enumerable.Range(0, a.values.Length), i => Assert.Equal(2 * a.values[i], b.values[i]));
            // The elements' ids count up from the one given.
            Assert.Equal(id, a.Dependencies[0].Input.Id);
            Assert.Equal(new InputId(new byte[] { 1, 2, 4, 0 }), b.Dependencies[0].Input.Id);
            Assert.Equal("draws\tContribution: 1", b.Dependencies[0].Input.Description);
        }

        [Fact]
        public void MultivariateTWidensByTheDegreesOfFreedom()
        {
            // nu = 10: the variance grows by nu / (nu - 2) = 1.25; the correlation stays.
            var l = new UncList();
            l.InitMultivariateT(new Number[] { 1, 2 }, new[] { new Number[] { 4, 2 }, new Number[] { 2, 4 } }, 0.1, default(InputId), "");
            Number[][] cov = l.GetCovariance();
            Assert.InRange(cov[0][0].Value / 5, 0.95, 1.05);
            Assert.InRange(cov[0][1].Value / cov[0][0].Value, 0.45, 0.55);
            Assert.InRange(l.data[1].ExpValue, 2 - 0.05, 2 + 0.05);
        }

        [Fact]
        public void MklAndManagedPathsAgree()
        {
            // Narrow enough that every sample stays inside the domains (asin, acosh, atanh).
            var a = Normal(0.5, 0.05);
            var b = Normal(2, 0.1);
            Func<UncNumber, UncNumber, UncNumber>[] fs =
            {
                (p, q) => p + q, (p, q) => p.Subtract(q), (p, q) => p.Negative() * q, (p, q) => p / q, (p, q) => p.Pow(q),
                (p, q) => p.Pow(3), (p, q) => p.Exp().Log() + q.Log10(), (p, q) => p.Sqrt().Abs(),
                (p, q) => p.Sin() + p.Cos() + p.Tan(), (p, q) => p.Asin() + p.Acos() + p.Atan(),
                (p, q) => p.Sinh() + p.Cosh() + p.Tanh(), (p, q) => p.Asinh() + q.Acosh() + p.Atanh(),
                (p, q) => p.Atan2(q), (p, q) => p.Subtract(0.5).Sign(),
            };
            bool mkl = Global.UseIntelMKL;
            try
            {
                foreach (var f in fs)
                {
                    Global.UseIntelMKL = true;
                    double[] v1 = f(a, b).values;
                    Global.UseIntelMKL = false;
                    double[] v2 = f(a, b).values;
                    Assert.Equal(v2.Length, v1.Length);
                    for (int i = 0; i < v1.Length; i++)
                    {
                        Assert.Equal(v2[i], v1[i], 1e-12 * (1 + Math.Abs(v2[i])));
                    }
                }
            }
            finally
            {
                Global.UseIntelMKL = mkl;
            }
        }

        [Fact]
        public void TextHistogramHasNbinsColumnsAndNlinesLines()
        {
            string h = Normal(0, 1).TextHistogram(30, 8, '#');
            string[] lines = h.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(9, lines.Length);
            Assert.Equal("", lines[8]);
            Assert.All(lines.Take(8), line => Assert.Equal(30, line.Length));
            // The fullest bin reaches the top line; the bins of the least and greatest sample show
            // on the bottom one.
            Assert.Contains('#', lines[0]);
            Assert.Equal('#', lines[7][0]);
            Assert.Equal('#', lines[7][29]);
            // A constant's one value falls in the middle bin.
            Assert.Equal("  # ", ((UncNumber)5).TextHistogram(4, 1, '#').TrimEnd('\r', '\n'));
        }
    }
}
