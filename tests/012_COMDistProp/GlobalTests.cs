using System;
using Sellania.UncLibCOM.DistProp;
using Xunit;

namespace Sellania.Tests.COMDistProp
{
    /// <summary>
    /// Global, the instance through which a COM client reaches the process-wide settings.
    /// </summary>
    [Collection("DistProp")]
    public class GlobalTests
    {
        [Fact]
        public void MaxLevelTruncatesAndChainRuleCounterCounts()
        {
            var g = new Global();
            int level = g.MaxLevel;
            try
            {
                RealUncNumber z = NumberTests.Input(0, 1);
                g.MaxLevel = 1;
                int count = g.ChainRuleCounter;
                Assert.Equal(0, z.Multiply(z).GetStdUnc().DblValue());
                Assert.Equal(count + 1, g.ChainRuleCounter);
                g.MaxLevel = 2;
                Assert.Equal(2, Sellania.UncLib.DistProp.Misc.Global.MaxLevel);
                // z^2 of a standard normal z: variance 2.
                Assert.Equal(Math.Sqrt(2), z.Multiply(z).GetStdUnc().DblValue(), 12);
            }
            finally
            {
                g.MaxLevel = level;
            }
        }
    }
}
