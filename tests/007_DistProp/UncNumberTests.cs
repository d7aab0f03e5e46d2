/*
 * Tests the DistProp UncNumber, whose results expose higher moments through GetMoment. The tests
 * cover the analytic uncertainty of a linear function, the moments of a squared standard normal
 * input, correlation through shared inputs, truncation by Global.MaxLevel, composed functions and
 * binary storage. MaxLevelTruncatesTheSeries changes Global.MaxLevel and restores it in a finally
 * block.
 */
using System;
using System.IO;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.DistProp;
using Sellania.UncLib.DistProp.Misc;
using Xunit;

namespace Sellania.Tests.DistProp
{
    /// <summary>
    /// Global.MaxLevel is process-wide, so every DistProp test runs in one collection.
    /// </summary>
    [Collection("DistProp")]
    public class UncNumberTests
    {
        [Fact]
        public void LinearFunctionHasAnalyticStdUnc()
        {
            UncNumber a = new UncNumber(2, 0.1), b = new UncNumber(3, 0.2);
            // f = 4 - 15 + 1 = -10, and u² = (2 · 0.1)² + (5 · 0.2)² = 0.04 + 1.
            UncNumber f = (2 * a).Subtract(5 * b).Add(1);
            Assert.Equal(-10, f.Value, 12);
            Assert.Equal(Math.Sqrt(0.2 * 0.2 + 1.0), f.StdUnc, 12);
        }

        [Fact]
        public void SquareOfStandardNormalHasMeanOneAndVarianceTwo()
        {
            // An UncNumber made from an Id alone acts as a standard normal z. For y = z², FcnValue
            // is the plain function at 0, Value is the mean 1, and GetMoment(2) and GetMoment(3)
            // are the central moments 2 and 8.
            UncNumber x = new UncNumber(InputId.NewInputId());
            UncNumber y = x * x;
            Assert.Equal(0, y.FcnValue);
            Assert.Equal(1, y.Value, 12);
            Assert.Equal(2, y.GetMoment(2), 12);
            Assert.Equal(8, y.GetMoment(3), 12);
        }

        [Fact]
        public void ResultsSharingAnInputAreCorrelated()
        {
            UncNumber x = new UncNumber(1, 0.5), z = new UncNumber(4, 2);
            UncNumber a = x.Add(z), b = z.Subtract(2 * x);
            // a = x + z and b = z - 2x share both inputs, so their covariance is var(z) - 2 var(x)
            // = 4 - 0.5.
            Assert.Equal(4 - 2 * 0.25, UncNumber.Moment(new UncNumber[] { a, b }), 12);
            // Two separate inputs are uncorrelated.
            Assert.Equal(0, UncNumber.Moment(new UncNumber[] { x, z }), 12);
        }

        [Fact]
        public void MaxLevelTruncatesTheSeries()
        {
            int level = Global.MaxLevel;
            try
            {
                UncNumber x = new UncNumber(InputId.NewInputId());
                Global.MaxLevel = 1;
                // At level 1 only linear terms remain, so z² has no uncertainty and E[exp(z)] is
                // just 1.
                Assert.True((x * x).IsConst);
                Assert.Equal(1, x.Exp().Value, 12);
                Global.MaxLevel = 2;
                // Level 2 adds z²/2, whose mean is 1/2, giving 1.5; z³ still drops out.
                Assert.Equal(1.5, x.Exp().Value, 12);
                Assert.Equal(0, (x * x * x).StdUnc);
                Global.MaxLevel = 6;
                // E[exp(z)] = sum of 1/(2k)!! over 2k <= 6
                Assert.Equal(1 + 1 / 2.0 + 1 / 8.0 + 1 / 48.0, x.Exp().Value, 12);
            }
            finally
            {
                Global.MaxLevel = level;
            }
        }

        [Fact]
        public void FunctionsComposeTheirTaylorSeries()
        {
            double c = 0.6, s = 0.05;
            // x = c + s z has value 0.6 and uncertainty 0.05.
            UncNumber x = (s * new UncNumber(InputId.NewInputId())).Add(c);
            // E[sin(c + s z)] to third order is sin(c) (1 - s^2/2); the slope of atan(1/x) is -1/(1+c^2).
            Assert.Equal(Math.Sin(c) * (1 - s * s / 2), x.Sin().Value, 12);
            // The linear slope alone gives s / (1 + c²) ≈ 0.0368, and the comparison holds only to
            // 4 places because higher orders shift the result slightly.
            Assert.Equal(s / (1 + c * c), new UncNumber(1).Divide(x).Atan().StdUnc, 4);
            // Atan2 keeps the quadrant of its constant term and the slope of atan(y/x).
            UncNumber q = x.Atan2(-1.0);
            // FcnValue is atan2(0.6, -1), which lies in the second quadrant.
            Assert.Equal(Math.Atan2(c, -1), q.FcnValue, 12);
            Assert.Equal(s / (1 + c * c), q.StdUnc, 4);
            // A constant exponent allows a negative base.
            Assert.Equal(-c * c * c, x.Negative().Pow(3).FcnValue, 12);
        }

        [Fact]
        public void BinaryStorageKeepsTheInputs()
        {
            // y depends on x and on a second input created by new UncNumber(0, 0.1).
            UncNumber x = new UncNumber(1, 0.5), y = (x * x).Exp().Add(new UncNumber(0, 0.1));
            MemoryStream stream = new MemoryStream();
            y.BinaryWriteDataTo(new BinaryWriter(stream));
            stream.Position = 0;
            UncNumber r = new UncNumber();
            r.BinarySetDataFrom(new BinaryReader(stream));
            Assert.Equal(y.Value, r.Value, 12);
            // The covariance of r with y equals y's variance, so r refers to the same inputs
            // rather than to new ones.
            Assert.Equal(y.GetMoment(2), UncNumber.Moment(new UncNumber[] { r, y }), 12);
            Assert.Equal(y.Dependencies[0].InternalId, r.Dependencies[0].InternalId);
        }
    }
}
